using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Adds (listId 0) or edits one list of the lists browser (owner): the three text columns of the
/// browser's list grid, under the same headers. The browser reloads its lists when this closes.
/// </summary>
public sealed class EditRecordForm : Form
{
    private readonly RecordSet user;
    private readonly RecordBrowserForm owner;
    private readonly int listId;
    private readonly TextBox[] fields = new TextBox[3];
    private Button saveButton;
    private Button cancelButton;

    public EditRecordForm(RecordSet user, RecordBrowserForm owner, int listId)
    {
        this.user = user;
        this.owner = owner;
        this.listId = listId;
        this.InitializeComponent();
    }

    private void InitializeComponent()
    {
        // The headers of the browser's list grid columns 1 to 3.
        int[] headers = { 206023097, 206026752, 206026302 };
        this.SuspendLayout();
        for (int i = 0; i < this.fields.Length; i++)
        {
            Label label = new Label { AutoSize = true, Location = new Point(12, 18 + i * 30), Text = StringResources.bin(headers[i]) };
            this.fields[i] = new TextBox { Location = new Point(120, 15 + i * 30), Size = new Size(240, 20), TabIndex = i };
            this.Controls.Add(label);
            this.Controls.Add(this.fields[i]);
        }
        this.saveButton = new Button { Location = new Point(204, 110), Size = new Size(75, 23), TabIndex = 3, Text = StringResources.GetString(206023817) };
        this.saveButton.Click += this.SaveButton_Click;
        this.cancelButton = new Button { Location = new Point(285, 110), Size = new Size(75, 23), TabIndex = 4, Text = StringResources.GetString(206023788) };
        this.cancelButton.Click += delegate { this.Close(); };
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.cancelButton);
        this.AcceptButton = this.saveButton;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(375, 145);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = AppConstants.ApplicationInfo.GetTitle();
        this.FormClosed += delegate { this.owner.ReloadRecords(); };
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// An empty name does nothing. The table that holds the lists and its SQL exist only in the
    /// hidden strings, so no statement stores the list: that is reported, and the form stays open.
    /// </summary>
    private void SaveButton_Click(object sender, EventArgs e)
    {
        if (this.fields[0].Text.Trim().Length == 0)
            return;

        string message = this.listId == 0 ? "The new list is not stored: its table is not in the sources." : "List " + this.listId + " is not stored: its table is not in the sources.";
        ErrorReporter.LogErrorAndReport(this.Text, message, new NotSupportedException(message));
    }
}
