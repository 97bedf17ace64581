/*
 * Starts the Windows Forms application with RecordRepository as its main window and holds request
 * keys together with the last text logged for each.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

internal static class Program
{
	/// <summary>
	/// Keys of the request texts HelpForm(string) shows, and the last request text of each.
	/// </summary>
	public static readonly string ReqSendSMS = "ReqSendSMS";
	public static readonly string ReqSendMail = "ReqSendMail";
	public static readonly string ReqTableVersion = "ReqTableVersion";
	public static readonly string ReqActiveSignal = "ReqActiveSignal";
	public static string Log_ReqSendSMS = string.Empty;
	public static string Log_ReqSendMail = string.Empty;
	public static string Log_ReqTableVersion = string.Empty;
	public static string Log_ReqActiveSignal = string.Empty;

	/// <summary>
	/// Windows Forms needs a single-threaded apartment on the main thread.
	/// </summary>
	[STAThread]
	private static void Main()
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		// Run blocks until the RecordRepository window closes.
		Application.Run(new RecordRepository());
	}
}
