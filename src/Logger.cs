/*
 * Appends timestamped entries, optionally with an exception's message and stack trace, to a single
 * log file in the application folder. The first write in a process prepares the file, creating it
 * when missing or emptying it when it exceeds 5,000,000 bytes. Both public entry points are
 * synchronized on the type, so concurrent entries do not interleave.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

public sealed class Logger
{
    private static bool isInitialized = false;
    internal static readonly String logFilePath = Path.Combine(AppConstants.Paths.applicationFolder, StringResources.bin(206000421))
    ;

    static private String GetTimestamp()
    {
        return System.DateTime.Now.ToString(StringResources.bin(206000443));
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    static public void WriteLog(string source,string strText){
        AppendEntry(source,strText,null);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        static public void WriteLogWithException(string source,string strText,Exception ex){
        AppendEntry(source,strText,ex);
        }
        
        
        /// <summary>
        /// isInitialized is set only after the file checks succeed, so an IOException here drops
        /// that entry and the check runs again on the next one.
        /// </summary>
        private static void PrepareLogFile() {
        FileInfo objFileInfo = new
            FileInfo(logFilePath);

        if (objFileInfo.Exists)
        {
            if (objFileInfo.Length > 5000000)
            {
                objFileInfo.Delete();
                objFileInfo.Create().Close();
            }
        }
        else
        {
            objFileInfo.Create().Close();
        }
        isInitialized = true;
    }

    private static void AppendEntry(string source,String strText, Exception ex) 
    {
        // Only IOException is caught and ignored, which drops the entry silently; other exceptions
        // reach the caller.
        try
        {
            if (!isInitialized)
            {
                PrepareLogFile();
            }
            string datas = StringResources.bin(206000469);
            datas = string.Format(datas, source, GetTimestamp(), strText);
            StreamWriter writer = new StreamWriter(logFilePath, true);
            try
            {
                writer.WriteLine(datas);
                if (ex != null)
                {
                    writer.WriteLine(ex.Message);
                    writer.WriteLine(ex.StackTrace);
                }

                writer.WriteLine();
            }
            finally
            {
                writer.Close();
            }
        }
        catch (IOException ioexp)
        {
            
        }
    }
    }
