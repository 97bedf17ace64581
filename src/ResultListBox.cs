using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Owner-drawn list of ItemRecord rows: the photo, then the user name over the name.
/// </summary>
public sealed class ResultListBox : ListBox
{
    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
        // Fixed 46-pixel rows fit the photo drawn at top+2 and the two text lines at top+4 and
        // top+22. This only runs under an OwnerDrawVariable DrawMode.
        e.ItemHeight = 46;
        base.OnMeasureItem(e);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();
        // Index is -1 when there are no rows. Items that are not ItemRecord still get a background
        // and focus rectangle but no content.
        ItemRecord record = e.Index >= 0 && e.Index < this.Items.Count ? this.Items[e.Index] as ItemRecord : null;
        if (record != null)
        {
            if (record.Photo != null)
            {
                e.Graphics.DrawImage(record.Photo, e.Bounds.Left + 2, e.Bounds.Top + 2);
            }
            using (Brush brush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(record.UserName, e.Font, brush, e.Bounds.Left + 48, e.Bounds.Top + 4);
                e.Graphics.DrawString(record.Name, e.Font, brush, e.Bounds.Left + 48, e.Bounds.Top + 22);
            }
        }
        e.DrawFocusRectangle();
        base.OnDrawItem(e);
    }
}
