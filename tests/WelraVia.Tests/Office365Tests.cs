using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelraVia;
using Xunit;

// The Office 365 / Exchange migration dialog, opened from the main window's toolbar on a database opened through
// Open. The EWS stand-in keeps the mailbox in EWS_STANDIN_DIR, read back here.
public class Office365Tests : IDisposable
{
    const string Done = "File exported successfully !!";
    readonly string root = Path.Combine(Path.GetTempPath(), "o365-" + Guid.NewGuid().ToString("N"));
    readonly string ews, oldXdg = Env("XDG_CONFIG_HOME"), oldEws = Env("EWS_STANDIN_DIR");
    int before;

    static string Env(string name) => Environment.GetEnvironmentVariable(name);

    public Office365Tests()
    {
        ews = Path.Combine(root, "ews");
        Directory.CreateDirectory(ews);
        File.WriteAllText(Path.Combine(ews, "users.txt"), "anna@example.com:secret\n");
        // The CN→SMTP map's SQLite file follows XDG_CONFIG_HOME.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, ".config"));
        Environment.SetEnvironmentVariable("EWS_STANDIN_DIR", ews);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldXdg);
        Environment.SetEnvironmentVariable("EWS_STANDIN_DIR", oldEws);
        try { Directory.Delete(root, true); } catch { }
    }

    // The message boxes shown since the dialog opened, answered by the main window's watcher.
    List<string> boxes => MainWindow.MessagesSince(before);

    // Starts the main window, opens the database through Open and runs steps in the dialog its toolbar button opens.
    void InDialog(string nsf, Action<Office365> steps) =>
        MainWindow.FromToolbar<Office365>(nsf, "office365Button", dlg => { before = MainWindow.Messages.Count; steps(dlg); });

    static readonly string Sample = MainWindow.Sample;

    static T Find<T>(Office365 dlg, string name) where T : Control => (T)dlg.Controls.Find(name, true).Single();

    bool Shown(string text) => boxes.Contains(text);

    // Fills in what the dialog asks for and presses "Next", which logs in and, once logged in, starts the migration.
    static void LogIn(Office365 dlg, string user, string password, bool onPremises = false)
    {
        if (onPremises)
        {
            Find<RadioButton>(dlg, "radioNormalLogin").Checked = true;
            Find<TextBox>(dlg, "textBoxHost").Text = "mail.example.com";
            Find<ComboBox>(dlg, "cbVersion").SelectedItem = "Exchange2010_SP2";
        }
        Find<TextBox>(dlg, "UserTextBox").Text = user;
        Find<TextBox>(dlg, "PasswordTextBox").Text = password;
        Find<Button>(dlg, "LoginButton").PerformClick();
    }

    string Mailbox(params string[] path) => Path.Combine(new[] { ews, "anna@example.com", "mail.nsf", "Root" }.Concat(path).ToArray());

    [Fact]
    public void ShowsTheDatabaseFoldersTickedAndTickingAFolderTicksItsSubfolders()
    {
        InDialog(Sample, dlg =>
        {
            var head = Find<TreeView>(dlg, "TreeViewNotesDB").Nodes.Cast<TreeNode>().Single();
            Assert.Equal(Sample, head.Text);
            var rootNode = head.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(new[] { "($Inbox)", "($Sent)", "($Drafts)", "($Calendar)", "($ToDo)", "($Contacts)", "($Journal)", "Archive", "Projects" },
                rootNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
            var projects = rootNode.Nodes.Cast<TreeNode>().Last();
            var alpha = projects.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Alpha", alpha.Text);
            Assert.True(head.Checked && rootNode.Nodes.Cast<TreeNode>().All(n => n.Checked) && alpha.Checked);
            projects.Checked = false;
            Assert.False(alpha.Checked);
            projects.Checked = true;
            Assert.True(alpha.Checked);
        });
    }

    [Fact]
    public void RefusesAWrongPasswordOrUnknownUserWithTheServersErrorAndAGoodLoginShowsLoggedIn()
    {
        InDialog(Sample, dlg =>
        {
            LogIn(dlg, "bob@example.com", "secret", onPremises: true);
            Find<RadioButton>(dlg, "radioButtonDomain").Checked = true; // Office 365
            LogIn(dlg, "anna@example.com", "wrong");
            MainWindow.Pump(() => false, 2000); // room for an export that should not have started
            Assert.Equal(2, boxes.Count(b => b.Contains("(401) Unauthorized")));
            Assert.False(Shown(Done));
            Assert.Equal("Not Logged In", Find<Label>(dlg, "exchangeStatusLabel").Text);

            // The same dialog then takes the right password; with no folder ticked nothing is migrated.
            Find<TreeView>(dlg, "TreeViewNotesDB").Nodes[0].Checked = false;
            LogIn(dlg, "anna@example.com", "secret");
            Assert.Equal("Logged In..", Find<Label>(dlg, "exchangeStatusLabel").Text);
            MainWindow.Pump(() => Shown(Done), 30000);
            Assert.False(Directory.Exists(Mailbox()));
        });
    }

    [Fact]
    public void MigratesTheTickedFoldersIntoTheMailboxByKindWithMappedRecipients()
    {
        var sql = new SQLData(); // the CN→SMTP list handed to the dialog
        sql.Init();
        sql.AddCNSMTP(new NSSMTPCN { cn_address = "CN=Anna Berg/O=Welra", smtp_address = "anna.berg@welra.example" });
        sql.sqlite_conn.Dispose();
        InDialog(Sample, dlg =>
        {
            Find<CheckBox>(dlg, "checkBoxUnmappedEmployee").Checked = true; // apply the CN→SMTP list
            LogIn(dlg, "anna@example.com", "secret");
            MainWindow.Pump(() => Shown(Done), 30000);
            Assert.Equal(new[] { Done }, boxes);
        });

        string Class(params string[] folder) => File.ReadAllLines(Path.Combine(Mailbox(folder), ".folder"))[1];
        Assert.Equal(new[] { "IPF.Note", "IPF.Contact", "IPF.Appointment", "IPF.Task", "IPF.Note" },
            new[] { Class("($Inbox)"), Class("($Contacts)"), Class("($Calendar)"), Class("($ToDo)"), Class("Projects", "Alpha") });

        var rich = MimeKit.MimeMessage.Load(Mailbox("($Inbox)", "Budget 2024 figures.eml"));
        Assert.Contains("attached are the budget figures", rich.TextBody);
        Assert.Contains("anna.berg@welra.example", rich.To.Mailboxes.Select(m => m.Address));
        Assert.Equal(new DateTimeOffset(2024, 3, 5, 13, 2, 0, TimeSpan.Zero), rich.Date.ToUniversalTime());
        Assert.Equal(new[] { "budget.csv", "logo.png" }, rich.Attachments.Select(a => a.ContentDisposition.FileName));
        Assert.Contains("<b>12 March</b>", MimeKit.MimeMessage.Load(Mailbox("($Inbox)", "Spring review_ agenda and venue.eml")).HtmlBody);
        Assert.Contains("<b>Project Alpha</b>", MimeKit.MimeMessage.Load(Mailbox("Projects", "Alpha", "Project Alpha_ plan.eml")).HtmlBody);

        string cards = string.Concat(Directory.GetFiles(Mailbox("($Contacts)"), "*.vcf").Select(File.ReadAllText));
        Assert.Contains("EMAIL;TYPE=INTERNET;X-NAME=\"Maria Santos\":maria.santos@example.com", cards);
        Assert.Contains("ROLE:Engineer", cards);
        Assert.DoesNotContain("N:Engineer", cards);
        Assert.True(File.Exists(Mailbox("($Contacts)", "Maria Santos (attachments)", "maria.vcf")));
        string appointment = File.ReadAllText(Mailbox("($Calendar)", "Spring review.ics"));
        Assert.Contains("DTSTART:20240312T", appointment);
        Assert.Contains("LOCATION:Hotel Lindenhof\\, room Birch", appointment);
        Assert.True(File.Exists(Mailbox("($Calendar)", "Spring review (attachments)", "venue.txt")));
        Assert.Contains("DUE:20240311T", File.ReadAllText(Mailbox("($ToDo)", "Prepare Q1 slides.ics")));
        Assert.DoesNotContain("DUE:2024", File.ReadAllText(Mailbox("($ToDo)", "Renew the parking permit.ics"))); // after a dated task
    }

    // A parent folder listed after its subfolder gets the tree node that already stands for it; an OU name of the
    // built-in organisation becomes an address of its mail domain.
    [Fact]
    public void ParentFolderAfterItsSubfolderAndOrganisationUnitNamesMigrate()
    {
        string nsf = Path.Combine(root, "nest.nsf");
        File.WriteAllText(nsf, "<database><view title='Projects\\Alpha' docs='a'/><view title='Projects' docs='p'/>"
            + "<document id='a'><item name='Subject'><text>Alpha</text></item><item name='SendTo'><text>CN=ilund/OU=Notes/O=dalvira</text></item></document>"
            + "<document id='p'><item name='Subject'><text>Parent</text></item></document></database>");
        InDialog(nsf, dlg =>
        {
            LogIn(dlg, "anna@example.com", "secret");
            MainWindow.Pump(() => boxes.Any(), 30000);
            Assert.Equal(new[] { Done }, boxes);
        });
        string box = Path.Combine(ews, "anna@example.com", "nest.nsf", "Root", "Projects");
        Assert.Equal("ilund@dalvira.com", MimeKit.MimeMessage.Load(Path.Combine(box, "Alpha", "Alpha.eml")).To.Mailboxes.Single().Address);
        Assert.True(File.Exists(Path.Combine(box, "Parent.eml")));
    }

    [Fact]
    public void TheSmtpLinkOpensTheMappingDialogOnce()
    {
        InDialog(Sample, dlg => Assert.Equal(1, MainWindow.ClickLink<SMTPConfigration>(Find<LinkLabel>(dlg, "linkSMTP"))));
    }

    // Trial caps as coded, with the main window's SoftwareAs: calendar and task views stop at 30, mail goes whole.
    [Fact]
    public void TrialCapsStopTasksAtThirtyButNotMail()
    {
        var n = Enumerable.Range(1, 31);
        string nsf = Path.Combine(root, "caps.nsf");
        File.WriteAllText(nsf, "<database><view title='($ToDo)' docs='" + string.Join(" ", n.Select(i => "t" + i)) + "'/><view title='($Inbox)' docs='"
            + string.Join(" ", n.Select(i => "m" + i)) + "'/>" + string.Concat(n.Select(i => $"<document id='t{i}'><item name='Subject'><text>Task {i}</text></item></document>"
            + $"<document id='m{i}'><item name='Subject'><text>Mail {i}</text></item></document>")) + "</database>");
        InDialog(nsf, dlg =>
        {
            LogIn(dlg, "anna@example.com", "secret");
            MainWindow.Pump(() => Shown(Done), 30000);
        });
        string box = Path.Combine(ews, "anna@example.com", "caps.nsf", "Root");
        Assert.Equal(30, Directory.GetFiles(Path.Combine(box, "($ToDo)"), "*.ics").Length);
        Assert.Equal(31, Directory.GetFiles(Path.Combine(box, "($Inbox)"), "*.eml").Length);
    }
}
