using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

internal static class Program
{
	/// <summary>
	/// Windows Forms needs a single-threaded apartment on the UI thread.
	/// </summary>
	[STAThread]
	private static void Main()
	{
		// Must run before any window is created.
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new RecordRepository());
	}
}
