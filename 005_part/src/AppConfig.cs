using System;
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
}
