using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Holds the three notification handlers MainForm registers: the arrival and removal handlers ask
/// the disk monitor for a new reading, the query-remove handlers answer a query before a removal.
/// The drives are read every second on the UI thread, where the handlers run. No query comes before
/// a removal on this machine (drives go without asking), so the query-remove handlers are not raised.
/// </summary>
public sealed class Notifier
{
    private Callback arrivalHandlers;
    private Callback removalHandlers;
    private Callback queryRemoveHandlers;
    private readonly Timer timer = new Timer { Interval = 1000 };
    private List<string> drives = ReadDrives();

    public Notifier()
    {
        this.timer.Tick += this.OnTick;
        this.timer.Start();
    }

    public void AddArrivalHandler(Callback handler)
    {
        this.arrivalHandlers += handler;
    }

    public void AddRemovalHandler(Callback handler)
    {
        this.removalHandlers += handler;
    }

    public void AddQueryRemoveHandler(Callback handler)
    {
        this.queryRemoveHandlers += handler;
    }

    private static List<string> ReadDrives()
    {
        List<string> names = new List<string>();
        foreach (DriveInfo drive in DriveInfo.GetDrives()) names.Add(drive.Name);
        return names;
    }

    private void OnTick(object sender, EventArgs e)
    {
        List<string> last = this.drives;
        this.drives = ReadDrives();
        foreach (string drive in this.drives)
            if (!last.Contains(drive) && this.arrivalHandlers != null) this.arrivalHandlers(this, new ConfirmEventArgs());
        foreach (string drive in last)
            if (!this.drives.Contains(drive) && this.removalHandlers != null) this.removalHandlers(this, new ConfirmEventArgs());
    }
}
