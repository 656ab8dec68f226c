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

    /// <summary>Runs handle on each open form of type T until it returns true (or the timer returned is disposed), while the code under test runs.</summary>
    public static Timer WhenShown<T>(Func<T, bool> handle) where T : Form
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (T form in Application.OpenForms.OfType<T>().ToList())
                if (handle(form)) { timer.Stop(); timer.Dispose(); return; }
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Runs open, a click that shows a T modally; runs act in that dialog once ready (or after 30 s), then
    /// closes it. What act threw is thrown here.
    /// </summary>
    public static void InDialog<T>(Action open, Action<T> act, Func<T, bool> ready = null) where T : Form
    {
        Exception error = null;
        bool ran = false;
        DateTime end = DateTime.Now.AddSeconds(30);
        WhenShown<T>(dlg =>
        {
            if (ran || (ready != null && !ready(dlg) && DateTime.Now < end)) return false;
            ran = true;
            try { act(dlg); } catch (Exception e) { error = e; }
            dlg.Close();
            return true;
        });
        open();
        if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        if (!ran) throw new InvalidOperationException(typeof(T).Name + " was not shown");
    }

    /// <summary>Starts the main window, opens nsf through Open and runs each step in the T its toolbar button opens, anew for each.</summary>
    public static void FromToolbar<T>(string nsf, string button, params Action<T>[] steps) where T : Form
    {
        DismissMessageBoxes();
        using (var form = Start())
        {
            Open(form, nsf);
            foreach (var step in steps)
                InDialog(() => Get<ToolStripButton>(form, button).PerformClick(), step);
        }
    }

    /// <summary>Clicks the link as the mouse does (button down and up on its text); returns how many T it opened, each closed at once.</summary>
    public static int ClickLink<T>(LinkLabel link) where T : Form
    {
        int opened = 0;
        var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
        using (WhenShown<T>(f => { if (f.Tag == null) { f.Tag = ""; opened++; f.Close(); } return false; }))
        {
            foreach (int msg in new[] { 0x201, 0x202 }) // WM_LBUTTONDOWN, WM_LBUTTONUP
                wndProc.Invoke(link, new object[] { Message.Create(link.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)((8 << 16) | 8)) });
            Pump(() => false, 1000);
        }
        return opened;
    }

    /// <summary>
    /// Starts the main window as Program.Main does: the splash first, which the window closes. Under Mono the
    /// first thread that makes a control then owns the window messages that a BackgroundWorker's end posts.
    /// </summary>
    public static Form1 Start()
    {
        NewHome();
        Splasher.Show(typeof(SplashForm));
        var form = new Form1();
        WhenShown<EvaluationsDlg>(dlg => { dlg.Close(); return true; });
        form.Show();
        return form;
    }

    /// <summary>
    /// Opens the files through the Open button's dialog, with predefined folders shown and a new
    /// temporary folder, and waits until the load is done. Returns the temporary folder.
    /// </summary>
    public static string Open(Form1 form, params string[] files)
    {
        string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welravia-tmp-" + Guid.NewGuid().ToString("N"))).FullName;
        WhenShown<BrowseLoadDialog>(dlg =>
        {
            dlg.fileListBox.Items.AddRange(files);
            dlg.tempPathBox.Text = temp;
            dlg.predefinedCheck.Checked = true;
            dlg.okButton.PerformClick();
            return true;
        });
        DismissMessageBoxes();
        var tree = Get<TreeView>(form, "MessageTree");
        int nodes = tree.Nodes.Count + files.Count(File.Exists), shown = Messages.Count;
        Call(form, "OnOpenClicked", null, EventArgs.Empty);
        // The loader's worker ends with a message box of its own, after the tree is shown.
        WaitFor(() => tree.Nodes.Count >= nodes && !Get<Panel>(form, "loadingPanel").Visible && MessagesSince(shown).Contains("The rescue has started, wait!!!"));
        return temp + Path.DirectorySeparatorChar;
    }

    /// <summary>Selects the folder node with this text, as a click does, and waits until its items are loaded.</summary>
    public static void SelectFolder(Form1 form, string text)
    {
        var tree = Get<TreeView>(form, "MessageTree");
        Load(form, () => tree.SelectedNode = Find(tree.Nodes, text));
    }

    /// <summary>Runs select, which starts a folder load, and waits until the load has ended.</summary>
    public static void Load(Form1 form, Action select)
    {
        var tree = Get<TreeView>(form, "MessageTree");
        tree.SelectedNode = tree.Nodes[0]; // a database node: loads nothing, so the folder's selection is new
        var label = Get<Label>(form, "loadingLabel");
        label.Text = "?";
        select();
        WaitFor(() => label.Text != "?" && tree.Enabled && !Get<Panel>(form, "loadingPanel").Visible);
    }

    public static TreeNode Find(TreeNodeCollection nodes, string text)
    {
        foreach (TreeNode node in nodes)
        {
            if (node.Text == text) return node;
            if (Find(node.Nodes, text) is TreeNode found) return found;
        }
        return null;
    }

    /// <summary>Texts of the message boxes shown so far.</summary>
    public static readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
    /// <summary>The button message boxes are answered with, where they have it; else their first button.</summary>
    public static string Answer = "Yes";
    [ThreadStatic] static bool dismissing;

    /// <summary>Texts of the message boxes shown after the first count of them.</summary>
    public static System.Collections.Generic.List<string> MessagesSince(int count) { lock (Messages) return Messages.Skip(count).ToList(); }

    /// <summary>Notes and answers the message boxes the code shows, from any thread (one watcher per test thread).</summary>
    public static void DismissMessageBoxes()
    {
        if (dismissing) return;
        dismissing = true;
        WhenShown<Form>(f =>
        {
            if (f.GetType().Name != "MessageBoxForm" || !f.IsHandleCreated || !f.Visible || f.IsDisposed)
                return false;
            if (f.Tag == null)
            {
                f.Tag = "seen";
                lock (Messages) Messages.Add(Get<string>(f, "msgbox_text"));
            }
            // Answered again on every tick while the box is open: an answer that comes while the box is still
            // being shown is lost, and a box shown from a worker thread runs its own loop, which the pumping
            // here can starve of its wake-up; for such a box a pause lets that loop run.
            f.BeginInvoke(new Action(() =>
            {
                if (!f.Visible || f.IsDisposed) return;
                var buttons = (Get<Button[]>(f, "buttons") ?? new Button[0]).Where(b => b != null).ToList();
                var button = buttons.FirstOrDefault(b => b.Text.Replace("&", "") == Answer) ?? buttons.FirstOrDefault();
                if (button != null) button.PerformClick(); else f.Close();
            }));
            if (f.InvokeRequired)
                System.Threading.Thread.Sleep(100);
            return false;
        });
    }

    /// <summary>Answers an open folder browser with this folder, as a user picks it; returns whether one was open.</summary>
    public static bool AnswerFolderBrowser(string path)
    {
        var f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Text == "Browse For Folder");
        if (f == null)
            return false;
        Get<FolderBrowserDialog>(f, "owner").SelectedPath = path;
        f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        return true;
    }

    /// <summary>Pumps the window messages until done or the time is up; returns whether done.</summary>
    public static bool Pump(Func<bool> done, int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done())
        {
            if (DateTime.Now > end)
                return false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return true;
    }

    public static void WaitFor(Func<bool> done, int milliseconds = 30000)
    {
        if (!Pump(done, milliseconds))
            throw new TimeoutException("open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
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
