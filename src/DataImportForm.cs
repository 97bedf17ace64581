/*
 * Screen, shown maximized, that imports a user-chosen file into RecordStore and lists the stored
 * records. The constructor builds the controls, keeps the DiskMonitor and RecordSet, then defines
 * four grid columns through a GridController. Import is refused when the RecordSet rank is 2.
 * Otherwise the chosen file goes to RecordStore.ImportRecord; on success the disk monitor is asked
 * to refresh and the grid is rebuilt. RefreshGrid copies four columns from the store's table into
 * a new DataTable and binds it.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

public sealed class DataImportForm : Form
{
    private IContainer components;

    private Label titleLabel;

    private RecordGrid recordGrid;

    private Button importButton;

    private OpenFileDialog openFileDialog;

    private readonly RecordSet recordSet;

    /// <summary>
    /// Created in InitializeGrid; RefreshGrid uses it without a null check, so it must exist before
    /// any refresh.
    /// </summary>
    private GridController gridController;

    private readonly DiskMonitor diskMonitor;

    public DataImportForm(DiskMonitor diskMonitor, RecordSet recordSet)
    {
        this.InitializeComponent();
        this.diskMonitor = diskMonitor;
        this.recordSet = recordSet;
        // Must follow InitializeComponent because the GridController wraps recordGrid, which
        // InitializeComponent creates.
        this.InitializeGrid();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DataImportForm));
        this.titleLabel = new Label();
        this.importButton = new Button();
        this.openFileDialog = new OpenFileDialog();
        this.recordGrid = new RecordGrid();
        this.recordGrid.BeginInit();
        base.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(StringResources.GetString(206024342), 11f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.titleLabel.ForeColor = Color.Teal;
        this.titleLabel.Location = new Point(21, 20);
        this.titleLabel.Name = StringResources.GetString(206024453);
        this.titleLabel.Size = new Size(113, 18);
        this.titleLabel.TabIndex = 25;
        this.titleLabel.Text = StringResources.GetString(206023647);
        this.importButton.Image = (Image)resources.GetObject(StringResources.GetString(206023664));
        this.importButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.importButton.Location = new Point(834, 26);
        this.importButton.Name = StringResources.GetString(206023179);
        this.importButton.Size = new Size(141, 39);
        this.importButton.TabIndex = 27;
        this.importButton.Text = StringResources.GetString(206023196);
        this.importButton.TextAlign = ContentAlignment.MiddleRight;
        this.importButton.UseVisualStyleBackColor = true;
        this.importButton.Click += this.ImportButton_Click;
        this.openFileDialog.FileName = StringResources.GetString(206023219);
        this.recordGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
        this.recordGrid.BackgroundColor = Color.White;
        this.recordGrid.BorderStyle = BorderStyle.None;
        this.recordGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.recordGrid.Location = new Point(24, 71);
        this.recordGrid.Name = StringResources.GetString(206023241);
        this.recordGrid.Size = new Size(951, 396);
        this.recordGrid.TabIndex = 26;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(999, 556);
        base.Controls.Add(this.importButton);
        base.Controls.Add(this.recordGrid);
        base.Controls.Add(this.titleLabel);
        base.Name = StringResources.GetString(206023256);
        this.Text = StringResources.GetString(206023274);
        base.Load += this.DataImportForm_Load;
        this.recordGrid.EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    private void InitializeGrid()
    {
        // Column widths are given in the same order as the columns appear: 250, 160, 160 and 200.
        this.gridController = new GridController(this.recordGrid, false, false);
        this.gridController.AddColumn(StringResources.GetString(206023295), 250, true);
        this.gridController.AddColumn(StringResources.GetString(206023307), 160, true);
        this.gridController.AddColumn(StringResources.GetString(206023326), 160, true);
        this.gridController.AddColumn(StringResources.GetString(206023340), 200, true);
    }

    public void RefreshGrid()
    {
        try
        {
            // Clearing first means an empty store leaves the grid empty instead of keeping rows
            // from an earlier bind.
            this.gridController.Clear();
            if (RecordStore.GetTable().Rows.Count != 0)
            {
                // Every column gets the same type, resolved from a type name with Type.GetType.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(StringResources.GetString(206023295), Type.GetType(StringResources.GetString(206023359)));
                dataTable.Columns.Add(StringResources.GetString(206023379), Type.GetType(StringResources.GetString(206023359)));
                dataTable.Columns.Add(StringResources.GetString(206023326), Type.GetType(StringResources.GetString(206023359)));
                dataTable.Columns.Add(StringResources.GetString(206023340), Type.GetType(StringResources.GetString(206023359)));
                // Only the four named columns are copied row by row; any other columns in the
                // store's table stay out of the grid.
                foreach (DataRow dataRow in RecordStore.GetTable().Rows)
                {
                    DataRow dataRow2 = dataTable.NewRow();
                    dataRow2[StringResources.GetString(206023295)] = dataRow[StringResources.GetString(206023295)];
                    dataRow2[StringResources.GetString(206023379)] = dataRow[StringResources.GetString(206023379)];
                    dataRow2[StringResources.GetString(206023326)] = dataRow[StringResources.GetString(206023326)];
                    dataRow2[StringResources.GetString(206023340)] = dataRow[StringResources.GetString(206023340)];
                    dataTable.Rows.Add(dataRow2);
                }
                // Bound once, after every row has been added.
                this.gridController.Bind(dataTable);
            }
        }
        catch (Exception ex)
        {
            // Failures are reported rather than thrown, so the form stays usable.
            ErrorReporter.LogErrorAndReport(StringResources.GetString(206023390), ex.Message, ex);
        }
    }

    private void ImportButton_Click(object sender, EventArgs e)
    {
        // Only a rank of exactly 2 blocks the import with an error message; any other rank lets it
        // proceed.
        if (this.recordSet.GetRank() == 2)
        {
            MessageDialogs.ShowError(StringResources.GetString(206022921));
        }
        else
        {
            try
            {
                this.openFileDialog.Filter = StringResources.GetString(206022981);
                // Emptying FileName keeps the name from an earlier choice from being preselected.
                this.openFileDialog.FileName = string.Empty;
                if (this.openFileDialog.ShowDialog() != DialogResult.Cancel)
                {
                    string filePath = this.openFileDialog.FileName;
                    // On a false result the monitor, the message and the grid are all left
                    // untouched.
                    if (RecordStore.ImportRecord(filePath))
                    {
                        // The refresh request comes first, then the confirmation message, then the
                        // grid is rebuilt from the updated store.
                        this.diskMonitor.RequestRefresh();
                        MessageDialogs.ShowInformation(StringResources.GetString(206023018));
                        this.RefreshGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.LogErrorAndReport(StringResources.GetString(206023046), ex.Message, ex);
            }
        }
    }

    private void DataImportForm_Load(object sender, EventArgs e)
    {
        base.WindowState = FormWindowState.Maximized;
    }
}
