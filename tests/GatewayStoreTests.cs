using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using static Ui;

/// <summary>
/// Gateway jobs G2 (database half), G3 (outbox), G4 (inbox and auto-reply), G5 (bulk send) and
/// G6 (History), through RecordRepository on the test MariaDB with src/gateway.sql loaded,
/// its one modem channel on the GSM modem stand-in (ModemStandIn, ModemTests.cs).
/// </summary>
public class GatewayStoreTests : IClassFixture<ModemStandIn>
{
    private const string Db = "server=127.0.0.1;user id=tester;database=gateway;password=tester";
    private readonly ModemStandIn modem;

    public GatewayStoreTests(ModemStandIn modem)
    {
        this.modem = modem;
    }

    private static object Sql(string sql, params object[] values)
    {
        using (MySqlConnection connection = new MySqlConnection(Db))
        {
            connection.Open();
            MySqlCommand command = new MySqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command.ExecuteScalar();
        }
    }

    // A class of two students (one with today's birthday), a teacher of another class with today's
    // birthday, one absence today, and the sender registered as a client.
    private static void SchoolRows()
    {
        foreach (string table in new[] { "kelas", "siswa", "pendidik", "absen", "absen_jadwal", "clients", "gateway_inbox", "smsgateway_outbox", "smsgateway_log" })
        {
            Sql("DELETE FROM " + table);
        }
        Sql("INSERT INTO kelas VALUES (1,'X','IPA'),(2,'XI','IPS')");
        // Student 1 is born today and has the same phone as the client row, so that number is a
        // registered sender.
        Sql("INSERT INTO siswa (id,nis,nama_lengkap,fid_kelas,nomor_hp1,tanggal_lahir,jk) VALUES " +
            "(1,'1001','Budi Santoso',2,'081200000001',CURDATE(),'L'),(2,'1002','Siti Aminah',2,'081200000003','2008-01-15','P')");
        Sql("INSERT INTO pendidik VALUES ('9001','Ibu Rina',CURDATE(),1)");
        // Student 2 is absent today with code 2.
        Sql("INSERT INTO absen VALUES (2,NOW(),'2',NOW())");
        Sql("INSERT INTO clients (client_name,cellular_phone1) VALUES ('Pak Budi','081200000001')");
    }

    // Shown starts the database side and brings the channel up on the stand-in.
    private RecordRepository StartConsole()
    {
        modem.WriteConfig();
        RecordRepository console = new RecordRepository();
        console.Show();
        // Waits for the database, the modem flag and the first channel, so no test sends to a
        // console that is only half started.
        Assert.True(PumpUntil(() => AppSettings.FeatureFlags.DatabaseConnected && AppSettings.FeatureFlags.ModemsConnected && AppConfig.EntryList.Items().Get(0).IsReady()));
        return console;
    }

    private static LogEntry[] Log(RecordRepository console)
    {
        GatewayForm main = console.MdiChildren.OfType<GatewayForm>().Single();
        return main.Controls.OfType<LogListBox>().Single().Items.Cast<LogEntry>().ToArray();
    }

    private static void Click(RecordRepository console, string handler)
    {
        // Private handlers are called by name with a null sender. A renamed handler makes
        // GetMethod return null and Invoke throw.
        typeof(RecordRepository).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(console, new object[] { null, EventArgs.Empty });
    }

    [Fact]
    public void StartConnectsTheDatabaseAndInstallsNextSmsStatus()
    {
        // The table is dropped so that starting up has to create it and seed row 1 with STATUS 0.
        Sql("DROP TABLE IF EXISTS nextsmsstatus");
        RecordRepository console = StartConsole();
        try
        {
            Assert.True(AppSettings.FeatureFlags.DatabaseConnected);
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT STATUS FROM nextsmsstatus WHERE ID=1")));
        }
        finally
        {
            Exit(console);
        }
        // Exit clears the connected flag.
        Assert.False(AppSettings.FeatureFlags.DatabaseConnected);
    }

    [Fact]
    public void OutboxMessageIsHandedToTheModemAndMarkedSentWithAHistoryRow()
    {
        SchoolRows();
        RecordRepository console = StartConsole();
        try
        {
            // LAST_INSERT_ID is kept per connection, and Sql opens a new connection on every call,
            // so the INSERT and the SELECT have to go in one call.
            int id = Convert.ToInt32(Sql("INSERT INTO smsgateway_outbox (phone,message) VALUES ('081200000001','Tagihan Maret'); SELECT LAST_INSERT_ID()"));
            console.LoadOutbox();  // what the store's outbox thread does every few seconds
            // "2".Equals only matches a string, so this waits only as long as the sent column
            // comes back as text.
            Assert.True(PumpUntil(() => "2".Equals(Sql("SELECT sent FROM smsgateway_outbox WHERE id=@p0", id))));
            Assert.Contains("\t081200000001\tTagihan Maret\n", modem.SentLog());
            ListViewItem row = console.MdiChildren.OfType<HistoryForm>().Single().ResultsList.Items.Cast<ListViewItem>().Last();
            // The first two columns are skipped. The rest are number, client name found by number,
            // and text.
            Assert.Equal(new[] { "081200000001", "Pak Budi", "Tagihan Maret" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(s => s.Text));
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM smsgateway_log WHERE source='081200000001' AND message='Tagihan Maret'")));
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void LongOutboxMessageGoesOutInPartsInOrderAndCountsOnce()
    {
        SchoolRows();
        // Thirty pieces of "Tagihan" plus three digits, 10 characters each, make 300 characters:
        // one 160-character part and one of 140.
        string text = string.Concat(Enumerable.Range(0, 30).Select(i => "Tagihan" + i.ToString("000")));
        RecordRepository console = StartConsole();
        try
        {
            int id = Convert.ToInt32(Sql("INSERT INTO smsgateway_outbox (phone,message) VALUES ('081200000001',@p0); SELECT LAST_INSERT_ID()", text));
            console.LoadOutbox();
            Assert.True(PumpUntil(() => "2".Equals(Sql("SELECT sent FROM smsgateway_outbox WHERE id=@p0", id))));
            // Log lines are tab-separated and only lines with exactly three fields are kept, so a
            // message holding a tab or a new line would drop out here.
            string[] parts = modem.SentLog().Split('\n').Select(l => l.Split('\t')).Where(l => l.Length == 3 && l[1] == "081200000001").Select(l => l[2]).ToArray();
            // Only the last two lines for this number are compared, because the modem log is not
            // cleared between tests and earlier tests also send to this number.
            Assert.Equal(new[] { text.Substring(0, 160), text.Substring(160) }, parts.Skip(parts.Length - 2));
            // The history log holds the whole text once, not one row per part.
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM smsgateway_log WHERE message=@p0", text)));
        }
        finally
        {
            Exit(console);
        }
    }

    // Exit while messages still go out: the workers' results keep reaching the window while the
    // shutdown waits for their threads.
    [Fact]
    public void ExitWhileMessagesGoOutShutsDown()
    {
        SchoolRows();
        RecordRepository console = StartConsole();
        MessageDispatcher dispatcher = (MessageDispatcher)typeof(RecordRepository).GetField("dispatcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(console);
        for (int i = 0; i < 5; i++)
        {
            // Five numbers ending 0 to 4, each with 400 characters, which is three parts of 160,
            // 160 and 80, so work is still queued when Exit runs.
            dispatcher.RouteMessage("08120000000" + i, new string('x', 400));
        }
        // Gives the workers time to start, so Exit meets threads in the middle of sending.
        Pump(300);
        Exit(console);
        // Reaching this line at all shows that Exit returned while the workers were still
        // reporting to the window.
        Assert.True(console.IsDisposed);
    }

    private static string Month()
    {
        // Indexed by Month - 1. The names, including "Nopember", must match the replies character
        // for character.
        return new[] { "Januari", "Februari", "Maret", "April", "Mei", "Juni", "Juli", "Agustus", "September", "Oktober", "Nopember", "Desember" }[DateTime.Today.Month - 1];
    }

    // A message from the sender arrives at the modem; the auto-reply's answer as the log shows it.
    private string Receive(RecordRepository console, string text, string sender = "+6281200000001", string start = "Hasil")
    {
        // Only entries added after this count are searched, so a reply left by an earlier Receive
        // is not taken again.
        int before = Log(console).Length;
        modem.Control("SMS " + sender + " " + text);
        Func<LogEntry> reply = () => Log(console).Skip(before).FirstOrDefault(e => e.Detail == sender && e.Text.StartsWith(start));
        PumpUntil(() => reply() != null);
        // Null when no matching entry turned up before PumpUntil gave up, and the caller's
        // assertion then fails.
        return reply() == null ? null : reply().Text;
    }

    [Fact]
    public void ReceivedQueryIsStoredAndAnsweredWithTheComputedReply()
    {
        SchoolRows();
        // Student 1 is absent today with code 1, so the month summary counts 1 day.
        Sql("INSERT INTO absen VALUES (1,NOW(),'1',NOW())");
        RecordRepository console = StartConsole();
        try
        {
            string reply = Receive(console, "CEK#nis#1001#ringkasan-presensi");
            Assert.Equal("Hasil Pencarian :\r\nRingkasan Presensi Bulan Ini 1 Hari (Budi Santoso)\r\n" + DateTime.Today.Day + " " + Month() + ": 1", reply);
            // is_reply is compared as the string "1", not a number.
            Assert.Equal("1", Sql("SELECT is_reply FROM gateway_inbox WHERE sender='+6281200000001' AND message='CEK#nis#1001#ringkasan-presensi'"));
            // Sent back through the modem (the stand-in's log writes a new line as \n).
            Assert.True(PumpUntil(() => modem.SentLog().Contains("\t+6281200000001\tHasil Pencarian :\\n")));
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void UnregisteredSenderIsRefused()
    {
        SchoolRows();
        Sql("DELETE FROM clients");
        RecordRepository console = StartConsole();
        try
        {
            // The prefix is the refusal text itself, with no space before the number, because the
            // reply is written that way.
            Assert.NotNull(Receive(console, "cek#nis#1001#jumlah-siswa", "+6281299999999", "Nomor+6281299999999 tidak terdaftar!"));
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void BirthdayWordsGiveTheSortedBirthdayListByName()
    {
        SchoolRows();
        RecordRepository console = StartConsole();
        try
        {
            // The day has no leading zero, for example "5 Maret", not "05".
            string day = DateTime.Today.Day + " " + Month();
            // Class X (the teacher) before class XI, each with the name.
            Assert.Equal("Hasil Pencarian :\r\nDaftar Yg Berulang Tahun Hari Ini (2)\r\nKELAS - TGL LHR - NAMA\r\n" +
                "X - IPA. Ibu Rina " + day + "\r\nXI - IPS. Budi Santoso " + day, Receive(console, "cek#nis#1001#ultah"));
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void ScheduleWordsGiveTheClassAbsences()
    {
        SchoolRows();
        // Student 3 has no birth date, and its student number has a dot, which the reply must show
        // as written.
        Sql("INSERT INTO siswa (id,nis,nama_lengkap,fid_kelas,nomor_hp1) VALUES (3,'2021.003','Tono',2,'081200000004')");
        Sql("INSERT INTO absen VALUES (3,NOW(),'4',NOW())");
        RecordRepository console = StartConsole();
        try
        {
            // Every student of the class has a phone number: the itemised list, code 2 as "A" and
            // 4 as "D", each with the student number as written.
            string reply = Receive(console, "cek#nis#1001#jadwal");
            Assert.EndsWith("TIDAK HADIR :\r\n\r\n. A1002\r\n. D2021.003", reply);
            // Totals mode: the same letters, counted for the student's class.
            AppSettings.RuntimeSettings.Mode = 1;
            Assert.EndsWith("TIDAK HADIR :\r\n\r\n. A1\r\n. D1", Receive(console, "cek#nis#1001#jadwal"));
        }
        finally
        {
            AppSettings.RuntimeSettings.Mode = 0;
            Exit(console);
        }
    }

    [Fact]
    public void MessageOfSeparatorsOnlyGetsNoReplyAndNoFailure()
    {
        SchoolRows();
        RecordRepository console = StartConsole();
        try
        {
            int before = Log(console).Length;
            modem.Control("SMS +6281200000001 ####");
            // A normal query answered after the separator-only message shows that the auto-reply
            // still works.
            Assert.NotNull(Receive(console, "cek#nis#1001#jumlah-siswa"));
            Assert.DoesNotContain(Log(console).Skip(before), e => e.Type == StringTable.Get(-1893348359));
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void ClassCountListsTheStudentsClassWithGender()
    {
        SchoolRows();
        RecordRepository console = StartConsole();
        try
        {
            string reply = Receive(console, "cek#nis#1001#jumlah-siswa");
            Assert.StartsWith("Hasil Pencarian :\r\nJumlah Siswa 2 Orang (Budi Santoso)\r\n1001. XI - IPS L/P:L", reply);
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void BulkSendRoutesEachNumberSelectedOrTyped()
    {
        SchoolRows();
        Sql("INSERT INTO clients (client_name,cellular_phone1) VALUES ('Bu Siti 7B','081200000003')");
        RecordRepository console = StartConsole();
        try
        {
            Click(console, "BulkEntryButtonClick");
            BulkEntryForm bulk = console.MdiChildren.OfType<BulkEntryForm>().Single();
            Button send = bulk.SendButton;

            // Select: the clients are listed and the ticked ones are appended.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            string[] listed = null;
            timer.Tick += delegate
            {
                ViewerDialog dialog = Application.OpenForms.OfType<ViewerDialog>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                listed = dialog.ContactList.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToArray();
                dialog.ContactList.Items[0].Checked = dialog.ContactList.Items[1].Checked = true;
                dialog.SelectButton.PerformClick();
            };
            timer.Start();
            bulk.BrowseButton.PerformClick();
            // The clients are listed sorted by name, not in the order they were inserted.
            Assert.Equal(new[] { "Bu Siti 7B|081200000003", "Pak Budi|081200000001" }, listed);

            TextBox numbers = (TextBox)bulk.Controls["txtNoTelepon"];
            numbers.Text += "; 081200000002";
            // Each ticked entry is written as "name <number>", and entries are joined by "; ".
            Assert.Equal("Bu Siti 7B <081200000003>; Pak Budi <081200000001>; 081200000002", numbers.Text);
            bulk.Controls["txtIsi"].Text = "Rapat wali murid";
            send.PerformClick();
            // Send stays disabled while sending runs, until Stop.
            Assert.False(send.Enabled);
            // Each number goes out through the modem, a digit in a name left out.
            Assert.True(PumpUntil(() => modem.SentLog().Contains("\t081200000002\tRapat wali murid\n")));
            Assert.Contains("\t081200000001\tRapat wali murid\n", modem.SentLog());
            Assert.Contains("\t081200000003\tRapat wali murid\n", modem.SentLog());

            bulk.StopButton.PerformClick();
            Assert.True(send.Enabled);
            bulk.CloseButton.PerformClick();
            Assert.True(bulk.IsDisposed);
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void BulkSendRefusesAnEmptyText()
    {
        RecordRepository console = StartConsole();
        try
        {
            Click(console, "BulkEntryButtonClick");
            BulkEntryForm bulk = console.MdiChildren.OfType<BulkEntryForm>().Single();
            bulk.Controls["txtNoTelepon"].Text = "081200000001";
            // The answer is set before the click because the message box is modal.
            AnswerNextMessageBox(DialogResult.OK);
            bulk.SendButton.PerformClick();
            // Send stays enabled because sending never started.
            Assert.True(bulk.SendButton.Enabled);
        }
        finally
        {
            Exit(console);
        }
    }

    [Fact]
    public void HistoryLooksUpTheClientExportsTheRowsAndClearsAfterConfirm()
    {
        SchoolRows();
        RecordRepository console = StartConsole();
        string file = Path.Combine(Path.GetTempPath(), "sms_log_test.txt");
        try
        {
            MessageDispatcher dispatcher = (MessageDispatcher)typeof(RecordRepository).GetField("dispatcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(console);
            DateTime time = new DateTime(2024, 3, 5, 7, 30, 0);
            // The sender is written with +62 while the client's number starts with 0, and History
            // still finds the client's name.
            dispatcher.RecordLogLine(time, "+6281200000001", "Tagihan Maret");
            HistoryForm history = console.MdiChildren.OfType<HistoryForm>().Single();
            Assert.Equal("Pak Budi", history.ResultsList.Items[0].SubItems[3].Text);

            // Save As: Mono's dialog is answered with the file name, as a user types it and clicks Save.
            File.Delete(file);
            SaveFileDialog dialog = (SaveFileDialog)typeof(HistoryForm).GetField("saveFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(history);
            // The save dialog is modal. The timer waits until its form is visible, then types the
            // name and clicks Save through the dialog's private fields.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form form = (Form)typeof(FileDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                if (form == null || !form.Visible) return;
                timer.Stop();
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = file;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
            };
            timer.Start();
            history.ExportButton.PerformClick();
            // Export writes one line per row as position|time yyyy-MM-dd
            // HH:mm:ss|number|name|text.
            Assert.Equal(new[] { "1|2024-03-05 07:30:00|+6281200000001|Pak Budi|Tagihan Maret" }, File.ReadAllLines(file));

            // Cancel keeps the rows, and OK clears them.
            AnswerNextMessageBox(DialogResult.Cancel);
            history.ClearButton.PerformClick();
            Assert.Single(history.ResultsList.Items.Cast<ListViewItem>());
            AnswerNextMessageBox(DialogResult.OK);
            history.ClearButton.PerformClick();
            Assert.Empty(history.ResultsList.Items);
        }
        finally
        {
            Exit(console);
            // The fixed file name is deleted both before and after, so a failed run cannot leave a
            // file that passes the next run.
            File.Delete(file);
        }
    }
}
