/*
 * Appends timestamped entries to a log file in the application data folder, each optionally
 * followed by an exception's message and stack trace. Both public Write overloads are synchronized
 * on the type, so entries from separate threads in this process do not interleave, and the
 * one-time preparation runs under the same lock. On the first write in a process, the file is
 * emptied if it exceeds 5,000,000 bytes or created if absent.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

public sealed class FileLogger
{
    /// <summary>
    /// Set after the first preparation and never cleared, so the size check happens only once per
    /// process.
    /// </summary>
    private static bool isPrepared;

    private static readonly string logPath = Path.Combine(AppConfig.AppPaths.appData, "sms.log");

    private static string Timestamp()
    {
        return DateTime.Now.ToString(@"yyyyMMdd-HH:mm:ss:hh-tt");
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public static void Write(string source, string message)
    {
        WriteEntry(source, message, null);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public static void Write(string source, string message, Exception error)
    {
        WriteEntry(source, message, error);
    }

    private static void PrepareFile()
    {
        FileInfo file = new FileInfo(logPath);

        if (file.Exists)
        {
            // if file greater than 5 MB, remove it
            if (file.Length > (5000 * 1000))
            {
                file.Delete();
                file.Create().Close();
            }
        }
        else
        {
            file.Create().Close();
        }

        isPrepared = true;
    }

    private static void WriteEntry(string source, string message, Exception error)
    {
        try
        {
            if (!isPrepared)
            {
                PrepareFile();
            }

            string entry = "---------------------------------------------------------------------\r\n" +
                          "[{0} at {1}]\r\n{2}" ;

            entry = String.Format(entry, source, Timestamp(), message);
            // Appends, creating the file if it vanished after preparation; closed even when a write fails.
            using (StreamWriter writer = new StreamWriter(logPath, true))
            {
                writer.WriteLine(entry);

                if (error != null)
                {
                    writer.WriteLine(error.Message);
                    writer.WriteLine(error.StackTrace);
                }

                writer.WriteLine();
            }
        }
        catch (IOException)
        {
            
        }
    }
}
