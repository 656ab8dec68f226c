using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using WelraVia;
using Xunit;

// The sample database opened once through the Open dialog, predefined folders shown, for all
// export tests.
public class SaveDataFixture : IDisposable
{
    public readonly Form1 Form = MainWindow.Start();

    public SaveDataFixture() => MainWindow.Open(Form, MainWindow.Sample);

    public void Dispose() => Form.Dispose();
}

// The export dialog opened by the main window's Export button, driven through its
// controls on the sample database; the folder browser and message boxes are answered as a user
// would (their texts kept), and the files written are read back.
public class SaveDataTests : IClassFixture<SaveDataFixture>, IDisposable
{
    readonly Form1 form;
    readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sdt-" + Guid.NewGuid().ToString("N"))).FullName;
    readonly List<string> statuses = new List<string>();
    readonly int before = MainWindow.Messages.Count;

    // The message boxes shown by this test, answered Yes/OK by the main window's watcher.
    List<string> messages => MainWindow.MessagesSince(before);

    public SaveDataTests(SaveDataFixture app)
    {
        form = app.Form;
        MainWindow.DismissMessageBoxes();
    }

    public void Dispose() => Directory.Delete(root, true);

    // The folder the folder browser is answered with: the test folder unless a test picks one in it.
    string browse;

    void Answer() => MainWindow.AnswerFolderBrowser(browse ?? root);

    static T Get<T>(SaveData d, string name) => MainWindow.Get<T>(d, name);

    static TreeNode Node(SaveData d, string text) => Nodes(Get<TreeView>(d, "folderTree").Nodes).Single(n => n.Text == text);

    static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

    static void Option(SaveData d, string option) => Get<Paravit.FastObjectListView>(d, "optionListView").Items.Cast<ListViewItem>().Single(i => i.Text == option).Selected = true;

    // Opens the dialog, runs setup in it, and closes it once the export has ended (or setup closed
    // it), at the latest after a minute.
    void Show(Action<SaveData> setup)
    {
        bool ran = false;
        var end = DateTime.Now.AddMinutes(1);
        // The folder browser is answered as soon as the loop is idle.
        EventHandler answer = (s, e) => Answer();
        Application.Idle += answer;
        var closer = new Timer { Interval = 50 };
        closer.Tick += (s, e) =>
        {
            var d = Application.OpenForms.OfType<SaveData>().FirstOrDefault();
            if (d == null) return;
            if (!ran)
            {
                ran = true;
                var status = Get<Label>(d, "statusLabel");
                status.TextChanged += (o, a) => statuses.Add(status.Text);
                setup(d);
            }
            else if (Get<Button>(d, "startButton").Text == "Close" || DateTime.Now > end)
                d.Close();
        };
        closer.Start();
        MainWindow.Get<ToolStripButton>(form, "exportButton").PerformClick();
        closer.Stop();
        Application.Idle -= answer;
    }

    // Browses to the test folder, picks the format and clicks Export; returns the folder Browse made.
    string Export(string format, Action<SaveData> before = null)
    {
        Show(d =>
        {
            Get<Button>(d, "browseButton").PerformClick();
            Get<ComboBox>(d, "formatCombo").Text = format;
            before?.Invoke(d);
            Get<Button>(d, "startButton").PerformClick();
        });
        return Directory.GetDirectories(browse ?? root).Single();
    }

    static Dictionary<string, byte[]> Zip(string file)
    {
        using (var z = new ZipArchive(File.OpenRead(file)))
            return z.Entries.Where(e => !e.FullName.EndsWith("/") && e.FullName != "store.name").ToDictionary(e => e.FullName, e =>
            {
                var ms = new MemoryStream();
                using (var s = e.Open()) s.CopyTo(ms);
                return ms.ToArray();
            });
    }

    // Apple's emlx: the message's byte count on the first line, the message, then a property list.
    static MimeMessage Emlx(byte[] b)
    {
        int nl = Array.IndexOf(b, (byte)'\n');
        return MimeMessage.Load(new MemoryStream(b, nl + 1, int.Parse(Encoding.ASCII.GetString(b, 0, nl))));
    }

    static MsgReader.Outlook.Storage.Message Msg(byte[] data) => new MsgReader.Outlook.Storage.Message(new MemoryStream(data));

    static string[] Attachments(MsgReader.Outlook.Storage.Message m) => m.Attachments.Cast<MsgReader.Outlook.Storage.Attachment>().Select(a => a.FileName).ToArray();

    // The tree holds the database's folders, all ticked, beside the export options; ticking
    // a folder ticks its subfolders; Export without a destination is refused; Browse sets one.
    [Fact]
    public void DialogShowsTickedFoldersRefusesNoDestinationAndBrowseSetsOne()
    {
        List<TreeNode> all = null;
        string[] options = null;
        bool alphaAfterUntick = true, alphaAfterTick = false;
        string startAfterRefusal = null, statusAfterRefusal = null, path = null;
        Show(d =>
        {
            all = Nodes(Get<TreeView>(d, "folderTree").Nodes).ToList();
            options = Get<Paravit.FastObjectListView>(d, "optionListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            Option(d, "Specific Folders(s)");
            Node(d, "Projects").Checked = false;
            alphaAfterUntick = Node(d, "Alpha").Checked;
            Node(d, "Projects").Checked = true;
            alphaAfterTick = Node(d, "Alpha").Checked;
            Get<Button>(d, "startButton").PerformClick();
            startAfterRefusal = Get<Button>(d, "startButton").Text;
            statusAfterRefusal = Get<Label>(d, "statusLabel").Text;
            Get<Button>(d, "browseButton").PerformClick();
            path = Get<TextBox>(d, "pathBox").Text;
            Get<Button>(d, "cancelButton").PerformClick();
        });
        Assert.Equal(new[] { MainWindow.Sample, "Root", "($Inbox)", "($Sent)", "($Drafts)", "($Calendar)", "($ToDo)", "($Contacts)", "($Journal)", "Archive", "Projects", "Alpha" }, all.Select(n => n.Text));
        Assert.All(all, n => Assert.True(n.Checked, n.Text));
        Assert.Equal(new[] { "All Emails", "Email Range", "Email Date Before", "Email Date After", "Email Date Range" }, options.Take(5));
        Assert.Contains("Specific Folders(s)", options);
        Assert.False(alphaAfterUntick);
        Assert.True(alphaAfterTick);
        Assert.Equal(new[] { "Please choose a destination folder." }, messages);
        Assert.Equal("Export", startAfterRefusal);
        Assert.Equal("", statusAfterRefusal);
        string made = Directory.GetDirectories(root).Single();
        Assert.StartsWith("NSFtoPST_Recovery_", Path.GetFileName(made));
        Assert.Equal(root + "\\" + Path.GetFileName(made) + "\\", path);
    }

    // One PST per database holding the folder tree with its mail, calendar entries, tasks
    // and contacts; the end is reported.
    [Fact]
    public void ExportsMailCalendarTasksAndContactsToAPstInTheFolderTree()
    {
        string dir = Export("PST");
        var pst = Zip(Directory.GetFiles(dir).Single(f => Path.GetFileName(f) == "mail.nsf.pst"));
        Assert.Equal(new[] { "Root/($Calendar)/1.ics", "Root/($Calendar)/2.ics", "Root/($Calendar)/3.ics", "Root/($Contacts)/1.vcf", "Root/($Contacts)/2.vcf",
            "Root/($Drafts)/1.msg", "Root/($Inbox)/1.msg", "Root/($Inbox)/2.msg", "Root/($Inbox)/3.msg", "Root/($Journal)/1.msg", "Root/($Sent)/1.msg",
            "Root/($ToDo)/1.msg", "Root/($ToDo)/2.msg", "Root/($ToDo)/3.msg", "Root/Archive/1.msg", "Root/Projects/Alpha/1.msg" }, pst.Keys.OrderBy(k => k, StringComparer.Ordinal));
        using (var m = Msg(pst["Root/($Inbox)/1.msg"]))
        {
            Assert.Equal("Spring review: agenda and venue", m.Subject);
            Assert.Equal(new[] { "agenda.txt" }, Attachments(m));
            Assert.Contains("Hotel Lindenhof", m.BodyText);
        }
        using (var m = Msg(pst["Root/($Inbox)/2.msg"]))
        {
            Assert.Equal(new[] { "budget.csv", "logo.png" }, Attachments(m));
            Assert.Contains("attached are the budget figures", m.BodyText);
        }
        using (var m = Msg(pst["Root/($ToDo)/1.msg"])) Assert.Equal("Prepare Q1 slides", m.Subject);
        Assert.Contains("SUMMARY:Spring review", Encoding.UTF8.GetString(pst["Root/($Calendar)/1.ics"]));
        Assert.Contains("FN:Jonas Weber", Encoding.UTF8.GetString(pst["Root/($Contacts)/1.vcf"]));
        Assert.Contains("Conversion completed successfully.", messages);
    }

    // Split rule: with "Split PST at GB" 2, a PST grown past 2 GB is closed and the next
    // folders go into a new numbered PST.
    [Fact]
    public void SplitStartsANewPstOnceTheCurrentOnePassesTheChosenSize()
    {
        string dir = Export("PST", d =>
        {
            Get<CheckBox>(d, "splitPstBox").Checked = true;
            Get<ComboBox>(d, "splitSizeCombo").Text = "2";
            var status = Get<Label>(d, "statusLabel");
            bool grown = false;
            status.TextChanged += (s, e) =>
            {
                if (grown) return;
                grown = true;
                using (var f = File.OpenWrite(Directory.GetFiles(Directory.GetDirectories(root).Single(), "*.pst").Single())) f.SetLength(2L << 30);
            };
        });
        Assert.Equal(new[] { "mail.nsf_1.pst", "mail.nsf_2.pst" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
        Assert.Equal(new[] { "Root/($Inbox)/1.msg", "Root/($Inbox)/2.msg", "Root/($Inbox)/3.msg" }, Zip(Path.Combine(dir, "mail.nsf_1.pst")).Keys.OrderBy(k => k));
        var second = Zip(Path.Combine(dir, "mail.nsf_2.pst"));
        Assert.Contains("Root/($Sent)/1.msg", second.Keys);
        Assert.Contains("Root/Projects/Alpha/1.msg", second.Keys);
        Assert.DoesNotContain("Root/($Inbox)/1.msg", second.Keys);
    }

    // The format dispatch: a folder per Notes folder under the destination, each mail in
    // the format chosen with its attachments; calendar entries, tasks and contacts beside them.
    [Theory]
    [InlineData("MSG")]
    [InlineData("EML")]
    [InlineData("MBOX")]
    [InlineData("EMLX")]
    [InlineData("HTML")]
    public void ExportsEachItemToAFileOfTheChosenFormatInItsFolder(string format)
    {
        // MBOX goes to a deep folder, so the calendar and task file paths pass 250 characters.
        if (format == "MBOX") browse = Directory.CreateDirectory(Path.Combine(root, new string('d', 200))).FullName;
        string dir = Export(format);
        string Folder(string name) => Path.Combine(dir, "Root", name);
        Assert.Equal(new[] { "($Calendar)", "($Contacts)", "($Drafts)", "($Inbox)", "($Journal)", "($Sent)", "($ToDo)", "Archive", "Projects" },
            Directory.GetDirectories(Path.Combine(dir, "Root")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        string[] inbox = Directory.GetFiles(Folder("($Inbox)")).OrderBy(f => f).ToArray();
        string alpha = Directory.GetFiles(Folder("Projects/Alpha")).Single();
        string spring = inbox.FirstOrDefault(f => Path.GetFileName(f).StartsWith("Springreview"));
        switch (format)
        {
            case "MSG":
                Assert.Equal(3, inbox.Length);
                Assert.EndsWith(".MSG", alpha);
                using (var m = Msg(File.ReadAllBytes(spring)))
                {
                    Assert.Equal("Spring review: agenda and venue", m.Subject);
                    Assert.Equal(new[] { "agenda.txt" }, Attachments(m));
                    Assert.Equal(3, m.Recipients.Count);
                }
                break;
            case "EML":
            case "EMLX":
                Assert.Equal(3, inbox.Length);
                Func<string, MimeMessage> load = f => format == "EML" ? MimeMessage.Load(f) : Emlx(File.ReadAllBytes(f));
                Assert.Equal("Project Alpha: plan", load(alpha).Subject);
                var eml = load(spring);
                Assert.Equal("Spring review: agenda and venue", eml.Subject);
                Assert.Equal(new[] { "agenda.txt" }, eml.Attachments.Select(a => a.ContentDisposition.FileName));
                break;
            case "HTML":
                Assert.Equal(3, inbox.Length);
                Assert.All(inbox, f => Assert.StartsWith("<!DOCTYPE html>", File.ReadAllText(f)));
                Assert.Contains("agenda.txt", File.ReadAllText(spring));
                break;
            case "MBOX":
                Assert.Equal("($Inbox).mbox", Path.GetFileName(inbox.Single()));
                Assert.Equal("Alpha.mbox", Path.GetFileName(alpha));
                var parser = new MimeParser(File.OpenRead(inbox.Single()), MimeFormat.Mbox);
                var mails = new List<MimeMessage>();
                while (!parser.IsEndOfStream) mails.Add(parser.ParseMessage());
                Assert.Equal(3, mails.Count);
                Assert.Equal(new[] { "agenda.txt" }, mails[0].Attachments.Select(a => a.ContentDisposition.FileName));
                break;
        }
        if (format == "MSG" || format == "MBOX")
        {
            Assert.Equal(3, Directory.GetFiles(Folder("($Calendar)"), "*.msg").Length);
            // "Team offsite" and "Renew the parking permit" have no dates.
            foreach (var (folder, file, subject) in new[] { ("($ToDo)", "PrepareQ1slides", "Prepare Q1 slides"), ("($Calendar)", "Teamoffsite", "Team offsite"), ("($ToDo)", "Renewtheparkingpermit", "Renew the parking permit") })
                using (var m = Msg(File.ReadAllBytes(Directory.GetFiles(Folder(folder), file + "*.msg").Single()))) Assert.Equal(subject, m.Subject);
            // The task without dates keeps none from the task before it (MsgReader fills Task once Type is read).
            using (var m = Msg(File.ReadAllBytes(Directory.GetFiles(Folder("($ToDo)"), "Renewtheparkingpermit*.msg").Single())))
            {
                Assert.Equal(MsgReader.Outlook.MessageType.Task, m.Type);
                Assert.Null(m.Task.DueDate);
            }
            using (var m = Msg(File.ReadAllBytes(Directory.GetFiles(Folder("($ToDo)"), "PrepareQ1slides*.msg").Single()))) Assert.Contains("ten slides at most", m.BodyText);
        }
        if (format == "EML")
            Assert.Contains("Review of the first quarter", File.ReadAllText(Directory.GetFiles(Folder("($Calendar)"), "Springreview*.ics").Single()));
        string maria = File.ReadAllText(Directory.GetFiles(Folder("($Contacts)"), "Maria*.vcf").Single());
        Assert.Contains("FN:Maria Santos", maria);
        Assert.Contains("EMAIL;TYPE=INTERNET:maria@santos.example.com", maria);
        Assert.DoesNotContain("TYPE=HOME,FAX", maria);
        // Jonas's birthday text can't be read as a date; his card is still written.
        Assert.Contains("TEL;TYPE=HOME,FAX:+49 30 5550 7789", File.ReadAllText(Directory.GetFiles(Folder("($Contacts)"), "Jonas*.vcf").Single()));
    }

    // With "Specific Folders(s)" the tree can be changed (other options lock it); only the
    // ticked folders are exported, and with the date filter only mail strictly between the dates.
    [Fact]
    public void DateFilterAndSpecificFoldersExportOnlyTheChosenMail()
    {
        bool lockedByAllEmails = true, openBySpecific = false;
        string dir = Export("EML", d =>
        {
            var folders = Get<GroupBox>(d, "foldersGroup");
            lockedByAllEmails = folders.Enabled;
            Option(d, "Specific Folders(s)");
            openBySpecific = folders.Enabled;
            Get<TreeView>(d, "folderTree").Nodes[0].Checked = false;
            Node(d, "($Inbox)").Checked = Node(d, "($Sent)").Checked = Node(d, "Projects").Checked = true;
            Get<CheckBox>(d, "useDateFilter").Checked = true;
            Get<DateTimePicker>(d, "fromPicker").Value = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Get<DateTimePicker>(d, "toPicker").Value = new DateTime(2024, 3, 6, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
        });
        Assert.False(lockedByAllEmails);
        Assert.True(openBySpecific);
        Assert.Equal(new[] { "($Inbox)", "($Sent)", "Projects" }, Directory.GetDirectories(Path.Combine(dir, "Root")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        Assert.Equal(new[] { "Budget 2024 figures", "Spring review: agenda and venue" },
            Directory.GetFiles(Path.Combine(dir, "Root", "($Inbox)")).Select(f => MimeMessage.Load(f).Subject).OrderBy(s => s));
        Assert.Empty(Directory.GetFiles(Path.Combine(dir, "Root", "($Sent)")));
        Assert.Empty(Directory.GetFiles(Path.Combine(dir, "Root", "Projects", "Alpha")));
    }

    // While the export runs its status and progress show and the dialog's choices are
    // locked; Abort, confirmed at the second mail, or closing the dialog by Cancel there, stops it
    // after that one; so does closing it at the second calendar entry, with tasks and contacts after it.
    [Theory]
    [InlineData("abortButton", "($Inbox)")]
    [InlineData("cancelButton", "($Inbox)")]
    [InlineData("cancelButton", "($Calendar)")]
    public void AbortStopsTheRunningExportAfterTheCurrentItem(string button, string folder)
    {
        int progress = 0;
        bool treeLocked = false, optionsLocked = false;
        Show(d =>
        {
            Get<Button>(d, "browseButton").PerformClick();
            Get<ComboBox>(d, "formatCombo").Text = "MSG";
            if (folder == "($Calendar)")
            {
                Option(d, "Specific Folders(s)");
                Get<TreeView>(d, "folderTree").Nodes[0].Checked = false;
                Node(d, "($Calendar)").Checked = Node(d, "($ToDo)").Checked = Node(d, "($Contacts)").Checked = true;
            }
            var status = Get<Label>(d, "statusLabel");
            status.TextChanged += (s, e) =>
            {
                if (statuses.Count != 2) return;
                progress = Get<ProgressBar>(d, "progressBar").Value;
                treeLocked = !Get<TreeView>(d, "folderTree").Enabled;
                optionsLocked = !Get<GroupBox>(d, "optionsGroup").Enabled;
                Get<Button>(d, button).PerformClick();
            };
            Get<Button>(d, "startButton").PerformClick();
        });
        MainWindow.Pump(() => false, 2000);
        var files = Directory.GetFiles(Directory.GetDirectories(root).Single(), "*", SearchOption.AllDirectories);
        if (folder == "($Calendar)")
        {
            Assert.Equal(new[] { "Data Migrated : 1", "Data Migrated : 2" }, statuses);
            Assert.Equal(2, files.Count(f => Path.GetFileName(Path.GetDirectoryName(f)) == folder));
            Assert.Equal(2, files.Length);
            return;
        }
        Assert.Equal(new[] { "Exporting Email Item: Spring review: agenda and venue", "Exporting Email Item: Budget 2024 figures" }, statuses);
        Assert.Equal(1, progress);
        Assert.True(treeLocked);
        Assert.True(optionsLocked);
        if (button == "abortButton") Assert.Contains("Are you sure to abort the NSF to PST conversion? ", messages);
        Assert.Equal(new[] { "Budget2024figures.2.MSG", "Springreviewagendaandvenue.1.MSG" }, files.Select(Path.GetFileName).OrderBy(n => n));
    }

    // An attachment that cannot be written to the temporary folder (a folder in its place)
    // does not drop the attachments after it from the mail.
    [Fact]
    public void AnUnwritableAttachmentKeepsTheOthersInTheMail()
    {
        string blocked = null;
        string dir = Export("EML", d =>
        {
            blocked = Path.Combine(d.tempPath, "2", "budget.csv");
            if (File.Exists(blocked)) File.Delete(blocked);
            Directory.CreateDirectory(blocked);
        });
        Directory.Delete(blocked);
        Assert.Contains("logo.png", MimeMessage.Load(Directory.GetFiles(Path.Combine(dir, "Root", "($Inbox)"), "Budget*").Single()).Attachments.Select(a => a.ContentDisposition.FileName));
    }
}
