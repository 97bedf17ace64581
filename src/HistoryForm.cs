/*
 * Keeps an on-screen log of sent messages in a five-column list and lets the user clear it or
 * export it to a pipe-separated text file. AddRow appends a numbered row and fills the client-name
 * column through LookupName. LookupName queries the clients table over one MySQL connection that
 * getMyConnection opens on first use and keeps until the form is disposed. Lookup failures are
 * logged and fall back to the placeholder name, so a row is still added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Resources;

public sealed class HistoryForm : Form
{
    public HistoryForm(RecordRepository Repository, MessageDispatcher Dispatcher)
    {
        InitializeComponent();

        this.Repository = Repository;
        this.Dispatcher = Dispatcher;
    }

    /// <summary>
    /// Gunakan ini untuk me-mark setiap SMS yang telah sent / sending
    /// </summary>
    /// <param name="SentDate"></param>
    /// <param name="SmsNo"></param>
    /// <param name="SmsContent"></param>
    public void AddRow(DateTime SentDate, string SmsNo, string SmsContent)
    {
        try
        {
            // Row numbers are 1-based and come from the current item count, so after Clear Log
            // numbering starts again at 1.
            int cnt = ResultsList.Items.Count + 1;
            ResultsList.Items.Add(cnt.ToString());
            // SubItems must be added in column order (date, phone, name, content) to line up under
            // the headers.
            ResultsList.Items[cnt - 1].SubItems.Add(SentDate.ToString("yyyy-MM-dd HH:mm:ss"));
            ResultsList.Items[cnt - 1].SubItems.Add(SmsNo);
            // Mencari client name
            ResultsList.Items[cnt - 1].SubItems.Add(LookupName(SmsNo));
            ResultsList.Items[cnt - 1].SubItems.Add(SmsContent);
            ResultsList.EnsureVisible(ResultsList.Items.Count - 1);
        }
        catch (Exception Err)
        {
            ErrorReporter.LogErrorAndReport("AddNew", Err.Message,
                Err);
        }
    }
    /// <summary>
    /// Mencari nama klien dengan menggunakan smsno sbg parameter
    /// </summary>
    /// <param name="SmsNo"></param>
    /// <returns></returns>
    public string LookupName(string SmsNo)
    {
        // With the database side down, no query is made and every row shows the placeholder name.
        if (!AppSettings.FeatureFlags.DatabaseConnected)
            return "# CLNT";

        // The placeholder is returned when no client row matches or when the lookup fails.
        string ClientName = "# CLNT";

        try
        {
            // Both local and international forms are searched: "+62811111111" also tries
            // "0811111111", and "0811111111" also tries "+62811111111"; any other prefix is
            // searched as is.
            List<string> Numbers = new List<string>();
            Numbers.Add(SmsNo);
            if (SmsNo.IndexOf("+62") == 0)
                Numbers.Add("0" + SmsNo.Substring(3));
            else if (SmsNo.IndexOf("0") == 0)
                Numbers.Add("+62" + SmsNo.Substring(1));

            // Builds the placeholder list, "@no0,@no1" for two numbers or "@no0" for one.
            string CDNo = string.Empty;
            for (int i = 0; i < Numbers.Count; i++)
            {
                if (i > 0)
                    CDNo += ",";
                CDNo += "@no" + i;
            }

            MyConnection = getMyConnection();
            string SQLCommand = @"
SELECT client_name 
FROM clients 
WHERE (office_phone1 IN ({0}) OR office_phone2 IN ({0}) OR home_phone1 IN ({0}) OR home_phone2 IN ({0}) OR cellular_phone1 IN ({0}) OR cellular_phone2 IN ({0}) OR ext_phone1 IN ({0}) OR ext_phone2 IN ({0})) 
LIMIT 1";
            // Only placeholder names are formatted into the SQL, repeated once for each of the
            // eight phone columns; the numbers themselves travel as parameters.
            SQLCommand = string.Format(SQLCommand, CDNo);

            MySql.Data.MySqlClient.MySqlCommand myC;
            MySql.Data.MySqlClient.MySqlDataReader myReader;

            myC = new MySql.Data.MySqlClient.MySqlCommand();
            myC.Connection = MyConnection;
            myC.CommandText = SQLCommand;
            // Parameter names must match the placeholders built above, index for index.
            for (int i = 0; i < Numbers.Count; i++)
                myC.Parameters.AddWithValue("@no" + i, Numbers[i]);
            myReader = myC.ExecuteReader();
            try
            {
                // Without ORDER BY, LIMIT 1 leaves it to the server which of several matching
                // clients is returned.
                if (myReader.Read())
                {
                    // Kolom client_name yang selanjutnya dijadikan return value
                    ClientName = Convert.ToString(myReader[0]);
                }
            }
            finally
            {
                // A reader left open would block every later lookup on the shared connection.
                myReader.Close();
            }

            return ClientName;
        }
        catch (Exception Err)
        {
            // The error goes only to FileLogger, and the placeholder is returned so that AddRow
            // still adds its row.
            FileLogger.Write("searchClientName", Err.Message,
                Err);
            return "# CLNT";
        }
    }
    private MySql.Data.MySqlClient.MySqlConnection getMyConnection()
    {
        // Every lookup after the first reuses the same connection object.
        if (MyConnection != null)
            return MyConnection;
        MyConnection = new MySql.Data.MySqlClient.MySqlConnection(AppConfig.ProfileSettings.GetConnectionString());
        MyConnection.Open();
        return MyConnection;
    }
    /// <summary>
    /// Untuk menyimpan Connection MySQL
    /// </summary>
    private MySql.Data.MySqlClient.MySqlConnection MyConnection;
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        // Disposing the form also releases the connection opened by getMyConnection.
        if (disposing && (MyConnection != null))
        {
            MyConnection.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.ResultsList = new System.Windows.Forms.ListView();
        this.ColumnNumber = new System.Windows.Forms.ColumnHeader();
        this.ColumnDate = new System.Windows.Forms.ColumnHeader();
        this.ColumnPhone = new System.Windows.Forms.ColumnHeader();
        this.ColumnName = new System.Windows.Forms.ColumnHeader();
        this.ColumnDetails = new System.Windows.Forms.ColumnHeader();
        this.ExportButton = new System.Windows.Forms.Button();
        this.ClearButton = new System.Windows.Forms.Button();
        this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.Teal;
        this.label1.Location = new System.Drawing.Point(21, 20);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(100, 18);
        this.label1.TabIndex = 47;
        this.label1.Text = "Log SMS Tagihan";
        // 
        // ResultsList
        // 
        this.ResultsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
        this.ResultsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnNumber,
            this.ColumnDate,
            this.ColumnPhone,
            this.ColumnName,
            this.ColumnDetails});
        this.ResultsList.FullRowSelect = true;
        this.ResultsList.GridLines = true;
        this.ResultsList.Location = new System.Drawing.Point(24, 61);
        this.ResultsList.Name = "listView1";
        this.ResultsList.Size = new System.Drawing.Size(849, 387);
        this.ResultsList.TabIndex = 48;
        this.ResultsList.UseCompatibleStateImageBehavior = false;
        this.ResultsList.View = System.Windows.Forms.View.Details;
        // 
        // ColumnNumber
        // 
        this.ColumnNumber.Text = "#";
        this.ColumnNumber.Width = 40;
        // 
        // ColumnDate
        // 
        this.ColumnDate.Text = "Tanggal/Waktu";
        this.ColumnDate.Width = 120;
        // 
        // ColumnPhone
        // 
        this.ColumnPhone.Text = "Nomor Telepon";
        this.ColumnPhone.Width = 100;
        // 
        // ColumnName
        // 
        this.ColumnName.Text = "Nama Klien";
        this.ColumnName.Width = 140;
        // 
        // ColumnDetails
        // 
        this.ColumnDetails.Text = "Isi SMS";
        this.ColumnDetails.Width = 600;
        // 
        // ExportButton
        // 
        this.ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.ExportButton.Location = new System.Drawing.Point(23, 452);
        this.ExportButton.Name = "btnSave";
        this.ExportButton.Size = new System.Drawing.Size(75, 23);
        this.ExportButton.TabIndex = 50;
        this.ExportButton.Text = "Save As ...";
        this.ExportButton.UseVisualStyleBackColor = true;
        this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
        // 
        // ClearButton
        // 
        this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.ClearButton.Location = new System.Drawing.Point(104, 452);
        this.ClearButton.Name = "btnClear";
        this.ClearButton.Size = new System.Drawing.Size(75, 23);
        this.ClearButton.TabIndex = 49;
        this.ClearButton.Text = "Clear Log";
        this.ClearButton.UseVisualStyleBackColor = true;
        this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
        // 
        // HistoryForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(903, 479);
        this.Controls.Add(this.ExportButton);
        this.Controls.Add(this.ClearButton);
        this.Controls.Add(this.ResultsList);
        this.Controls.Add(this.label1);
        this.Name = "HistoryForm";
        this.Text = "Log SMS Tagihan";
        this.Load += new System.EventHandler(this.HistoryForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    #region ### DEKLARASI VARIABEL ###
    private IContainer components;

    private Label label1;
    internal ListView ResultsList;
    internal ColumnHeader ColumnNumber;
    internal ColumnHeader ColumnDate;
    internal ColumnHeader ColumnPhone;
    internal ColumnHeader ColumnDetails;
    internal ColumnHeader ColumnName;
    internal Button ExportButton;
    internal Button ClearButton;

    private SaveFileDialog saveFileDialog1;

    private readonly RecordRepository Repository;
    private readonly MessageDispatcher Dispatcher;
    #endregion
    #region ### PROSES ###
    private void HistoryForm_Load(object sender, EventArgs e)
    {
    }

    private void ClearButton_Click(object sender, EventArgs e)
    {
        DialogResult dlgRes = MessageDialogs.ShowConfirm("Clear Log SMS Tagihan");
        // Only Cancel aborts; any other result clears the list.
        if (dlgRes == DialogResult.Cancel)
            return;

        ResultsList.Items.Clear();
    }

    private void ExportButton_Click(object sender, EventArgs e)
    {
        try
        {
            // The suggested file name carries a timestamp down to the second, so exports made in
            // different seconds get different default names.
            saveFileDialog1.FileName = "SMS_LOG_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
            if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;

            // An existing file is overwritten, not appended to; it is closed even when a write fails.
            using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false))
            {
                for (int i = 0; i < ResultsList.Items.Count; i++)
                {
                    // SubItems[0] is the item's own text, so the loop starts at 1: "1|date|number|name|content".
                    string s = ResultsList.Items[i].Text;
                    for (int j = 1; j < ResultsList.Items[i].SubItems.Count; j++)
                    {
                        s += "|" + ResultsList.Items[i].SubItems[j].Text;
                    }
                    sw.WriteLine(s);
                }
            }
        }
        catch (Exception E)
        {
            ErrorReporter.LogErrorAndReport("ExportButton_Click", E.Message,
                E);
        }
    }
    #endregion
}
