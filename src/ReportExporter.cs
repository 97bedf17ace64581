using System.Data;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Saves the search result to a file the user names: the headers, then one line per row, with
/// tab-separated values.
/// </summary>
internal static class ReportExporter
{
    public static void Export(string[] headers, DataTable table)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            using (StreamWriter writer = new StreamWriter(dialog.FileName))
            {
                writer.WriteLine(string.Join("\t", headers));
                foreach (DataRow row in table.Rows)
                {
                    writer.WriteLine(string.Join("\t", row.ItemArray));
                }
            }
        }
    }
}
