using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

/// <summary>
/// Builds the columns of an unbound RecordGrid, copies DataTable rows into it by position and
/// calls a handler when a cell of a given column is clicked.
/// </summary>
internal sealed class GridController
{
    private readonly RecordGrid grid;
    private readonly Dictionary<int, GridRowHandler> handlers = new Dictionary<int, GridRowHandler>();

    public GridController(RecordGrid grid, bool allowAddRows, bool allowDeleteRows)
    {
        this.grid = grid;
        this.grid.AllowUserToAddRows = allowAddRows;
        this.grid.AllowUserToDeleteRows = allowDeleteRows;
        this.grid.CellContentClick += this.OnCellContentClick;
    }

    /// <summary>
    /// Adds column 0, the hidden id of the row.
    /// </summary>
    public void Initialize()
    {
        this.AddColumn(new DataGridViewTextBoxColumn(), string.Empty, 0, true).Visible = false;
    }

    public void AddColumn(string header, int width, bool readOnly)
    {
        this.AddColumn(new DataGridViewTextBoxColumn(), header, width, readOnly);
    }

    public void AddCheckColumn(string header, int width, bool readOnly)
    {
        this.AddColumn(new DataGridViewCheckBoxColumn(), header, width, readOnly);
    }

    public void AddButtonColumn(string header, int width)
    {
        this.AddColumn(new DataGridViewButtonColumn(), header, width, false);
    }

    private DataGridViewColumn AddColumn(DataGridViewColumn column, string header, int width, bool readOnly)
    {
        column.Name = "c" + this.grid.Columns.Count;
        column.HeaderText = header;
        column.ReadOnly = readOnly;
        if (width > 0)
        {
            column.Width = width;
        }
        this.grid.Columns.Add(column);
        return column;
    }

    public void SetColumnHandler(int column, GridRowHandler handler)
    {
        this.handlers[column] = handler;
    }

    public void Clear()
    {
        this.grid.Rows.Clear();
    }

    /// <summary>
    /// Replaces the rows: table column i goes to grid column i (a button column shows its value).
    /// </summary>
    public void Bind(DataTable table)
    {
        this.grid.Rows.Clear();
        int count = System.Math.Min(table.Columns.Count, this.grid.Columns.Count);
        foreach (DataRow row in table.Rows)
        {
            DataGridViewRow gridRow = this.grid.Rows[this.grid.Rows.Add()];
            for (int i = 0; i < count; i++)
            {
                gridRow.Cells[i].Value = row[i];
            }
        }
    }

    /// <summary>
    /// The values of the given grid columns, one table row per grid row.
    /// </summary>
    public DataTable GetTable(int[] columns)
    {
        DataTable table = new DataTable();
        foreach (int column in columns)
        {
            table.Columns.Add(this.grid.Columns[column].Name);
        }
        foreach (DataGridViewRow gridRow in this.grid.Rows)
        {
            if (gridRow.IsNewRow)
            {
                continue;
            }
            DataRow row = table.NewRow();
            for (int i = 0; i < columns.Length; i++)
            {
                row[i] = System.Convert.ToString(gridRow.Cells[columns[i]].Value);
            }
            table.Rows.Add(row);
        }
        return table;
    }

    private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        GridRowHandler handler;
        if (e.RowIndex >= 0 && this.handlers.TryGetValue(e.ColumnIndex, out handler))
        {
            handler(e.RowIndex, this.grid.Rows[e.RowIndex]);
        }
    }
}
