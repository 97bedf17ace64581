/*
 * Turns incoming text messages of the form keyword#field#value#topic into reply text built from a
 * MySQL school database, and queues other requests. Handle normalises and splits the message.
 * "cek" requests go through HandleQuery, which checks that the named student exists and that the
 * sender's level is below RuntimeSettings.MaxLevel, then picks a report builder by topic. "ganti",
 * "hapus" and "reset" are passed to the GatewayStore queue with no reply. The builders share one
 * MySqlCommand whose CommandText and parameter list carry over between calls, and each builder
 * marks the inbox row as replied before returning text prefixed with "Hasil Pencarian :".
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

internal sealed class CommandProcessor
{
    /// <summary>
    /// Supplies the sender's level for IsAllowed and receives the forwarded requests.
    /// </summary>
    private readonly GatewayStore store;
    private readonly MySqlConnection connection;
    /// <summary>
    /// Shared by every query in this class, so CommandText and Parameters stay set from one call to
    /// the next until they are overwritten or cleared.
    /// </summary>
    private readonly MySqlCommand command;
    /// <summary>
    /// Bound to the shared command, so Fill runs whatever text and parameters that command holds at
    /// the moment of the call.
    /// </summary>
    private readonly MySqlDataAdapter adapter;

    public CommandProcessor(GatewayStore store, MySqlConnection connection)
    {
        this.store = store;
        this.connection = connection;
        this.command = new MySqlCommand();
        this.command.Connection = this.connection;
        adapter = new MySqlDataAdapter(this.command);
    }

    /// <summary>
    /// An empty string means there is nothing to send back, either because the message is not
    /// recognised or because it was only queued.
    /// </summary>
    public string Handle(int inboxId, string message, string sender)
    {
        // Lowercasing makes the keyword and topic matches case-insensitive, but it also lowercases
        // the field name and value that later reach the queries.
        message = message.Trim().ToLower();
        sender = sender.Trim();
        // The shortest message that passes this check is four characters, for example "cek#".
        if (message.Length < 4)
            return string.Empty;
        if (message.IndexOf("#") < 0)
            return string.Empty;
        // RemoveEmptyEntries collapses repeated separators, so "cek##x#y" yields three fields and
        // is then rejected for not having four, and "####" yields none and gets no reply.
        string[] parts = message.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return string.Empty;
        switch (parts[0])
        {
            case "cek":
                return HandleQuery(inboxId, parts, sender);
            case "ganti":
                // The forwarded content is the lowercased message minus a fixed number of leading
                // characters. For example, "ganti#a#b" forwards "#a#b".
                Forward(message.Substring(5).Trim(), sender, "ganti");
                return string.Empty;
            case "hapus":
                Forward(message.Substring(5).Trim(), sender, "hapus");
                return string.Empty;
            case "reset":
                // This call cuts six characters, so "reset#a" forwards "a".
                Forward(message.Substring(6).Trim(), sender, "reset");
                return string.Empty;
        }
        return string.Empty;
    }

    /// <summary>
    /// The parts are expected in order: keyword, column name, value and topic. Any other count, or
    /// a topic not listed below, produces no reply.
    /// </summary>
    private string HandleQuery(int inboxId, string[] parts, string sender)
    {
        if (parts.Length != 4)
            return string.Empty;
        // The student check runs before the sender check, so an unknown student gets the plain
        // failure text even when the sender is also unregistered.
        if (!StudentExists(parts))
            return "Gagal mengirim feedback anda!";
        if (!IsAllowed(sender))
            return "Nomor" + sender + " tidak terdaftar!\r\nGagal mengirim feedback anda!";
        switch (parts[3])
        {
            case "ulang-tahun":
            case "ultah":
            case "ultahnya":
                return BuildBirthdayList(inboxId, parts);
            case "jadwal-harian":
            case "jadwalnya":
            case "jadwal":
                return ReplyAttendance(inboxId, parts);
            case "jumlah-siswa":
                return BuildClassSummary(inboxId, parts);
            case "ringkasan-presensi-bulan-ini":
            case "ringkasan-presensi":
                return BuildMonthlySummary(inboxId, parts);
        }
        return string.Empty;
    }

    /// <summary>
    /// Parameters are not cleared here, so callers bind them first, through SetKey and
    /// AddWithValue, and any parameters left from earlier stay attached.
    /// </summary>
    private DataTable Query(string sql)
    {
        DataTable table = new DataTable();
        this.command.CommandText = sql;
        adapter.Fill(table);
        return table;
    }

    private void SetKey(string value)
    {
        command.Parameters.Clear();
        command.Parameters.AddWithValue("@nis", value);
    }

    private bool IsAllowed(string sender)
    {
        // With the default MaxLevel of 7, a level of 6 is allowed and a level of 7 or more is
        // refused.
        return store.GetLevel(sender) < AppSettings.RuntimeSettings.MaxLevel;
    }

    private bool StudentExists(string[] parts)
    {
        // The column name is pasted into the SQL text, so it is limited to identifier characters.
        // Only the value is bound as a parameter.
        if (!Regex.IsMatch(parts[1], "^[A-Za-z_][A-Za-z0-9_]*$"))
            return false;
        string sql = "SELECT COUNT(id) FROM siswa WHERE {0}=@value";
        sql = string.Format(sql, parts[1]);
        command.CommandText = sql;
        command.Parameters.Clear();
        command.Parameters.AddWithValue("@value", parts[2]);
        // COUNT always returns one row, so ExecuteScalar gives a number here.
        return Convert.ToInt32(command.ExecuteScalar()) > 0;
    }

    /// <summary>
    /// Every "jadwal" topic ends up in the attendance report below.
    /// </summary>
    private string ReplyAttendance(int inboxId, string[] parts)
    {
        return BuildAttendanceReport(inboxId, parts);
    }

    private string BuildAttendanceReport(int inboxId, string[] parts)
    {
        string nis = parts[2].Trim();
        string studentName = string.Empty;
        // If no student matches the nis, the name stays empty and the class stays 0, and the later
        // queries run against class 0.
        int classId = 0;
        string sql = "SELECT nama_lengkap,fid_kelas FROM siswa WHERE nis=@nis LIMIT 1";
        SetKey(nis);
        DataTable table = Query(sql);
        DataRow row;
        if (table.Rows.Count > 0)
        {
            row = table.Rows[0];
            studentName = Convert.ToString(row[0]);
            classId = Convert.ToInt32(row[1]);
        }
        int withPhone = 0;
        int withoutPhone = 0;
        // Mode chooses the report style. Mode 0 compares the class's students with and without a
        // first phone number. Mode 1 forces the summary and mode 2 forces the itemised list. Any
        // other mode leaves both counts at 0, so the summary is used.
        if (AppSettings.RuntimeSettings.Mode == 0)
        {
            sql = "SELECT COUNT(id) FROM siswa WHERE nomor_hp1!='' AND fid_kelas='{0}' LIMIT 1";
            // classId is an int, so formatting it into the text produces only digits.
            command.CommandText = string.Format(sql, classId);
            withPhone = Convert.ToInt32(command.ExecuteScalar());
            sql = "SELECT COUNT(id) FROM siswa WHERE nomor_hp1='' AND fid_kelas='{0}' LIMIT 1";
            command.CommandText = string.Format(sql, classId);
            withoutPhone = Convert.ToInt32(command.ExecuteScalar());
        }
        else if (AppSettings.RuntimeSettings.Mode == 1)
        {
            withPhone = 0;
            withoutPhone = 1;
        }
        else if (AppSettings.RuntimeSettings.Mode == 2)
        {
            withPhone = 1;
            withoutPhone = 0;
        }
        int morningTime = 0;
        int morningNote = 0;
        int afternoonTime = 0;
        int afternoonNote = 0;
        // The schedule is read from the single row with id 0. If that row is missing, all four
        // values stay 0.
        sql = "SELECT waktu_pagi,keterangan_pagi,waktu_siang,keterangan_siang FROM absen_jadwal WHERE id='0' LIMIT 1";
        table = Query(sql);
        DataRow schedule;
        if (table.Rows.Count > 0)
        {
            schedule = table.Rows[0];
            morningTime = Convert.ToInt32(schedule["waktu_pagi"]);
            morningNote = Convert.ToInt32(schedule["keterangan_pagi"]);
            afternoonTime = Convert.ToInt32(schedule["waktu_siang"]);
            afternoonNote = Convert.ToInt32(schedule["keterangan_siang"]);
        }
        string report = string.Empty;
        int count, status;
        string value;
        DataRow totals;
        int sick, absent, leave, dispensation, permitted;
        // For example, 20 students with a phone and 5 without gives the itemised list, while a tie
        // gives the summary.
        if (withPhone > withoutPhone)
        {
            sql = "SELECT s.nis,a.keterangan FROM absen a LEFT JOIN siswa s ON (a.fid_siswa=s.id) WHERE s.fid_kelas=@kelas AND DATE_FORMAT(a.waktu,\"%Y-%m-%d\")=CURDATE() AND ((a.waktu = @nis AND a.keterangan NOT IN ('1')) OR (a.waktu != @nis AND a.keterangan NOT IN ('3'))) ORDER BY s.jabatan DESC,s.nama_lengkap ASC";
            // SetKey clears the parameters, and @kelas is added after it so that both stay bound
            // for this query.
            SetKey(nis);
            command.Parameters.AddWithValue("@kelas", classId);
            table = Query(sql);
            report = "Rekapitulasi absensi kelas {0} sampai pukul {1} ({2}) dan pukul {3} ({4}) (SETORAN)\r\n\r\nTIDAK HADIR :\r\n";
            // MonthName maps any value outside 1 to 11, including 0, to "Desember".
            report = string.Format(report, studentName, morningNote, MonthName(morningTime), afternoonNote, MonthName(afternoonTime));
            count = 0;
            // Rows are counted even when their status falls outside 0 to 4. Those rows add no line
            // to the report.
            foreach (DataRow absence in table.Rows)
            {
                count++;
                status = Convert.ToInt32(absence[1]);
                value = Convert.ToString(absence[0]);
                switch (status)
                {
                    case 0:
                        report += "\r\n. S" + value;
                        break;
                    case 1:
                        report += "\r\n. I" + value;
                        break;
                    case 2:
                        report += "\r\n. A" + value;
                        break;
                    case 3:
                        report += "\r\n. C" + value;
                        break;
                    case 4:
                        report += "\r\n. D" + value;
                        break;
                }
            }
            // An empty result replaces the whole report, header included, with a single dash.
            if (count == 0)
                report = "-";
        }
        else
        {
            sql = "SELECT SUM(CASE WHEN keterangan='0' THEN 1 ELSE 0 END),SUM(CASE WHEN keterangan='1' THEN 1 ELSE 0 END),SUM(CASE WHEN keterangan='2' THEN 1 ELSE 0 END),SUM(CASE WHEN keterangan='3' THEN 1 ELSE 0 END),SUM(CASE WHEN keterangan='4' THEN 1 ELSE 0 END) FROM absen WHERE fid_siswa IN (SELECT id FROM siswa WHERE fid_kelas=@kelas) AND DATE_FORMAT(waktu,\"%Y-%m-%d\")=CURDATE() AND ((waktu= @nis AND keterangan NOT IN ('1')) OR (waktu != @nis AND keterangan NOT IN ('3'))) LIMIT 1";
            SetKey(nis);
            command.Parameters.AddWithValue("@kelas", classId);
            table = Query(sql);
            if (table.Rows.Count > 0)
            {
                totals = table.Rows[0];
                // SUM returns NULL when no absence rows match, so each total falls back to 0.
                sick = Convert.IsDBNull(totals[0]) ? 0 : Convert.ToInt32(totals[0]);
                // Code 1 is I, 2 A, 3 C and 4 D, as in the itemised list.
                absent = Convert.IsDBNull(totals[2]) ? 0 : Convert.ToInt32(totals[2]);
                leave = Convert.IsDBNull(totals[1]) ? 0 : Convert.ToInt32(totals[1]);
                dispensation = Convert.IsDBNull(totals[4]) ? 0 : Convert.ToInt32(totals[4]);
                permitted = Convert.IsDBNull(totals[3]) ? 0 : Convert.ToInt32(totals[3]);
                // When every total is zero, the fixed all-present message is used and no header is
                // written.
                if (sick + absent + leave + dispensation + permitted == 0)
                {
                    report = "Alhamdulillah, " + "seluruh siswa hadir di sesi ini - Tim IT Sekolah Harapan";
                }
                else
                {
                    report = "Rekapitulasi absensi kelas {0} sampai pukul {1} ({2}) dan pukul {3} ({4}) (SETORAN)\r\n\r\nTIDAK HADIR :\r\n";
                    report = string.Format(report, studentName, morningNote, MonthName(morningTime), afternoonNote, MonthName(afternoonTime));
                    if (sick > 0)
                        report += "\r\n. S" + sick;
                    if (absent > 0)
                        report += "\r\n. A" + absent;
                    if (leave > 0)
                        report += "\r\n. I" + leave;
                    if (dispensation > 0)
                        report += "\r\n. D" + dispensation;
                    if (permitted > 0)
                        report += "\r\n. C" + permitted;
                }
            }
        }
        // Every branch reaches this update, so the inbox row is marked replied whatever the report
        // says.
        sql = "UPDATE gateway_inbox SET is_reply='1' WHERE id=" + inboxId;
        this.command.CommandText = sql;
        this.command.ExecuteNonQuery();
        return "Hasil Pencarian :\r\n" + report;
    }

    private string BuildBirthdayList(int inboxId, string[] parts)
    {
        string nis = parts[2].Trim();
        string studentName = string.Empty;
        string sql = "SELECT nama_lengkap,fid_kelas FROM siswa WHERE nis=@nis LIMIT 1";
        SetKey(nis);
        DataTable table = Query(sql);
        DataRow row;
        if (table.Rows.Count > 0)
        {
            row = table.Rows[0];
            studentName = Convert.ToString(row[0]);
        }
        sql = "SELECT CONCAT(k.nama_kelas,' - ',k.konsentrasi_keahlian) nama_kelas,s.nis,s.nama_lengkap,s.tanggal_lahir FROM siswa s LEFT JOIN kelas k ON (s.fid_kelas = k.id) WHERE DATE_FORMAT(s.tanggal_lahir,\"%m-%d\")=DATE_FORMAT(NOW(),\"%m-%d\") ORDER BY k.id ASC";
        sql = string.Format(sql, nis);
        // A separate adapter on the raw connection runs these two unparameterised queries, which
        // leaves the shared command's parameters untouched.
        MySqlDataAdapter birthdayAdapter = new MySqlDataAdapter(sql, connection);
        DataTable birthdays = new DataTable();
        birthdayAdapter.Fill(birthdays);
        sql = "SELECT CONCAT(k.nama_kelas,' - ',k.konsentrasi_keahlian) nama_kelas,s.nis,s.nama_lengkap,s.tanggal_lahir FROM pendidik s LEFT JOIN kelas k ON (s.fid_kelas_asuh = k.id) WHERE DATE_FORMAT(s.tanggal_lahir,\"%m-%d\")=DATE_FORMAT(NOW(),\"%m-%d\") ORDER BY k.id ASC";
        sql = string.Format(sql, nis);
        birthdayAdapter.SelectCommand.CommandText = sql;
        DataTable teachers = new DataTable();
        birthdayAdapter.Fill(teachers);
        // Student and teacher rows have the same column names, so Merge combines them into one
        // table. The count in the header then includes both.
        birthdays.Merge(teachers);
        // Sorting the view lets a teacher's birthday appear next to the students of the class that
        // teacher supervises.
        birthdays.DefaultView.Sort = "nama_kelas ASC, nama_lengkap ASC";
        string list = string.Empty;
        string className;
        DateTime birthDate;
        string personName;
        foreach (DataRowView person in birthdays.DefaultView)
        {
            className = Convert.ToString(person["nama_kelas"]);
            // The CONCAT in the query yields NULL when the join finds no class, and
            // Convert.ToString turns that into an empty class name.
            birthDate = Convert.ToDateTime(person["tanggal_lahir"]);
            personName = Convert.ToString(person["nama_lengkap"]);
            if (list != string.Empty)
            {
                list += "\r\n";
            }
            // The template is appended and then the whole accumulated list is formatted. For
            // example, class "X - TKJ", name "Ani", day 5 and month 3 give "X - TKJ. Ani 5 Maret".
            list += "{3}. {0} {1} {2}";
            list = string.Format(list, personName, birthDate.Day, MonthName(birthDate.Month), className);
        }
        sql = "UPDATE gateway_inbox SET is_reply='1' WHERE id=" + inboxId;
        command.CommandText = sql;
        command.ExecuteNonQuery();
        // The header is formatted only when at least one row was found. Otherwise the fixed
        // no-birthday text replaces the list.
        list = birthdays.Rows.Count != 0
            ? string.Format("Daftar Yg Berulang Tahun Hari Ini ({0})\r\nKELAS - TGL LHR - NAMA\r\n" + list, birthdays.Rows.Count, studentName)
            : "Tidak ada yang berulang tahun hari ini.";
        return "Hasil Pencarian :\r\n" + list;
    }

    private string BuildClassSummary(int inboxId, string[] parts)
    {
        string nis = parts[2].Trim();
        string studentName = string.Empty;
        int classId = 0;
        string sql = "SELECT nama_lengkap,fid_kelas FROM siswa WHERE nis=@nis LIMIT 1";
        SetKey(nis);
        DataTable table = Query(sql);
        DataRow row;
        if (table.Rows.Count > 0)
        {
            row = table.Rows[0];
            studentName = Convert.ToString(row[0]);
            classId = Convert.ToInt32(row[1]);
        }
        // The students of the sender's student's class.
        sql = "SELECT CONCAT(k.nama_kelas,' - ',k.konsentrasi_keahlian) nama_kelas,s.nis,s.tanggal_lahir,s.jk FROM siswa s LEFT JOIN kelas k ON (s.fid_kelas = k.id) WHERE s.fid_kelas=@kelas ORDER BY s.jk ASC";
        // @nis is still bound from SetKey, so @kelas is added next to it without clearing.
        command.Parameters.AddWithValue("@kelas", classId);
        table = Query(sql);
        int count = 0;
        string list = string.Empty;
        string studentNis, className;
        DateTime birthDate;
        string value;
        // The query orders rows by jk, so the list groups students by gender, and count ends up as
        // the number of rows.
        foreach (DataRow student in table.Rows)
        {
            count++;
            studentNis = Convert.ToString(student["nis"]);
            className = Convert.ToString(student["nama_kelas"]);
            birthDate = Convert.ToDateTime(student["tanggal_lahir"]);
            // jk is the gender letter (L/P).
            value = Convert.ToString(student["jk"]);
            if (list != string.Empty)
            {
                list += "\r\n";
            }
            // For example, nis "123", gender "L", day 5 and month 3 give "123. X - TKJ L/P:L (5
            // Maret)".
            list += "{1}. {0} L/P:{2} ({3} {4})";
            list = string.Format(list, className, studentNis, value, birthDate.Day, MonthName(birthDate.Month));
        }
        sql = "UPDATE gateway_inbox SET is_reply='1' WHERE id=" + inboxId;
        command.CommandText = sql;
        command.ExecuteNonQuery();
        list = list != string.Empty
            ? string.Format("Jumlah Siswa {0} Orang ({1})\r\n" + list, count, studentName)
            : "Jumlah Siswa 0 Orang";
        return "Hasil Pencarian :\r\n" + list;
    }

    private string BuildMonthlySummary(int inboxId, string[] parts)
    {
        string nis = parts[2].Trim();
        string studentName = string.Empty;
        string sql = "SELECT nama_lengkap,fid_kelas FROM siswa WHERE nis=@nis LIMIT 1";
        SetKey(nis);
        DataTable table = Query(sql);
        DataRow row;
        if (table.Rows.Count > 0)
        {
            row = table.Rows[0];
            studentName = Convert.ToString(row[0]);
        }
        // This query reuses the @nis bound by SetKey above. It keeps only entries from the current
        // calendar month whose keterangan is not '0'.
        sql = "SELECT a.log,a.keterangan FROM absen a LEFT JOIN siswa s ON (a.fid_siswa = s.id) WHERE s.nis = @nis AND DATE_FORMAT(a.log,\"%Y-%m\") = DATE_FORMAT(NOW(),\"%Y-%m\") AND a.keterangan != '0' ORDER BY a.log ASC";
        table = Query(sql);
        string list = string.Empty;
        DateTime date;
        string note;
        foreach (DataRow entry in table.Rows)
        {
            date = Convert.ToDateTime(entry[0]);
            note = Convert.ToString(entry[1]);
            if (list != string.Empty)
            {
                list += "\r\n";
            }
            // Each entry becomes "day month: note". For example, the 4th of March with note 2
            // gives "4 Maret: 2".
            list += "{1} {2}: {0}";
            list = string.Format(list, note, date.Day, MonthName(date.Month));
        }
        sql = "UPDATE gateway_inbox SET is_reply='1' WHERE id=" + inboxId;
        command.CommandText = sql;
        command.ExecuteNonQuery();
        // The number in the header is the number of entries returned, not a count of distinct
        // dates.
        list = table.Rows.Count > 0
            ? string.Format("Ringkasan Presensi Bulan Ini {0} Hari ({1})\r\n" + list, table.Rows.Count, studentName)
            : "Berikut hasil dari presensi Siswa/i yaitu Hadir untuk Bulan Ini";
        return "Hasil Pencarian :\r\n" + list;
    }

    private void Forward(string content, string sender, string action)
    {
        // Only the action name and the sender go with the content, and the reply to the sender is
        // left empty.
        store.QueueRequest(content, sender, action);
    }

    /// <summary>
    /// Months 1 to 11 get their own names. Every other value, including 12, 0 and 13, returns
    /// "Desember".
    /// </summary>
    private string MonthName(int month)
    {
        switch (month)
        {
            case 1:
                return "Januari";
            case 2:
                return "Februari";
            case 3:
                return "Maret";
            case 4:
                return "April";
            case 5:
                return "Mei";
            case 6:
                return "Juni";
            case 7:
                return "Juli";
            case 8:
                return "Agustus";
            case 9:
                return "September";
            case 10:
                return "Oktober";
            case 11:
                return "Nopember";
            default:
                return "Desember";
        }
    }
}

/// <summary>
/// These limits are static readonly rather than const, so they are read from this class at run time
/// and not copied into calling code when it is compiled.
/// </summary>
internal sealed class Thresholds
{
    public Thresholds()
    {
    }

    public static readonly int MaxEntries = 100;
    public static readonly int RetryCount = 5;
    public static readonly int TimeoutSeconds = 30;
    public static readonly int WindowSeconds = 30;
    public static readonly int ShortDelay = 300;
    public static readonly int LongDelay = 5000;
    public static readonly int PageSize = 100;
    public static readonly int BatchSize = 100;
    public static readonly int MaxBytes = 10000;
    public static readonly int ReadTimeout = 6000;
    public static readonly int WriteTimeout = 6000;
}

public sealed partial class AppSettings
{
    public AppSettings()
    {
    }

    /// <summary>
    /// Connection flags are process-wide static fields, so every instance and thread sees and
    /// changes the same values.
    /// </summary>
    public sealed class FeatureFlags
    {
        public static bool ModemsConnected;
        public static bool DatabaseConnected;

        public FeatureFlags()
        {
        }
    }

    /// <summary>
    /// Static fields that can be changed at run time. CommandProcessor reads MaxLevel for sender
    /// checks and Mode for the attendance report style on every call.
    /// </summary>
    public sealed class RuntimeSettings
    {
        public static AppSettings.ChannelState CurrentState;

        public RuntimeSettings()
        {
        }

        public static int AutoIncomingSleep = 30;
        /// <summary>
        /// A sender is allowed only while its store level is strictly below this value.
        /// </summary>
        public static int MaxLevel = 7;
        /// <summary>
        /// Mode 0 decides the attendance report style from the phone-number counts, mode 1 forces
        /// the summary and mode 2 forces the itemised list.
        /// </summary>
        public static int Mode = 0;
        public static bool AutoIncoming = true;
        public static string DefaultName = "CIRCLE";
    }
}
