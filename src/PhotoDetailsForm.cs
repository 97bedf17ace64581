/*
 * Shows the current scanner settings in read-only fields and a preview of a test scan. The
 * settings button opens a DetailsDialog unless the record set's rank is 2. ShowImageInfo copies
 * the ScannerConfig values into the fields and asks the main form to refresh its scanner status.
 * The scan button scans, limits the longer side, re-encodes as JPEG, shows the size and replaces
 * the preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

public sealed class PhotoDetailsForm : Form
{
    private IContainer _components;
    private Label _labelTitle;
    private Label _labelScannerName;
    private TextBox _textBoxScannerName;
    private Label _labelResolution;
    private TextBox _textBoxResolution;
    private Label _labelResolutionUnit;
    private TextBox _textBoxPageSize;
    private Label _labelPageSize;
    private TextBox _textBoxColorDepth;
    private Label _labelColorDepth;
    private Button _buttonSettings;
    private Button _buttonScan;
    private Panel _panelPreview;
    private PictureBox _pictureBoxPreview;
    private TextBox _textBoxJpegQuality;
    private Label _labelJpegQuality;
    private Label _labelPageSizeUnit;
    private Label _labelImageInfo;
    /// <summary>
    /// Used only for the rank check that can block the settings dialog.
    /// </summary>
    private readonly RecordSet _recordSet;
    private readonly MainForm _mainForm;

    public PhotoDetailsForm(MainForm mainForm, RecordSet recordSet)
    {
        InitializeComponent();
        _mainForm = mainForm;
        _recordSet = recordSet;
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
    /// The text fields are disabled, so they only display values. The preview box auto-sizes to its
    /// image inside an auto-scrolling panel, so large scans scroll.
    /// </summary>
    private void InitializeComponent()
    {
        this._labelTitle = new System.Windows.Forms.Label();
        this._labelScannerName = new System.Windows.Forms.Label();
        this._textBoxScannerName = new System.Windows.Forms.TextBox();
        this._labelResolution = new System.Windows.Forms.Label();
        this._textBoxResolution = new System.Windows.Forms.TextBox();
        this._labelResolutionUnit = new System.Windows.Forms.Label();
        this._textBoxPageSize = new System.Windows.Forms.TextBox();
        this._labelPageSize = new System.Windows.Forms.Label();
        this._textBoxColorDepth = new System.Windows.Forms.TextBox();
        this._labelColorDepth = new System.Windows.Forms.Label();
        this._panelPreview = new System.Windows.Forms.Panel();
        this._labelImageInfo = new System.Windows.Forms.Label();
        this._textBoxJpegQuality = new System.Windows.Forms.TextBox();
        this._labelJpegQuality = new System.Windows.Forms.Label();
        this._labelPageSizeUnit = new System.Windows.Forms.Label();
        this._pictureBoxPreview = new System.Windows.Forms.PictureBox();
        this._buttonScan = new System.Windows.Forms.Button();
        this._buttonSettings = new System.Windows.Forms.Button();
        this._panelPreview.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._pictureBoxPreview)).BeginInit();
        this.SuspendLayout();
        // 
        // _labelTitle
        // 
        this._labelTitle.AutoSize = true;
        this._labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._labelTitle.ForeColor = System.Drawing.Color.Teal;
        this._labelTitle.Location = new System.Drawing.Point(21, 20);
        this._labelTitle.Name = "_labelLoading";
        this._labelTitle.Size = new System.Drawing.Size(176, 18);
        this._labelTitle.TabIndex = 23;
        this._labelTitle.Text = StringResources.Get(206022140);
        // 
        // _labelScannerName
        // 
        this._labelScannerName.AutoSize = true;
        this._labelScannerName.Location = new System.Drawing.Point(68, 64);
        this._labelScannerName.Name = StringResources.Get(206022356);
        this._labelScannerName.Size = new System.Drawing.Size(35, 13);
        this._labelScannerName.TabIndex = 24;
        this._labelScannerName.Text = StringResources.Get(206023097);
        // 
        // _textBoxScannerName
        // 
        this._textBoxScannerName.BackColor = System.Drawing.Color.WhiteSmoke;
        this._textBoxScannerName.Enabled = false;
        this._textBoxScannerName.Location = new System.Drawing.Point(109, 61);
        this._textBoxScannerName.Name = StringResources.Get(206021655);
        this._textBoxScannerName.Size = new System.Drawing.Size(228, 20);
        this._textBoxScannerName.TabIndex = 25;
        // 
        // _labelResolution
        // 
        this._labelResolution.AutoSize = true;
        this._labelResolution.Location = new System.Drawing.Point(56, 92);
        this._labelResolution.Name = StringResources.Get(206023743);
        this._labelResolution.Size = new System.Drawing.Size(47, 13);
        this._labelResolution.TabIndex = 26;
        this._labelResolution.Text = StringResources.Get(206021666);
        // 
        // _textBoxResolution
        // 
        this._textBoxResolution.BackColor = System.Drawing.Color.WhiteSmoke;
        this._textBoxResolution.Enabled = false;
        this._textBoxResolution.Location = new System.Drawing.Point(109, 89);
        this._textBoxResolution.Name = StringResources.Get(206021683);
        this._textBoxResolution.Size = new System.Drawing.Size(41, 20);
        this._textBoxResolution.TabIndex = 27;
        // 
        // _labelResolutionUnit
        // 
        this._labelResolutionUnit.AutoSize = true;
        this._labelResolutionUnit.Location = new System.Drawing.Point(156, 92);
        this._labelResolutionUnit.Name = StringResources.Get(206023684);
        this._labelResolutionUnit.Size = new System.Drawing.Size(25, 13);
        this._labelResolutionUnit.TabIndex = 28;
        this._labelResolutionUnit.Text = StringResources.Get(206021698);
        // 
        // _textBoxPageSize
        // 
        this._textBoxPageSize.BackColor = System.Drawing.Color.WhiteSmoke;
        this._textBoxPageSize.Enabled = false;
        this._textBoxPageSize.Location = new System.Drawing.Point(109, 115);
        this._textBoxPageSize.Name = StringResources.Get(206021708);
        this._textBoxPageSize.Size = new System.Drawing.Size(88, 20);
        this._textBoxPageSize.TabIndex = 30;
        // 
        // _labelPageSize
        // 
        this._labelPageSize.AutoSize = true;
        this._labelPageSize.Location = new System.Drawing.Point(12, 118);
        this._labelPageSize.Name = StringResources.Get(206021725);
        this._labelPageSize.Size = new System.Drawing.Size(91, 13);
        this._labelPageSize.TabIndex = 29;
        this._labelPageSize.Text = StringResources.Get(206021736);
        // 
        // _textBoxColorDepth
        // 
        this._textBoxColorDepth.BackColor = System.Drawing.Color.WhiteSmoke;
        this._textBoxColorDepth.Enabled = false;
        this._textBoxColorDepth.Location = new System.Drawing.Point(109, 141);
        this._textBoxColorDepth.Name = StringResources.Get(206021759);
        this._textBoxColorDepth.Size = new System.Drawing.Size(88, 20);
        this._textBoxColorDepth.TabIndex = 32;
        // 
        // _labelColorDepth
        // 
        this._labelColorDepth.AutoSize = true;
        this._labelColorDepth.Location = new System.Drawing.Point(64, 144);
        this._labelColorDepth.Name = StringResources.Get(206021773);
        this._labelColorDepth.Size = new System.Drawing.Size(39, 13);
        this._labelColorDepth.TabIndex = 31;
        this._labelColorDepth.Text = StringResources.Get(206021784);
        // 
        // _panelPreview
        // 
        this._panelPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this._panelPreview.AutoScroll = true;
        this._panelPreview.Controls.Add(this._labelImageInfo);
        this._panelPreview.Controls.Add(this._pictureBoxPreview);
        this._panelPreview.Location = new System.Drawing.Point(343, 61);
        this._panelPreview.Name = StringResources.Get(206021796);
        this._panelPreview.Size = new System.Drawing.Size(555, 366);
        this._panelPreview.TabIndex = 35;
        this._panelPreview.Click += new System.EventHandler(this._panelPreview_Click);
        // 
        // _labelImageInfo
        // 
        this._labelImageInfo.AutoSize = true;
        this._labelImageInfo.Font = new System.Drawing.Font(StringResources.Get(206024679), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._labelImageInfo.ForeColor = System.Drawing.Color.Blue;
        this._labelImageInfo.Location = new System.Drawing.Point(25, 18);
        this._labelImageInfo.Name = StringResources.Get(206021811);
        this._labelImageInfo.Size = new System.Drawing.Size(19, 25);
        this._labelImageInfo.TabIndex = 1;
        this._labelImageInfo.Text = StringResources.Get(206021829);
        this._labelImageInfo.Visible = false;
        // 
        // _textBoxJpegQuality
        // 
        this._textBoxJpegQuality.BackColor = System.Drawing.Color.WhiteSmoke;
        this._textBoxJpegQuality.Enabled = false;
        this._textBoxJpegQuality.Location = new System.Drawing.Point(109, 167);
        this._textBoxJpegQuality.Name = StringResources.Get(206021837);
        this._textBoxJpegQuality.Size = new System.Drawing.Size(88, 20);
        this._textBoxJpegQuality.TabIndex = 37;
        // 
        // _labelJpegQuality
        // 
        this._labelJpegQuality.AutoSize = true;
        this._labelJpegQuality.Location = new System.Drawing.Point(53, 170);
        this._labelJpegQuality.Name = StringResources.Get(206021852);
        this._labelJpegQuality.Size = new System.Drawing.Size(50, 13);
        this._labelJpegQuality.TabIndex = 36;
        this._labelJpegQuality.Text = StringResources.Get(206021867);
        // 
        // _labelPageSizeUnit
        // 
        this._labelPageSizeUnit.AutoSize = true;
        this._labelPageSizeUnit.Location = new System.Drawing.Point(203, 118);
        this._labelPageSizeUnit.Name = StringResources.Get(206021880);
        this._labelPageSizeUnit.Size = new System.Drawing.Size(23, 13);
        this._labelPageSizeUnit.TabIndex = 38;
        this._labelPageSizeUnit.Text = StringResources.Get(206021383);
        // 
        // _pictureBoxPreview
        // 
        this._pictureBoxPreview.Location = new System.Drawing.Point(3, 3);
        this._pictureBoxPreview.Name = StringResources.Get(206021390);
        this._pictureBoxPreview.Size = new System.Drawing.Size(501, 253);
        this._pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this._pictureBoxPreview.TabIndex = 0;
        this._pictureBoxPreview.TabStop = false;
        this._pictureBoxPreview.Click += new System.EventHandler(this._pictureBoxPreview_Click);
        // 
        // _buttonScan
        // 
        this._buttonScan.Image = ImageResources.GetMemos16x16();
        this._buttonScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._buttonScan.Location = new System.Drawing.Point(226, 194);
        this._buttonScan.Name = StringResources.Get(206021405);
        this._buttonScan.Size = new System.Drawing.Size(111, 26);
        this._buttonScan.TabIndex = 34;
        this._buttonScan.Text = StringResources.Get(206021416);
        this._buttonScan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._buttonScan.UseVisualStyleBackColor = true;
        this._buttonScan.Click += new System.EventHandler(this._buttonScan_Click);
        // 
        // _buttonSettings
        // 
        this._buttonSettings.Image = ImageResources.GetOutline();
        this._buttonSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this._buttonSettings.Location = new System.Drawing.Point(109, 194);
        this._buttonSettings.Name = StringResources.Get(206021433);
        this._buttonSettings.Size = new System.Drawing.Size(111, 26);
        this._buttonSettings.TabIndex = 33;
        this._buttonSettings.Text = StringResources.Get(206021447);
        this._buttonSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this._buttonSettings.UseVisualStyleBackColor = true;
        this._buttonSettings.Click += new System.EventHandler(this._buttonSettings_Click);
        // 
        // PhotoDetailsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(910, 439);
        this.Controls.Add(this._labelPageSizeUnit);
        this.Controls.Add(this._textBoxJpegQuality);
        this.Controls.Add(this._labelJpegQuality);
        this.Controls.Add(this._panelPreview);
        this.Controls.Add(this._buttonScan);
        this.Controls.Add(this._buttonSettings);
        this.Controls.Add(this._textBoxColorDepth);
        this.Controls.Add(this._labelColorDepth);
        this.Controls.Add(this._textBoxPageSize);
        this.Controls.Add(this._labelPageSize);
        this.Controls.Add(this._labelResolutionUnit);
        this.Controls.Add(this._textBoxResolution);
        this.Controls.Add(this._labelResolution);
        this.Controls.Add(this._textBoxScannerName);
        this.Controls.Add(this._labelScannerName);
        this.Controls.Add(this._labelTitle);
        this.Name = StringResources.Get(206021469);
        this.Text = StringResources.Get(206021493);
        this.Load += new System.EventHandler(this.PhotoDetailsForm_Load);
        this._panelPreview.ResumeLayout(false);
        this._panelPreview.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this._pictureBoxPreview)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private void PhotoDetailsForm_Load(object sender, EventArgs e)
    {
        WindowState = FormWindowState.Maximized;
    }

    private void _buttonSettings_Click(object sender, EventArgs e)
    {
        // Rank 2 gets an error message and no dialog.
        if (_recordSet.GetRank() == 2)
        {
            MessageDialogs.ShowError(StringResources.Get(206022921));
            return;
        }

        DetailsDialog detailsDialog = new DetailsDialog(this);
        detailsDialog.ShowDialog();
    }

    public void ShowImageInfo()
    {
        // Without a scanner device id nothing is filled in, and the fields keep their earlier
        // text.
        if (ScannerConfig.scannerDeviceId.Length == 0)
            return;

        _textBoxScannerName.Text = ScannerConfig.scannerName;
        _textBoxResolution.Text = ScannerConfig.Resolution.ToString();
        _textBoxPageSize.Text = string.Concat(ScannerConfig.PageWidth, StringResources.Get(206021528), ScannerConfig.PageHeight);
        // ColorDepth 1 and 2 each map to their own string; any other value gets the third.
        _textBoxColorDepth.Text = ScannerConfig.ColorDepth == 1
                                      ? StringResources.Get(206021574)
                                      : ScannerConfig.ColorDepth == 2
                                            ? StringResources.Get(206021558)
                                            : StringResources.Get(206021538);
        _textBoxJpegQuality.Text = string.Concat(ScannerConfig.JpegQuality, StringResources.Get(206021593));
        _mainForm.UpdateScannerStatus();
    }

    private void _buttonScan_Click(object sender, EventArgs e)
    {
        LoadingForm loadingForm = null;

        try
        {
            // A scanner is connected only when none is held yet; a failure here reaches the catch
            // while loadingForm is still null.
            if (ScannerConfig.scanner == null)
                ScanService.ConnectScanner();

            loadingForm = new LoadingForm(_mainForm);
            loadingForm.Show();
            loadingForm.BringToFront();

            Cursor.Hide();

            _buttonSettings.Enabled = false;
            _buttonScan.Enabled = false;
            _labelImageInfo.Visible = false;

            Image scanned = ScanService.ScanImage();

            // The longer side is scaled to MaxImageSide: 3000x2000 scales by width. A square image
            // takes the height branch.
            if (scanned.Width > scanned.Height)
                scanned = ImageHelper.ScaleToWidth(scanned, AppConstants.PageLayout.Limits.MaxImageSide);
            else
                scanned = ImageHelper.ScaleToHeight(scanned, AppConstants.PageLayout.Limits.MaxImageSide);

            scanned = ImageHelper.SaveWithQuality(scanned, ImageFormat.Jpeg, ScannerConfig.JpegQuality);

            _labelImageInfo.Text = string.Concat(new object[]
                                                     {
                                                         StringResources.Get(206021601),
                                                         scanned.Width,
                                                         StringResources.Get(206021528),
                                                         scanned.Height,
                                                         StringResources.Get(206021617),
                                                         ImageHelper.FormatImageSize(scanned)
                                                     });
            _labelImageInfo.Visible = true;

            _buttonSettings.Enabled = true;
            _buttonScan.Enabled = true;

            // The new image goes in before the old one is disposed, so the box never holds a
            // disposed image.
            Image previous = _pictureBoxPreview.Image;
            _pictureBoxPreview.Image = scanned;
            if (previous != null)
                previous.Dispose();

            loadingForm.Close();

            Cursor.Show();
        }

        catch (Exception ex)
        {
            Cursor.Show();

            _buttonSettings.Enabled = true;
            _buttonScan.Enabled = true;

            // The null check covers failures raised before the loading form was created.
            if (loadingForm != null)
                loadingForm.Close();

            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(206021121), ex.Message, ex);
        }
    }

    /// <summary>
    /// Clicks on the panel or on the preview picture both move focus to the panel.
    /// </summary>
    private void _panelPreview_Click(object sender, EventArgs e)
    {
        _panelPreview.Focus();
    }

    private void _pictureBoxPreview_Click(object sender, EventArgs e)
    {
        _panelPreview.Focus();
    }
}
