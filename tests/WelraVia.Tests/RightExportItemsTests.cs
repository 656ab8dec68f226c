using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Strings;
using MimeKit;
using WelraVia;
using Xunit;

// The main window with the sample and a database of 31 mails all named "Weekly report" opened through Open.
public class RightExportWindow : IDisposable
{
    public readonly Form1 Form = MainWindow.Start();

    public RightExportWindow()
    {
        string reports = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "reports.nsf");
        var ids = Enumerable.Range(1, 31).Select(i => "r" + i).ToList();
        File.WriteAllText(reports, "<database><view title='Reports' docs='" + string.Join(" ", ids) + "'/>" + string.Concat(ids.Select(i =>
            $"<document id='{i}'><item name='Form'><text>Memo</text></item><item name='Subject'><text>Weekly report</text></item></document>")) + "</database>");
        MainWindow.Open(Form, MainWindow.Sample, reports);
    }

    public void Dispose() => Form.Dispose();
}

// The list's right-click Export (RightExportItems) on a folder of the main window, driven through its
// buttons; message boxes and the folder browser are answered as a user would.
public class RightExportItemsTests : IClassFixture<RightExportWindow>, IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "rei-" + Guid.NewGuid().ToString("N"));
    readonly Form1 form;
    readonly List<string> statuses = new List<string>();
    readonly Timer answer = new Timer { Interval = 50 };
    RightExportItems ri;
    DateTime deadline;

    public RightExportItemsTests(RightExportWindow window)
    {
        form = window.Form;
        Directory.CreateDirectory(Path.Combine(root, "out"));
        MainWindow.DismissMessageBoxes();
        answer.Tick += (s, e) => Answer();
        answer.Start();
    }

    public void Dispose()
    {
        answer.Dispose();
        Directory.Delete(root, true);
    }

    T Find<T>(string name) where T : Control => (T)ri.Controls.Find(name, true).Single();

    // Selects the folder and the rows, exports through the list's menu and returns the dated folder.
    string Export(string folder, string format, string scope = null, bool attachments = false, Action onFirstStatus = null, params int[] rows)
    {
        MainWindow.SelectFolder(form, folder);
        var list = MainWindow.Get<Paravit.FastObjectListView>(form, "itemList");
        foreach (int i in rows) list.Items[i].Selected = true;
        var export = MainWindow.Get<ToolStripMenuItem>(form, "exportContextMenuItem");
        Assert.Contains(export, list.ContextMenuStrip.Items.Cast<ToolStripItem>());
        MainWindow.WhenShown<RightExportItems>(d => { Drive(d, format, scope, attachments, onFirstStatus); return true; });
        export.PerformClick();
        // A cancelled export's worker ends after the dialog has closed.
        MainWindow.Pump(() => false, 500);
        return Directory.GetDirectories(root).Single(d => Path.GetFileName(d).StartsWith("out" + StringTable.Get(8624)));
    }

    // Browses to root/out, picks the radios, exports; Answer closes the dialog at the end.
    void Drive(RightExportItems dialog, string format, string scope, bool attachments, Action onFirstStatus)
    {
        ri = dialog;
        deadline = DateTime.Now.AddSeconds(30);
        var status = Find<Label>("lblStatus");
        var bar = Find<ProgressBar>("progressBar1");
        status.TextChanged += (s, e) =>
        {
            statuses.Add(status.Text + " " + bar.Value + "/" + bar.Maximum);
            if (statuses.Count == 1) onFirstStatus?.Invoke();
        };
        Click("buttonBrowser");
        Click(format);
        if (scope != null) Click(scope);
        Find<CheckBox>("checkBoxAddAttachment").Checked = attachments;
        Click("buttonExport");
    }

    // As a user clicks: only what is shown.
    void Click(string name)
    {
        var b = Find<ButtonBase>(name);
        if (b.Visible && b.Enabled) (b as Button)?.PerformClick();
        if (b.Visible && b.Enabled) (b as RadioButton)?.PerformClick();
    }

    // root/out in the folder browser, and closes the dialog once done (or after 30 s, so that a broken
    // export fails instead of hanging); message boxes get Yes/OK from the main window's watcher.
    void Answer()
    {
        if (MainWindow.AnswerFolderBrowser(Path.Combine(root, "out")))
            return;
        if (ri != null && ri.Visible && (Find<Label>("lblStatus").Text == StringTable.Get(7142) || DateTime.Now > deadline)) ri.Close();
    }

    static string[] Files(string dir, string pattern = "*") => Directory.GetFiles(dir, pattern, SearchOption.AllDirectories).OrderBy(f => f).ToArray();

    static MimeMessage Mime(byte[] data) => MimeMessage.Load(new MemoryStream(data));

    // Each format radio writes the listed Inbox in its own format: the store, named after the database,
    // keeps the folder tree, EML and MSG are not crossed, and the combined file gets the attachments as
    // child files when ticked.
    [Theory]
    [InlineData("DataTypeAsPST")]
    [InlineData("DataTypeAsMsg")]
    [InlineData("DataTypeAsEML")]
    [InlineData("DataTypeAsEMLX")]
    [InlineData("DataTypeAsHTML")]
    [InlineData("DataTypeAsRTF")]
    public void EachFormatRadioWritesItsOwnFormat(string format)
    {
        string dir = Export("($Inbox)", format, attachments: true);
        string[] subjects = { "Spring review: agenda and venue", "Budget 2024 figures", "Re: Lunch on Friday?" };
        if (format != "DataTypeAsPST")
            Assert.EndsWith("mail.nsfRoot($Inbox)", Path.GetFileName(Directory.GetDirectories(dir).Single()));
        switch (format)
        {
            case "DataTypeAsPST":
                string store = Directory.GetFiles(dir).Single();
                Assert.StartsWith("mail.nsf", Path.GetFileName(store));
                using (var zip = ZipFile.OpenRead(store))
                {
                    var entries = zip.Entries.Select(e => e.FullName).ToList();
                    Assert.Contains(entries, e => e.EndsWith("Root/($Inbox)/3.msg"));
                    Assert.DoesNotContain(entries, e => e.EndsWith("/4.msg") || e.Contains("%5C"));
                }
                break;
            case "DataTypeAsMsg":
                var msgs = Files(dir, "*.msg");
                Assert.Equal(3, msgs.Length);
                foreach (var f in msgs) Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(f).Take(4));
                Assert.Contains(msgs, f => Encoding.Unicode.GetString(File.ReadAllBytes(f)).Contains("Budget 2024 figures"));
                break;
            case "DataTypeAsEML":
                var emls = Files(dir, "*.eml").Select(f => MimeMessage.Load(f)).ToList();
                Assert.Equal(subjects.OrderBy(s => s), emls.Select(m => m.Subject).OrderBy(s => s));
                var first = emls.Single(m => m.Subject == subjects[0]);
                Assert.Contains("lena.hoffmann@example.org", first.From.ToString());
                Assert.Equal("agenda.txt", first.Attachments.OfType<MimePart>().Single().FileName);
                break;
            case "DataTypeAsEMLX":
                var emlx = Files(dir).Select(File.ReadAllBytes).ToList();
                Assert.All(emlx, b =>
                {
                    int nl = Array.IndexOf(b, (byte)'\n');
                    int length = int.Parse(Encoding.ASCII.GetString(b, 0, nl));
                    Assert.Contains(Mime(b.Skip(nl + 1).Take(length).ToArray()).Subject, subjects);
                });
                Assert.Equal(3, emlx.Count);
                break;
            case "DataTypeAsHTML":
                var pages = Files(dir).Select(File.ReadAllText).ToList();
                Assert.Equal(3, pages.Count);
                Assert.All(pages, p => Assert.StartsWith("<!DOCTYPE html>", p));
                Assert.Contains(pages, p => p.Contains("<b>12 March</b>"));
                break;
            case "DataTypeAsRTF":
                string combined = File.ReadAllText(Files(dir, "*.rtf").Single());
                Assert.Contains("Subject: Spring review: agenda and venue", combined);
                Assert.Contains("Subject: Budget 2024 figures", combined);
                Assert.StartsWith("Spring review - agenda", File.ReadAllText(Files(dir, "agenda.txt").Single()));
                break;
        }
    }

    // Selected rows that share a subject get a file each, and status and progress reach "2 of 2".
    [Fact]
    public void SelectedRowsWithOneSubjectKeepTheirFilesAndStatusRunsToTheEnd()
    {
        string dir = Export("Reports", "DataTypeAsEML", "radioSelectedItems", rows: new[] { 0, 2 });
        Assert.Equal(new[] { "Weekly report", "Weekly report" }, Files(dir, "*.eml").Select(f => MimeMessage.Load(f).Subject));
        Assert.Equal(StringTable.Get(6852) + "2 of 2" + StringTable.Get(6886) + "Weekly report" + StringTable.Get(6898) + " 2/2", statuses[statuses.Count - 2]);
    }

    // Cancel (answered Yes) or closing the dialog during the first item stops the export after it,
    // without the completion notice.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CancelStopsTheExport(bool cancelButton)
    {
        int shown = MainWindow.Messages.Count;
        string dir = Export("($Inbox)", "DataTypeAsMsg", onFirstStatus: () => { if (cancelButton) Find<Button>("buttonCancel").PerformClick(); else ri.Close(); });
        Assert.Single(Files(dir, "*.msg"));
        Assert.DoesNotContain(StringTable.Get(7142), MainWindow.MessagesSince(shown));
    }

    // The trial run stops at the cap as coded: 29 of 31 items.
    [Fact]
    public void TrialExportStopsAtTheCap()
    {
        string dir = Export("Reports", "DataTypeAsMsg");
        Assert.Equal(29, Files(dir, "*.msg").Length);
    }
}
