using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// One line of the log list: event type, time, text and an optional detail line.
/// </summary>
public sealed class LogEntry
{
    public readonly string Type;
    public readonly string Time;
    public readonly string Text;
    public readonly string Detail;

    public LogEntry(string type, string time, string text, string detail)
    {
        Type = type;
        Time = time;
        Text = text;
        Detail = detail;
    }

    public override string ToString()
    {
        return Time + " " + Type + " " + Text;
    }
}

/// <summary>
/// Owner-drawn log list: each LogEntry shows "time  type" in bold, then its text, then its detail
/// when there is one.
/// </summary>
public sealed class LogListBox : ListBox
{
    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
        LogEntry entry = Items[e.Index] as LogEntry;
        int lines = (entry != null && !string.IsNullOrEmpty(entry.Detail)) ? 3 : 2;
        e.ItemHeight = lines * Font.Height + 4;
        base.OnMeasureItem(e);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        if (e.Index < 0 || e.Index >= Items.Count)
        {
            return;
        }
        e.DrawBackground();
        LogEntry entry = Items[e.Index] as LogEntry;
        Brush brush = (e.State & DrawItemState.Selected) != 0 ? SystemBrushes.HighlightText : SystemBrushes.WindowText;
        float y = e.Bounds.Top + 2;
        if (entry == null)
        {
            e.Graphics.DrawString(Items[e.Index].ToString(), Font, brush, e.Bounds.Left + 2, y);
        }
        else
        {
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(entry.Time + "  " + entry.Type, bold, brush, e.Bounds.Left + 2, y);
            }
            e.Graphics.DrawString(entry.Text, Font, brush, e.Bounds.Left + 12, y + Font.Height);
            if (!string.IsNullOrEmpty(entry.Detail))
            {
                e.Graphics.DrawString(entry.Detail, Font, brush, e.Bounds.Left + 12, y + 2 * Font.Height);
            }
        }
        e.DrawFocusRectangle();
    }
}
