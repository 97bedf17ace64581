/*
 * Packs a directory's matching files into a zip and unpacks zip archives with SharpZipLib streams.
 * Compression stores bare file names, so extracting such an archive puts every file flat in the
 * target folder. Extraction rebuilds each entry's folder under the destination and skips any entry
 * whose full path would fall outside it.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

internal sealed partial class ZipHelper
{
    public static void CompressDirectory(string dirName, string pattern, string fileName)
    {
        // An existing archive is deleted first, so the new one never carries old bytes.
        if (File.Exists(fileName)) File.Delete(fileName);

        FileStream fsOut = File.Create(fileName);
        ZipOutputStream zipStream = new ZipOutputStream(fsOut);
        zipStream.SetLevel(9);

        byte[] buffer = new byte[4096];
        DirectoryInfo di = new DirectoryInfo(dirName);
        // Only files directly in dirName that match the pattern are included; subfolders are not
        // walked.
        FileInfo[] files = di.GetFiles(pattern);
        foreach (FileInfo fi in files)
        {
            // Entries use the bare file name and the current time rather than the file's own
            // timestamp.
            ZipEntry entry = new ZipEntry(fi.Name);
            entry.DateTime = DateTime.Now;
            zipStream.PutNextEntry(entry);

            FileStream inStream = File.OpenRead(fi.FullName);
            int bufferSize = 0;
            do
            {
                bufferSize = inStream.Read(buffer, 0, buffer.Length);
                zipStream.Write(buffer, 0, bufferSize);
            }
            while (bufferSize > 0);
            inStream.Close();
        }
        zipStream.Finish();
        zipStream.Close();
        fsOut.Close();
    }

    public static void ExtractArchive(string fileName, string destDir)
    {
        FileStream fs = File.OpenRead(fileName);
        ZipInputStream zipStream = new ZipInputStream(fs);

        ZipEntry entry = null;
        while ((entry = zipStream.GetNextEntry()) != null)
        {
            string fileOut = Path.GetFileName(entry.Name);
            // Folder entries have an empty file name and are skipped; their folders are created
            // when a file needs them.
            if (fileOut != string.Empty)
            {
                string tmpDestDir = Path.GetDirectoryName(entry.Name).Trim();
                // A leading separator is trimmed so Path.Combine does not treat the entry path as
                // rooted and discard destDir.
                if (tmpDestDir.IndexOf('/') == 0) tmpDestDir = tmpDestDir.Substring(1);
                if (tmpDestDir.IndexOf('\\') == 0) tmpDestDir = tmpDestDir.Substring(1);
                tmpDestDir = Path.Combine(destDir, tmpDestDir);

                fileOut = Path.Combine(tmpDestDir, fileOut);
                // Entries such as "../x.txt" resolve outside destDir and are skipped.
                if (!IsInsideDirectory(destDir, fileOut)) continue;

                if (!Directory.Exists(tmpDestDir)) Directory.CreateDirectory(tmpDestDir);

                FileStream outStream = File.Create(fileOut);

                byte[] buffer = new byte[4096];
                do
                {
                    int bufferSize = zipStream.Read(buffer, 0, buffer.Length);
                    if (bufferSize <= 0) break;
                    outStream.Write(buffer, 0, bufferSize);
                } while (true);

                outStream.Close();
            }
        }

        fs.Close();
        zipStream.Close();
    }

    private static bool IsInsideDirectory(string baseDir, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        // The trailing separator stops a sibling such as "C:\out2" from matching the root
        // "C:\out".
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) root += Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsValidArchive(string fileName)
    {
        FileStream fs = null;
        ZipInputStream zipStream = null;
        try
        {
            fs = File.OpenRead(fileName);
            zipStream = new ZipInputStream(fs);
            ZipEntry entry = zipStream.GetNextEntry();
            // Returns true only when a first entry can be read; an empty archive or any read error
            // gives false.
            return entry != null;
        }
        catch (Exception) { return false; }
        finally
        {
            if (fs != null) fs.Close();
            if (zipStream != null) zipStream.Close();
        }
    }
}
