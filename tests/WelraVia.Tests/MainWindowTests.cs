using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WelraVia;
using Xunit;
using static MainWindow;

public class MainWindowTests
{
    [Fact]
    public void StartShowsEvaluationNoticeAndTitleFromProduct()
    {
        MainWindow.NewHome();
        var form = new Form1();
        string noticeTitle = null;
        MainWindow.WhenShown<EvaluationsDlg>(dlg => { noticeTitle = dlg.Text; dlg.Close(); return true; });
        form.Show();
        Assert.False(string.IsNullOrEmpty(form.pd.pd_title));
        Assert.Equal(form.pd.pd_title, noticeTitle);
        Assert.StartsWith(form.pd.pd_title, form.Text);
        form.Dispose();
    }

    [Fact]
    public void ClosingAsksAndNoKeepsTheWindowOpen()
    {
        var form = Start();
        DismissMessageBoxes();
        int asked = Messages.Count;
        try
        {
            Answer = "No";
            Get<ToolStripButton>(form, "exitButton").PerformClick();
            Assert.Equal(asked + 1, Messages.Count);
            Assert.True(form.Visible && !form.IsDisposed);
            Answer = "Yes";
            Get<ToolStripButton>(form, "exitButton").PerformClick();
            Assert.True(form.IsDisposed || !form.Visible);
        }
        finally { Answer = "Yes"; form.Dispose(); }
    }
}

/// <summary>One main window with the sample, a 300-entry database, a broken and a missing file opened.</summary>
public class LoadedWindow : IDisposable
{
    public readonly Form1 Form;
    public readonly string Home, Temp, Big, Broken, Missing;
    readonly string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

    public LoadedWindow()
    {
        // Mono reads HOME once; the CN-SMTP map's SQLite file follows XDG_CONFIG_HOME
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "welravia-cfg-" + Guid.NewGuid().ToString("N")));
        Form = Start();
        string home = Home = Environment.GetEnvironmentVariable("HOME");
        Big = Path.Combine(home, "big.nsf");
        string docs = string.Join(" ", Enumerable.Range(1, 300).Select(i => "b" + i));
        var xml = new StringBuilder("<database><view title=\"Big\" docs=\"" + docs + "\"/><view title=\"Big Contacts\" docs=\"" + docs + "\"/><view title=\"Mailing\" docs=\"b7\"/><view title=\"team_demo\" docs=\"b1 n1\"/><document id=\"n1\"/>");
        for (int i = 1; i <= 300; i++) xml.Append("<document id=\"b" + i + "\"><item name=\"Subject\"><text>Item " + i + "</text></item><item name=\"$FILE\"><file name=\"b.txt\">Yg==</file></item></document>");
        File.WriteAllText(Big, xml.Append("</database>").ToString());
        Broken = Path.Combine(home, "broken.nsf");
        File.WriteAllText(Broken, "not a database");
        Missing = Path.Combine(home, "missing.nsf");
        Temp = Open(Form, Sample, Big, Broken, Missing);
    }

    public void Dispose()
    {
        Form.Dispose();
        try { Directory.Delete(Temp, true); Directory.Delete(Home, true); Directory.Delete(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), true); } catch (IOException) { }
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
    }
}

public class MainWindowJobs : IClassFixture<LoadedWindow>
{
    readonly LoadedWindow w;
    readonly Form1 F;
    public MainWindowJobs(LoadedWindow w) { this.w = w; F = w.Form; }

    TreeView Tree => Get<TreeView>(F, "MessageTree");
    Paravit.FastObjectListView List => Get<Paravit.FastObjectListView>(F, "itemList");
    List<clsMessageHeader> Rows => List.Objects.Cast<clsMessageHeader>().ToList();
    string Text(string label) => Get<Label>(F, label).Text;
    T Item<T>(string name) => Get<T>(F, name);

    void SelectRow(int index)
    {
        List.SelectedIndices.Clear();
        List.Items[index].Selected = true;
        Application.DoEvents();
    }

    [Fact]
    public void OpenBuildsNestedFolderTreeAndReportsFilesItCannotOpen()
    {
        var sample = Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == Sample);
        var root = sample.Nodes.Cast<TreeNode>().Single();
        Assert.Equal("Root", root.Text);
        Assert.Equal(new[] { "($Inbox)", "($Sent)", "($Drafts)", "($Calendar)", "($ToDo)", "($Contacts)", "($Journal)", "Archive", "Projects" },
            root.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("Alpha", Find(root.Nodes, "Projects").Nodes.Cast<TreeNode>().Single().Text);
        Assert.Same(Item<ImageList>("folderImages"), Tree.ImageList);
        // the broken file is reported and gets none of the other databases' folders; the missing one is reported
        Assert.Empty(Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == w.Broken).Nodes);
        Assert.Contains(Messages, m => m.Contains(w.Broken));
        Assert.Contains(Messages, m => m.Contains(w.Missing));
        Assert.Contains("Big", Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == w.Big).Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

        // File menu's open item, cancelled: nothing changes
        object files = Item<object>("sourceFiles");
        int nodes = Tree.Nodes.Count;
        WhenShown<BrowseLoadDialog>(d => { d.fileListBox.Items.Add(Sample); d.Close(); return true; });
        Item<ToolStripMenuItem>("convertMenuItem").PerformClick();
        Assert.Same(files, Item<object>("sourceFiles"));
        Assert.Equal(nodes, Tree.Nodes.Count);
    }

    [Fact]
    public void FolderFillsTheListThroughTheLoaderForItsKind()
    {
        int nodes = Tree.Nodes.Count;
        SelectFolder(F, "($Inbox)");
        Assert.Equal(new[] { "Spring review: agenda and venue", "Budget 2024 figures", "Re: Lunch on Friday?" }, Rows.Select(r => r.szSubject));
        Assert.Equal(3, Item<ToolStripProgressBar>("progressBar").Value);
        Assert.True(Item<ToolStripStatusLabel>("statusLabel").Visible);
        Assert.Equal(nodes, Tree.Nodes.Count);

        SelectFolder(F, "($Contacts)");
        Assert.All(Rows, r => Assert.Equal("IPF.Contact", r.szTYPE));
        Assert.Equal(new[] { "Welra GmbH", "Santos Consulting" }, Rows.Select(r => r.szSubject));
        Assert.Equal("maria.vcf;", Rows[1].plainbody);

        SelectFolder(F, "team_demo"); // Load_teamDoc: a document without a subject shows none
        Assert.Equal(new[] { "Item 1", "" }, Rows.Select(r => r.szSubject));
    }

    [Fact]
    public void StopButtonEndsALongLoad()
    {
        var stop = Item<Button>("loadingPanelButton");
        foreach (string folder in new[] { "Big", "Big Contacts" })
        {
            bool shown = false;
            EventHandler press = (s, e) => { if (stop.Visible && !shown) { shown = true; stop.PerformClick(); } };
            stop.VisibleChanged += press;
            SelectFolder(F, folder);
            stop.VisibleChanged -= press;
            Assert.True(shown);
            Assert.True(List.Items.Count < 300);
            Assert.Equal(300, Item<ToolStripProgressBar>("progressBar").Maximum);
        }

        // another folder chosen (Outlook bar: contacts) while one loads: only the new one is listed
        var bar = Item<OutlookStyleControls.OutlookBar>("outlookBar");
        EventHandler choose = (s, e) => { if (stop.Visible) Call(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 10, bar.ButtonHeight + 5, 0)); };
        stop.VisibleChanged += choose;
        SelectFolder(F, "Big");
        stop.VisibleChanged -= choose;
        WaitFor(() => Tree.Enabled && Tree.SelectedNode.Text == "($Contacts)" && List.Items.Count >= 2);
        Pump(() => false, 1000);
        Assert.Equal(new[] { "Welra GmbH", "Santos Consulting" }, Rows.Select(r => r.szSubject));
    }

    [Fact]
    public void ItemPreviewShowsHeadersWritesBodyAndExtractsAttachments()
    {
        SelectFolder(F, "($Inbox)");
        SelectRow(0);
        Assert.Equal("Lena Hoffmann <lena.hoffmann@example.org>", Text("FromLabel"));
        Assert.Equal("Spring review: agenda and venue", Text("SubjectLabel"));
        Assert.Equal("CN=Anna Berg/O=Welra", Text("ToLabel"));
        Assert.EndsWith("carl.lind@example.net", Text("CcLabel"));
        Assert.Equal(DateTime.Parse("2024-03-04T09:15:00+01:00").ToString(), Text("DateLabel"));
        string page = w.Temp + Strings.StringTable.Get(45762);
        Assert.Contains("<b>12 March</b>", File.ReadAllText(page));
        var tiles = Item<ListView>("AttachmentsView").Items.Cast<ListViewItem>().ToList();
        Assert.Equal("agenda.txt", tiles.Single().Text);
        Assert.True(tiles[0].ImageIndex >= 0);
        Assert.True(File.Exists(Path.Combine(w.Temp, "1", "agenda.txt")));

        SelectRow(1); // rich-text body
        Assert.Contains("attached are the budget figures", File.ReadAllText(page));
        Assert.DoesNotContain("System.Object", File.ReadAllText(page));
        Assert.Equal(new[] { "budget.csv", "logo.png" }, Item<ListView>("AttachmentsView").Items.Cast<ListViewItem>().Select(i => i.Text));

        SelectFolder(F, "Mailing"); // a view named like mail: load_mail
        SelectRow(0);
        Assert.Equal("Item 7", Text("SubjectLabel"));
        Assert.Equal("b.txt", Item<ListView>("AttachmentsView").Items[0].Text);
    }

    [Fact]
    public void TickingAFolderTicksItsSubfolders()
    {
        var projects = Find(Tree.Nodes, "Projects");
        Tree.SelectedNode = projects;
        Call(Tree, "OnKeyDown", new KeyEventArgs(Keys.Space));
        Assert.True(projects.Checked);
        Assert.True(projects.Nodes[0].Checked);
        Call(Tree, "OnKeyDown", new KeyEventArgs(Keys.Space));
        Assert.False(projects.Nodes[0].Checked);
    }

    [Fact]
    public void OutlookBarButtonsOpenTheFolderOfTheirKind()
    {
        var bar = Item<OutlookStyleControls.OutlookBar>("outlookBar");
        Action click(int i) => () => Call(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 10, i * bar.ButtonHeight + 5, 0));
        Load(F, click(1));
        Assert.Equal("($Contacts)", Tree.SelectedNode.Text);
        Assert.Equal(2, List.Items.Count);
        Load(F, click(3));
        Assert.Equal("($ToDo)", Tree.SelectedNode.Text);
        Assert.Equal("Prepare Q1 slides", Rows[0].szSubject);
    }

    [Fact]
    public void ClosingTheSmtpMapReloadsIt()
    {
        var sql = Item<SQLData>("sqlData");
        WhenShown<SMTPConfigration>(d =>
        {
            sql.EditCNSMTP(new NSSMTPCN { cn_address = "CN=Jonas Weber/OU=Sales/O=Welra", smtp_address = "jonas.weber@welra.example" });
            d.Close();
            return true;
        });
        Item<ToolStripButton>("smtpButton").PerformClick();
        Assert.Contains(Item<List<NSSMTPCN>>("smtpConnections"), c => c.smtp_address == "jonas.weber@welra.example");
        SelectFolder(F, "($Inbox)");
        SelectRow(1); // From: CN=Jonas Weber/OU=Sales/O=Welra
        Assert.Equal("Jonas Weber<jonas.weber@welra.example>", Text("FromLabel"));
    }

    [Fact]
    public void HelpAboutSupportAndBuyStartTheirOwnAddress()
    {
        string log = Path.Combine(w.Temp, "started.log");
        foreach (string name in new[] { "help", "about", "support", "buy" })
        {
            string script = Path.Combine(w.Temp, name);
            File.WriteAllText(script, "#!/bin/sh\necho " + name + " >> '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + script + "'").WaitForExit();
        }
        F.pd.pd_helpurl = Path.Combine(w.Temp, "help");
        F.pd.pd_about_url = Path.Combine(w.Temp, "about");
        F.pd.pd_support_url = Path.Combine(w.Temp, "support");
        F.pd.pd_buyurl = Path.Combine(w.Temp, "buy");
        string[] expected = { "help", "about", "support", "buy" };
        var triggers = new ToolStripItem[] { Item<ToolStripMenuItem>("helpSubMenuItem"), Item<ToolStripMenuItem>("aboutMenuItem"), Item<ToolStripButton>("supportButton"), Item<ToolStripButton>("buyButton") };
        for (int i = 0; i < triggers.Length; i++)
        {
            triggers[i].PerformClick();
            WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == i + 1, 10000);
        }
        Assert.Equal(expected, File.ReadAllLines(log));
    }
}
