using System.Drawing;

/// <summary>
/// The console's button and orb images. The artwork is not in the source, so each is a blank grey
/// placeholder of the button's size.
/// </summary>
internal static class IconResources
{
    private static Image Blank(int size)
    {
        Bitmap image = new Bitmap(size, size);
        using (Graphics g = Graphics.FromImage(image)) { g.Clear(Color.Gainsboro); }
        return image;
    }

    public static Image Prepare19x19() { return Blank(19); }
    public static Image Connect19x19() { return Blank(19); }
    public static Image SendOut19x19() { return Blank(19); }
    public static Image Send19x19() { return Blank(19); }
    public static Image MainImage() { return Blank(32); }
    public static Image BulkEntryImage() { return Blank(32); }
    public static Image ReportImage() { return Blank(32); }
    public static Image HistoryImage() { return Blank(32); }
    public static Image DataImage() { return Blank(32); }
    public static Image ScheduleImage() { return Blank(32); }
    public static Image OptionsImage() { return Blank(32); }
    public static Image AboutImage() { return Blank(32); }
    public static Image HelpImage() { return Blank(32); }
    public static Image OrbImage() { return Blank(32); }
}
