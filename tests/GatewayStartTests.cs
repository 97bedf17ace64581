using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Ui;

/// <summary>
/// Gateway jobs G1 (start), G7 (options), G8 (exit) and the Main window's PREPARE, driven through
/// RecordRepository and its windows.
/// </summary>
public class GatewayStartTests
{
    private static readonly string ConfPath = Path.Combine(AppConfig.AppPaths.appData, "gateway.conf");

    // Three ports with the second one inactive, as gateway.conf allows.
    private static void WriteConfig()
    {
        File.WriteAllLines(ConfPath, new[] {
            "TARGET.HOST=127.0.0.1", "TARGET.USER=tester", "TARGET.PASS=gateway",
            "TARGET.WORD=" + CryptoHelper.EncryptString("tester"),
            "PORT.1.PORT=/tmp/gsm-modem0", "PORT.1.BAUDRATE=115200", "PORT.1.RETRY=3",
            "PORT.2.ACTIVE=False", "PORT.2.PORT=/tmp/gsm-modem1", "PORT.2.BAUDRATE=115200",
            "PORT.3.ACTIVE=True", "PORT.3.PORT=/tmp/gsm-modem2", "PORT.3.BAUDRATE=9600",
            "PRIVATE.SHOWDEVICE=True" });
    }

    private static RecordRepository StartConsole()
    {
        RecordRepository console = new RecordRepository();
        console.Show();
        Pump(600);
        return console;
    }

    [Fact]
    public void StartLoadsConfigAndOpensHistoryReportAndMain()
    {
        WriteConfig();
        RecordRepository console = StartConsole();
        try
        {
            Assert.Equal("gateway", AppConfig.ProfileSettings.Database);
            Assert.Equal("tester", AppConfig.ProfileSettings.password);
            Assert.False(AppConfig.EntryList.Items().Get(1).Enabled);
            Assert.Equal("9600", AppConfig.Modems.GetSlots().At(2).Speed);
            Type[] children = console.MdiChildren.Select(f => f.GetType()).ToArray();
            Assert.Contains(typeof(HistoryForm), children);
            Assert.Contains(typeof(GatewayReportForm), children);
            Assert.IsType<GatewayForm>(console.ActiveMdiChild);
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void MissingConfigIsReportedAndTheConsoleStaysUp()
    {
        File.Delete(ConfPath);
        AnswerNextMessageBox(DialogResult.OK);
        RecordRepository console = StartConsole();
        try
        {
            Assert.True(console.Visible);
            Assert.Empty(console.MdiChildren);
        }
        finally
        {
            Exit(console);
            WriteConfig();
        }
    }

    [Fact]
    public void OptionsSaveWritesGatewayConfAndTheNextLoadReadsItBack()
    {
        WriteConfig();
        GatewayConfigFile.LoadConfig();
        OptionsForm options = new OptionsForm();
        options.Show();
        options.txtPass.Text = "gateway2";
        options.txtWord.Text = "new secret";
        options.portBoxes[2][2].Text = "+62811000";
        options.SaveButton.PerformClick();
        try
        {
            string saved = File.ReadAllText(ConfPath);
            Assert.DoesNotContain("new secret", saved);
            Assert.Contains("PORT.2.ACTIVE=False", saved);

            AppConfig.ProfileSettings.password = AppConfig.ProfileSettings.database = "";
            AppConfig.EntryList.GetPorts().GetItem(2).portSmsc = "";
            GatewayConfigFile.LoadConfig();
            Assert.Equal("new secret", AppConfig.ProfileSettings.password);
            Assert.Equal("gateway2", AppConfig.ProfileSettings.Database);
            Assert.Equal("+62811000", AppConfig.EntryList.GetPorts().GetItem(2).portSmsc);
        }
        finally
        {
            WriteConfig();
            GatewayConfigFile.LoadConfig();
        }
    }

    [Fact]
    public void ExitAsksCancelKeepsTheConsoleOkShutsEveryWorkerDown()
    {
        WriteConfig();
        RecordRepository console = StartConsole();
        AnswerNextMessageBox(DialogResult.Cancel);
        console.Close();
        Pump(100);
        Assert.False(console.IsDisposed);
        Assert.True(console.Visible);

        // Port 2 is inactive, so the runs list is shorter than the entry list.
        AppSettings.FeatureFlags.ModemsConnected = AppSettings.FeatureFlags.DatabaseConnected = true;
        Exit(console);
        Assert.True(console.IsDisposed);
        Assert.False(AppSettings.FeatureFlags.ModemsConnected);
        Assert.False(AppSettings.FeatureFlags.DatabaseConnected);
    }

    [Fact]
    public void PrepareEmptiesTheLogAndResetsTheCounters()
    {
        WriteConfig();
        RecordRepository console = StartConsole();
        try
        {
            GatewayForm main = (GatewayForm)console.ActiveMdiChild;
            EntryBatch batch = new EntryBatch { new FileEntry(7, "08123456789", "hello") };
            console.ShowLogEntry(new JobResult(JobKind.SendBatch, 0, 1, batch, null, null));
            LogListBox log = main.Controls.OfType<LogListBox>().Single();
            TextBox sent = (TextBox)main.Controls["txtSent"];
            Button prepare = main.Controls.OfType<Button>().Single(b => b.Text == "(1) PREPARE");
            Assert.Equal("1", sent.Text);
            Assert.NotEmpty(log.Items);
            Assert.True(prepare.Enabled);

            AnswerNextMessageBox(DialogResult.OK);
            prepare.PerformClick();
            Assert.Equal("-", sent.Text);
            Assert.Empty(log.Items);
        }
        finally
        {
            Exit(console);
        }
    }
}
