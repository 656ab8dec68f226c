using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlreLio_NSF_to_PST_Converter;
using Aspose.Email.Mapi;
using MimeKit;
using WelraVia;
using Xunit;

// The context-menu export (RightExportItems), opened as Form1_Shown opens it, driven through its
// buttons; message boxes and the folder browser are answered as a user would.
public class RightExportItemsTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "rei-" + Guid.NewGuid().ToString("N"));
    readonly Form host = new Form();
    readonly Paravit.FastObjectListView list = new Paravit.FastObjectListView { View = View.Details, CheckBoxes = true };
    readonly List<MapiMessage> messages = new List<MapiMessage>();
    readonly List<string> statuses = new List<string>();
    readonly Timer answer = new Timer { Interval = 50 };
    RightExportItems ri;
    DateTime deadline;

    public RightExportItemsTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "out"));
        list.AllColumns.Add(new Paravit.OLVColumn { AspectName = "szSubject", Width = 200 });
        host.Controls.Add(list);
        host.Show();
        MainWindow.DismissMessageBoxes();
        answer.Tick += (s, e) => Answer();
        answer.Start();
    }

    public void Dispose()
    {
        answer.Dispose();
        host.Dispose();
        Directory.Delete(root, true);
    }

    // One listed row and the message Form1 hands on for it, at the same position.
    void Add(string subject, string attachment = null)
    {
        list.AddObject(new clsMessageHeader { no = messages.Count + 1, szSubject = subject });
        var m = new MapiMessage { Subject = subject, SenderName = "Lena Hoffmann", SenderEmailAddress = "lena@example.org" };
        m.Recipients.Add("anna@example.org", "Anna Berg", MapiRecipientType.MAPI_TO);
        m.SetBodyContent("<p>Text of " + subject + "</p>", BodyContentType.Html);
        if (attachment != null) m.Attachments.Add(attachment, Encoding.ASCII.GetBytes("data of " + attachment));
        messages.Add(m);
    }

    T Find<T>(string name) where T : Control => (T)ri.Controls.Find(name, true).Single();

    // Opens the dialog as Form1_Shown does, exports as Drive does and returns the dated folder.
    string Export(string format, string scope = null, bool attachments = false, Action onFirstStatus = null)
    {
        ri = new RightExportItems();
        ri.Owner = host;
        ri.tempPath = root + "\\";
        ri.folderClass = "";
        ri.SoftwareAs = Util.GetTranslationText(2280);
        ri.SourceOSTPath = MainWindow.Sample;
        ri.objectListView1 = list;
        ri.tempMessageList = messages;
        ri.pd = new Product();
        ri.SelectedFolder = @"Projects\Alpha";
        ri.DestinationStoreName = "mail";
        ri.StartPosition = FormStartPosition.CenterScreen;
        ri.Shown += (s, e) => Drive(ri, format, scope, attachments, onFirstStatus);
        ri.ShowDialog();
        return OutFolder();
    }

    // Browses to root/out, picks the radios, exports; Answer closes the dialog at the end.
    void Drive(RightExportItems dialog, string format, string scope = null, bool attachments = false, Action onFirstStatus = null)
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

    string OutFolder()
    {
        // A cancelled export's worker ends after the dialog has closed.
        MainWindow.Pump(() => false, 500);
        return Directory.GetDirectories(root).Single(d => Path.GetFileName(d).StartsWith("out" + Util.GetTranslationText(8624)));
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
        if (ri != null && ri.Visible && (Find<Label>("lblStatus").Text == Util.GetTranslationText(7142) || DateTime.Now > deadline)) ri.Close();
    }

    static string[] Files(string dir, string pattern = "*") => Directory.GetFiles(Path.Combine(dir, "ProjectsAlpha"), pattern).OrderBy(f => f).ToArray();

    static MimeMessage Mime(byte[] data) => MimeMessage.Load(new MemoryStream(data));

    // Each format radio writes its own format: the store keeps the folder tree, EML and MSG are
    // not crossed, and the combined file gets the attachments as child files when ticked.
    [Theory]
    [InlineData("DataTypeAsPST")]
    [InlineData("DataTypeAsMsg")]
    [InlineData("DataAsTypeEML")]
    [InlineData("RadioShowSelectedItem")]
    [InlineData("RadioDeselectedAllItem")]
    [InlineData("RadioShowAllItem")]
    public void EachFormatRadioWritesItsOwnFormat(string format)
    {
        Add("Spring review", "agenda.txt");
        Add("Budget figures");
        string dir = Export(format, attachments: true);
        string[] subjects = { "Spring review", "Budget figures" };
        switch (format)
        {
            case "DataTypeAsPST":
                // The stand-in's store is a zip: its entry names show the folder tree and items.
                string store = Encoding.ASCII.GetString(File.ReadAllBytes(Directory.GetFiles(dir).Single()));
                Assert.Contains("Projects/Alpha/2.msg", store);
                Assert.DoesNotContain("Projects/Alpha/3.msg", store);
                Assert.DoesNotContain("%5C", store);
                break;
            case "DataTypeAsMsg":
                var msgs = Files(dir, "*.msg");
                Assert.Equal(2, msgs.Length);
                foreach (var f in msgs) Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(f).Take(4));
                Assert.Contains("Spring review", Encoding.Unicode.GetString(File.ReadAllBytes(msgs[1])));
                break;
            case "DataAsTypeEML":
                var emls = Files(dir, "*.eml").Select(f => MimeMessage.Load(f)).ToList();
                Assert.Equal(subjects.OrderBy(s => s), emls.Select(m => m.Subject).OrderBy(s => s));
                Assert.Equal("agenda.txt", emls.Single(m => m.Subject == "Spring review").Attachments.OfType<MimePart>().Single().FileName);
                break;
            case "RadioShowSelectedItem":
                var emlx = Files(dir).Select(File.ReadAllBytes).ToList();
                Assert.All(emlx, b =>
                {
                    int nl = Array.IndexOf(b, (byte)'\n');
                    int length = int.Parse(Encoding.ASCII.GetString(b, 0, nl));
                    Assert.Contains(Mime(b.Skip(nl + 1).Take(length).ToArray()).Subject, subjects);
                });
                Assert.Equal(2, emlx.Count);
                break;
            case "RadioDeselectedAllItem":
                var pages = Files(dir).Select(File.ReadAllText).ToList();
                Assert.Equal(2, pages.Count);
                Assert.All(pages, p => Assert.StartsWith("<!DOCTYPE html>", p));
                Assert.Contains(pages, p => p.Contains("<p>Text of Budget figures</p>"));
                break;
            case "RadioShowAllItem":
                string combined = File.ReadAllText(Files(dir, "*.rtf").Single());
                Assert.Contains("Subject: Spring review", combined);
                Assert.Contains("Subject: Budget figures", combined);
                Assert.Equal("data of agenda.txt", File.ReadAllText(Directory.GetFiles(Path.Combine(dir, "ProjectsAlpha"), "agenda.txt", SearchOption.AllDirectories).Single()));
                break;
        }
    }

    // Selected rows that share a subject get a file each, and status and progress reach "2 of 2".
    [Fact]
    public void SelectedRowsWithOneSubjectKeepTheirFilesAndStatusRunsToTheEnd()
    {
        Add("Weekly report");
        Add("Other");
        Add("Weekly report");
        list.Items[0].Selected = true;
        list.Items[2].Selected = true;
        string dir = Export("DataAsTypeEML", "radioSelectedItems");
        Assert.Equal(new[] { "Weekly report", "Weekly report" }, Files(dir, "*.eml").Select(f => MimeMessage.Load(f).Subject));
        Assert.Equal(Util.GetTranslationText(6852) + "2 of 2" + Util.GetTranslationText(6886) + "Weekly report" + Util.GetTranslationText(6898) + " 2/2", statuses[statuses.Count - 2]);
    }

    // Cancel (answered Yes) during the first item stops the export after it.
    [Fact]
    public void CancelStopsTheExport()
    {
        for (int i = 1; i <= 5; i++) Add("Item " + i);
        string dir = Export("DataTypeAsMsg", onFirstStatus: () => Find<Button>("buttonCancel").PerformClick());
        Assert.Single(Files(dir, "*.msg"));
    }

    // The trial run stops at the cap as coded: 29 of 31 items.
    [Fact]
    public void TrialExportStopsAtTheCap()
    {
        for (int i = 1; i <= 31; i++) Add("Item " + i);
        string dir = Export("DataTypeAsMsg");
        Assert.Equal(29, Files(dir, "*.msg").Length);
    }

    // The running program: the sample's Inbox listed, Export from the list's menu, as EML.
    [Fact]
    public void ContextMenuExportWritesTheListedSampleItems()
    {
        Form1 form = MainWindow.Start();
        try
        {
            MainWindow.Open(form, MainWindow.Sample);
            MainWindow.SelectFolder(form, "($Inbox)");
            Assert.Equal(3, MainWindow.Get<Paravit.FastObjectListView>(form, "itemList").Items.Count);
            MainWindow.WhenShown<RightExportItems>(d => { Drive(d, "DataAsTypeEML"); return true; });
            MainWindow.Get<ToolStripMenuItem>(form, "exportContextMenuItem").PerformClick();
            var emls = Directory.GetFiles(OutFolder(), "*.eml", SearchOption.AllDirectories).Select(f => MimeMessage.Load(f)).ToList();
            Assert.Equal(new[] { "Budget 2024 figures", "Re: Lunch on Friday?", "Spring review: agenda and venue" }, emls.Select(m => m.Subject).OrderBy(t => t));
            var first = emls.Single(m => m.Subject.StartsWith("Spring"));
            Assert.Contains("lena.hoffmann@example.org", first.From.ToString());
            Assert.Equal("agenda.txt", first.Attachments.OfType<MimePart>().Single().FileName);
        }
        finally { form.Dispose(); }
    }
}
