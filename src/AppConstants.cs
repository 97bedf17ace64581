using System.Collections.Generic;
using System.Drawing;

sealed partial class AppConstants
{
    public sealed class ApplicationInfo
    {
        /// <summary>
        /// Relative folder name ending in the platform separator, so a file name can be appended
        /// directly.
        /// </summary>
        public static string ConfigFolder = "configs" + System.IO.Path.DirectorySeparatorChar;

        public static string ConnectionFileName = "connection.conf";
        public static string EncryptionFileName = "encryption.conf";

        public static bool isDatabaseReady = false;
        public static bool isConnected = false;
        public static bool isOptionThree = false;

        public static readonly int BaseYear = 1970;

        public static string GetTitle()
        {
            return AppText.FullTitle;
        }
    }

    public sealed partial class DbSettings
    {
        public static string userName = StringResources.bin(206007307);
        public static string port = StringResources.bin(206007324);
        public static string host = StringResources.bin(206007337);
        public static string password = StringResources.bin(206007346);
        public static string databaseName = StringResources.bin(206007364);

    }

    public sealed class PageLayout
    {
        public sealed class Limits
        {
            /// <summary>
            /// Longest side, in pixels, a scanned or loaded picture is scaled to.
            /// </summary>
            public static readonly int MaxImageSide = 1000;
        }

        public sealed class PageDimensions
        {
            public static readonly int PageWidthMm = 210;
            /// <summary>
            /// Page size in millimetres at Dpi; ScannerConfig converts these to pixels.
            /// </summary>
            public static readonly int PageHeightMm = 297;
            public static readonly short Dpi = 96;
            public static readonly byte Depth = 1;
        }

        private static readonly Dictionary<string, Size> pageSizes = new Dictionary<string, Size>();

        /// <summary>
        /// Paper name to width x height in millimetres; filled on first use with the page above
        /// first, then the common office papers.
        /// </summary>
        public static Dictionary<string, Size> GetPaperSizes()
        {
            if (pageSizes.Count == 0)
            {
                pageSizes.Add("A4", new Size(PageDimensions.PageWidthMm, PageDimensions.PageHeightMm));
                pageSizes.Add("A5", new Size(148, 210));
                pageSizes.Add("Letter", new Size(216, 279));
                pageSizes.Add("Legal", new Size(216, 356));
            }
            return pageSizes;
        }

    }

    public sealed class Paths
    {
        /// <summary>
        /// Resolved once when the class is first touched, from the running executable's path.
        /// </summary>
        public static readonly string applicationFolder = System.AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string dataFilePath = System.IO.Path.Combine(applicationFolder, "appset.xml");

        public static ScanHandler scanHandler;
        public static string selectedFilePath;

        /// <summary>
        /// Makes sure the folder the settings, key store and log are written to exists.
        /// </summary>
        public static void Initialize()
        {
            System.IO.Directory.CreateDirectory(applicationFolder);
        }
    }

    public sealed class LookupTables
    {
        /// <summary>
        /// Both tables are 20x20 and start zeroed.
        /// </summary>
        public static readonly int[,] keyTableA = new int[20, 20];

        public static readonly int[,] keyTableB = new int[20, 20];

        /// <summary>
        /// Key and IV of the key store, derived from the two tables by RecordStore. Starts empty
        /// rather than null, so string comparisons work before first use.
        /// </summary>
        public static string lastQuery = string.Empty;
        public static string lastStatus = string.Empty;
    }

    public sealed class RuntimeFlags
    {
        public static bool isReady = false;
        public static bool isBusy = false;
    }
}
