using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelraVia;

/// <summary>
/// Drives the main window as a user would: starts it behind its evaluation notice, opens
/// databases through its Open button and dialog, and pumps its messages while work runs.
/// </summary>
static class MainWindow
{
    public static string Repo = FindRepo();
    public static string Sample = Path.Combine(Repo, "stubs", "Domino", "sample", "mail.nsf");

    static string FindRepo()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>Gives the test a home of its own, so settings, registry and SQLite start empty.</summary>
    public static string NewHome()
    {
        string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welravia-" + Guid.NewGuid().ToString("N"))).FullName;
        Environment.SetEnvironmentVariable("HOME", home);
        return home;
    }

    /// <summary>Runs handle on each open form of type T until it returns true, while the code under test runs.</summary>
    public static void WhenShown<T>(Func<T, bool> handle) where T : Form
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (T form in Application.OpenForms.OfType<T>().ToList())
                if (handle(form)) { timer.Stop(); timer.Dispose(); return; }
        };
        timer.Start();
    }

    public static Form1 Start()
    {
        NewHome();
        var form = new Form1();
        WhenShown<EvaluationsDlg>(dlg => { dlg.Close(); return true; });
        form.Show();
        return form;
    }

    /// <summary>Opens the files through the Open button's dialog and waits until the load is done.</summary>
    public static void Open(Form1 form, params string[] files)
    {
        WhenShown<BrowseLoadDialog>(dlg =>
        {
            dlg.fileListBox.Items.AddRange(files);
            dlg.okButton.PerformClick();
            return true;
        });
        DismissMessageBoxes();
        Call(form, "OnOpenClicked", null, EventArgs.Empty);
        WaitFor(() => Get<TreeView>(form, "MessageTree").Nodes.Count >= files.Length && !Get<Panel>(form, "loadingPanel").Visible);
    }

    /// <summary>Closes the message boxes the code shows, from any thread.</summary>
    public static void DismissMessageBoxes()
    {
        WhenShown<Form>(f =>
        {
            if (f.GetType().Name == "MessageBoxForm")
                f.BeginInvoke(new Action(f.Close));
            return false;
        });
    }

    public static void WaitFor(Func<bool> done, int milliseconds = 30000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done())
        {
            if (DateTime.Now > end) throw new TimeoutException();
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    public static T Get<T>(object o, string name)
    {
        var field = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        return (T)field.GetValue(o);
    }

    public static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
    }
}
