using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelraVia;
using Xunit;

// The CN→SMTP map dialog, opened as Form1 opens it: the opened databases and a SQLData after Init().
public class SMTPConfigrationTests : IDisposable
{
    const string Jonas = "CN=Jonas Weber/OU=Sales/O=Welra"; // Principal of a sample mail
    readonly string home = Path.Combine(Path.GetTempPath(), "smtpcfg-" + Guid.NewGuid().ToString("N"));
    readonly string oldHome = Environment.GetEnvironmentVariable("HOME");
    readonly string oldXdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly List<SQLData> stores = new List<SQLData>();

    public SMTPConfigrationTests()
    {
        Directory.CreateDirectory(home);
        Environment.SetEnvironmentVariable("HOME", home);
        // Mono reads HOME once per process; ApplicationData follows XDG_CONFIG_HOME when it is set.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
    }

    public void Dispose()
    {
        foreach (var s in stores) s.sqlite_conn?.Dispose();
        Environment.SetEnvironmentVariable("HOME", oldHome);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldXdg);
        try { Directory.Delete(home, true); } catch { }
    }

    // Form1_Load: new SQLData() then Init(); a program restart is a new one on the same file.
    SQLData Store()
    {
        var s = new SQLData();
        s.Init();
        stores.Add(s);
        return s;
    }

    // As Form1's loader opens a database and as smtpServerToolStripMenuItem_Click opens the dialog;
    // returns once the scan that Load starts has finished.
    static SMTPConfigration Open(SQLData sql)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory, path;
        while (!File.Exists(path = Path.Combine(dir, "stubs", "Domino", "sample", "mail.nsf"))) dir = Path.GetDirectoryName(dir);
        var session = new Domino.NotesSessionClass();
        session.Initialize("");
        var item = new sourceFileList { FilePath = path, FileName = Path.GetFileName(path), session = session };
        item.exporter = session.CreateDXLExporter();
        item.database = session.GetDatabase("", path, false);
        var dlg = new SMTPConfigration { sourceFileListData = new List<sourceFileList> { item }, sqldata = sql };
        dlg.Show();
        var until = DateTime.Now.AddSeconds(20);
        while (dlg.Controls["stateLbl"].Text != "SMTP External Domain List Complete" && DateTime.Now < until) Application.DoEvents();
        Application.DoEvents();
        return dlg;
    }

    static Dictionary<string, string> Shown(SMTPConfigration dlg) =>
        ((ListView)dlg.Controls["olv"]).Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text);

    static Dictionary<string, string> Stored(SQLData sql) => sql.GetSTMPCNList().ToDictionary(r => r.cn_address, r => r.smtp_address);

    // Runs the import the dialog's import button starts, on the chosen file; returns the message boxes it showed.
    static int Import(SMTPConfigration dlg, string csv)
    {
        int boxes = 0;
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != dlg && f.Visible).ToList()) { boxes++; f.Close(); }
        };
        typeof(SMTPConfigration).GetField("filepath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, csv);
        timer.Start();
        dlg.LoadDataUploading(null, null);
        timer.Dispose();
        Application.DoEvents();
        return boxes;
    }

    [Fact]
    public void OpeningListsStoredMapAndAddsScannedNamesOnce()
    {
        var sql = Store();
        sql.AddCNSMTP(new NSSMTPCN { cn_address = "CN=Ann Lee/O=Org", smtp_address = "ann@example.com" });
        using (var dlg = Open(sql))
        {
            Assert.Equal(new Dictionary<string, string> { ["CN=Ann Lee/O=Org"] = "ann@example.com", [Jonas] = "" }, Shown(dlg));
            Assert.Equal(Shown(dlg), Stored(sql));
        }
    }

    [Fact]
    public void EditingARowThroughTheMappingDialogStoresTheAddress()
    {
        var sql = Store();
        using (var dlg = Open(sql))
        {
            string seen = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var m = Application.OpenForms.OfType<SMTPCNMapping>().FirstOrDefault();
                if (m == null) return;
                timer.Stop();
                seen = m.Controls["cnTextBox"].Text;
                m.Controls["smtpTextBox"].Text = "jonas.weber@example.com";
                ((Button)m.Controls["okButton"]).PerformClick();
            };
            timer.Start();
            ((ListView)dlg.Controls["olv"]).Items[0].Selected = true;
            dlg.ColumnMapping(); // what a click or Enter on the list runs
            timer.Dispose();
            Assert.Equal(Jonas, seen);
            Assert.Equal("jonas.weber@example.com", Shown(dlg)[Jonas]);
            Assert.Equal("jonas.weber@example.com", Stored(sql)[Jonas]);
        }
    }

    [Fact]
    public void ImportSetsAddressesOfKnownNamesAndRefusesAFileWithoutTheHeaders()
    {
        var sql = Store();
        const string pat = "CN=Pat O'Brien, Jr/O=Welra";
        sql.AddCNSMTP(new NSSMTPCN { cn_address = pat });
        using (var dlg = Open(sql))
        {
            string csv = Path.Combine(home, "map.csv");
            // Columns in the other order, quoted fields holding a comma and a doubled quote, CRLF lines.
            File.WriteAllText(csv, "\"smtp_address\",\"cn_address\"\r\n" +
                "\"pat@example.com\",\"" + pat + "\"\r\n" +
                "jonas@example.com," + Jonas + "\r\n" +
                "\"x\"\"y@example.com\",CN=Not Listed/O=Welra\r\n");
            Assert.Equal(0, Import(dlg, csv));
            var expected = new Dictionary<string, string> { [pat] = "pat@example.com", [Jonas] = "jonas@example.com" };
            Assert.Equal(expected, Shown(dlg));
            Assert.Equal(expected, Stored(sql));

            File.WriteAllText(csv, "name,email\n" + Jonas + ",other@example.com\n");
            Assert.Equal(1, Import(dlg, csv));
            Assert.Equal(expected, Stored(sql));
        }
    }

    [Fact]
    public void ExportWritesEveryRowOnceAlsoWithoutAnAddress()
    {
        var sql = Store();
        sql.AddCNSMTP(new NSSMTPCN { cn_address = "CN=Ann Lee/O=Org", smtp_address = "ann@example.com" });
        using (var dlg = Open(sql))
        {
            string csv = Path.Combine(home, "knsf-convertor-domain-external-list.csv");
            SMTPConfigration.ExportCsv(dlg.nscnList, csv); // what the export button writes
            SMTPConfigration.ExportCsv(dlg.nscnList, csv);
            Assert.Equal(new[] { "\"cn_address\",\"smtp_address\"", "\"CN=Ann Lee/O=Org\",\"ann@example.com\"", "\"" + Jonas + "\",\"\"" },
                File.ReadAllLines(csv));
        }
    }

    [Fact]
    public void MapSurvivesARestart()
    {
        using (var dlg = Open(Store()))
            dlg.ChangeMappingField(Jonas, "jonas@example.com");
        var sql = Store(); // the program started again
        Assert.Equal("jonas@example.com", sql.GetSTMPCNList().Single().smtp_address); // the list Form1 hands the migrations
        using (var dlg = Open(sql))
            Assert.Equal(new Dictionary<string, string> { [Jonas] = "jonas@example.com" }, Shown(dlg));
    }
}
