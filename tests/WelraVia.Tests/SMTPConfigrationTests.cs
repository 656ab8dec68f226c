using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelraVia;
using Xunit;

// The CN→SMTP map dialog, opened from the main window's toolbar with the sample database loaded.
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
        // MainWindow.Start sets HOME, but Mono reads HOME once per process; ApplicationData, where the
        // map's SQLite file lives, follows XDG_CONFIG_HOME when it is set.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
    }

    public void Dispose()
    {
        foreach (var s in stores) s.sqlite_conn?.Dispose();
        Environment.SetEnvironmentVariable("HOME", oldHome);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldXdg);
        try { Directory.Delete(home, true); } catch { }
    }

    // Another connection to the map's SQLite file, to seed it and read it back.
    SQLData Store()
    {
        var s = new SQLData();
        s.Init();
        stores.Add(s);
        return s;
    }

    // The main window as a user starts it, with the sample database opened through its Open button.
    static Form1 StartWithSample()
    {
        var form = MainWindow.Start();
        MainWindow.Open(form, MainWindow.Sample);
        return form;
    }

    // Opens the dialog through the main window's toolbar button and runs act in it once the scan its
    // Load starts has finished; then closes it.
    static void InDialog(Form1 form, Action<SMTPConfigration> act) =>
        MainWindow.InDialog(() => MainWindow.Get<ToolStripButton>(form, "smtpButton").PerformClick(), act,
            dlg => dlg.Controls["stateLbl"].Text == "SMTP External Domain List Complete");

    static Dictionary<string, string> Shown(SMTPConfigration dlg) =>
        ((ListView)dlg.Controls["olv"]).Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text);

    static Dictionary<string, string> Stored(SQLData sql) => sql.GetSTMPCNList().ToDictionary(r => r.cn_address, r => r.smtp_address);

    // Runs the import the dialog's import button starts, on the chosen file; returns the messages it showed.
    static List<string> Import(SMTPConfigration dlg, string csv)
    {
        int before = MainWindow.Messages.Count;
        typeof(SMTPConfigration).GetField("filepath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, csv);
        dlg.LoadDataUploading(null, null);
        Application.DoEvents();
        return MainWindow.Messages.Skip(before).ToList();
    }

    [Fact]
    public void OpeningListsStoredMapAndAddsScannedNamesOnce()
    {
        var sql = Store();
        sql.AddCNSMTP(new NSSMTPCN { cn_address = "CN=Ann Lee/O=Org", smtp_address = "ann@example.com" });
        using (var form = StartWithSample())
            InDialog(form, dlg =>
            {
                Assert.Equal(new Dictionary<string, string> { ["CN=Ann Lee/O=Org"] = "ann@example.com", [Jonas] = "" }, Shown(dlg));
                Assert.Equal(Shown(dlg), Stored(sql));
            });
    }

    [Fact]
    public void EditingARowThroughTheMappingDialogStoresTheAddress()
    {
        string seen = null;
        using (var form = StartWithSample())
            InDialog(form, dlg =>
            {
                MainWindow.WhenShown<SMTPCNMapping>(m =>
                {
                    seen = m.Controls["cnTextBox"].Text;
                    m.Controls["smtpTextBox"].Text = "jonas.weber@example.com";
                    ((Button)m.Controls["okButton"]).PerformClick();
                    return true;
                });
                ((ListView)dlg.Controls["olv"]).Items[0].Selected = true;
                dlg.ColumnMapping(); // what a click or Enter on the list runs
                Assert.Equal(Jonas, seen);
                Assert.Equal("jonas.weber@example.com", Shown(dlg)[Jonas]);
            });
        Assert.Equal("jonas.weber@example.com", Stored(Store())[Jonas]);
    }

    [Fact]
    public void ImportSetsAddressesOfKnownNames()
    {
        const string pat = "CN=Pat O'Brien, Jr/O=Welra";
        Store().AddCNSMTP(new NSSMTPCN { cn_address = pat });
        string csv = Path.Combine(home, "map.csv");
        var expected = new Dictionary<string, string> { [pat] = "pat@example.com", [Jonas] = "jonas@example.com" };
        using (var form = StartWithSample())
            InDialog(form, dlg =>
            {
                // Columns in the other order, quoted fields holding a comma and a doubled quote, CRLF lines.
                File.WriteAllText(csv, "\"smtp_address\",\"cn_address\"\r\n" +
                    "\"pat@example.com\",\"" + pat + "\"\r\n" +
                    "jonas@example.com," + Jonas + "\r\n" +
                    "\"x\"\"y@example.com\",CN=Not Listed/O=Welra\r\n");
                Assert.Empty(Import(dlg, csv));
                Assert.Equal(expected, Shown(dlg));
            });
        Assert.Equal(expected, Stored(Store()));
    }

    [Fact]
    public void ExportWritesEveryRowOnceAlsoWithoutAnAddress()
    {
        Store().AddCNSMTP(new NSSMTPCN { cn_address = "CN=Ann Lee/O=Org", smtp_address = "ann@example.com" });
        string csv = Path.Combine(home, "knsf-convertor-domain-external-list.csv");
        using (var form = StartWithSample())
            InDialog(form, dlg =>
            {
                SMTPConfigration.ExportCsv(dlg.nscnList, csv); // what the export button writes
                SMTPConfigration.ExportCsv(dlg.nscnList, csv);
            });
        Assert.Equal(new[] { "\"cn_address\",\"smtp_address\"", "\"CN=Ann Lee/O=Org\",\"ann@example.com\"", "\"" + Jonas + "\",\"\"" },
            File.ReadAllLines(csv));
    }

    [Fact]
    public void MapSurvivesARestartAndReachesTheListTheMigrationsGet()
    {
        using (var form = StartWithSample())
            InDialog(form, dlg => dlg.ChangeMappingField(Jonas, "jonas@example.com"));
        using (var form = StartWithSample()) // the program started again
        {
            // Form1 hands smtpConnections to the Office 365 and IMAP migrations.
            Assert.Equal("jonas@example.com", MainWindow.Get<List<NSSMTPCN>>(form, "smtpConnections").Single().smtp_address);
            InDialog(form, dlg => Assert.Equal(new Dictionary<string, string> { [Jonas] = "jonas@example.com" }, Shown(dlg)));
        }
    }
}
