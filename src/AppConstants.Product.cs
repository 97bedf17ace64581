/*
 * Groups static settings into nested classes: product identity strings loaded through a resource
 * lookup when the class initializes, command-line switches, file names, directories under the
 * executable's base directory, key paths with value names, and placeholder tokens. Fields not
 * marked readonly can be reassigned by any code at runtime.
 */
using System;
using System.IO;
using System.Diagnostics;

internal sealed partial class AppConstants
{
    /// <summary>
    /// This class contains informations [version and owner] about this software.
    /// </summary>
    public sealed class AppText
    {
        public readonly static string ProductName = ResourceStringLoader.ResolveString(-1406468653);
        public readonly static string CompanyName = ResourceStringLoader.ResolveString(-1406468680);
        public readonly static string ProductVersion = ResourceStringLoader.ResolveString(-1406468686);
        /// <summary>
        /// Static initializers run in textual order, so this line must stay below ProductName and
        /// CompanyName; placed above them both would be null and the title would be just " ".
        /// </summary>
        public readonly static string FullTitle = ProductName + " " + CompanyName;
        public readonly static int CopyrightYear = 2012;
    }

    public sealed class FileNames
    {
        public static String ElevatedSwitch = "/elevated";
        public static String SilentSwitch = "/silent";
    }

    public sealed class ServerSettings
    {
        public static String MachineKeyFile = "machine.key";
        public static String AppSettingFile = "appsetting.cfg";
        public static String ConnectionStringFile = "connstring.crypt";
        public static String PasswordCheckFile = "pwccheck.crypt";
        public static String SelectedThemeFile = "selected_theme.id";
    }

    public sealed class AppPaths
    {
        public readonly static String ExecutableDirectory = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Depends on ExecutableDirectory being initialized first; the backslashes inside the
        /// literal pass through Path.Combine unchanged.
        /// </summary>
        public readonly static String DataDirectory = (Path.Combine(ExecutableDirectory, "Resource\\UpdateResources\\Cache"));
        /// <summary>
        /// Both stay null until other code assigns them.
        /// </summary>
        public static Storage CurrentStorage;
        public static String CachedPath;
    }

    public sealed class MessageTexts
    {
        /// <summary>
        /// Despite the class name, the first two values look like registry key paths and the rest
        /// like value names.
        /// </summary>
        public static String ConfigSection = @"Software\Dornevel Software\Evnedor\License";
        public static String HeaderName = @"Software\Jalnero\Evnedor\License";
        public static String FooterName = "Activation";
        public static String ErrorMessage = "SerialNumber";
        public static String StatusText = "LicenseText";

    }

    public sealed class EmptyValues
    {
        public static String Empty = String.Empty;
    }

    public sealed class TokenKeys
    {
        public readonly static string TokenName = "<TOKEN_NAME>";
        public readonly static string TokenValue = "<TOKEN_VALUE>";
    }
}
