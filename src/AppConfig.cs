using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The gateway's settings, filled from gateway.conf by GatewayConfigFile.
/// </summary>
public sealed partial class AppConfig
{
    public sealed class AppPaths
    {
        /// <summary>
        /// Folder of gateway.conf and sms.log: the program's own folder.
        /// </summary>
        public static readonly string appData = AppDomain.CurrentDomain.BaseDirectory;

        public static void Prepare()
        {
            Directory.CreateDirectory(appData);
        }
    }

    /// <summary>
    /// The target database (TARGET.* in gateway.conf): host, user, database (the PASS key) and
    /// password (the WORD key, the one stored encrypted). Each has a Temp copy that the Options
    /// window edits.
    /// </summary>
    public sealed class ProfileSettings
    {
        public static string host = "", hostTemp = "";
        public static string user = "", userTemp = "";
        public static string database = "", databaseTemp = "";
        public static string password = "", passwordTemp = "";

        public static string Host { get { return host; } }
        public static string Database { get { return database; } }
        /// <summary>
        /// gateway.conf holds no port, so the connection string leaves MySQL's default.
        /// </summary>
        public static int Port { get { return 3306; } }

        public static string GetConnectionString()
        {
            return string.Format(MYCONFIG.TARGET_CONNECTION, host, user, database, password);
        }
    }

    /// <summary>
    /// The server the inbound side connects to: the same target database.
    /// </summary>
    public sealed class Server
    {
        public static string Host { get { return ProfileSettings.Host; } }
        public static string Name { get { return ProfileSettings.Database; } }
        public static int Port { get { return ProfileSettings.Port; } }
    }

    /// <summary>
    /// The modem ports (PORT.n.* in gateway.conf). GetPorts, Items and Modems.GetSlots are three
    /// views of this one list.
    /// </summary>
    public sealed class EntryList
    {
        private static readonly ModemList ports = new ModemList();

        public static int Count() { return ports.Count(); }
        public static void AddPort() { ports.Add(new ModemPort()); }
        public static ModemList GetPorts() { return ports; }
        public static ModemList Items() { return ports; }

        /// <summary>
        /// Starts every loaded port as not ready; a port turns ready when its modem identifies.
        /// </summary>
        public static void Load()
        {
            for (int i = 0; i < ports.Count(); i++) { ports.GetItem(i).Ready = false; }
        }
    }

    public sealed class Modems
    {
        public static ModemList GetSlots() { return EntryList.GetPorts(); }
    }

    public sealed class OptionSettings
    {
        public static bool showDevices;

        public static string Version
        {
            get { Version v = typeof(AppConfig).Assembly.GetName().Version; return v.Major + "." + v.Minor; }
        }

        public static string Build { get { return typeof(AppConfig).Assembly.GetName().Version.Build.ToString(); } }

        /// <summary>
        /// A target database and at least one modem port are set, so the channels start on their own.
        /// </summary>
        public static bool IsConfigured { get { return ProfileSettings.host.Length > 0 && EntryList.Count() > 0; } }

        public static string GetTitle() { return AppConstants.ApplicationInfo.GetTitle(); }
    }

    public sealed class SerialSettings
    {
        public static int MODEM_DATABITS = 8;
        public static int MODEM_PORTTEST_BUFFERSIZE = Thresholds.MaxBytes;
        public static int MODEM_PORTTEST_TIMEOUT = Thresholds.ReadTimeout;
        public static int MODEM_PORTTEST_WRITETIMEOUT = Thresholds.WriteTimeout;
    }
}

public sealed class ModemList
{
    private readonly List<ModemPort> items = new List<ModemPort>();

    public int Count() { return items.Count; }
    public void Add(ModemPort port) { items.Add(port); }
    public ModemPort GetItem(int i) { return items[i]; }
    public ModemPort Get(int i) { return items[i]; }
    public ModemPort At(int i) { return items[i]; }
}

/// <summary>
/// One modem port: its gateway.conf values (port name as the serial port opens it, e.g. COM3 or a
/// device path, baud rate, SMSC, reply, sleep, retry, active) and its runtime state.
/// </summary>
public sealed class ModemPort
{
    public string portNumber = "", portTempNumber = "";
    public string portBaudRate = "", portTempBaudRate = "";
    public string portSmsc = "", portTempSmsc = "";
    public string portSmscReply = "", portTempSmscReply = "";
    public string portInternalSleep = "";
    public int portInternalRetry;
    /// <summary>
    /// Port 1 has no ACTIVE key, so a port is active unless the file says otherwise.
    /// </summary>
    public bool portActive = true;
    public bool Ready;

    public bool Enabled { get { return portActive; } }
    public string Name { get { return portNumber; } }
    public string Speed { get { return portBaudRate; } }

    /// <summary>
    /// The number at the end of the port name (COM3 gives 3), 0 when there is none.
    /// </summary>
    public int Port
    {
        get
        {
            int start = portNumber.Length;
            while (start > 0 && char.IsDigit(portNumber[start - 1])) { start--; }
            return start < portNumber.Length ? Convert.ToInt32(portNumber.Substring(start)) : 0;
        }
    }

    /// <summary>
    /// gateway.conf gives a port no list of numbers, so every port takes every number.
    /// </summary>
    public bool Accepts(string number) { return true; }

    public bool IsReady() { return Ready; }
    public void MarkReady() { Ready = true; }

    /// <summary>
    /// The baud rate must be a whole number; Convert throws otherwise, which stops the load.
    /// </summary>
    public void validate()
    {
        Convert.ToInt32(portBaudRate);
    }
}

/// <summary>
/// Connection string template of the target database: {0} host, {1} user, {2} database, {3} password.
/// </summary>
internal static class MYCONFIG
{
    public const string TARGET_CONNECTION = "server={0};user id={1};database={2};password={3}";
}
