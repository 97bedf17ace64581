using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The forms' data grid: a DataGridView whose BeginInit/EndInit the layout code calls directly.
/// </summary>
public class RecordGrid : DataGridView
{
    public void BeginInit()
    {
        ((ISupportInitialize)this).BeginInit();
    }

    public void EndInit()
    {
        ((ISupportInitialize)this).EndInit();
    }
}
