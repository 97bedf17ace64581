/*
 * Shows one record from a MySQL database as read-only details, with a result grid on the left and
 * an image viewer with thumbnails on a second tab. SetFilter stores the search criteria and fills
 * the header boxes. It then runs one of six type-specific queries; the chosen query fills
 * _annotationTable, binds it to the grid and sets _recordId from the first row. LoadRecordInfo
 * then reads that record, shows one of two info panels, fills their lists and loads the record's
 * images into _images and the thumbnail list. Clicking the grid, or calling SetSelectedRecord,
 * loads another record through LoadRecordInfo. Each entry point opens its own connection and
 * passes one MySqlCommand through every query, and each reader is closed before the next
 * ExecuteReader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using MySql.Data.MySqlClient;

public sealed partial class ImageGalleryForm : Form
{
    /// <summary>
    /// Record kind 0 to 5. It picks both the caption in DataSheetFillData and the query in
    /// GetSearchedData. Any other value leaves txTypes unchanged and runs no search query, so
    /// LoadRecordInfo loads whatever _recordId already holds.
    /// </summary>
    private int _dataType;
    private string _searchId;
    private int _fromMonth;
    private int _fromYear;
    private int _toMonth;
    private int _toYear;
    /// <summary>
    /// Expected as "field:value" and split on ':'. Without a colon, parts[1] throws, and
    /// GetSearchedData's catch shows the error. A value with a further colon is cut there:
    /// "name:a:b" searches for "a".
    /// </summary>
    private string _filter;

    /// <summary>
    /// Wraps annotList. Created and given its columns in InitControls, then rebound by every search
    /// method.
    /// </summary>
    private GridController _gridController;
    private DataTable _annotationTable;

    /// <summary>
    /// The record on display. The search methods, the grid handler and SetSelectedRecord set it.
    /// LoadRecordInfo and every follow-up query put it into their SQL.
    /// </summary>
    private int _recordId;
    /// <summary>
    /// True only while the constructor sets cbSize's first selection, so
    /// cbSize_SelectedIndexChanged returns before any image exists.
    /// </summary>
    private bool _initializing;

    /// <summary>
    /// Kept in step with ilImsList. Each ListViewItem's Tag holds the index of its entry here, and
    /// ShowImageRow and SaveAllImages read the JPEG copies from this list.
    /// </summary>
    private readonly List<ImageItem> _images = new List<ImageItem>();

    public ImageGalleryForm()
    {
        InitializeComponent();
        InitControls();
        // Moves the admin panel onto the spot of the other panel. LoadRecordInfo makes exactly one
        // of the two visible, so the visible one always sits at the same place.
        pnInfoAdmin.Location = pnInfoEvnedor.Location;

        // Wheel scrolling moves the picture under the caption label, so the label is re-centred
        // the same way as on a Scroll event.
        pnImageViewer.MouseWheel += new MouseEventHandler(pnImageViewer_MouseWheel);
        _initializing = true;
        // Setting SelectedIndex raises SelectedIndexChanged. The flag around it stops ViewImage
        // from running before any record is loaded.
        cbSize.SelectedIndex = 0;
        _initializing = false;
    }

    private void pnImageViewer_MouseWheel(object sender, MouseEventArgs e)
    {
        AdjustDescriptionLocation();
    }

    private void ImageGalleryForm_Load(object sender, EventArgs e)
    {
        AdjustDescriptionLocation();
    }

    #region Local methods
    void InitControls()
    {
        // Builds the result grid: a wide, wrapping Annotation column and a narrow button column.
        // GetDataRowData is registered as the handler for column index 2, so using that column
        // loads the clicked row's record.
        _gridController = new GridController(annotList, false, false);
        _gridController.Initialize();
        _gridController.AddColumn("Annotation", 150, true);
        _gridController.AddButtonColumn("Uploaded", 40);
        _gridController.SetColumnHandler(2, new GridRowHandler(GetDataRowData));

        // The search methods fill this table. The id arrives as a string and the DataTable
        // converts it to the Int32 column type.
        _annotationTable = new DataTable();
        _annotationTable.Columns.Add("id", Type.GetType("System.Int32"));
        _annotationTable.Columns.Add("annotation", Type.GetType("System.String"));
        _annotationTable.Columns.Add("uploaded", Type.GetType("System.String"));
    }

    /// <summary>
    /// Sizes and centres picImage for the cbSize mode, then assigns the image. Passing null only
    /// clears the picture and keeps the old size. With no selection (index -1) the size stays as it
    /// was and only the centring runs.
    /// </summary>
    void ViewImage(Image image)
    {

        if (image == null)
        {
            picImage.Image = null;
            return;
        }

        // Scrolling back to the origin first makes the location set below count from the
        // unscrolled top-left of the viewer.
        pnImageViewer.VerticalScroll.Value = 0;
        pnImageViewer.HorizontalScroll.Value = 0;

        //original size
        if (cbSize.SelectedIndex == 0)
        {
            picImage.Width = image.Width;
            picImage.Height = image.Height;
        }
        else if (cbSize.SelectedIndex == 1)
        {
            // Shrinks only images wider than the viewer and then takes 40 px off each side. With
            // an 800 px viewer and a 1600×1000 image, the factor is 0.5, giving 760×460. An image
            // narrower than the viewer keeps factor 1 and still loses 40 px each way.
            double factor = pnImageViewer.Width < image.Width ? (float)pnImageViewer.Width / (float)image.Width : 1;
            picImage.Height = (int)((float)image.Height * factor) - 40;
            picImage.Width = (int)((float)image.Width * factor) - 40;
        }
        else if (cbSize.SelectedIndex == 2)
        //fit to height
        {
            double factor = pnImageViewer.Height < image.Height ? (float)pnImageViewer.Height / (float)image.Height : 1;
            picImage.Height = (int)((float)image.Height * factor) - 40;
            picImage.Width = (int)((float)image.Width * factor) - 40;
        }
        else if (cbSize.SelectedIndex == 3)
        //best fit
        {
            // Scales to the height first. If the result is still as wide as the viewer, it scales
            // by width instead. For an 800×319 viewer and a 2400×638 image: the height factor 0.5
            // gives width 1160, which is at least 800. The width factor 1/3 then gives 760×172.
            double factor = pnImageViewer.Height < image.Height ? (float)pnImageViewer.Height / (float)image.Height : 1;
            int newHeight = (int)((float)image.Height * factor) - 40;
            int newWidth = (int)((float)image.Width * factor) - 40;
            if (newWidth >= pnImageViewer.Width)
            {
                factor = pnImageViewer.Width < image.Width ? (float)pnImageViewer.Width / (float)image.Width : 1;
                newHeight = (int)((float)image.Height * factor) - 40;
                newWidth = (int)((float)image.Width * factor) - 40;
            }
            picImage.Height = newHeight;
            picImage.Width = newWidth;
        }

        // Centres a picture that is smaller than the viewer and pins a larger one 5 px from the
        // edge. With an 800 px viewer and a 760 px picture, left is 20.
        int top = picImage.Height < pnImageViewer.Height ? (pnImageViewer.Height - picImage.Height) / 2 : 5;
        int left = picImage.Width < pnImageViewer.Width ? (pnImageViewer.Width - picImage.Width) / 2 : 5;
        picImage.Location = new Point(left, top);

        picImage.Image = image;
    }

    /// <summary>
    /// Grid button handler. It takes the record id from the row's first cell, loads that record on
    /// a fresh connection and shows a wait cursor meanwhile. Any failure resets the cursor, shows
    /// the message and logs it. The finally block always closes the connection.
    /// </summary>
    private void GetDataRowData(int rowIndex, DataGridViewRow row)
    {
        MySqlConnection connection = null;

        try
        {
            Cursor.Current = Cursors.WaitCursor;
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();

            MySqlCommand command = new MySqlCommand();
            command.Connection = connection;

            _recordId = Convert.ToInt32(row.Cells[0].Value);
            LoadRecordInfo(ref command);
        }
        catch (Exception ex)
        {
            Cursor.Current = Cursors.Default;
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException("Databinder::GetDataRowData", ex.Message, ex);
        }
        finally
        {
            if (connection != null)
                connection.Close();
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Fills the header strip from the stored filter. The six cases use the same 0 to 5 numbering
    /// as GetSearchedData.
    /// </summary>
    private void DataSheetFillData()
    {
        txId.Text = _searchId;
        switch (_dataType)
        {
            case 0:
                txTypes.Text = "Marriage License";
                break;
            case 1:
                txTypes.Text = "Living Census";
                break;
            case 2:
                txTypes.Text = "Baptism";
                break;
            case 3:
                txTypes.Text = "Burial";
                break;
            case 4:
                txTypes.Text = "MarriageAct";
                break;
            case 5:
                txTypes.Text = "Others";
                break;
        }
        // The box names do not match their content. Left to right on screen, the boxes read
        // from-month, from-year, "To:", to-month, to-year.
        txDataValidity.Text = _fromYear.ToString();
        txYear.Text = DateTimeHelper.MonthName(_fromMonth);
        txDataOriginality.Text = _toYear.ToString();
        txYear2.Text = DateTimeHelper.MonthName(_toMonth);
    }

    /// <summary>
    /// The argument is a record id, not a row position. Shrinking and hiding the header and result
    /// panels leaves only the detail tabs. The record is then loaded directly, without any search.
    /// </summary>
    public void SetSelectedRecord(int index)
    {
        pnContainer.Height = 0;
        pnContainer.Visible = false;
        pnStoreDownload.Width = 0;
        pnStoreDownload.Visible = false;

        _recordId = index;
        GetDataRowData();
    }

    /// <summary>
    /// Same as the grid overload but without the wait cursor. It loads whatever _recordId already
    /// holds.
    /// </summary>
    private void GetDataRowData()
    {
        MySqlConnection connection = null;

        try
        {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();

            MySqlCommand command = new MySqlCommand();
            command.Connection = connection;

            LoadRecordInfo(ref command);
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException("Databinder::GetDataRowData", ex.Message, ex);
        }
        finally
        {
            if (connection != null)
                connection.Close();
        }
    }

    /// <summary>
    /// The fields must be stored before DataSheetFillData and GetSearchedData run, because both
    /// read them rather than parameters.
    /// </summary>
    public void SetFilter(int dataType, string searchId, int fromMonth, int fromYear, int toMonth, int toYear, string filter)
    {
        this._dataType = dataType;
        this._searchId = searchId;
        this._fromMonth = fromMonth;
        this._fromYear = fromYear;
        this._toMonth = toMonth;
        this._toYear = toYear;
        this._filter = filter;

        DataSheetFillData();
        GetSearchedData();
    }

    /// <summary>
    /// Runs the kind-specific search and then loads the first matching record on the same
    /// connection. If the search returns no rows, _recordId keeps its earlier value and that record
    /// is loaded.
    /// </summary>
    private void GetSearchedData()
    {
        MySqlConnection connection = null;

        try
        {
            connection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            connection.Open();

            MySqlCommand command = new MySqlCommand();
            command.Connection = connection;

            if (this._dataType == 0)
                GetMarriageLicense(ref command);
            else if (this._dataType == 1)
                GetLivingCensus(ref command);
            else if (this._dataType == 2)
                GetBaptism(ref command);
            else if (this._dataType == 3)
                GetBurial(ref command);
            else if (this._dataType == 4)
                GetMarriageAct(ref command);
            else if (this._dataType == 5)
                GetOthers(ref command);

            // Reuses the command the search just used. The search's reader is already closed at
            // this point.
            LoadRecordInfo(ref command);
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException("Databinder::GetSearch", ex.Message, ex);
        }
        finally
        {
            if (connection != null)
                connection.Close();
        }
    }

    /// <summary>
    /// Passes null through unchanged and otherwise applies MySqlHelper.EscapeString. Only the
    /// string arguments of the formatted queries go through it; the numbers are formatted as they
    /// are.
    /// </summary>
    private static string Escape(string value)
    {
        return value == null ? null : MySqlHelper.EscapeString(value);
    }

    private void GetOthers(ref MySqlCommand command)
    {
        // Uses only the value part of the filter; the field name is ignored for this kind.
        string[] parts = this._filter.Split(':');
        string value = parts[1];

        string query = StringResources.GetString(206037758);
        // Format arguments 0 to 5 are the id, from-month, from-year, to-month, to-year and the
        // value, so the resource text must use that numbering.
        query = string.Format(query, Escape(this._searchId), this._fromMonth, this._fromYear, this._toMonth, this._toYear, Escape(value));

        command.CommandText = query;
        _annotationTable.Rows.Clear();
        bool isFirst = true;
        MySqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            DataRow dr = _annotationTable.NewRow();
            dr["id"] = Convert.ToString(reader[0]);
            // The grid text is column 1 and column 3 on two lines. Column 2 of the result is not
            // used.
            dr["annotation"] = Convert.ToString(reader[1]) + Environment.NewLine + Convert.ToString(reader[3]);
            // Every row starts as "No". Nothing in this form changes it.
            dr["uploaded"] = "No";
            _annotationTable.Rows.Add(dr);

            // Only the first row sets _recordId, so the search shows its first hit.
            if (isFirst == true)
            {
                _recordId = Convert.ToInt32(reader[0]);
                isFirst = false;
            }
        }
        reader.Close();

        _gridController.Bind(_annotationTable);
    }

    /// <summary>
    /// "name" selects one query text and any other field selects a second one.
    /// </summary>
    private void GetLivingCensus(ref MySqlCommand command)
    {
        string[] parts = this._filter.Split(':');
        string field = parts[0];
        string value = parts[1];

        string query = String.Empty;
        if (field == "name")
            query = StringResources.GetString(206044842);
        else
            query = StringResources.GetString(206044173);
        // Unlike the first, fourth and fifth kinds, the value comes first here, at position 0,
        // followed by the id and the four date numbers.
        query = string.Format(query, Escape(value), Escape(this._searchId), this._fromMonth, this._fromYear, this._toMonth, this._toYear);

        command.CommandText = query;
        _annotationTable.Rows.Clear();
        bool isFirst = true;
        MySqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            DataRow dr = _annotationTable.NewRow();
            dr["id"] = Convert.ToString(reader[0]);
            dr["annotation"] = Convert.ToString(reader[1]) + Environment.NewLine + Convert.ToString(reader[3]);
            dr["uploaded"] = "No";
            _annotationTable.Rows.Add(dr);

            if (isFirst == true)
            {
                _recordId = Convert.ToInt32(reader[0]);
                isFirst = false;
            }
        }
        reader.Close();

        _gridController.Bind(_annotationTable);
    }

    /// <summary>
    /// Same row handling as GetOthers. The field part of the filter is ignored and the value goes
    /// last.
    /// </summary>
    private void GetMarriageAct(ref MySqlCommand command)
    {
        string[] parts = this._filter.Split(':');
        string value = parts[1];

        string query = StringResources.GetString(206037045);
        query = string.Format(query, Escape(this._searchId), this._fromMonth, this._fromYear, this._toMonth, this._toYear, Escape(value));

        command.CommandText = query;
        _annotationTable.Rows.Clear();
        bool isFirst = true;
        MySqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            DataRow dr = _annotationTable.NewRow();
            dr["id"] = Convert.ToString(reader[0]);
            dr["annotation"] = Convert.ToString(reader[1]) + Environment.NewLine + Convert.ToString(reader[3]);
            dr["uploaded"] = "No";
            _annotationTable.Rows.Add(dr);

            if (isFirst == true)
            {
                _recordId = Convert.ToInt32(reader[0]);
                isFirst = false;
            }
        }
        reader.Close();

        _gridController.Bind(_annotationTable);
    }

    /// <summary>
    /// Chooses between two query texts like GetLivingCensus, with the same argument order: value
    /// first.
    /// </summary>
    private void GetBurial(ref MySqlCommand command)
    {
        string[] parts = this._filter.Split(':');
        string field = parts[0];
        string value = parts[1];

        string query = String.Empty;
        if (field == "name")
            query = StringResources.GetString(206043485);
        else
            query = StringResources.GetString(206043324);
        query = string.Format(query, Escape(value), Escape(this._searchId), this._fromMonth, this._fromYear, this._toMonth, this._toYear);

        command.CommandText = query;
        _annotationTable.Rows.Clear();
        bool isFirst = true;
        MySqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            DataRow dr = _annotationTable.NewRow();
            dr["id"] = Convert.ToString(reader[0]);
            dr["annotation"] = Convert.ToString(reader[1]) + Environment.NewLine + Convert.ToString(reader[3]);
            dr["uploaded"] = "No";
            _annotationTable.Rows.Add(dr);

            if (isFirst == true)
            {
                _recordId = Convert.ToInt32(reader[0]);
                isFirst = false;
            }
        }
        reader.Close();

        _gridController.Bind(_annotationTable);
    }

    /// <summary>
    /// One shared query text. The field only chooses a column text: "name", "village" and
    /// "district" each have their own, and anything else falls to a fourth.
    /// </summary>
    private void GetBaptism(ref MySqlCommand command)
    {
        string[] parts = this._filter.Split(':');
        string field = parts[0];
        string value = parts[1];

        string column = string.Empty;
        if (field == "name")
            column = StringResources.GetString(206044118);
        else if (field == "village")
            column = StringResources.GetString(206044141);
        else if (field == "district")
            column = StringResources.GetString(206044156);
        else
            column = StringResources.GetString(206043662);

        string query = StringResources.GetString(206043683);
        // The column text goes in unescaped at position 5, because it comes from resources and not
        // from input. The escaped value follows at position 6.
        query = string.Format(query, Escape(this._searchId), this._fromMonth, this._fromYear, this._toMonth, this._toYear, column, Escape(value));
        command.CommandText = query;
        _annotationTable.Rows.Clear();
        bool isFirst = true;
        MySqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            DataRow dr = _annotationTable.NewRow();
            dr["id"] = Convert.ToString(reader[0]);
            dr["annotation"] = Convert.ToString(reader[1]) + Environment.NewLine + Convert.ToString(reader[3]);
            dr["uploaded"] = "No";
            _annotationTable.Rows.Add(dr);

            if (isFirst == true)
            {
                _recordId = Convert.ToInt32(reader[0]);
                isFirst = false;
            }
        }
        reader.Close();

        _gridController.Bind(_annotationTable);
    }

    /// <summary>
    /// Same shape as GetOthers: only the value is used, placed after the id and the four date
    /// numbers.
    /// </summary>
    private void GetMarriageLicense(ref MySqlCommand command)
    {
        String[] parts = this._filter.Split(':');
        String value = parts[1];

        string query = StringResources.GetString(206045028);
        query = string.Format(query, Escape(this._searchId), this._fromMonth, this._fromYear, this._toMonth, this._toYear, Escape(value));

        command.CommandText = query;
        _annotationTable.Rows.Clear();
        bool isFirst = true;

        MySqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            DataRow dr = _annotationTable.NewRow();
            dr["id"] = Convert.ToString(reader[0]);
            dr["annotation"] = Convert.ToString(reader[1]) + Environment.NewLine + Convert.ToString(reader[3]);
            dr["uploaded"] = "No";
            _annotationTable.Rows.Add(dr);

            if (isFirst == true)
            {
                _recordId = Convert.ToInt32(reader[0]);
                isFirst = false;
            }
        }
        reader.Close();

        _gridController.Bind(_annotationTable);
    }

    /// <summary>
    /// Loads the whole detail view for _recordId. It fills the text boxes, shows one of the two
    /// info panels, fills that panel's lists, reloads the images and displays the first one.
    /// </summary>
    private void LoadRecordInfo(ref MySqlCommand command)
    {
        // Unlike the other follow-up queries, the id is appended to the end of the resource text
        // rather than formatted into it.
        String query = StringResources.GetString(206042758) + _recordId;
        command.CommandText = query;
        MySqlDataReader reader = command.ExecuteReader();
        if (reader.Read())
        {
            txRegNumber.Text = Convert.ToString(reader[reader.GetOrdinal("registerNumber")]);
            txReleaser.Text = Convert.ToString(reader[reader.GetOrdinal("releaser")]);
            txTOA.Text = Convert.ToString(reader[reader.GetOrdinal("typeArm")]);
            txLetterCat.Text = Convert.ToString(reader[reader.GetOrdinal("letterNumber")]);
            txData.Text = Convert.ToString(reader[reader.GetOrdinal("data")]);
            // A stored "0" shows as "Yes"; any other value, including an empty one, shows as "No".
            txPromiseLetter.Text = Convert.ToString(reader[reader.GetOrdinal("promiseLetter")]).Equals("0") ? "Yes" : "No";
            txPerson.Text = Convert.ToString(reader[reader.GetOrdinal("person")]);
            txContacts.Text = Convert.ToString(reader[reader.GetOrdinal("contacts")]);
            byte status = Convert.ToByte(reader[reader.GetOrdinal("ed2")]);
            // Status 1 and 2 both show "Already taken"; every other number shows "Not taken".
            txStatus.Text = status == 2 ? "Already taken" : status == 1 ? "Already taken" : "Not taken";

            if (txPromiseLetter.Text.Equals("Yes"))
            {
                pnInfoEvnedor.Visible = true;
                pnInfoAdmin.Visible = false;
                // Sets the inner panel's height, which sets how far pnMenuSpaceOut can
                // auto-scroll. The "No" case gets the taller height for the taller admin panel.
                pnMenuSpace.Height = 705;
            }
            else
            {
                pnInfoEvnedor.Visible = false;
                pnInfoAdmin.Visible = true;
                pnMenuSpace.Height = 935;
            }
        }
        reader.Close();

        // Decided from the text box, not from the reader. If no row was found, the previous
        // record's value picks the branch.
        if (txPromiseLetter.Text.Equals("Yes"))
            GetEvnedorInfo(ref command);
        else
            GetCengenInfo(ref command);
        //get associated images
        GetImages(ref command);

        //if something to be seen shows it
        if (ilImsList.Images.Count > 0)
            ShowImageRow(0);
        else
        {
            // Without images, the picture is cleared and the caption hidden. Otherwise the caption
            // from the previous record would stay on screen.
            ViewImage(null);
            lbDescription.Visible = false;
        }
    }

    /// <summary>
    /// Runs four queries in turn. The first fills txCalon only when it returns a row; otherwise
    /// txCalon keeps its old text. The other three each clear and refill one list. All use
    /// _recordId at position 0.
    /// </summary>
    private void GetEvnedorInfo(ref MySqlCommand command)
    {
        string query = StringResources.GetString(206039550);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        MySqlDataReader reader = command.ExecuteReader();
        if (reader.Read())
        {
            txCalon.Text = Convert.ToString(reader[0]);
        }
        reader.Close();

        lbRegisterNumbers.Items.Clear();
        query = StringResources.GetString(206039196);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbRegisterNumbers.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        lbPersons.Items.Clear();
        query = StringResources.GetString(206042447);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbPersons.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        lbCategories.Items.Clear();
        query = StringResources.GetString(206038528);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbCategories.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        // Opens the first non-empty list in tab order. When all three are empty, it falls back to
        // the first tab.
        if (lbRegisterNumbers.Items.Count > 0)
            tcAnnotations.SelectedTab = tpRegi;
        else if (lbPersons.Items.Count > 0)
            tcAnnotations.SelectedTab = tpPerson;
        else if (lbCategories.Items.Count > 0)
            tcAnnotations.SelectedTab = tpCategories;
        else
            tcAnnotations.SelectedTab = tpRegi;
    }

    /// <summary>
    /// Clears and refills six lists with one query each, then picks the first non-empty tab in each
    /// of the two tab controls. Each control falls back to its first tab when its lists are empty.
    /// </summary>
    private void GetCengenInfo(ref MySqlCommand command)
    {
        lbArea.Items.Clear();
        String query = StringResources.GetString(206042171);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        MySqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbArea.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        lbVillages.Items.Clear();
        query = StringResources.GetString(206042351);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbVillages.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        lbDistricts.Items.Clear();
        query = StringResources.GetString(206042012);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbDistricts.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        lbPlaceNames.Items.Clear();
        query = StringResources.GetString(206038355);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbPlaceNames.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        lbPersonNames.Items.Clear();
        query = StringResources.GetString(206041728);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbPersonNames.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        lbAreaMin.Items.Clear();
        query = StringResources.GetString(206038201);
        query = string.Format(query, _recordId);
        command.CommandText = query;
        reader = command.ExecuteReader();
        while (reader.Read())
        {
            lbAreaMin.Items.Add(Convert.ToString(reader[0]));
        }
        reader.Close();

        if (lbPlaceNames.Items.Count > 0)
            tcPersonNames.SelectedTab = tpPlaceMin;
        else if (lbPersonNames.Items.Count > 0)
            tcPersonNames.SelectedTab = tpPersonMin;
        else
            tcPersonNames.SelectedTab = tpPlaceMin;

        if (lbArea.Items.Count > 0)
            tcPlaceNames.SelectedTab = tpArea;
        else if (lbVillages.Items.Count > 0)
            tcPlaceNames.SelectedTab = tpVillage;
        else if (lbDistricts.Items.Count > 0)
            tcPlaceNames.SelectedTab = tpDistrict;
        else
            tcPlaceNames.SelectedTab = tpArea;
    }

    /// <summary>
    /// Replaces every image of the previous record: the buffer, the thumbnails and the list items.
    /// It fills a DataTable through an adapter that reuses the shared command. Row columns are 0
    /// for image data, 1 for source, 2 for caption and 3 for id. It returns true whenever it
    /// finishes; errors propagate to the caller's catch.
    /// </summary>
    private bool GetImages(ref MySqlCommand command)
    {
        int counter = 0;
        _images.Clear();
        ilImsList.Images.Clear();
        ilsImsList.Items.Clear();
        MySqlDataAdapter adapter = new MySqlDataAdapter();
        adapter.SelectCommand = command;
        string sql = StringResources.GetString(206037867);
        sql = string.Format(sql, _recordId);
        adapter.SelectCommand.CommandText = sql;

        DataTable table = new DataTable();
        adapter.Fill(table);
        foreach (DataRow row in table.Rows)
        {
            Image image = ImageHelper.ReadImageFromRow(row, 0);
            string source = Convert.ToString(row[1]);
            string caption = Convert.ToString(row[2]);
            int letterImageId = Convert.ToInt32(row[3]);

            counter++;
            // Labels count from 1 in row order: "Image-1", "Image-2" and so on.
            String label = "Image-" + counter.ToString();

            // The stored copy is re-encoded as JPEG at ScannerConfig.JpegQuality. The
            // thumbnail list gets the raw image instead.
            Image picture = ImageHelper.SaveWithQuality(ImageHelper.CloneImage(image), ImageFormat.Jpeg, ScannerConfig.JpegQuality);

            //buffering for storage & display
            ImageItem item = new ImageItem();
            item.ImageId = letterImageId;
            item.IsLoaded = true;
            item.Picture = picture;
            item.Caption = caption;
            item.Source = source;
            item.DisplayName = label;
            _images.Add(item);

            //display
            ilImsList.Images.Add(image);
            // The item's image index is the thumbnail just added. The Tag stores the matching
            // _images position, which ShowImageFromList reads back.
            ilsImsList.Items.Add(new ListViewItem(label, ilImsList.Images.Count - 1));
            ilsImsList.Items[ilsImsList.Items.Count - 1].Tag = (_images.Count - 1);
        }


        return true;
    }

    /// <summary>
    /// Same centring as the end of ViewImage, without resizing. Used when the viewer changes size.
    /// </summary>
    private void AdjustImagePosition()
    {
        int top = picImage.Height < pnImageViewer.Height ? (pnImageViewer.Height - picImage.Height) / 2 : 5;
        int left = picImage.Width < pnImageViewer.Width ? (pnImageViewer.Width - picImage.Width) / 2 : 5;
        picImage.Location = new Point(left, top);
    }

    /// <summary>
    /// Shows the JPEG copy from _images, not the thumbnail image. A caption of spaces only hides
    /// the label. Any error, including an index outside _images, is shown and logged instead of
    /// thrown.
    /// </summary>
    private void ShowImageRow(int index)
    {
        try
        {
            Image picture = _images[index].Picture;
            string description = _images[index].Caption;

            pnImageViewer.VerticalScroll.Value = 0;
            pnImageViewer.HorizontalScroll.Value = 0;
            ViewImage(picture);
            picImage.Top = 7;
            AdjustImagePosition();

            // A blank caption hides the label.
            if (description.Trim().Length == 0)
            {
                lbDescription.Visible = false;
            }
            else
            {
                lbDescription.Visible = true;
                lbDescription.Text = description;
            }

        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException("Databinder::ShowImageRow", ex.Message, ex);
        }
    }

    /// <summary>
    /// A double-click counts only while the list has focus. The focused item's Tag gives the
    /// _images index.
    /// </summary>
    private void ShowImageFromList(object sender, EventArgs e)
    {
        ListView listView = (ListView)sender;
        if (listView.Focused == false)
            return;
        int focusedIndex = listView.FocusedItem.Index;
        int index = Convert.ToInt32(listView.Items[focusedIndex].Tag);
        ShowImageRow(index);
    }

    private void picDisplayClick(object sender, EventArgs e)
    {
        // Clicking the picture focuses the viewer panel, so wheel events reach it and its handler.
        pnImageViewer.Focus();
    }

    private void pnMenuSpace_Click(object sender, EventArgs e)
    {
        // Focusing the scrollable outer panel lets the wheel scroll the details after a click on a
        // blank area. The two handlers below do the same for the info panels.
        pnMenuSpaceOut.Focus();
    }

    private void pnInfoEvnedor_Click(object sender, EventArgs e)
    {
        pnMenuSpaceOut.Focus();
    }

    private void pnInfoAdmin_Click(object sender, EventArgs e)
    {
        pnMenuSpaceOut.Focus();
    }

    private void pnDisplayScroll(object sender, ScrollEventArgs e)
    {
        AdjustDescriptionLocation();
    }

    //adjust the location of the description at the center bottom of the viewer
    void AdjustDescriptionLocation()
    {
        // A hidden label is left where it is.
        if (!lbDescription.Visible)
            return;

        //adjust the position to the center
        if (lbDescription.Width >= pnImageViewer.Width)
            lbDescription.Left = 0;
        else
            lbDescription.Left =
                (pnImageViewer.Width - lbDescription.Width) / 2;

        // Keeps 18 px free when the horizontal scroll bar shows. For a 319 px viewer and a 15 px
        // label, top is 304 without the bar and 286 with it. For a 769 px viewer and a 48 px
        // label, left is 360.
        lbDescription.Top = pnImageViewer.HorizontalScroll.Visible ?
            pnImageViewer.Height - lbDescription.Height - 18 :
            pnImageViewer.Height - lbDescription.Height;
    }

    /// <summary>
    /// Wired to the viewer's Resize event. It re-centres the picture and the caption for the new
    /// size.
    /// </summary>
    private void pnImageViewerScroll(object sender, EventArgs e)
    {
        AdjustImagePosition();
        AdjustDescriptionLocation();
    }

    private void cbSize_SelectedIndexChanged(object sender, EventArgs e)
    {
        //to avoid premature firings;
        if (_initializing)
            return;

        // Re-lays out the current picture in the new mode. With no picture, ViewImage only clears.
        ViewImage(picImage.Image);
    }

    private void litImageSave_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        SaveImage();
    }

    /// <summary>
    /// Saves the picture as displayed, so the file holds the JPEG copy chosen from the list. The
    /// suggested name comes from txTOA: "Old Map" becomes "old_map.jpg". Errors go to
    /// ErrorReporter, not to the message dialog.
    /// </summary>
    private void SaveImage()
    {
        try
        {
            if (picImage.Image == null)
                return;

            string fileName = txTOA.Text.Trim().Replace(' ', '_').ToLower() + ".jpg";
            sdgSave.FileName = fileName;
            sdgSave.Filter = "image (*.jpg)|*.jpg";
            DialogResult dr = sdgSave.ShowDialog();
            if (dr == DialogResult.Cancel)
                return;

            picImage.Image.Save(sdgSave.FileName, ImageFormat.Jpeg);
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport("Save Image", ex.Message, ex);
        }
    }

    private void litFullSave_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        SaveAllImages();
    }

    /// <summary>
    /// Writes every buffered picture as a JPEG into a new folder, zips those files into the chosen
    /// file, then deletes the files and the folder.
    /// </summary>
    void SaveAllImages()
    {
        try
        {
            string fileName = txTOA.Text.Trim().Replace(' ', '_').ToLower() + ".evnedor";
            sdgSave.FileName = fileName;
            sdgSave.Filter = "evnedor (*.evnedor)|*.evnedor";
            DialogResult dr = sdgSave.ShowDialog();
            if (dr == DialogResult.Cancel)
                return;

            int counter = 1;
            string tempFolder = string.Empty;
            do
            {
                // Tries numbered names until one does not exist. If "jibask00001" is taken, the
                // loop uses "jibask00002".
                tempFolder = Path.Combine(AppConstants.Paths.applicationFolder, "jibask" + counter.ToString().PadLeft(5, '0'));
                counter++;
            } while (Directory.Exists(tempFolder));
            Directory.CreateDirectory(tempFolder);
            counter = 0;
            for (; counter < _images.Count; counter++)
            {
                // File names count from zero: the first picture becomes "jibasimg00000.jpg".
                string imageFile = "jibasimg" + counter.ToString().PadLeft(5, '0') + ".jpg";
                imageFile = Path.Combine(tempFolder, imageFile);
                _images[counter].Picture.Save(imageFile, ImageFormat.Jpeg);
            }

            ZipHelper.ZipFolder(tempFolder, "*.jpg", sdgSave.FileName);

            // Only the .jpg files are removed. Directory.Delete without recursion then succeeds
            // only if nothing else is left in the folder.
            string[] files = Directory.GetFiles(tempFolder, "*.jpg");
            foreach (string target in files)
                File.Delete(target);

            Directory.Delete(tempFolder);
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport("Save Image", ex.Message, ex);
        }
    }
    #endregion

    /// <summary>
    /// Holds one page buffered for display and saving.
    /// </summary>
    private sealed class ImageItem
    {
        /// <summary>
        /// The image id from column 3 of the image query.
        /// </summary>
        public int ImageId;
        /// <summary>
        /// The JPEG-quality copy that is displayed and saved. The raw image lives only in the
        /// thumbnail list.
        /// </summary>
        public Image Picture;
        /// <summary>
        /// GetImages sets this to true for every item it adds.
        /// </summary>
        public bool IsLoaded;
        public string Caption;
        /// <summary>
        /// Column 1 of the image query, kept as text.
        /// </summary>
        public string Source;
        /// <summary>
        /// The same "Image-n" label shown under the thumbnail.
        /// </summary>
        public string DisplayName;
    }
}
