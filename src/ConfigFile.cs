/*
 * Reads and writes a line-based name/value settings file in the application folder, filling static
 * database and scanner settings. LoadConfig skips blank lines and lines whose first character is a
 * marker string. It splits every other line at the first separator and assigns the value to the
 * field whose name matches; unmatched names are ignored. SaveConfig rewrites the whole file from
 * the same static fields and encrypts the password with AesCipher, which LoadConfig's decrypt step
 * reverses. Page sizes are converted to pixels using the resolution read so far, so the resolution
 * entry must come before width and height in the file.
 */
using System;
using System.IO;
using System.Windows.Forms;

internal sealed class ConfigFile {
    public ConfigFile() { }

    public static void LoadConfig() {
        string fileName = Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206011561));
        // A missing file is an error, not a cue to fall back to defaults, so callers must be ready
        // to catch it.
        if(!File.Exists(fileName))
            throw new Exception(StringResources.bin(206011576));

        StreamReader reader = new StreamReader(fileName);
        try {
            // Peek returns -1 at end of stream, so the loop stops once every line has been read.
            while (reader.Peek() >= 0) {
                string line = reader.ReadLine().Trim();

                if (line.Length == 0) continue;
                // The line was trimmed above, so leading spaces don't hide the comment marker.
                if (line.Substring(0, 1) == StringResources.bin(206011468)) continue;

                // Only the first separator splits the line, so a value may itself contain the
                // separator; the value starts one character after it, and lines without it are
                // ignored.
                if (line.IndexOf(StringResources.bin(206011627)) >= 0) {
                    int separator = line.IndexOf(StringResources.bin(206011627));
                    if (separator >= 0) {
                        string name = line.Substring(0, separator).Trim();
                        string value = line.Substring(separator+1).Trim();

                        if (name.Equals(StringResources.bin(206011635))) {
                            AppConstants.DbSettings.userName = value;
                        } else if (name.Equals(StringResources.bin(206011136))) {
                            AppConstants.DbSettings.port = value;
                        } else if (name.Equals(StringResources.bin(206011151))) {
                            AppConstants.DbSettings.host = value;
                        } else if (name.Equals(StringResources.bin(206011162))) {
                            // An empty password stays empty instead of being passed to decryption.
                            AppConstants.DbSettings.password = value.Length != 0 ? AesCipher.DecryptText(value) : string.Empty;
                        } else if (name.Equals(StringResources.bin(206011181))) {
                            ScannerConfig.scannerName = value;
                        } else if (name.Equals(StringResources.bin(206011192))) {
                            ScannerConfig.scannerDeviceId = value;
                        } else if (name.Equals(StringResources.bin(206011211))) {
                            // Empty numeric values become zero. A non-numeric value, or one
                            // outside the Int16 range, makes Convert throw, which ends the whole
                            // load.
                            ScannerConfig.Resolution = value.Length != 0 ? Convert.ToInt16(value) : (short) 0;
                        } else if (name.Equals(StringResources.bin(206011228))) {
                            ScannerConfig.ColorDepth = value.Length != 0 ? Convert.ToByte(value) : (byte) 0;
                        } else if (name.Equals(StringResources.bin(206011246))) {
                            ScannerConfig.JpegQuality = value.Length != 0 ? Convert.ToInt64(value) : 0;
                        } else if (name.Equals(StringResources.bin(206011266))) {
                            ScannerConfig.PageWidth = value.Length != 0 ? Convert.ToInt32(value) : 0;
                            // Pixel width is derived from the Resolution already assigned, so a
                            // resolution line appearing later in the file would leave this
                            // computed with the old or zero resolution.
                            ScannerConfig.PageWidthPixels = ImageHelper.MillimetersToPixels(ScannerConfig.Resolution, ScannerConfig.PageWidth);
                        } else if (name.Equals(StringResources.bin(206011287))) {
                            ScannerConfig.PageHeight = value.Length != 0 ? Convert.ToInt32(value) : 0;
                            ScannerConfig.PageHeightPixels = ImageHelper.MillimetersToPixels(ScannerConfig.Resolution, ScannerConfig.PageHeight);
                        }
                    }
                }
            }
        } finally {
            // The finally block closes the file even when a conversion above throws.
            reader.Close();
        }
    }

    public static void SaveConfig() {
        string fileName = Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206011561));
        // Passing false overwrites the file instead of appending to it.
        StreamWriter writer = new StreamWriter(fileName, false);

        // These fixed header lines come before the settings; on load they are ignored as long as
        // they are blank, start with the comment marker, or carry no recognised name.
        writer.WriteLine(StringResources.bin(206011307));
        writer.WriteLine(StringResources.bin(206011366));
        writer.WriteLine(StringResources.bin(206011307));
        writer.WriteLine(string.Empty);

        writer.WriteLine(StringResources.bin(206010917));
        // Each prefix is written directly before its value, so for LoadConfig to read the entry
        // back the prefix must end with a recognised name and the separator.
        writer.WriteLine(StringResources.bin(206010961) + AppConstants.DbSettings.userName);
        writer.WriteLine(StringResources.bin(206010979) + AppConstants.DbSettings.port);
        writer.WriteLine(StringResources.bin(206010995) + AppConstants.DbSettings.host);
        // The password is stored encrypted; LoadConfig decrypts any non-empty value it finds here.
        writer.WriteLine(StringResources.bin(206011011) + AesCipher.EncryptText(AppConstants.DbSettings.password));
        writer.WriteLine(string.Empty);

        writer.WriteLine(StringResources.bin(206011031));
        writer.WriteLine(StringResources.bin(206011072) + ScannerConfig.scannerName);
        writer.WriteLine(StringResources.bin(206011088) + ScannerConfig.scannerDeviceId);
        // Resolution is written before page width and height so that LoadConfig has it when
        // converting those sizes to pixels.
        writer.WriteLine(StringResources.bin(206011108) + ScannerConfig.Resolution);
        writer.WriteLine(StringResources.bin(206011130) + ScannerConfig.ColorDepth);
        writer.WriteLine(StringResources.bin(206010641) + ScannerConfig.JpegQuality);
        writer.WriteLine(StringResources.bin(206010662) + ScannerConfig.PageWidth);
        writer.WriteLine(StringResources.bin(206010684) + ScannerConfig.PageHeight);
        writer.WriteLine(string.Empty);

        // Close flushes the buffered writer; lines written before this point may not reach the
        // file until it runs.
        writer.Close();
    }
}
