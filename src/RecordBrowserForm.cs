/*
 * Shows database records in a master grid on the left and, for a chosen row, that row's detail
 * entries in a second grid on the right. what_sel_index_change fills the master grid from a query
 * shaped by the `what` selection and the user's JoinTags. The master grid's button and checkbox
 * columns route through GridController handlers, which store the row's number and name in
 * _addressNumber and _addressName and call view_detail_update. Detail edits, deletes and additions
 * from the search window all act on whichever number was stored last. Each database action opens
 * its own connection, closes it in finally and reports failures to ErrorReporter instead of
 * rethrowing.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using MySql.Data.MySqlClient;

#endregion

/// <summary>
/// The grids use column positions as their contract: the master grid's cell 0 holds the record
/// number and cell 1 the name, and the detail grid's cells 1 and 3 hold the entry value and its
/// type label.
/// </summary>
public sealed class RecordBrowserForm : Form
{
    // *****************************************************************
    // ==> Private Variables
    // *****************************************************************

    private bool _isLoading = false;

    /// <summary>
    /// Wraps dgvLetter, the master grid; its column handlers are set in init_table.
    /// </summary>
    private GridController _dbtLetter;
    /// <summary>
    /// Wraps dgvLetterDetail; bound to _dtbl by view_detail_update.
    /// </summary>
    private GridController _dbtLetterDetail;

    /// <summary>
    /// Reused backing table for the detail grid, cleared and refilled on each detail reload so the
    /// grid keeps the same source object.
    /// </summary>
    private DataTable _dtbl;

    /// <summary>
    /// Number of the master row last acted on; stays 0 until a master-row handler runs, and every
    /// detail query and insert reads it.
    /// </summary>
    private int _addressNumber;
    /// <summary>
    /// Name shown in lblAddressName for the current master row.
    /// </summary>
    private string _addressName = string.Empty;

    // *****************************************************************
    // ==> Private Services Variables
    // *****************************************************************

    private readonly RecordSet _user;

    // *****************************************************************
    // ==> Designer Variables
    // *****************************************************************

    private IContainer components = null;

    private Panel pnlHeader;
    private Label lblTitle;
    private SplitContainer splitContainer;
    private LinkLabel lnkRefresh;
    private Button btnAddPack;
    private ComboBox what;
    private Label lblWhat;
    private Panel pnlLetterDetail;
    private Label lblAddressName;
    private GroupBox grpSearch;
    private TextBox tbQuery;
    private ComboBox cb_is;
    private ComboBox field_is;
    private Label lblSearch;
    private LinkLabel lnkRefreshDetail;
    private RecordGrid dgvLetter;
    private RecordGrid dgvLetterDetail;

    // *****************************************************************
    // ==> Class Constructor
    // *****************************************************************

    public RecordBrowserForm(RecordSet userValue)
    {
        // Must run first, because init_what and init_table touch the designer controls.
        InitializeComponent();

        // Set before init_table, which reads _user.GetRank() for the checkbox columns.
        _user = userValue;

        init_what();
        init_table();
    }

    // *****************************************************************
    // ==> Private Methods
    // *****************************************************************

    #region Inits

    private void init_what()
    {
        // Setting what.SelectedIndex below raises SelectedIndexChanged; the flag makes that
        // handler return early, so no query runs before the form loads.
        _isLoading = true;

        // The order of these three items fixes the meaning of what.SelectedIndex 0, 1 and 2 in
        // what_sel_index_change and on_prog_edit.
        what.Items.Add(StringResources.bin(205995445));
        what.Items.Add(StringResources.bin(205994737));
        what.Items.Add(StringResources.bin(205994241));

        what.SelectedIndex = 0;
        // Both combos get two items in InitializeComponent, so index 0 is valid; cb_is is changed
        // to 1 again in the Load handler.
        field_is.SelectedIndex = cb_is.SelectedIndex = 0;

        _isLoading = false;
    }

    private void init_table()
    {
#region letter table

        // The two false flags are passed through unchanged; their effect lies in GridController.
        _dbtLetter = new GridController(dgvLetter, false, false);

        _dbtLetter.Initialize();

        _dbtLetter.AddColumn(StringResources.bin(206023097), 180, true);
        _dbtLetter.AddColumn(StringResources.bin(206026752), 90, true);
        _dbtLetter.AddColumn(StringResources.bin(206026302), 100, true);

        // The third argument is true only for rank 2 users, the same rank that the action handlers
        // refuse.
        _dbtLetter.AddCheckColumn(StringResources.bin(205995445), 40, (_user.GetRank() == 2));
        _dbtLetter.AddButtonColumn(StringResources.bin(206023159), 50);
        // All three button columns share one header text and differ only in width, so only their
        // position tells them apart.
        _dbtLetter.AddButtonColumn(StringResources.bin(206023159), 50);
        _dbtLetter.AddButtonColumn(StringResources.bin(206023159), 60);

        // Service indices follow column positions. Column 0 comes from Initialize(), columns 1 to 3
        // are the text columns, column 4 is the checkbox, and columns 5 to 7 are the three
        // buttons.
        _dbtLetter.SetColumnHandler(4, on_prog_edit);
        _dbtLetter.SetColumnHandler(5, on_add_detail);
        _dbtLetter.SetColumnHandler(6, on_pack_delete);
        _dbtLetter.SetColumnHandler(7, on_show_detail);

#endregion
#region letter detail table

        // Follows the same position rule as the master grid: column 0 from Initialize, 1 to 3
        // text, 4 the checkbox and 5 the single button.
        _dbtLetterDetail = new GridController(dgvLetterDetail, false, false);

        _dbtLetterDetail.Initialize();

        _dbtLetterDetail.AddColumn(StringResources.bin(205994255), 100, true);
        _dbtLetterDetail.AddColumn(StringResources.bin(206023097), 150, true);
        _dbtLetterDetail.AddColumn(StringResources.bin(206016839), 100, true);

        _dbtLetterDetail.AddCheckColumn(StringResources.bin(205995445), 40, (_user.GetRank() == 2));
        _dbtLetterDetail.AddButtonColumn(StringResources.bin(206023159), 50);

        _dbtLetterDetail.SetColumnHandler(4, on_detail_edit);
        _dbtLetterDetail.SetColumnHandler(5, on_detail_delete);

#endregion

        // The six columns line up with the six detail-grid columns, so each DataRow value lands in
        // the cell that on_detail_delete and on_detail_edit later read by index.
        _dtbl = new DataTable();

        _dtbl.Columns.Add(StringResources.bin(206026473), Type.GetType(StringResources.bin(206026484)));
        _dtbl.Columns.Add(StringResources.bin(205994273), Type.GetType(StringResources.bin(206023359)));
        _dtbl.Columns.Add(StringResources.bin(206032191), Type.GetType(StringResources.bin(206023359)));
        _dtbl.Columns.Add(StringResources.bin(206026007), Type.GetType(StringResources.bin(206023359)));
        _dtbl.Columns.Add(StringResources.bin(205994282), Type.GetType(StringResources.bin(206026484)));
        _dtbl.Columns.Add(StringResources.bin(206026123), Type.GetType(StringResources.bin(206023359)));
    }

    #endregion

    /// <summary>
    /// Handles a click on the master checkbox. It first loads the detail panel for the row, then
    /// asks to confirm and writes the new state to the database.
    /// </summary>
    private void on_prog_edit(int row, DataGridViewRow dgvr)
    {
        // Rank 2 users are refused every change. The same check guards each action below except
        // on_show_detail.
        if (_user.GetRank() == 2)
        { MessageDialogs.ShowError(StringResources.bin(206022921)); return; }

        // Stored before view_detail_update, which reads both fields.
        _addressNumber = Convert.ToInt32(dgvr.Cells[0].Value);
        _addressName = Convert.ToString(dgvr.Cells[1].Value);

        pnlLetterDetail.Visible = true;

        view_detail_update();

        // If the cell is not a checkbox cell, the method stops here, after the detail panel has
        // already been shown.
        var dgc = dgvr.Cells[4] as DataGridViewCheckBoxCell;
        if (dgc == null) return;

        // The target state is the negation of the cell's edited value: an unticked box (false)
        // gives isChecked true, which later gives isSent 1.
        var isChecked = !Convert.ToBoolean(dgc.EditedFormattedValue);
        var tooltip = isChecked ? StringResources.bin(205994347) : StringResources.bin(205994294);

        if (MessageDialogs.ShowConfirm(tooltip) == DialogResult.Cancel) return;

        MySqlConnection mycon = null;

        try
        {
            mycon = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mycon.Open();

            var mycmd = StringResources.bin(205994397);

            var isSent = isChecked ? 1 : 0;

            // The template takes the new state in {0} and the record number in {1}.
            mycmd = string.Format(mycmd, isSent, _addressNumber);

            var cmd = new MySqlCommand { Connection = mycon, CommandText = mycmd };
            cmd.ExecuteNonQuery();

            // Index 2 adds no filter clause in what_sel_index_change, so the row still belongs in
            // the list; for index 0 or 1 it is removed locally without a new query.
            if (what.SelectedIndex != 2) dgvLetter.Rows.RemoveAt(row);

            pnlLetterDetail.Visible = false;
        }
        catch (Exception e) { ErrorReporter.LogErrorAndReport(StringResources.bin(205994015), e.Message, e); }
        finally { if (mycon != null) mycon.Close(); }
    }

    /// <summary>
    /// Opens EditRecordForm modally for the clicked record after loading its details.
    /// </summary>
    private void on_add_detail(int row, DataGridViewRow dgvr)
    {
        if (_user.GetRank() == 2)
        { MessageDialogs.ShowError(StringResources.bin(206022921)); return; }

        _addressNumber = Convert.ToInt32(dgvr.Cells[0].Value);
        _addressName = Convert.ToString(dgvr.Cells[1].Value);

        pnlLetterDetail.Visible = true;

        view_detail_update();

        var detail = new EditRecordForm(_user, this, _addressNumber);
        detail.ShowDialog();
        // Forms shown with ShowDialog are not disposed when closed, so this is done explicitly.
        detail.Dispose();
    }

    /// <summary>
    /// Deletes a master record only when two scalar checks both return 0. Either nonzero result
    /// shows the same warning and stops before the confirm prompt.
    /// </summary>
    private void on_pack_delete(int row, DataGridViewRow dgvr)
    {
        if (_user.GetRank() == 2)
        { MessageDialogs.ShowError(StringResources.bin(206022921)); return; }

        _addressNumber = Convert.ToInt32(dgvr.Cells[0].Value);
        _addressName = Convert.ToString(dgvr.Cells[1].Value);

        pnlLetterDetail.Visible = true;

        view_detail_update();

        MySqlConnection mycon = null;

        try
        {
            mycon = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mycon.Open();

            var mycmd = StringResources.bin(205994045);
            mycmd = string.Format(mycmd, _addressNumber);

            var cmd = new MySqlCommand { Connection = mycon, CommandText = mycmd };
            // ExecuteScalar gives null when no row comes back, which Convert.ToInt32 turns into 0;
            // a DBNull result throws and ends in the catch block.
            var maxPack = Convert.ToInt32(cmd.ExecuteScalar());

            if (maxPack != 0)
            {
                MessageDialogs.ShowWarning(StringResources.bin(205994187));
                // Returning inside try still runs finally, so the connection is closed.
                return;
            }

            mycmd = StringResources.bin(205993738);
            mycmd = string.Format(mycmd, _addressNumber);

            cmd.CommandText = mycmd;
            // The same command object is reused with new text on the still-open connection.
            maxPack = Convert.ToInt32(cmd.ExecuteScalar());

            if (maxPack != 0)
            {
                MessageDialogs.ShowWarning(StringResources.bin(205994187));
                return;
            }

            if (MessageDialogs.ShowConfirm(StringResources.bin(205993883)) == DialogResult.Cancel) return;

            mycmd = StringResources.bin(205993934);
            mycmd = string.Format(mycmd, _addressNumber);

            cmd.CommandText = mycmd;
            cmd.ExecuteNonQuery();

            // The grid row is removed directly, with no reload of the master list.
            dgvLetter.Rows.RemoveAt(row);

            pnlLetterDetail.Visible = false;
        }
        catch (Exception e) { ErrorReporter.LogErrorAndReport(StringResources.bin(205993504), e.Message, e); }
        finally { if (mycon != null) mycon.Close(); }
    }

    /// <summary>
    /// The only master-row action without the rank check, since it only reads.
    /// </summary>
    private void on_show_detail(int row, DataGridViewRow dgvr)
    {
        _addressNumber = Convert.ToInt32(dgvr.Cells[0].Value);
        _addressName = Convert.ToString(dgvr.Cells[1].Value);

        pnlLetterDetail.Visible = true;

        view_detail_update();
    }

    /// <summary>
    /// Deletes one detail entry. The table is chosen by the row's type label, and the entry is
    /// matched by the record number and the escaped value from cell 1.
    /// </summary>
    private void on_detail_delete(int row, DataGridViewRow dgvr)
    {
        if (_user.GetRank() == 2)
        { MessageDialogs.ShowError(StringResources.bin(206022921)); return; }

        if (MessageDialogs.ShowConfirm(StringResources.bin(205993541)) == DialogResult.Cancel) return;

        // Escaped because the value goes into the SQL text through string.Format.
        var safeEmail = MySqlHelper.EscapeString(Convert.ToString(dgvr.Cells[1].Value));
        // The type label is lower-cased so the comparisons below ignore case. Anything unmatched
        // uses the third table name.
        var typeLabel = Convert.ToString(dgvr.Cells[3].Value).ToLower();

        MySqlConnection mycon = null;

        try
        {
            mycon = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mycon.Open();

            var mycmd = StringResources.bin(205993614);

            // The table name chosen by the type label fills the second placeholder. The list number
            // fills the first and the escaped value the third.
            if (typeLabel == StringResources.bin(205993240)) { mycmd = string.Format(mycmd, _addressNumber, StringResources.bin(205993252), safeEmail); }
            else if (typeLabel == StringResources.bin(205993262)) { mycmd = string.Format(mycmd, _addressNumber, StringResources.bin(205993276), safeEmail); }
            else { mycmd = string.Format(mycmd, _addressNumber, StringResources.bin(205993286), safeEmail); }

            var cmd = new MySqlCommand { Connection = mycon, CommandText = mycmd };
            cmd.ExecuteNonQuery();

            // Removes the row from the grid; _dtbl is not reloaded.
            dgvLetterDetail.Rows.RemoveAt(row);
        }
        catch (Exception e) { ErrorReporter.LogErrorAndReport(StringResources.bin(205993301), e.Message, e); }
        finally { if (mycon != null) mycon.Close(); }
    }

    /// <summary>
    /// Toggles the checkbox state of one detail entry, using the same table choice and keys as
    /// on_detail_delete plus the new state as the first placeholder.
    /// </summary>
    private void on_detail_edit(int row, DataGridViewRow dgvr)
    {
        if (_user.GetRank() == 2)
        { MessageDialogs.ShowError(StringResources.bin(206022921)); return; }

        var dgc = dgvr.Cells[4] as DataGridViewCheckBoxCell;

        // Same inversion as in on_prog_edit: the written value is the opposite of the cell's
        // current edited value.
        var isChecked = !Convert.ToBoolean(dgc.EditedFormattedValue);
        var tooltip = isChecked ? StringResources.bin(205993385) : StringResources.bin(205993335);

        if (MessageDialogs.ShowConfirm(tooltip) == DialogResult.Cancel) return;

        var safeEmail = MySqlHelper.EscapeString(Convert.ToString(dgvr.Cells[1].Value));
        var typeLabel = Convert.ToString(dgvr.Cells[3].Value).ToLower();

        MySqlConnection mycon = null;

        try
        {
            mycon = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mycon.Open();

            var mycmd = StringResources.bin(205993432);
            var isSent = isChecked ? 1 : 0;

            // Placeholders: {0} new state (1 or 0), {1} record number, {2} table name, {3} escaped
            // value.
            if (typeLabel == StringResources.bin(205993240)) { mycmd = string.Format(mycmd, isSent, _addressNumber, StringResources.bin(205993252), safeEmail); }
            else if (typeLabel == StringResources.bin(205993262)) { mycmd = string.Format(mycmd, isSent, _addressNumber, StringResources.bin(205993276), safeEmail); }
            else { mycmd = string.Format(mycmd, isSent, _addressNumber, StringResources.bin(205993286), safeEmail); }

            var cmd = new MySqlCommand { Connection = mycon, CommandText = mycmd };
            cmd.ExecuteNonQuery();
        }
        catch (Exception e) { ErrorReporter.LogErrorAndReport(StringResources.bin(205993065), e.Message, e); }
        finally { if (mycon != null) mycon.Close(); }
    }

    // *****************************************************************
    // ==> Event Handlers
    // *****************************************************************

    private void RecordBrowserForm_Load(object sender, EventArgs e)
    {
        // Opens maximized and then loads the master grid.
        WindowState = FormWindowState.Maximized;

        // cb_is is disabled in the designer, so this value, passed to the search window, cannot be
        // changed by the user.
        cb_is.SelectedIndex = 1;

        // Calls the parameterless overload directly, bypassing the _isLoading guard in the event
        // overload.
        what_sel_index_change();
    }

    /// <summary>
    /// Public way to re-run the master query; it does the same as the refresh link.
    /// </summary>
    public void ReloadRecords()
    {
        what_sel_index_change();
    }

    private void btnAddPack_Click(object sender, EventArgs e)
    {
        if (_user.GetRank() == 2)
        { MessageDialogs.ShowError(StringResources.bin(206022921)); return; }

        // Passes 0 as the record number, where on_add_detail passes the clicked row's number.
        var newPack = new EditRecordForm(_user, this, 0);
        newPack.ShowDialog();
        newPack.Dispose();
    }

    /// <summary>
    /// Rebuilds the master list. The SQL is a base part, plus a filter for what index 0 or 1, plus
    /// a tail; then {0} is replaced by the user's JoinTags. For index 2 only the base and tail are
    /// used.
    /// </summary>
    private void what_sel_index_change()
    {
        MySqlConnection mycon = null;

        try
        {
            mycon = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mycon.Open();

            // Created without text; the text is set once the query string is complete.
            var mysqlComand = new MySqlCommand { Connection = mycon };

            var dataAdapter = new MySqlDataAdapter { SelectCommand = mysqlComand };

            var dt = new DataTable();

            var mycmd = StringResources.bin(205993100);

            if (what.SelectedIndex == 0) mycmd += StringResources.bin(205992793);
            else if (what.SelectedIndex == 1) mycmd += StringResources.bin(205992812);

            mycmd += StringResources.bin(205992835);
            mycmd = string.Format(mycmd, _user.JoinTags());

            mysqlComand.CommandText = mycmd;

            dataAdapter.Fill(dt);

            // The master grid is rebound to a new table on each call.
            _dbtLetter.Bind(dt);
        }
        catch (Exception e) { ErrorReporter.LogErrorAndReport(StringResources.bin(205992858), e.Message, e); }
        finally { if (mycon != null) mycon.Close(); }
    }

    /// <summary>
    /// Rebuilds the detail grid for _addressNumber. One query lists the entries, then one extra
    /// query per entry looks up a display name.
    /// </summary>
    private void view_detail_update()
    {
        // Set before the query, so the label shows the name even if loading fails.
        lblAddressName.Text = _addressName;

        MySqlConnection mycon = null;

        try
        {
            mycon = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mycon.Open();

            var mycmd = StringResources.bin(205992888);
            mycmd = string.Format(mycmd, _addressNumber);

            var mysqlCommand = new MySqlCommand { Connection = mycon, CommandText = mycmd };

            var dataAdapter = new MySqlDataAdapter { SelectCommand = mysqlCommand };

            var dt = new DataTable();
            dataAdapter.Fill(dt);

            // Cleared only after Fill succeeds; a failed query leaves the previous rows in place.
            _dtbl.Rows.Clear();

            foreach (DataRow row in dt.Rows)
            {
                var listid = Convert.ToInt32(row[0]);
                var listtype = Convert.ToInt32(row[1]);

                var email = string.Empty;

                // The list type chooses which result column holds the value: 0 takes column 2, 1
                // takes column 3 and any other value takes column 4.
                switch (listtype)
                {
                    case 0:
                        email = Convert.ToString(row[2]);
                        break;

                    case 1:
                        email = Convert.ToString(row[3]);
                        break;

                    default:
                        email = Convert.ToString(row[4]);
                        break;
                }

                var issent = Convert.ToInt32(row[5]);

                // The per-row lookup reuses mysqlCommand. This is harmless because the adapter's
                // Fill has already finished with it.
                mycmd = StringResources.bin(205992536);

                var safeEmail = MySqlHelper.EscapeString(email);

                // The list type chooses both the looked-up column and the table, using the same
                // three table names as the delete and edit handlers.
                if (listtype == 0)
                {
                    mycmd = string.Format(mycmd, StringResources.bin(205992583), StringResources.bin(205993252), safeEmail);
                }
                else if (listtype == 1)
                {
                    mycmd = string.Format(mycmd, StringResources.bin(205992603), StringResources.bin(205993276), safeEmail);
                }
                else
                {
                    mycmd = string.Format(mycmd, StringResources.bin(205992622), StringResources.bin(205993286), safeEmail);
                }

                mysqlCommand.CommandText = mycmd;

                var name = string.Empty;

                // The reader is closed before the next pass, since one MySQL connection cannot
                // have two open readers; without a row, name stays empty.
                var myrdr = mysqlCommand.ExecuteReader();
                if (myrdr.Read())
                { name = Convert.ToString(myrdr[0]); }
                myrdr.Close();

                var dr = _dtbl.NewRow();
                dr[StringResources.bin(206026473)] = listid;
                dr[StringResources.bin(205994273)] = email;
                dr[StringResources.bin(206032191)] = name;

                // Same three-way label as in add_detail_entry: 1, 0, then any other type.
                dr[StringResources.bin(206026007)] = (listtype == 1) ? StringResources.bin(206026830) : (listtype == 0) ? StringResources.bin(205992644) : StringResources.bin(206016588);

                dr[StringResources.bin(205994282)] = issent;
                // The button column's cell text equals its column name.
                dr[StringResources.bin(206026123)] = StringResources.bin(206026123);

                _dtbl.Rows.Add(dr);
            }

            _dbtLetterDetail.Bind(_dtbl);
        }
        catch (Exception e) { ErrorReporter.LogErrorAndReport(StringResources.bin(205992656), e.Message, e); }
        finally { if (mycon != null) mycon.Close(); }
    }

    /// <summary>
    /// Callback from SearchForm. The image, detail and remark arguments are not used; the pick is
    /// added under the current _addressNumber.
    /// </summary>
    private void on_search_pick(int fieldIndex, int listType, string queryText, string name, string description, string detail, Image image, string remark)
    {
        field_is.SelectedIndex = fieldIndex;
        cb_is.SelectedIndex = listType;
        tbQuery.Text = queryText;

        add_detail_entry(listType, name, description);
    }

    /// <summary>
    /// Adds one detail entry unless a count query finds it already exists, in which case it returns
    /// silently with no message.
    /// </summary>
    private void add_detail_entry(int listType, string name, string description)
    {
        if (_user.GetRank() == 2)
        { MessageDialogs.ShowError(StringResources.bin(206022921)); return; }

        MySqlConnection mycon = null;

        try
        {
            mycon = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            mycon.Open();

            var cmd = new MySqlCommand { Connection = mycon };

            var safeName = MySqlHelper.EscapeString(name ?? string.Empty);

            var mycmd = StringResources.bin(205992695);

            // Placeholders for both queries: {0} record number, {1} list type, {2} table name, {3}
            // escaped name.
            if (listType == 0) { mycmd = string.Format(mycmd, _addressNumber, listType, StringResources.bin(205993252), safeName); }
            else if (listType == 1) { mycmd = string.Format(mycmd, _addressNumber, listType, StringResources.bin(205993276), safeName); }
            else { mycmd = string.Format(mycmd, _addressNumber, listType, StringResources.bin(205993286), safeName); }

            cmd.CommandText = mycmd;
            var maxPack = Convert.ToInt32(cmd.ExecuteScalar());

            if (maxPack != 0) return;

            mycmd = StringResources.bin(205992349);

            if (listType == 0) { mycmd = string.Format(mycmd, _addressNumber, listType, StringResources.bin(205993252), safeName); }
            else if (listType == 1) { mycmd = string.Format(mycmd, _addressNumber, listType, StringResources.bin(205993276), safeName); }
            else { mycmd = string.Format(mycmd, _addressNumber, listType, StringResources.bin(205993286), safeName); }

            cmd.CommandText = mycmd;
            cmd.ExecuteNonQuery();

            // A third scalar query gives the value placed in the first cell of the new grid row.
            mycmd = StringResources.bin(206027749);
            cmd.CommandText = mycmd;
            maxPack = Convert.ToInt32(cmd.ExecuteScalar());

            // The new row starts with state 1 and the type label chosen as in view_detail_update.
            dgvLetterDetail.Rows.Add
                (
                    maxPack,
                    name,
                    description,
                    (listType == 1) ? StringResources.bin(206026830) : (listType == 0) ? StringResources.bin(205992644) : StringResources.bin(206016588),
                    1,
                    StringResources.bin(206026123)
                );
        }
        catch (Exception e) { ErrorReporter.LogErrorAndReport(StringResources.bin(205991959), e.Message, e); }
        finally { if (mycon != null) mycon.Close(); }
    }

    /// <summary>
    /// Reloads only the master grid; the detail panel keeps its contents.
    /// </summary>
    private void refresh_click(object sender, LinkLabelLinkClickedEventArgs e)
    {
        what_sel_index_change();
    }

    private void search_key_up(object sender, KeyEventArgs e)
    {
        // Only Enter starts a search, and only with at least 3 non-space characters; for example,
        // "ab " trims to length 2 and is ignored.
        if (e.KeyCode != Keys.Return) return;
        if (tbQuery.Text.Trim().Length < 3) return;

        // The search window calls on_search_pick for each chosen contact. That callback
        // copies the search settings back into this form and then adds the entry.
        var send = new SearchForm(new SearchForm.SelectionCallback(on_search_pick), _user.JoinTags(), false);
        send.ShowFixedMode();

        // Passes the current field, list type and text, so the search window starts with this
        // form's settings.
        send.RestoreState(field_is.SelectedIndex, cb_is.SelectedIndex, tbQuery.Text);

        // The search runs before the modal window opens; ShowDialog then blocks until it closes.
        send.SearchNow();
        send.ShowDialog();
        send.Dispose();
    }

    private void what_sel_index_change(object sender, EventArgs e)
    {
        // Skips the SelectedIndexChanged raised while init_what fills the combo.
        if (_isLoading) return;
        what_sel_index_change();
    }

    private void detail_refresh_click(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // Reloads the details of the record last stored in _addressNumber, even if that row has
        // since left the master grid.
        view_detail_update();
    }

    protected override void Dispose(bool disposing)
    {
        // Only the designer container is disposed here; the grid controllers and _dtbl are not.
        if (disposing && (components != null)) components.Dispose();

        base.Dispose(disposing);
    }

    // *****************************************************************
    // ==> Designer
    // *****************************************************************

    private void InitializeComponent()
    {
        pnlHeader = new Panel();
        lblTitle = new Label();
        splitContainer = new SplitContainer();
        lnkRefresh = new LinkLabel();
        btnAddPack = new Button();
        what = new ComboBox();
        lblWhat = new Label();
        pnlLetterDetail = new Panel();
        lblAddressName = new Label();
        grpSearch = new GroupBox();
        tbQuery = new TextBox();
        cb_is = new ComboBox();
        field_is = new ComboBox();
        lblSearch = new Label();
        lnkRefreshDetail = new LinkLabel();
        dgvLetter = new RecordGrid();
        dgvLetterDetail = new RecordGrid();
        pnlHeader.SuspendLayout();
        splitContainer.Panel1.SuspendLayout();
        splitContainer.Panel2.SuspendLayout();
        splitContainer.SuspendLayout();
        pnlLetterDetail.SuspendLayout();
        grpSearch.SuspendLayout();
        ((ISupportInitialize)dgvLetter).BeginInit();
        ((ISupportInitialize)dgvLetterDetail).BeginInit();
        SuspendLayout();

        // pnlHeader
        pnlHeader.Controls.Add(lblTitle);
        pnlHeader.Dock = DockStyle.Top;
        pnlHeader.Location = new Point(0, 0);
        pnlHeader.Name = StringResources.bin(206039562);
        pnlHeader.Size = new Size(990, 43);
        pnlHeader.TabIndex = 0;

        // lblTitle
        lblTitle.AutoSize = true;
        lblTitle.Font = new Font(StringResources.bin(206024342), 11F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblTitle.ForeColor = Color.Teal;
        lblTitle.Location = new Point(21, 20);
        lblTitle.Name = StringResources.bin(206022356);
        lblTitle.Size = new Size(96, 18);
        lblTitle.TabIndex = 4;
        lblTitle.Text = StringResources.bin(205991992);

        // splitContainer
        splitContainer.Dock = DockStyle.Fill;
        splitContainer.Location = new Point(0, 43);
        splitContainer.Name = StringResources.bin(206029627);
        splitContainer.Panel1.Controls.Add(dgvLetter);
        splitContainer.Panel1.Controls.Add(lnkRefresh);
        splitContainer.Panel1.Controls.Add(btnAddPack);
        splitContainer.Panel1.Controls.Add(what);
        splitContainer.Panel1.Controls.Add(lblWhat);
        splitContainer.Panel2.Controls.Add(pnlLetterDetail);
        splitContainer.Size = new Size(990, 493);
        splitContainer.SplitterDistance = 553;
        splitContainer.TabIndex = 2;

        // lnkRefresh
        lnkRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        lnkRefresh.AutoSize = true;
        lnkRefresh.Location = new Point(484, 26);
        lnkRefresh.Name = StringResources.bin(205992008);
        lnkRefresh.Size = new Size(59, 13);
        lnkRefresh.TabIndex = 73;
        lnkRefresh.TabStop = true;
        lnkRefresh.Text = StringResources.bin(206029355);
        lnkRefresh.LinkClicked += refresh_click;

        // btnAddPack
        btnAddPack.Image = ImageResources.GetInformation32x32();
        btnAddPack.ImageAlign = ContentAlignment.MiddleLeft;
        btnAddPack.Location = new Point(133, 17);
        btnAddPack.Name = StringResources.bin(205992033);
        btnAddPack.Size = new Size(106, 23);
        btnAddPack.TabIndex = 72;
        btnAddPack.Text = StringResources.bin(205992052);
        btnAddPack.TextAlign = ContentAlignment.MiddleRight;
        btnAddPack.UseVisualStyleBackColor = true;
        btnAddPack.Click += btnAddPack_Click;

        // what
        what.DropDownStyle = ComboBoxStyle.DropDownList;
        what.FormattingEnabled = true;
        what.Location = new Point(55, 18);
        what.Name = StringResources.bin(205992072);
        what.Size = new Size(76, 21);
        what.TabIndex = 71;
        what.SelectedIndexChanged += what_sel_index_change;

        // lblWhat
        lblWhat.AutoSize = true;
        lblWhat.Location = new Point(12, 21);
        lblWhat.Name = StringResources.bin(206024453);
        lblWhat.Size = new Size(37, 13);
        lblWhat.TabIndex = 70;
        lblWhat.Text = StringResources.bin(205992089);

        // pnlLetterDetail
        pnlLetterDetail.Controls.Add(dgvLetterDetail);
        pnlLetterDetail.Controls.Add(lblAddressName);
        pnlLetterDetail.Controls.Add(grpSearch);
        pnlLetterDetail.Controls.Add(lnkRefreshDetail);
        pnlLetterDetail.Dock = DockStyle.Fill;
        pnlLetterDetail.Location = new Point(0, 0);
        pnlLetterDetail.Name = StringResources.bin(205992100);
        pnlLetterDetail.Size = new Size(433, 493);
        pnlLetterDetail.TabIndex = 0;
        pnlLetterDetail.Visible = false;

        // lblAddressName
        lblAddressName.AutoSize = true;
        lblAddressName.Font = new Font(StringResources.bin(206021897), 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblAddressName.ForeColor = SystemColors.ControlDarkDark;
        lblAddressName.Location = new Point(11, 17);
        lblAddressName.Name = StringResources.bin(205992120);
        lblAddressName.Size = new Size(0, 17);
        lblAddressName.TabIndex = 79;

        // grpSearch
        grpSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        grpSearch.Controls.Add(tbQuery);
        grpSearch.Controls.Add(cb_is);
        grpSearch.Controls.Add(field_is);
        grpSearch.Controls.Add(lblSearch);
        grpSearch.Location = new Point(12, 407);
        grpSearch.Name = StringResources.bin(206020667);
        grpSearch.Size = new Size(380, 71);
        grpSearch.TabIndex = 78;
        grpSearch.TabStop = false;
        grpSearch.Text = StringResources.bin(205992143);

        // tbQuery
        tbQuery.Location = new Point(260, 28);
        tbQuery.Name = StringResources.bin(205992162);
        tbQuery.Size = new Size(116, 20);
        tbQuery.TabIndex = 9;
        tbQuery.KeyUp += search_key_up;

        // cb_is
        cb_is.DropDownStyle = ComboBoxStyle.DropDownList;
        cb_is.Enabled = false;
        cb_is.FormattingEnabled = true;
        cb_is.Items.AddRange(new object[]
        {
            StringResources.bin(205992644),
            StringResources.bin(206026830)
        });
        cb_is.Location = new Point(150, 28);
        cb_is.Name = StringResources.bin(205992180);
        cb_is.Size = new Size(104, 21);
        cb_is.TabIndex = 8;

        // field_is
        field_is.DropDownStyle = ComboBoxStyle.DropDownList;
        field_is.FormattingEnabled = true;
        field_is.Items.AddRange(new object[]
        {
            StringResources.bin(206023097),
            StringResources.bin(205994255)
        });
        field_is.Location = new Point(40, 28);
        field_is.Name = StringResources.bin(205983497);
        field_is.Size = new Size(104, 21);
        field_is.TabIndex = 7;

        // lblSearch
        lblSearch.AutoSize = true;
        lblSearch.Location = new Point(9, 31);
        lblSearch.Name = StringResources.bin(206021773);
        lblSearch.Size = new Size(25, 13);
        lblSearch.TabIndex = 6;
        lblSearch.Text = StringResources.bin(206026699);

        // lnkRefreshDetail
        lnkRefreshDetail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        lnkRefreshDetail.AutoSize = true;
        lnkRefreshDetail.Location = new Point(362, 19);
        lnkRefreshDetail.Name = StringResources.bin(205983512);
        lnkRefreshDetail.Size = new Size(59, 13);
        lnkRefreshDetail.TabIndex = 77;
        lnkRefreshDetail.TabStop = true;
        lnkRefreshDetail.Text = StringResources.bin(206029355);
        lnkRefreshDetail.LinkClicked += detail_refresh_click;

        // dgvLetter
        dgvLetter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        dgvLetter.BackgroundColor = Color.White;
        dgvLetter.BorderStyle = BorderStyle.None;
        dgvLetter.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgvLetter.Location = new Point(15, 46);
        dgvLetter.Name = StringResources.bin(205983534);
        dgvLetter.Size = new Size(528, 432);
        dgvLetter.TabIndex = 74;

        // dgvLetterDetail
        dgvLetterDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        dgvLetterDetail.BackgroundColor = Color.White;
        dgvLetterDetail.BorderStyle = BorderStyle.None;
        dgvLetterDetail.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgvLetterDetail.Location = new Point(12, 40);
        dgvLetterDetail.Name = StringResources.bin(205983552);
        dgvLetterDetail.Size = new Size(407, 361);
        dgvLetterDetail.TabIndex = 80;

        // RecordBrowserForm
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(990, 536);
        Controls.Add(splitContainer);
        Controls.Add(pnlHeader);
        Name = StringResources.bin(205983571);
        Text = StringResources.bin(206016839);
        Load += RecordBrowserForm_Load;
        pnlHeader.ResumeLayout(false);
        pnlHeader.PerformLayout();
        splitContainer.Panel1.ResumeLayout(false);
        splitContainer.Panel1.PerformLayout();
        splitContainer.Panel2.ResumeLayout(false);
        splitContainer.ResumeLayout(false);
        pnlLetterDetail.ResumeLayout(false);
        pnlLetterDetail.PerformLayout();
        grpSearch.ResumeLayout(false);
        grpSearch.PerformLayout();
        ((ISupportInitialize)dgvLetter).EndInit();
        ((ISupportInitialize)dgvLetterDetail).EndInit();
        ResumeLayout(false);
    }
}
