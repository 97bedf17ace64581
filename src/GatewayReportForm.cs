using System;
using System.Windows.Forms;

/// <summary>
/// Session list of report lines (delivery status reports), the twin of HistoryForm: rows exist
/// only in the list.
/// </summary>
public sealed class GatewayReportForm : Form
{
    private readonly RecordRepository Repository;
    private readonly MessageDispatcher Dispatcher;
    private Label label1;
    internal ListView ResultsList;

    public GatewayReportForm(RecordRepository Repository, MessageDispatcher Dispatcher)
    {
        InitializeComponent();

        this.Repository = Repository;
        this.Dispatcher = Dispatcher;
    }

    public void AddRow(DateTime time, string source, string message)
    {
        try
        {
            // The row number is the current count plus one, so numbering runs gapless from 1 while
            // rows are only appended.
            ListViewItem item = ResultsList.Items.Add((ResultsList.Items.Count + 1).ToString());
            // Fixed 24-hour format, independent of the user's culture.
            item.SubItems.Add(time.ToString("yyyy-MM-dd HH:mm:ss"));
            item.SubItems.Add(source);
            item.SubItems.Add(message);
            item.EnsureVisible();
        }
        catch (Exception Err)
        {
            // The error is reported and swallowed, so the caller continues after a failed row.
            ErrorReporter.LogErrorAndReport("AddNew", Err.Message, Err);
        }
    }

    private void InitializeComponent()
    {
        this.label1 = new Label();
        this.ResultsList = new ListView();
        this.SuspendLayout();
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Verdana", 11F);
        this.label1.ForeColor = System.Drawing.Color.Teal;
        this.label1.Location = new System.Drawing.Point(21, 20);
        this.label1.Text = "Report SMS";
        this.ResultsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.ResultsList.Columns.Add("#", 40);
        this.ResultsList.Columns.Add("Tanggal/Waktu", 120);
        this.ResultsList.Columns.Add("Nomor Telepon", 100);
        this.ResultsList.Columns.Add("Status", 600);
        this.ResultsList.FullRowSelect = true;
        this.ResultsList.GridLines = true;
        this.ResultsList.Location = new System.Drawing.Point(24, 61);
        this.ResultsList.Size = new System.Drawing.Size(849, 400);
        this.ResultsList.View = View.Details;
        this.ClientSize = new System.Drawing.Size(903, 479);
        this.Controls.Add(this.ResultsList);
        this.Controls.Add(this.label1);
        this.Text = "Report SMS";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
