/*
 * Lets the user replace a picture by scanning it, loading it from a file or taking one back from
 * an EditorDialog, shows it in a scrollable panel scaled by the chosen mode, and returns it on
 * confirm. Load sets the scale mode and caption text, and the first Activated event then draws the
 * source picture once. Each way of getting a picture re-encodes or receives an image, passes it to
 * UpdatePicture, records a source string with a changed flag, and enables the caption box.
 * _buttonGunakan_Click hands the displayed image, caption, source string and flag to the saved
 * handler and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

public sealed class ImagePickerForm : Form
{
    private readonly EditorDialog _editorDialog;
    private readonly int _photoIndex;
    private readonly int _viewIndex;
    private readonly Image _sourcePicture;
    private readonly string _sourceCaption;
    private readonly string _sourceTitle;
    private readonly PhotoSavedHandler _pictureSavedHandler;
    /// <summary>
    /// Set by Load and cleared by the first Activated event, so the source picture is drawn only
    /// once, not on every later activation.
    /// </summary>
    private bool _formFirstLoaded;
    private bool _pictureSourceChanged;
    private string _pictureSource;
    /// <summary>
    /// True while Load sets the combo index, so the SelectedIndexChanged handler does not redraw
    /// before any picture is shown.
    /// </summary>
    private bool _updatingScale;
    private IContainer _components;
    private Panel _panel1;
    private Panel _panelMain;
    private Panel _panelRasterContainer;
    private PictureBox _pictureBoxRaster;
    private GroupBox _groupBoxEdit;
    private Button _buttonBrowse;
    private Button _buttonCapture;
    private GroupBox _groupBoxCaption;
    private Button _buttonUse;
    private TextBox _textBoxCaption;
    private OpenFileDialog _openFileDialog;
    private Button _buttonCancel;
    private ComboBox _comboBoxScale;
    private Label _labelScale;
    private Panel _panelLoading;
    private Label _labelLoading;
    private PictureBox _pictureBoxLoading;
    private Label _labelInfoDhpNo;
    private Label _labelInfoNumber;
    private Button _buttonEditor;
    private Label _labelInfoCaption;

    public ImagePickerForm(int photoIndex, int viewIndex, Image sourcePicture, string sourceCaption,
        string sourceTitle, 
        PhotoSavedHandler pictureSavedHandler, MainForm mainForm)
    {
        InitializeComponent();
        _photoIndex = photoIndex;
        _viewIndex = viewIndex;
        _sourcePicture = sourcePicture;
        _sourceCaption = sourceCaption;
        _sourceTitle = sourceTitle;
        _pictureSavedHandler = pictureSavedHandler;
        // The dialog gets ShowWithImage as its LockHandler delegate; that method re-enables the
        // buttons _buttonInfoDHP_Click disables and shows this form again.
        _editorDialog = new EditorDialog(mainForm, new EditorDialog.LockHandler(ShowWithImage));
    }

    private void _jenisGambarEdit_Load(object sender, EventArgs e)
    {
        _updatingScale = true;
        _comboBoxScale.SelectedIndex = 0;
        _updatingScale = false;
        _labelInfoCaption.Text = _sourceTitle + " : ";
        _textBoxCaption.Text = _sourceCaption;
        _formFirstLoaded = true;
        _panelRasterContainer.Focus();
    }

    /// <summary>
    /// Sets the picture box size for the scale mode and centres it. The box stretches its image, so
    /// the box size is the drawn size. Null clears the image and returns before scrolling or
    /// sizing. Stretch example: panel 785x486 with a 1570x1000 picture gives factor 0.5, a 745x460
    /// box, left (785-745)/2 = 20 and top (486-460)/2 = 13.
    /// </summary>
    private void UpdatePicture(Image newPicture)
    {
        if (newPicture == null)
        {
            _pictureBoxRaster.Image = null;
            return;
        }

        // Scrolling back to the origin first, so the Location set below is measured from the
        // panel's unscrolled top-left corner.
        _panelRasterContainer.VerticalScroll.Value = 0;
        _panelRasterContainer.HorizontalScroll.Value = 0;

        if (_comboBoxScale.SelectedIndex == 0)
        {
            _pictureBoxRaster.Width = newPicture.Width;
            _pictureBoxRaster.Height = newPicture.Height;
        }

        else if (_comboBoxScale.SelectedIndex == 1)
        {
            // The factor only shrinks: a picture narrower than the panel keeps factor 1, though
            // the 40-pixel cut below still applies to both sides.
            double resizeFactor = _panelRasterContainer.Width < newPicture.Width
                                      ? (float)_panelRasterContainer.Width / (float)newPicture.Width
                                      : 1;

            _pictureBoxRaster.Height = (int)(newPicture.Height * resizeFactor) - 40;
            _pictureBoxRaster.Width = (int)(newPicture.Width * resizeFactor) - 40;
        }

        else if (_comboBoxScale.SelectedIndex == 2)
        {
            double resizeFactor = _panelRasterContainer.Height < newPicture.Height
                                      ? (float)_panelRasterContainer.Height / (float)newPicture.Height
                                      : 1;

            _pictureBoxRaster.Height = (int)(newPicture.Height * resizeFactor) - 40;
            _pictureBoxRaster.Width = (int)(newPicture.Width * resizeFactor) - 40;
        }

        else if (_comboBoxScale.SelectedIndex == 3)
        {
            // Fit Page first fits the height; if the result is still at least as wide as the
            // panel, it refits by width. Example: panel 785x486 with a 2000x1000 picture gives
            // about 932 wide by height, so the width factor 0.3925 is used, giving 745x352.
            double resizeFactor = _panelRasterContainer.Height < newPicture.Height
                                      ? (float)_panelRasterContainer.Height / (float)newPicture.Height
                                      : 1;

            int newHeight = (int)(newPicture.Height * resizeFactor) - 40;

            int newWidth = (int)(newPicture.Width * resizeFactor) - 40;

            if (newWidth >= _panelRasterContainer.Width)
            {
                resizeFactor = _panelRasterContainer.Width < newPicture.Width
                                   ? (float)_panelRasterContainer.Width / (float)newPicture.Width
                                   : 1;

                newHeight = (int)(newPicture.Height * resizeFactor) - 40;

                newWidth = (int)(newPicture.Width * resizeFactor) - 40;
            }

            _pictureBoxRaster.Height = newHeight;
            _pictureBoxRaster.Width = newWidth;
        }

        // A box smaller than the panel is centred on that axis; otherwise it sits 5 pixels from
        // the edge and the panel's auto-scroll reaches the rest.
        int top = _pictureBoxRaster.Height < _panelRasterContainer.Height
                      ? (_panelRasterContainer.Height - _pictureBoxRaster.Height) / 2
                      : 5;

        int left = _pictureBoxRaster.Width < _panelRasterContainer.Width
                       ? (_panelRasterContainer.Width - _pictureBoxRaster.Width) / 2
                       : 5;

        _pictureBoxRaster.Location = new Point(left, top);

        _pictureBoxRaster.Image = newPicture;
    }

    private void _enableControls()
    {
        _buttonCapture.Enabled = true;
        _buttonBrowse.Enabled = true;
        _buttonUse.Enabled = true;
        _buttonCancel.Enabled = true;
    }

    private void _disableControls()
    {
        _buttonCapture.Enabled = false;
        _buttonBrowse.Enabled = false;
        _buttonUse.Enabled = false;
        _buttonCancel.Enabled = false;
    }

    private void _buttonCapture_Click(object sender, EventArgs e)
    {
        try
        {
            // The scanner is connected only when none is held yet.
            if (ScannerConfig.scanner == null)
                ScanService.ConnectScanner();

            // While the scan runs, the loading panel shows, the cursor is hidden and all four
            // buttons are off; both the success and failure paths undo these steps.
            _panelLoading.Visible = true;

            Cursor.Hide();

            _disableControls();

            Image captured = ScanService.ScanImage();

            // The scan is re-encoded as JPEG at the configured quality before display, and the
            // result is what gets handed to the saved handler.
            captured = ImageHelper.SaveWithQuality(captured, ImageFormat.Jpeg, ScannerConfig.JpegQuality);

            UpdatePicture(captured);

            _pictureSource = StringResources.Get(205991392);
            _pictureSourceChanged = true;

            _groupBoxCaption.Enabled = true;

            _panelLoading.Visible = false;

            Cursor.Show();

            _enableControls();
        }

        catch (Exception ex)
        {
            Cursor.Show();
            _panelLoading.Visible = false;

            _enableControls();
            // After a failure the caption box is disabled, even if an earlier picture is still
            // shown.
            _groupBoxCaption.Enabled = false;

            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205988122), ex.Message, ex);
        }
    }

    private void _buttonBrowse_Click(object sender, EventArgs e)
    {
        try
        {
            // A cancelled dialog or a file that no longer exists leaves the picture, source and
            // caption state unchanged.
            if (_openFileDialog.ShowDialog() == DialogResult.Cancel)
                return;

            string fileName = _openFileDialog.FileName;

            if (File.Exists(fileName) == false)
                return;

            Image newPicture = Image.FromFile(fileName);

            newPicture = ImageHelper.SaveWithQuality(newPicture, ImageFormat.Jpeg, ScannerConfig.JpegQuality);

            UpdatePicture(newPicture);

            _pictureSource = StringResources.Get(205990929);
            _pictureSourceChanged = true;

            _groupBoxCaption.Enabled = true;
        }

        catch (Exception ex)
        {
            _groupBoxCaption.Enabled = false;

            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205988159), ex.Message, ex);
        }
    }

    private void _buttonGunakan_Click(object sender, EventArgs e)
    {
        // Sends the picture on screen, which is the source picture if nothing new was chosen; in
        // that case _pictureSource is still null and the changed flag false.
        _pictureSavedHandler(_photoIndex, _viewIndex, _pictureBoxRaster.Image, _textBoxCaption.Text, _pictureSource, _pictureSourceChanged);
        Close();
    }

    private void _buttonTutup_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void _pictureBoxRaster_Click(object sender, EventArgs e)
    {
        _panelRasterContainer.Focus();
    }

    private void _panelRaster_Click(object sender, EventArgs e)
    {
        _panelRasterContainer.Focus();
    } 

    private void _comboBoxAturUkuran_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_updatingScale)
            return;

        // Redraws the picture shown, which may be one captured or loaded after the source picture.
        UpdatePicture(_pictureBoxRaster.Image);
    }

    private void insert_Activated(object sender, EventArgs e)
    {
        if (_formFirstLoaded)
        {
            UpdatePicture(_sourcePicture);
        }

        _formFirstLoaded = false;
    }

    private void _buttonInfoDHP_Click(object sender, EventArgs e)
    {
        // The buttons stay off until the dialog calls ShowWithImage back.
        _disableControls();
        _editorDialog.Reset();
        _editorDialog.ShowDialog();
    }

    /// <summary>
    /// A null picture only re-enables the buttons and shows the form; a picture also replaces the
    /// display, marks the source as changed and clears the caption for new input.
    /// </summary>
    public void ShowWithImage(Image pictureSource)
    {
        if (pictureSource != null)
        {
            UpdatePicture(pictureSource);
            _pictureSource = StringResources.Get(205988600);
            _pictureSourceChanged = true;
            _groupBoxCaption.Enabled = true;
            _textBoxCaption.Text = string.Empty;
            _textBoxCaption.Focus();
        }

        _enableControls();
        Show();
        BringToFront();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (_components != null))
        {
            _components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The scale combo items are added in the order Normal, Stretch, Fit Height, Fit Page, which
    /// UpdatePicture reads as indices 0 to 3.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ImagePickerForm));
        this._panel1 = new System.Windows.Forms.Panel();
        this._buttonUse = new System.Windows.Forms.Button();
        this._buttonCancel = new System.Windows.Forms.Button();
        this._groupBoxCaption = new System.Windows.Forms.GroupBox();
        this._textBoxCaption = new System.Windows.Forms.TextBox();
        this._groupBoxEdit = new System.Windows.Forms.GroupBox();
        this._labelInfoDhpNo = new System.Windows.Forms.Label();
        this._labelInfoNumber = new System.Windows.Forms.Label();
        this._buttonEditor = new System.Windows.Forms.Button();
        this._buttonBrowse = new System.Windows.Forms.Button();
        this._buttonCapture = new System.Windows.Forms.Button();
        this._panelMain = new System.Windows.Forms.Panel();
        this._comboBoxScale = new System.Windows.Forms.ComboBox();
        this._labelScale = new System.Windows.Forms.Label();
        this._panelRasterContainer = new System.Windows.Forms.Panel();
        this._panelLoading = new System.Windows.Forms.Panel();
        this._labelLoading = new System.Windows.Forms.Label();
        this._pictureBoxLoading = new System.Windows.Forms.PictureBox();
        this._pictureBoxRaster = new System.Windows.Forms.PictureBox();
        this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
        this._labelInfoCaption = new System.Windows.Forms.Label();
        this._panel1.SuspendLayout();
        this._groupBoxCaption.SuspendLayout();
        this._groupBoxEdit.SuspendLayout();
        this._panelMain.SuspendLayout();
        this._panelRasterContainer.SuspendLayout();
        this._panelLoading.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._pictureBoxLoading)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._pictureBoxRaster)).BeginInit();
        this.SuspendLayout();
        // 
        // _panel1
        // 
        this._panel1.Controls.Add(this._buttonUse);
        this._panel1.Controls.Add(this._buttonCancel);
        this._panel1.Controls.Add(this._groupBoxCaption);
        this._panel1.Controls.Add(this._groupBoxEdit);
        this._panel1.Dock = System.Windows.Forms.DockStyle.Right;
        this._panel1.Location = new System.Drawing.Point(785, 0);
        this._panel1.Name = "_panel1";
        this._panel1.Size = new System.Drawing.Size(161, 559);
        this._panel1.TabIndex = 0;
        // 
        // _buttonUse
        // 
        this._buttonUse.Image = ImageResources.GetAutoNumber();
        this._buttonUse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._buttonUse.Location = new System.Drawing.Point(15, 342);
        this._buttonUse.Name = "_buttonUse";
        this._buttonUse.Size = new System.Drawing.Size(130, 51);
        this._buttonUse.TabIndex = 2;
        this._buttonUse.Text = "Sesuaikan";
        this._buttonUse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._buttonUse.UseVisualStyleBackColor = true;
        this._buttonUse.Click += new System.EventHandler(this._buttonGunakan_Click);
        // 
        // _buttonCancel
        // 
        this._buttonCancel.Image = ImageResources.GetCancel16x16();
        this._buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._buttonCancel.Location = new System.Drawing.Point(15, 399);
        this._buttonCancel.Name = "_buttonCancel";
        this._buttonCancel.Size = new System.Drawing.Size(130, 51);
        this._buttonCancel.TabIndex = 3;
        this._buttonCancel.Text = "Tutup";
        this._buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._buttonCancel.UseVisualStyleBackColor = true;
        this._buttonCancel.Click += new System.EventHandler(this._buttonTutup_Click);
        // 
        // _groupBoxCaption
        // 
        this._groupBoxCaption.Controls.Add(this._textBoxCaption);
        this._groupBoxCaption.Location = new System.Drawing.Point(3, 251);
        this._groupBoxCaption.Name = "_groupBoxCaption";
        this._groupBoxCaption.Size = new System.Drawing.Size(153, 85);
        this._groupBoxCaption.TabIndex = 2;
        this._groupBoxCaption.TabStop = false;
        this._groupBoxCaption.Text = "Criptive Person";
        // 
        // _textBoxCaption
        // 
        this._textBoxCaption.Location = new System.Drawing.Point(16, 19);
        this._textBoxCaption.Multiline = true;
        this._textBoxCaption.Name = "_textBoxCaption";
        this._textBoxCaption.Size = new System.Drawing.Size(128, 56);
        this._textBoxCaption.TabIndex = 0;
        // 
        // _groupBoxEdit
        // 
        this._groupBoxEdit.Controls.Add(this._labelInfoDhpNo);
        this._groupBoxEdit.Controls.Add(this._labelInfoNumber);
        this._groupBoxEdit.Controls.Add(this._buttonEditor);
        this._groupBoxEdit.Controls.Add(this._buttonBrowse);
        this._groupBoxEdit.Controls.Add(this._buttonCapture);
        this._groupBoxEdit.Location = new System.Drawing.Point(3, 20);
        this._groupBoxEdit.Name = "_groupBoxEdit";
        this._groupBoxEdit.Size = new System.Drawing.Size(153, 225);
        this._groupBoxEdit.TabIndex = 1;
        this._groupBoxEdit.TabStop = false;
        this._groupBoxEdit.Text = "Data";
        // 
        // _labelInfoDhpNo
        // 
        this._labelInfoDhpNo.AutoSize = true;
        this._labelInfoDhpNo.ForeColor = System.Drawing.Color.Blue;
        this._labelInfoDhpNo.Location = new System.Drawing.Point(50, 200);
        this._labelInfoDhpNo.Name = "_labelInfoDhpNo";
        this._labelInfoDhpNo.Size = new System.Drawing.Size(94, 13);
        this._labelInfoDhpNo.TabIndex = 49;
        this._labelInfoDhpNo.Text = "Nama Person : ";
        // 
        // _labelInfoNumber
        // 
        this._labelInfoNumber.AutoSize = true;
        this._labelInfoNumber.ForeColor = System.Drawing.Color.Blue;
        this._labelInfoNumber.Location = new System.Drawing.Point(28, 187);
        this._labelInfoNumber.Name = "_labelInfoNumber";
        this._labelInfoNumber.Size = new System.Drawing.Size(116, 13);
        this._labelInfoNumber.TabIndex = 48;
        this._labelInfoNumber.Text = "No. Keanggotaan : ";
        // 
        // _buttonEditor
        // 
        this._buttonEditor.Image = ImageResources.GetChange();
        this._buttonEditor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._buttonEditor.Location = new System.Drawing.Point(12, 133);
        this._buttonEditor.Name = "_buttonEditor";
        this._buttonEditor.Size = new System.Drawing.Size(130, 51);
        this._buttonEditor.TabIndex = 47;
        this._buttonEditor.Text = "Info. Person";
        this._buttonEditor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._buttonEditor.UseVisualStyleBackColor = true;
        this._buttonEditor.Click += new System.EventHandler(this._buttonInfoDHP_Click);
        // 
        // _buttonBrowse
        // 
        this._buttonBrowse.Image = ImageResources.GetLinkTo16x16();
        this._buttonBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._buttonBrowse.Location = new System.Drawing.Point(12, 76);
        this._buttonBrowse.Name = "_buttonBrowse";
        this._buttonBrowse.Size = new System.Drawing.Size(130, 51);
        this._buttonBrowse.TabIndex = 1;
        this._buttonBrowse.Text = "&Cari foto";
        this._buttonBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._buttonBrowse.UseVisualStyleBackColor = true;
        this._buttonBrowse.Click += new System.EventHandler(this._buttonBrowse_Click);
        // 
        // _buttonCapture
        // 
        this._buttonCapture.Image = ImageResources.GetPaper32x32();
        this._buttonCapture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._buttonCapture.Location = new System.Drawing.Point(12, 19);
        this._buttonCapture.Name = "_buttonCapture";
        this._buttonCapture.Size = new System.Drawing.Size(130, 51);
        this._buttonCapture.TabIndex = 0;
        this._buttonCapture.Text = "Capture &Foto";
        this._buttonCapture.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._buttonCapture.UseVisualStyleBackColor = true;
        this._buttonCapture.Click += new System.EventHandler(this._buttonCapture_Click);
        // 
        // _panelMain
        // 
        this._panelMain.Controls.Add(this._labelInfoCaption);
        this._panelMain.Controls.Add(this._comboBoxScale);
        this._panelMain.Controls.Add(this._labelScale);
        this._panelMain.Dock = System.Windows.Forms.DockStyle.Top;
        this._panelMain.Location = new System.Drawing.Point(0, 0);
        this._panelMain.Name = "_panelMain";
        this._panelMain.Size = new System.Drawing.Size(785, 73);
        this._panelMain.TabIndex = 1;
        // 
        // _comboBoxScale
        // 
        this._comboBoxScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._comboBoxScale.FormattingEnabled = true;
        this._comboBoxScale.Items.AddRange(new object[] {
        "Normal",
        "Stretch",
        "Fit Height",
        "Fit Page"});
        this._comboBoxScale.Location = new System.Drawing.Point(117, 49);
        this._comboBoxScale.Name = "_comboBoxScale";
        this._comboBoxScale.Size = new System.Drawing.Size(82, 21);
        this._comboBoxScale.TabIndex = 8;
        this._comboBoxScale.SelectedIndexChanged += new System.EventHandler(this._comboBoxAturUkuran_SelectedIndexChanged);
        // 
        // _labelScale
        // 
        this._labelScale.AutoSize = true;
        this._labelScale.Location = new System.Drawing.Point(21, 52);
        this._labelScale.Name = "_labelScale";
        this._labelScale.Size = new System.Drawing.Size(90, 13);
        this._labelScale.TabIndex = 7;
        this._labelScale.Text = "Adjust Picture";
        // 
        // _panelRasterContainer
        // 
        this._panelRasterContainer.AutoScroll = true;
        this._panelRasterContainer.BackColor = System.Drawing.Color.DimGray;
        this._panelRasterContainer.Controls.Add(this._panelLoading);
        this._panelRasterContainer.Controls.Add(this._pictureBoxRaster);
        this._panelRasterContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this._panelRasterContainer.Location = new System.Drawing.Point(0, 73);
        this._panelRasterContainer.Name = "_panelRasterContainer";
        this._panelRasterContainer.Size = new System.Drawing.Size(785, 486);
        this._panelRasterContainer.TabIndex = 2;
        this._panelRasterContainer.Click += new System.EventHandler(this._panelRaster_Click);
        // 
        // _panelLoading
        // 
        this._panelLoading.BackColor = System.Drawing.Color.YellowGreen;
        this._panelLoading.Controls.Add(this._labelLoading);
        this._panelLoading.Controls.Add(this._pictureBoxLoading);
        this._panelLoading.Location = new System.Drawing.Point(287, 185);
        this._panelLoading.Name = "_panelLoading";
        this._panelLoading.Size = new System.Drawing.Size(200, 100);
        this._panelLoading.TabIndex = 1;
        this._panelLoading.Visible = false;
        // 
        // _labelLoading
        // 
        this._labelLoading.AutoSize = true;
        this._labelLoading.Location = new System.Drawing.Point(98, 41);
        this._labelLoading.Name = "_labelLoading";
        this._labelLoading.Size = new System.Drawing.Size(63, 13);
        this._labelLoading.TabIndex = 3;
        this._labelLoading.Text = "Please Wait...";
        // 
        // _pictureBoxLoading
        // 
        this._pictureBoxLoading.Image = ImageResources.GetPaper32x32();
        this._pictureBoxLoading.Location = new System.Drawing.Point(39, 25);
        this._pictureBoxLoading.Name = "_pictureBoxLoading";
        this._pictureBoxLoading.Size = new System.Drawing.Size(58, 50);
        this._pictureBoxLoading.TabIndex = 2;
        this._pictureBoxLoading.TabStop = false;
        // 
        // _pictureBoxRaster
        // 
        this._pictureBoxRaster.Location = new System.Drawing.Point(3, 3);
        this._pictureBoxRaster.Name = "_pictureBoxRaster";
        this._pictureBoxRaster.Size = new System.Drawing.Size(100, 50);
        this._pictureBoxRaster.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this._pictureBoxRaster.TabIndex = 0;
        this._pictureBoxRaster.TabStop = false;
        this._pictureBoxRaster.Click += new System.EventHandler(this._pictureBoxRaster_Click);
        // 
        // _openFileDialog
        // 
        this._openFileDialog.Filter = "All Files|*.*|Bitmap Files|*.bmp|Jpeg Files|*.jpg;*.jpeg|GIF Files|*.gif|PNG File" +
            "s|*.png|TIFF Files|*.tiff;*.tif";
        // 
        // _labelInfoCaption
        // 
        this._labelInfoCaption.AutoSize = true;
        this._labelInfoCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._labelInfoCaption.ForeColor = System.Drawing.Color.Teal;
        this._labelInfoCaption.Location = new System.Drawing.Point(21, 20);
        this._labelInfoCaption.Name = "_labelInfoCaption";
        this._labelInfoCaption.Size = new System.Drawing.Size(153, 18);
        this._labelInfoCaption.TabIndex = 43;
        this._labelInfoCaption.Text = "No. Persondition : ";
        // 
        // insert
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(946, 559);
        this.Controls.Add(this._panelRasterContainer);
        this.Controls.Add(this._panelMain);
        this.Controls.Add(this._panel1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Insert";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Data";
        this.TopMost = true;
        this.Load += new System.EventHandler(this._jenisGambarEdit_Load);
        this.Activated += new System.EventHandler(this.insert_Activated);
        this._panel1.ResumeLayout(false);
        this._groupBoxCaption.ResumeLayout(false);
        this._groupBoxCaption.PerformLayout();
        this._groupBoxEdit.ResumeLayout(false);
        this._groupBoxEdit.PerformLayout();
        this._panelMain.ResumeLayout(false);
        this._panelMain.PerformLayout();
        this._panelRasterContainer.ResumeLayout(false);
        this._panelLoading.ResumeLayout(false);
        this._panelLoading.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this._pictureBoxLoading)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._pictureBoxRaster)).EndInit();
        this.ResumeLayout(false);

    }
}
