using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Ui;

/// <summary>
/// The GSM modem stand-in (stubs/Modem/gsm_modem.py) on a link of this test run's own; Mono opens it
/// with bin/ptylines.so preloaded (tests/run.sh). Status reports come 0.3 s after a message is sent.
/// </summary>
public sealed class ModemStandIn : IDisposable
{
    /// <summary>
    /// The process id keeps concurrent runs off each other's device link.
    /// </summary>
    public readonly string Link = "/tmp/gsm-modem-test-" + Process.GetCurrentProcess().Id;
    private readonly Process process;

    public ModemStandIn()
    {
        string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../stubs/Modem/gsm_modem.py"));
        process = Process.Start(new ProcessStartInfo("python3", string.Format(
            "\"{0}\" --link {1} --control {1}.ctl --log {1}.log --report-delay 0.3", script, Link)) { UseShellExecute = false });
        // Waits up to 5 s (50 × 100 ms) for the script's control file, then goes on regardless.
        for (int i = 0; i < 50 && !File.Exists(Link + ".ctl"); i++)
        {
            Thread.Sleep(100);
        }
    }

    /// <summary>A control line: "SMS number text" or "STATUS hex".</summary>
    public void Control(string line)
    {
        // FileMode.Open writes to the script's existing control file and fails if it is not there;
        // one line per call, ended by "\n".
        using (StreamWriter writer = new StreamWriter(new FileStream(Link + ".ctl", FileMode.Open, FileAccess.Write)))
        {
            writer.Write(line + "\n");
        }
    }

    /// <summary>
    /// gateway.conf with this machine's database and one active port, at this stand-in (the port list
    /// lives on in the test process, so ports 2 and 3 are set inactive).
    /// </summary>
    public void WriteConfig()
    {
        File.WriteAllLines(Path.Combine(AppConfig.AppPaths.appData, "gateway.conf"), new[] {
            "TARGET.HOST=127.0.0.1", "TARGET.USER=tester", "TARGET.PASS=gateway",
            "TARGET.WORD=" + CryptoHelper.EncryptString("tester"),
            "PORT.1.PORT=" + Link, "PORT.1.BAUDRATE=115200", "PORT.1.RETRY=1",
            "PORT.2.ACTIVE=False", "PORT.3.ACTIVE=False" });
    }

    public string SentLog()
    {
        // Empty until the script has logged a sent message.
        return File.Exists(Link + ".log") ? File.ReadAllText(Link + ".log") : "";
    }

    public void Dispose()
    {
        // Waits for the exit so the files are released before they are deleted.
        process.Kill();
        process.WaitForExit();
        foreach (string path in new[] { Link, Link + ".ctl", Link + ".log" })
        {
            File.Delete(path);
        }
    }
}

/// <summary>
/// Gateway jobs G2 (modem half) and G3: MessageDispatcher and the real ChannelWorker against the
/// modem stand-in, from the console's configured start.
/// </summary>
public class ModemTests : IClassFixture<ModemStandIn>
{
    private readonly ModemStandIn modem;

    public ModemTests(ModemStandIn modem)
    {
        this.modem = modem;
    }

    /// <summary>
    /// Starts the console on the stand-in's port; Shown brings the channel up (connect, configure,
    /// identify).
    /// </summary>
    private RecordRepository StartConsole()
    {
        modem.WriteConfig();
        RecordRepository console = new RecordRepository();
        console.Show();
        // Ready means port 0 is up and the state box has text.
        Assert.True(PumpUntil(() => AppConfig.EntryList.Items().Get(0).IsReady() && StateBox(console).Text.Length > 0));
        return console;
    }

    private static GatewayForm Main(RecordRepository console)
    {
        return console.MdiChildren.OfType<GatewayForm>().Single();
    }

    private static TextBox StateBox(RecordRepository console)
    {
        return (TextBox)typeof(GatewayForm).GetField("txtFromState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main(console));
    }

    private static string[] LogTexts(RecordRepository console)
    {
        // Text and Detail are joined by a space, so an entry with empty detail ends in a space.
        return Main(console).Controls.OfType<LogListBox>().Single().Items.Cast<LogEntry>().Select(e => e.Text + " " + e.Detail).ToArray();
    }

    private static MessageDispatcher Dispatcher(RecordRepository console)
    {
        return (MessageDispatcher)typeof(RecordRepository).GetField("dispatcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(console);
    }

    private static Button MainButton(RecordRepository console, string text)
    {
        return Main(console).Controls.OfType<Button>().Single(b => b.Text == text);
    }

    [Fact]
    public void ChannelComesUpIdentifiedWithItsStateShown()
    {
        RecordRepository console = StartConsole();
        try
        {
            Assert.True(AppSettings.FeatureFlags.ModemsConnected);
            // Operator and signal from the modem, then the state suffix.
            Assert.StartsWith("51010 20,99", StateBox(console).Text);
            // The trailing space is the empty detail, not part of the baud rate.
            Assert.Contains(LogTexts(console), t => t.EndsWith("115200 "));
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void ConnectQueriesTheModemAndReadsWaitingMessages()
    {
        // Arrives while no CNMI is set: it waits in the SIM unannounced.
        modem.Control("SMS +6285700001111 cek#nis#1234#jadwal");
        RecordRepository console = StartConsole();
        try
        {
            AppSettings.FeatureFlags.DatabaseConnected = true;  // the database side is up
            Button connect = MainButton(console, "(2) CONNECT");
            // PerformClick does nothing on a disabled button, so it is enabled by hand.
            connect.Enabled = true;
            connect.PerformClick();
            // The button is enabled again once the connect sequence is over.
            Assert.True(PumpUntil(() => connect.Enabled));
            Assert.Contains("+CSQ: 20,99 ", LogTexts(console));
            Assert.True(PumpUntil(() => LogTexts(console).Contains("+6285700001111 cek#nis#1234#jadwal")));
            // One message waited on the SIM, so the count is 1.
            Assert.Equal("1", Main(console).Controls["txtTotalOut"].Text);
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void RoutedMessageIsSentLoggedAndItsStatusReportShown()
    {
        RecordRepository console = StartConsole();
        try
        {
            // Set before routing, so the report for this send carries status 00, 0.3 s after
            // sending.
            modem.Control("STATUS 00");
            Dispatcher(console).RouteMessage("+6281234567", "Tagihan bulan Desember", 42);
            GatewayReportForm report = console.MdiChildren.OfType<GatewayReportForm>().Single();
            Assert.True(PumpUntil(() => report.ResultsList.Items.Count > 0));
            // The script logs each sent message as tab-separated fields, number then text.
            Assert.Contains("\t+6281234567\tTagihan bulan Desember\n", modem.SentLog());
            Assert.Equal("1", Main(console).Controls["txtSent"].Text);
            Assert.Equal(1, console.MdiChildren.OfType<HistoryForm>().Single().ResultsList.Items.Count);
            ListViewItem row = report.ResultsList.Items[0];
            Assert.Equal("+6281234567", row.SubItems[2].Text);
            Assert.Equal("Message received OK", row.SubItems[3].Text);
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void ReceivedMessageIsCountedAndPassedOn()
    {
        RecordRepository console = StartConsole();
        try
        {
            modem.Control("SMS +6281311112222 cek#nis#1234#ultah");
            Assert.True(PumpUntil(() => LogTexts(console).Contains("+6281311112222 cek#nis#1234#ultah")));
            Assert.Equal("1", Main(console).Controls["txtTotalOut"].Text);
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void StartStopsTheChannel()
    {
        RecordRepository console = StartConsole();
        try
        {
            Button start = MainButton(console, "START");
            start.Enabled = true;
            // Start asks for confirmation first; OK lets it stop the channel.
            AnswerNextMessageBox(DialogResult.OK);
            start.PerformClick();
            Assert.True(PumpUntil(() => !AppSettings.FeatureFlags.ModemsConnected));
            Assert.False(AppConfig.EntryList.Items().Get(0).IsReady());
        }
        finally
        {
            Exit(console);
        }
    }

    [Theory]
    [InlineData("00", RecordStatus.Ok, "Message received OK")]
    [InlineData("21", RecordStatus.TempError, "Status Updated")]
    [InlineData("40", RecordStatus.Undelivered, "Not Delivered")]
    [InlineData("60", RecordStatus.Undelivered, "Cancelled")]
    public void StatusReportReadsEachGsmStatusRange(string status, RecordStatus expected, string text)
    {
        // The last two hex digits are the status byte under test; 00 reads as OK, 21 as a
        // temporary error, 40 and 60 as undelivered.
        EncodedRecord record = new EncodedRecord("0691261801000006050A9126183254766221312103508262213121035082" + status, 0, null);
        Assert.Equal(expected, record.GetStatus());
        Assert.Equal(text, record.StatusText);
        Assert.Equal("+6281234567", record.Recipient);
        Assert.Equal(new DateTime(2026, 12, 13, 12, 30, 5), record.GetDischargeTime());
    }

    [Fact]
    public void StatusReportKeepsANationalNumberWithoutPlus()
    {
        // This number is kept as given, without a leading "+".
        EncodedRecord record = new EncodedRecord("0691261801000006050C81802189674523622131210350826221312103508200", 0, null);
        Assert.Equal("081298765432", record.Recipient);
    }
}
