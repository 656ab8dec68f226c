using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;
using WelraVia;
using Xunit;

// The IMAP migration dialog against a real Dovecot on 127.0.0.1:10143/10993 (.ci/run starts one; if
// none listens, the fixture starts tests/dovecot/dovecot.sh). Any address logs in with "secret", so
// each test uses a fresh address and so a fresh mailbox.
public class GMailMigrationTests : IClassFixture<GMailMigrationTests.Dovecot>, IDisposable
{
    static readonly string Repo = MainWindow.Repo, Sample = MainWindow.Sample;

    public class Dovecot : IDisposable
    {
        readonly string dir;
        public Dovecot()
        {
            try { new TcpClient("127.0.0.1", 10143).Close(); return; } catch (SocketException) { }
            dir = Path.Combine(Path.GetTempPath(), "dovecot-" + Guid.NewGuid().ToString("N"));
            Script("start");
        }
        void Script(string verb) => Process.Start(new ProcessStartInfo("bash", $"{Repo}/tests/dovecot/dovecot.sh {verb} {dir}") { UseShellExecute = false }).WaitForExit();
        public void Dispose() { if (dir != null) { Script("stop"); Directory.Delete(dir, true); } }
    }

    readonly string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string temp = Path.Combine(Path.GetTempPath(), "gmail-test-" + Guid.NewGuid().ToString("N"));
    readonly string user = "t" + Guid.NewGuid().ToString("N") + "@example.com";
    int firstMessage;

    // The message boxes shown since the dialog opened, answered by the main window's watcher.
    List<string> shown => MainWindow.MessagesSince(firstMessage);

    public GMailMigrationTests()
    {
        Directory.CreateDirectory(temp);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", temp);   // the CN→SMTP map's SQLite file
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        Directory.Delete(temp, true);
    }

    // Starts the main window, opens the database through Open and runs each step in the dialog its
    // toolbar's IMAP button opens, the dialog opened anew for each.
    void Run(string nsf, params Action<GMailMigration>[] steps) =>
        MainWindow.FromToolbar(nsf, "gmailButton", steps.Select(step => (Action<GMailMigration>)(f => { firstMessage = MainWindow.Messages.Count; step(f); })).ToArray());

    static T Get<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

    string Connect(Form f, string user, string password = "secret", string port = "10143", string security = "None")
    {
        Get<TextBox>(f, "txt_imap_server").Text = "127.0.0.1";
        Get<TextBox>(f, "txt_imap_user").Text = user;
        Get<TextBox>(f, "txt_imap_password").Text = password;
        Get<TextBox>(f, "txt_imap_port").Text = port;
        Get<ComboBox>(f, "cmbSecurityType").SelectedItem = security;
        int before = shown.Count;
        Get<Button>(f, "btnIMAPConnect").PerformClick();
        return shown.Count > before ? shown.Last() : Get<Label>(f, "lblConnectionStatus").Text;
    }

    void Migrate(Form f)
    {
        int before = shown.Count;
        Get<Button>(f, "btnStartMigration").PerformClick();
        MainWindow.Pump(() => shown.Count > before, 60000);
        Assert.Equal("Completed.", shown.Last());
    }

    ImapClient Mailbox()
    {
        var imap = new ImapClient();
        imap.Connect("127.0.0.1", 10143, SecureSocketOptions.None);
        imap.Authenticate(user, "secret");
        return imap;
    }

    static List<MimeMessage> Messages(ImapClient imap, string folder)
    {
        var f = imap.GetFolder(folder);
        f.Open(FolderAccess.ReadOnly);
        return Enumerable.Range(0, f.Count).Select(i => f.GetMessage(i)).ToList();
    }

    [Fact]
    public void ConnectRefusesEmptyFieldsAndBadUserAndShowsWhyAWrongPasswordFails() => Run(Sample, f =>
    {
        Assert.Equal("Enter valid user name.", Connect(f, ""));
        Assert.Equal("Password can not left empty.", Connect(f, user, ""));
        Assert.Equal("Please enter valid email id.", Connect(f, "anna.berg"));
        Assert.Equal("Kindly Enter Port", Connect(f, user, port: ""));
        Assert.Equal("Fail To Connect.\n Reason :  Authentication failed..", Connect(f, user, "wrong"));
        Assert.Equal("Not Connected", Get<Label>(f, "lblConnectionStatus").Text);
        Assert.Equal("Connected", Connect(f, user));
        Assert.False(Get<GroupBox>(f, "gpbIMAPCredentials").Enabled);
    });

    [Fact]
    public void SecurityChoicesReachTheServerAsNamed() => Run(Sample,
        f => Assert.Equal("Connected", Connect(f, user, port: "10993", security: "SSL (Always)")),            // TLS on connect
        f => Assert.Equal("Connected", Connect(f, user, port: "10143", security: "TLS (If Available)")),      // STARTTLS
        f => Assert.StartsWith("Fail To Connect.", Connect(f, user, port: "10143", security: "SSL (Always)")));

    [Fact]
    public void MigratesTickedFoldersWithHeadersBodyAndAttachmentsIntoFoldersFoundAgainOnASecondRun()
    {
        var sql = new SQLData(); // the CN→SMTP map the main window reads at its start
        sql.Init();
        sql.AddCNSMTP(new NSSMTPCN { cn_address = "CN=Anna Berg/O=Welra", smtp_address = "anna.berg@welra.example" });
        sql.sqlite_conn.Dispose();
        Run(Sample, f =>
        {
            var tree = Get<TreeView>(f, "trvFolders");
            tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Archive").Checked = false;
            Get<CheckBox>(f, "chkUseSmtpMap").Checked = true;   // names through the CN-SMTP list
            var status = new List<string>();
            Get<Label>(f, "lblStatus").TextChanged += (s, e) => status.Add(((Label)s).Text);
            Assert.Equal("Connected", Connect(f, user));
            Migrate(f);
            Assert.Contains("Mmigrating Item : Spring review: agenda and venue", status);
            Assert.Equal("Completed.", Get<Label>(f, "lblStatus").Text);

            using (var imap = Mailbox())
            {
                var inbox = Messages(imap, "mail.nsf/Root/($Inbox)");
                Assert.Equal(3, inbox.Count);
                var m = inbox.Single(x => x.Subject == "Spring review: agenda and venue");
                Assert.Equal(new DateTimeOffset(2024, 3, 4, 9, 15, 0, TimeSpan.FromHours(1)), m.Date);
                Assert.Equal("lena.hoffmann@example.org", m.From.Mailboxes.Single().Address);
                Assert.Equal("anna.berg@welra.example", m.To.Mailboxes.Single().Address);
                Assert.Contains("carl.lind@example.net", m.Cc.Mailboxes.Select(x => x.Address));
                Assert.Contains("12 March", m.HtmlBody);
                var file = (MimePart)m.Attachments.Single();
                Assert.Equal("agenda.txt", file.FileName);
                var bytes = new MemoryStream();
                file.Content.DecodeTo(bytes);
                Assert.StartsWith("Spring review - agenda", System.Text.Encoding.ASCII.GetString(bytes.ToArray()));
                Assert.Single(Messages(imap, "mail.nsf/Root/Projects/Alpha"));
                Assert.Throws<FolderNotFoundException>(() => imap.GetFolder("mail.nsf/Root/Archive"));
            }

            Migrate(f);
            using (var imap = Mailbox())
            {
                Assert.Equal(6, Messages(imap, "mail.nsf/Root/($Inbox)").Count);
                var names = imap.GetFolder("mail.nsf/Root").GetSubfolders().Select(x => x.Name).OrderBy(x => x, StringComparer.Ordinal);
                Assert.Equal(new[] { "($Calendar)", "($Contacts)", "($Drafts)", "($Inbox)", "($Journal)", "($Sent)", "($ToDo)", "Projects" }, names);
            }
        });
    }

    [Fact]
    public void DateFilterMigratesOnlyMailOfTheChosenDates() => Run(Sample, f =>
    {
        Get<CheckBox>(f, "chkDateFilter").Checked = true;
        Get<DateTimePicker>(f, "dtFromDate").Value = new DateTime(2024, 3, 1);
        Get<DateTimePicker>(f, "dtToDate").Value = new DateTime(2024, 3, 5, 23, 0, 0);
        Assert.Equal("Connected", Connect(f, user));
        Migrate(f);
        using (var imap = Mailbox())
        {
            Assert.Equal(new[] { "Budget 2024 figures", "Spring review: agenda and venue" },
                Messages(imap, "mail.nsf/Root/($Inbox)").Select(m => m.Subject).OrderBy(s => s));
            Assert.Empty(Messages(imap, "mail.nsf/Root/Archive"));
        }
    });

    // A parent folder listed after its subfolder gets the tree node that already stands for it; a plain-text body stays text.
    [Fact]
    public void ParentFolderAfterItsSubfolderAndAPlainTextBodyMigrate()
    {
        string nsf = Path.Combine(temp, "nest.nsf");
        File.WriteAllText(nsf, "<database><view title='Projects\\Alpha' docs='a'/><view title='Projects' docs='p'/>"
            + "<document id='a'><item name='Subject'><text>Alpha</text></item><item name='Body'><text>Plain body</text></item></document>"
            + "<document id='p'><item name='Subject'><text>Parent</text></item></document></database>");
        Run(nsf, f =>
        {
            Assert.Equal("Connected", Connect(f, user));
            Migrate(f);
        });
        using (var imap = Mailbox())
        {
            Assert.Equal("Plain body", Messages(imap, "nest.nsf/Root/Projects/Alpha").Single().TextBody.Trim());
            Assert.Equal("Parent", Messages(imap, "nest.nsf/Root/Projects").Single().Subject);
        }
    }

    [Fact]
    public void SmtpLinkOpensTheMappingDialogOnce() => Run(Sample, f =>
    {
        Assert.Equal(1, MainWindow.ClickLink<SMTPConfigration>(Get<LinkLabel>(f, "lnkSMTP")));
        Assert.Empty(shown);
    });

    [Fact]
    public void TrialCapAsCodedLeavesAViewWholeForTheEditionFormOnePasses()
    {
        string nsf = Path.Combine(temp, "big.nsf");
        var ids = Enumerable.Range(1, 31).Select(i => "d" + i).ToList();
        File.WriteAllText(nsf, "<database title='big'><view title='Big' docs='" + string.Join(" ", ids) + "'/>"
            + string.Concat(ids.Select(i => $"<document id='{i}'><item name='Subject'><text>{i}</text></item></document>")) + "</database>");
        Run(nsf, f =>
        {
            Assert.Equal("Connected", Connect(f, user));
            Migrate(f);
        });
        using (var imap = Mailbox())
            Assert.Equal(31, Messages(imap, "big.nsf/Root/Big").Count);
    }
}
