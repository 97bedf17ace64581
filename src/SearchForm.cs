/*
 * Lookup dialog that searches items by data type and field and hands the chosen one back through a
 * callback. Enter in the text box runs doSearch, which asks ItemLoader for matches and lists them
 * in lvSearchResult. A double-click or Enter on a result calls selectItem, which passes the item's
 * fields to the caller along with the current combo indexes and search text. The caller can later
 * give those three values back to RestoreState. The connection is opened on the first search and
 * closed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SearchForm : System.Windows.Forms.Form
{
    MySql.Data.MySqlClient.MySqlConnection conn = null;
    MySql.Data.MySqlClient.MySqlCommand cmdOne = null;

    /// <summary>
    /// Kept in the same order as the list box items, so a list box SelectedIndex can be used
    /// directly as an index into this list.
    /// </summary>
    List<ItemRecord> listDatas;

    /// <summary>
    /// The first three arguments give back the dialog's state, which can be passed to RestoreState
    /// on a later instance.
    /// </summary>
    public delegate void SelectionCallback(
        int searchFor,
        int dataType, 
        string searchText, 
        string name, 
        string address,
        string phone,
        Image picture,
        string group);

    readonly SelectionCallback selectionCallback;
    readonly string filter; 
    /// <summary>
    /// When false, the dialog stays open after a pick, so several items can be chosen one after
    /// another.
    /// </summary>
    readonly bool closeOnSelect;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label lblSearchResult;
    private System.Windows.Forms.TextBox txtSearchStr;
    private System.Windows.Forms.ComboBox cmbTipeData;
    private System.Windows.Forms.ComboBox cmbSearchFor;
    private System.Windows.Forms.Label lblSearch;
    private ResultListBox lvSearchResult;

    #region Methods
    public SearchForm(SelectionCallback callback, string filter, bool closeOnSelect)
    {
        InitializeComponent();

        this.selectionCallback = callback;
        this.filter = filter;
        this.closeOnSelect = closeOnSelect;
    }

    /// <summary>
    /// Setting either SelectedIndex fires a handler that clears the results, so call SearchNow
    /// afterwards to fill the list again. An index outside the combo's items throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void RestoreState(int searchFor, int dataType, string searchText)
    {
        cmbSearchFor.SelectedIndex = searchFor;
        cmbTipeData.SelectedIndex = dataType;
        txtSearchStr.Text = searchText;
    }

    /// <summary>
    /// Fixes the data type at index 1 and disables its combo, so only the field and the text can
    /// change.
    /// </summary>
    public void ShowFixedMode()
    {
        this.Text = "Pengecekkan Data [Masuk/Keluar]";
        cmbTipeData.SelectedIndex = 1;
        cmbTipeData.Enabled = false;
                
        cmbSearchFor.SelectedIndex = 0;
        txtSearchStr.Focus();
    }

    public void ShowAlternateFixedMode()
    {
        this.Text = "Pengecekkan Data [Pembuat/Pengirim]";
        cmbTipeData.SelectedIndex = 0;
        cmbTipeData.Enabled = false;

        cmbSearchFor.SelectedIndex = 0;
        txtSearchStr.Focus();
    }

    private void openConnection()
    {
        try
        {
            conn = new MySql.Data.MySqlClient.MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            conn.Open();

            cmdOne = new MySql.Data.MySqlClient.MySqlCommand();
            cmdOne.Connection = conn;

        }
        catch (Exception exp)
        {
            ErrorReporter.LogErrorAndReport("Sistem tidak dapat membuka sambungan", exp.Message, exp);
            
        }
    }

    private void closeConnection()
    {
        if (null != conn)
            conn.Close();
    }

    public void SearchNow()
    {
        doSearch();
    }

    /// <summary>
    /// Any kind other than the three listed leaves the label's previous colour as it is.
    /// </summary>
    private void showStatus(string message, string kind)
    {
        switch (kind.ToLower())
        {
            case "info": lblSearchResult.ForeColor = System.Drawing.Color.Blue; break;
            case "error": lblSearchResult.ForeColor = System.Drawing.Color.Red; break;
            case "warning": lblSearchResult.ForeColor = System.Drawing.Color.Gray; break;
        }
        lblSearchResult.Text = message;
    }

    private void doSearch()
    {
        string searchText = txtSearchStr.Text.Trim();
        // The length is checked after trimming, so "  ab " becomes "ab" with length 2 and is
        // rejected. The previous results stay in the list.
        if (searchText.Length < 3)
        {
            showStatus("Maaf, kata banyak di singkat", "warning");
            return;
        }

        try
        {
            if (null == conn)
                openConnection();

            // Type 0 searches with the filter given at construction, and type 1 searches by
            // keyword without it. The search-for combo picks which field is matched.
            if (cmbTipeData.SelectedIndex == 0)
            {
                string nameField = (cmbSearchFor.SelectedIndex == 0) ?
                    StringResources.bin(206008203) : StringResources.bin(206007552);

                listDatas = ItemLoader.LoadItemsByFilter(searchText, nameField, filter);
            }
            else if (cmbTipeData.SelectedIndex == 1)
            {
                string field = (cmbSearchFor.SelectedIndex == 0) ?
                    StringResources.bin(206031354) : StringResources.bin(206031342);

                listDatas = ItemLoader.LoadItemsByKeyword(searchText, field);
            }

            lvSearchResult.Items.Clear();
            foreach (ItemRecord item in listDatas)
            {
                lvSearchResult.Items.Add(item);
            }

            // Moving focus to the results lets arrow keys and Enter work there straight away.
            if (lvSearchResult.Items.Count > 0)
            {
                lvSearchResult.Focus();
            }
            else
            {
                txtSearchStr.Focus();
            }

            if (listDatas.Count == 0)
                showStatus("Tidak ada yang cocok", "warning");
            else
                showStatus("Menemukan " + listDatas.Count + " data yang cocok", "info");

        }
        catch (Exception exp)
        {
            ErrorReporter.LogErrorAndReport("Sistem gagal mencari data instansi", exp.Message, exp);
        }
    }

    private void selectItem()
    {
        if (lvSearchResult.Items.Count == 0)
            return;

        int index = lvSearchResult.SelectedIndex;
        if (index < 0)
            return;

        // Fields are mapped by position: UserName goes to name, Name to address and SubText to
        // phone. The untrimmed search text is passed back.
        string name = listDatas[index].UserName;
        string address = listDatas[index].Name;
        string phone = listDatas[index].SubText;

        Image picture = listDatas[index].Photo;
        string group = listDatas[index].KindLabel;

        selectionCallback.Invoke(
            cmbSearchFor.SelectedIndex, 
            cmbTipeData.SelectedIndex, 
            txtSearchStr.Text, 
            name,
            address,
            phone,
            picture,
            group);

        if (closeOnSelect)
            this.Close();

    }
    #endregion

    #region Control Events
    private void SearchValueForm_Load(object sender, EventArgs e)
    {
        this.txtSearchStr.Focus();
    }

    private void txtSearchStr_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Enter)
            return;

        doSearch();
    }

    /// <summary>
    /// Only the visible list is cleared here; listDatas keeps its old items until the next search.
    /// </summary>
    private void cmbTipeData_SelectedIndexChanged(object sender, EventArgs e)
    {
        lvSearchResult.Items.Clear();
    }

    private void cmbSearchFor_SelectedIndexChanged(object sender, EventArgs e)
    {
        lvSearchResult.Items.Clear();
    }

    private void lvSearchResult_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        selectItem();
    }

    private void lvSearchResult_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            txtSearchStr.Text = string.Empty;
            txtSearchStr.Focus();
            lvSearchResult.Items.Clear();
        }

        // This runs on key release, after the list box has already moved the selection. So an Up
        // that lands on the first item also sends focus back to the text box.
        if ((e.KeyCode == Keys.Up) && (lvSearchResult.SelectedIndex == 0))
        {
            txtSearchStr.Focus();
        }

        if (e.KeyCode == Keys.Enter && lvSearchResult.Items.Count > 0)
        {
            selectItem();
        } 

    }

    private void SearchValueForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        closeConnection();
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// cmbTipeData gets three items and cmbSearchFor gets two, and both start with no selection.
    /// Tab order runs from 17 to 22, and the result list is owner-drawn with variable item heights.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
        this.lblSearchResult = new System.Windows.Forms.Label();
        this.txtSearchStr = new System.Windows.Forms.TextBox();
        this.cmbTipeData = new System.Windows.Forms.ComboBox();
        this.cmbSearchFor = new System.Windows.Forms.ComboBox();
        this.lblSearch = new System.Windows.Forms.Label();
        this.lvSearchResult = new ResultListBox();
        this.SuspendLayout();

        this.lblSearchResult.AutoSize = true;
        this.lblSearchResult.Location = new System.Drawing.Point(11, 37);
        this.lblSearchResult.Name = StringResources.bin(206032474);
        this.lblSearchResult.Size = new System.Drawing.Size(16, 13);
        this.lblSearchResult.TabIndex = 21;
        this.lblSearchResult.Text = StringResources.bin(206026788);

        this.txtSearchStr.Location = new System.Drawing.Point(263, 10);
        this.txtSearchStr.Name = StringResources.bin(205992162);
        this.txtSearchStr.Size = new System.Drawing.Size(122, 20);
        this.txtSearchStr.TabIndex = 20;
        this.txtSearchStr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearchStr_KeyUp);

        this.cmbTipeData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbTipeData.FormattingEnabled = true;
        this.cmbTipeData.Items.AddRange(new object[] {
            StringResources.bin(205992644),
            StringResources.bin(206026830),
            StringResources.bin(205985159)});
        this.cmbTipeData.Location = new System.Drawing.Point(150, 10);
        this.cmbTipeData.Name = StringResources.bin(205992180);
        this.cmbTipeData.Size = new System.Drawing.Size(104, 21);
        this.cmbTipeData.TabIndex = 19;
        this.cmbTipeData.SelectedIndexChanged += new System.EventHandler(this.cmbTipeData_SelectedIndexChanged);

        this.cmbSearchFor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbSearchFor.FormattingEnabled = true;
        this.cmbSearchFor.Items.AddRange(new object[] {
            StringResources.bin(206023097),
            StringResources.bin(205994255)});
        this.cmbSearchFor.Location = new System.Drawing.Point(40, 10);
        this.cmbSearchFor.Name = StringResources.bin(205983497);
        this.cmbSearchFor.Size = new System.Drawing.Size(104, 21);
        this.cmbSearchFor.TabIndex = 18;
        this.cmbSearchFor.SelectedIndexChanged += new System.EventHandler(this.cmbSearchFor_SelectedIndexChanged);

        this.lblSearch.AutoSize = true;
        this.lblSearch.Location = new System.Drawing.Point(9, 13);
        this.lblSearch.Name = StringResources.bin(206021773);
        this.lblSearch.Size = new System.Drawing.Size(25, 13);
        this.lblSearch.TabIndex = 17;
        this.lblSearch.Text = StringResources.bin(206026699);

        this.lvSearchResult.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
        this.lvSearchResult.FormattingEnabled = true;
        this.lvSearchResult.Location = new System.Drawing.Point(12, 53);
        this.lvSearchResult.Name = StringResources.bin(206007692);
        this.lvSearchResult.Size = new System.Drawing.Size(373, 342);
        this.lvSearchResult.TabIndex = 22;
        this.lvSearchResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvSearchResult_MouseDoubleClick);
        this.lvSearchResult.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvSearchResult_KeyUp);

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(398, 408);
        this.Controls.Add(this.lvSearchResult);
        this.Controls.Add(this.lblSearchResult);
        this.Controls.Add(this.txtSearchStr);
        this.Controls.Add(this.cmbTipeData);
        this.Controls.Add(this.cmbSearchFor);
        this.Controls.Add(this.lblSearch);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = (System.Drawing.Icon)resources.GetObject(StringResources.bin(206023828));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.bin(206007715);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringResources.bin(206007734);
        this.Load += new System.EventHandler(this.SearchValueForm_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchValueForm_FormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
