using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Holds the three notification handlers MainForm registers: the first two ask the disk monitor
/// for a new reading when a drive arrives or is removed, the third answers a query before a removal.
/// The drives are read every second on the UI thread, where the handlers run. No query comes before
/// a removal on this machine (drives go without asking), so the third handlers are not raised.
/// </summary>
public sealed class Notifier
{
    private Callback firstHandlers;
    private Callback secondHandlers;
    private Callback thirdHandlers;
    private readonly Timer timer = new Timer { Interval = 1000 };
    private List<string> drives = ReadDrives();

    public Notifier()
    {
        this.timer.Tick += this.OnTick;
        this.timer.Start();
    }

    public void AddFirstHandler(Callback handler)
    {
        this.firstHandlers += handler;
    }

    public void AddSecondHandler(Callback handler)
    {
        this.secondHandlers += handler;
    }

    public void AddThirdHandler(Callback handler)
    {
        this.thirdHandlers += handler;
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
            if (!last.Contains(drive) && this.firstHandlers != null) this.firstHandlers(this, new ConfirmEventArgs());
        foreach (string drive in last)
            if (!this.drives.Contains(drive) && this.secondHandlers != null) this.secondHandlers(this, new ConfirmEventArgs());
    }
}
