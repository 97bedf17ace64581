using System;

/// <summary>
/// The updater's settings: the servers it asks, and the values SettingsFile reads and writes.
/// No server is built in, so the list starts empty.
/// </summary>
public sealed partial class AppConfig
{
    public static string[] ServerList = new string[0];
    public static int ServicePort;
    public static readonly string AppPath = AppDomain.CurrentDomain.BaseDirectory;

    public static string ClientVersion { get; set; }
    public static string DbServer { get; set; }
    public static string DbName { get; set; }
    public static string DbUser { get; set; }
    public static string DbPort { get; set; }
    public static string DbPassword { get; set; }
    public static string DataPath { get; set; }
}
