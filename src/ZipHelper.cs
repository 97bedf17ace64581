using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

internal sealed partial class ZipHelper {
    public ZipHelper() { }

    /// <summary>
    /// Zip directory.
    /// </summary>
    /// <param name="sourceDir">Source directory.</param>
    /// <param name="filter">Filter.</param>
    /// <param name="zipFile">Output Zipfile</param>
    public static void ZipFolder(string sourceDir, string filter, string zipFile) {
        //make sure target file is doesn't exist, otherwise remove it
        if (File.Exists(zipFile)) {
            File.Delete(zipFile);
        } //if

        FileStream output = File.Create(zipFile);
        ZipOutputStream zipStream = new ZipOutputStream(output);
        try {
            //compression rate varies in 0 (store) till 9 (deflate)
            zipStream.SetLevel(9);

            //this buffer will use to move data from sourcefile to target file
            byte[] buffer = new byte[4096];

            //get all files from source
            DirectoryInfo directory = new DirectoryInfo(sourceDir);
            FileInfo[] files = directory.GetFiles(filter);

            //process file by file
            foreach (FileInfo file in files) {
                ZipEntry entry = new ZipEntry(file.Name);
                entry.DateTime = DateTime.Now;
                zipStream.PutNextEntry(entry);

                //open selected file and move it into the zip file
                FileStream input = File.OpenRead(file.FullName);
                try {
                    int count;
                    do {
                        count = input.Read(buffer, 0, buffer.Length);
                        zipStream.Write(buffer, 0, count);
                    } while (count > 0);
                } finally {
                    input.Close();
                }
            } //foreach

            //clean up
            zipStream.Finish();
        } finally {
            zipStream.Close();
            output.Close();
        }
    }
}
