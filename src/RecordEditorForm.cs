/*
 * Creates or edits one letter record through a set of fields, lists that depend on the relation
 * choice and are loaded from MySQL, and attached page images taken from a scanner, a file or an
 * external editor dialog. OnLoad opens one long-lived connection, which dbCommand and myDa share.
 * It then fills the combo boxes and, when a letter id was given, loads that letter's row, images
 * and links. Saving runs inside one transaction: an existing letter's detail rows are deleted
 * first, the letter row is written, and every active image is inserted again. The incoming or
 * outgoing link rows are then written, depending on the relation index. mIsLoading mutes change
 * handlers while lists are rebuilt, and mIsBusy blocks actions while a scan runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using MySql.Data.MySqlClient;

/// <summary>
/// The form serves both creation and editing. A zero mLetterID means a new letter, and a successful
/// save clears the form for the next entry. Any other id loads that letter in OnLoad and closes the
/// form after saving. The relation combo decides which of two panels is shown and which group of
/// link tables is used for loading, validation and saving.
/// </summary>
public sealed class RecordEditorForm : Form
{
    #region Private Class

    /// <summary>
    /// One attached image as kept in memory. Entries are appended in the order images are added or
    /// loaded and are never removed while editing. Deleting a thumbnail only clears IsActive, so
    /// list-view Tag indices into LetterImages stay valid. The whole list is cleared only in
    /// SetForAddNew and LoadLetterImages.
    /// </summary>
    private sealed class PhotoEntry
    {
        /// <summary>
        /// Zero for images added in this form; for images read by LoadLetterImages it holds the id
        /// taken from the fourth column of the image query.
        /// </summary>
        public int DatabaseId;
        /// <summary>
        /// The image that SaveImage encodes to bytes and whose width and height it stores; for
        /// loaded images this is a re-encoded JPEG clone, not the thumbnail object.
        /// </summary>
        public Image Picture;
        /// <summary>
        /// Cleared by the Delete key handler; SaveImage skips inactive entries, and
        /// OnUpdateImageToBarcodeList leaves them out when it rebuilds the thumbnails.
        /// </summary>
        public bool IsActive;
        public string Caption;
        /// <summary>
        /// Copied from strImageSource when the image is added, so it records which path produced
        /// the image: scanner, file or editor dialog. Each path stores its own looked-up text.
        /// </summary>
        public string Source;
        /// <summary>
        /// Caption shown under the thumbnail, built from a looked-up prefix and the running
        /// _mBarcodeId counter; the rebuild in OnUpdateImageToBarcodeList reuses it, so labels stay
        /// stable.
        /// </summary>
        public string Label;
    }

    #endregion

    #region Fields

    private System.ComponentModel.IContainer components;
    private Panel pnlTop;
    private Label lbFormTitle;
    private SplitContainer pnlCenter;
    private Panel pnlImageList;
    private ListView lvLetterBarcodeImage;
    private ImageList imageListBarcodeImage;
    private Panel pnlTopLeft;
    private Label lbIdentity;
    private ComboBox cbLetterType;
    private Label label8;
    private TextBox txtLetterTitle;
    private Label lbLetterTitle;
    private ComboBox cbDateDay;
    private ComboBox cbDateMonth;
    private ComboBox cbDateYear;
    private Label lbLetterDate;
    private ComboBox cbPersonName;
    private TextBox txtRemarks;
    private Label label4;
    private Label lbLetterText;
    private TextBox txtLetterText;
    private ComboBox cbArchivesPersonName;
    private Label label15;
    private ComboBox cbRelationCode;
    private Label lbRelationCode;
    private Label lbLetterLocationIn;
    /// <summary>
    /// Filled with ListEntry items that carry a name, a joined detail text and an integer id; the
    /// code checks items and reads its CheckedItems as with a checked list box.
    /// </summary>
    private HoverToolTipListBox clLetterSenderPersonName;
    private ComboBox cbDocType;
    private Label label7;
    private TabControl tabLetterSenderPersonNameList;
    private TabPage tabLetterSenderPersonName;
    private TabPage tabLetterSenderPersonNameTemp;
    private TabPage tabLetterSenderCategory;
    private CheckedListBox chkLetterCategory;
    private CheckedListBox chkLetterSender;
    private TextBox txtLetterNumber;
    private Label lbLetterNumber;
    private Panel pnlLocationArchivesTop;
    private Panel pnlAdditionalLocation;
    private TabControl tabLetterSenderPersonNameListOut;
    private TabPage tabLetterSenderPersonNameOut;
    private TabPage tabLetterSenderPersonNameOutTemp;
    private Label lbLetterSenderOut;
    private HoverToolTipListBox clLetterSenderOut;
    private CheckedListBox chkLetterSenderOut;
    private Label lbLetterLocation;
    private Label lbLocationCollections;
    private Button btnSaveEditing;
    private LinkLabel lnlLetterSenderInfo;
    private Button btnNewSender;
    private LinkLabel linkSubjectServer;
    private CheckedListBox clLocationCollections;
    private Button btnNewSenderOut;
    private LinkLabel lnlLetterSenderOut;
    private LinkLabel linkLocationCollections;
    private OpenFileDialog openFileDialog1;
    private Panel pnlImageViewer;
    private PictureBox pbLetterImage;
    private Panel pnlLocationButtom;
    private Panel pnlImageHeader;
    private GroupBox grpImageSource;
    private Button btnCameraImage;
    private Button btnBrowserImage;
    private GroupBox grpImageRemarks;
    private TextBox txtImageRemarks;
    private Button btnAddImageToList;
    /// <summary>
    /// Its interval of 18,000,000 ms is five hours, and each tick runs KeepConnectionAlive on the
    /// form's long-lived connection. It is enabled in InitializeComponent, so the first tick comes
    /// five hours after the form is built.
    /// </summary>
    private System.Windows.Forms.Timer tmrEdit;
    private Label lbHintScan;
    private PictureBox picFormData;
    private Label lbFormData;
    private Label lbLetterImage;
    private PictureBox pbLetterImageIcon;
    private Label lbLetterListOfImage;
    private PictureBox pbLetterListOfImage;
    private Panel pnlBottom;
    private Panel pnlLeft;
    private Button btnCancelEditing;
    private Panel pnlLetterImageNotFound;
    private Label lbHintSuffix;
    private Label lbHintBrowse;
    private Label lbHintSeparator;
    private ComboBox cbViewImageMode;
    private Label lbInfoPictureMode;
    private PictureBox picRefreshArchivesPerson;
    private PictureBox picRefreshPersonName;
    private PictureBox picAddPersonContact;
    private TabControl tabFileLetter;
    private TabPage tabLocationFileLetterIn;
    private TabPage tabFileLetterServer;
    private TabPage tabTabLocationFileLetterTemp;
    private CheckedListBox chkLocationFileLetterIn;
    private CheckedListBox chkLocationFileLetterTemp;
    private LinkLabel linkLocationFileLetter;
    private Button btnNewFileLetterCategory;
    private LinkLabel lnlFileLetterLocation;
    private HoverToolTipListBox clLocationFileLetter;
    private Button btnAddNewSubjectTemp;
    private Button btnOpenEditor;
    private Label lbEditorHint2;
    private Label lbEditorHint1;
    private Label lbHintEdit;
    private Label lbHintOr;

    /// <summary>
    /// Supplies the letter type tags, the user name stored with saved rows, and the rank checked
    /// before the person and category editors open; it is also passed to every ItemPicker.
    /// </summary>
    private readonly RecordSet mRecordSet;
    private readonly MainForm mMainForm;
    /// <summary>
    /// Built once in the constructor with ReturnWithImage as its callback and reused; OnOpenEditor
    /// calls Reset before each ShowDialog.
    /// </summary>
    private readonly EditorDialog mEditorDialog;
    /// <summary>
    /// Running number appended to thumbnail labels. It is increased before each add or load and
    /// reset to zero only by LoadLetterImages, so after SetForAddNew the numbering continues from
    /// the last value.
    /// </summary>
    private int _mBarcodeId;
    /// <summary>
    /// While true, the relation, letter type and view mode handlers return at once, so filling or
    /// selecting combo items triggers no list reloads or redraws. The date handlers do not check
    /// it.
    /// </summary>
    private bool mIsLoading;
    /// <summary>
    /// Zero for a new letter. Any other value is the id of the letter being edited, and it selects
    /// the update statement, the detail deletion and the close-after-save path.
    /// </summary>
    private readonly int mLetterID;
    private readonly string mTitle;
    /// <summary>
    /// One connection, opened in OnLoad and kept until the form closes. myDa.SelectCommand is the
    /// same object as dbCommand, so setting the CommandText of either one changes the query the
    /// other runs. Every loader therefore sets its own text just before executing.
    /// </summary>
    private MySqlConnection dbGlobalConnection;
    private MySqlCommand dbCommand;
    private MySqlDataAdapter myDa;
    /// <summary>
    /// Set by OpenDbConnection and KeepConnectionAlive; the list loaders return without querying
    /// while it is false.
    /// </summary>
    private bool mIsConnected;
    /// <summary>
    /// Set only while OnGetImageFromCamera scans; save, cancel, add-image and most picker handlers
    /// return at once while it is true.
    /// </summary>
    private bool mIsBusy;
    /// <summary>
    /// Receives the save confirmation callback from OnSaveEditing; the database write starts only
    /// when that callback runs.
    /// </summary>
    private readonly UiInvoker mInvoker;
    /// <summary>
    /// Called after an existing letter has been saved and the form closed, so the caller can
    /// refresh its view; it is not called for new letters.
    /// </summary>
    private readonly RefreshCallback EditLetterCompletedEvent;
    /// <summary>
    /// Source text of the image now in the viewer. The scanner, file and editor paths set it, and
    /// it is cleared after the image is added to the list.
    /// </summary>
    private string strImageSource = string.Empty;
    /// <summary>
    /// Every image of the letter, in add order. Each list-view item's Tag holds an index into this
    /// list, while its ImageIndex points into imageListBarcodeImage. The two differ once any entry
    /// has been deactivated.
    /// </summary>
    private readonly List<PhotoEntry> LetterImages = new List<PhotoEntry>();

    #endregion

    /// <summary>
    /// Only stores its arguments and builds the controls; constructing the form opens no
    /// connection, since all database work starts in OnLoad.
    /// </summary>
    public RecordEditorForm(MainForm mainForm, RecordSet recordSet, UiInvoker invoker, int letterID, string title, RefreshCallback editLetterCompleted)
    {
        this.InitializeComponent();
        this.mRecordSet = recordSet;
        this.mInvoker = invoker;
        this.mLetterID = letterID;
        this.mTitle = title;
        this.EditLetterCompletedEvent = editLetterCompleted;
        this.mMainForm = mainForm;
        // The editor dialog is created here once, bound to ReturnWithImage, and shared by every
        // OnOpenEditor call for the life of the form.
        this.mEditorDialog = new EditorDialog(mainForm, new EditorDialog.LockHandler(this.ReturnWithImage));
    }

    /// <summary>
    /// Disposes the components container, which owns the image list and the edit timer created with
    /// it, then lets the base form dispose its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Creates every control, sets its layout, its text from StringResources and its images, and
    /// wires each event handler named in this class. Layout is suspended on each container while
    /// children are added and resumed at the end. Sizes such as the 1422-pixel height of pnlTopLeft
    /// are only starting values, which OnLoad and OnChangedRelationCode overwrite.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordEditorForm));
        this.pnlTop = new Panel();
        this.lbFormTitle = new Label();
        this.imageListBarcodeImage = new ImageList(this.components);
        this.openFileDialog1 = new OpenFileDialog();
        this.tmrEdit = new System.Windows.Forms.Timer(this.components);
        this.pnlCenter = new SplitContainer();
        this.pnlLeft = new Panel();
        this.picFormData = new PictureBox();
        this.lbFormData = new Label();
        this.pnlTopLeft = new Panel();
        this.picAddPersonContact = new PictureBox();
        this.picRefreshArchivesPerson = new PictureBox();
        this.pnlAdditionalLocation = new Panel();
        this.tabFileLetter = new TabControl();
        this.tabLocationFileLetterIn = new TabPage();
        this.btnNewFileLetterCategory = new Button();
        this.linkLocationFileLetter = new LinkLabel();
        this.chkLocationFileLetterIn = new CheckedListBox();
        this.tabFileLetterServer = new TabPage();
        this.lnlFileLetterLocation = new LinkLabel();
        this.clLocationFileLetter = new HoverToolTipListBox();
        this.tabTabLocationFileLetterTemp = new TabPage();
        this.btnAddNewSubjectTemp = new Button();
        this.chkLocationFileLetterTemp = new CheckedListBox();
        this.linkLocationCollections = new LinkLabel();
        this.clLocationCollections = new CheckedListBox();
        this.lbLocationCollections = new Label();
        this.lbLetterLocation = new Label();
        this.tabLetterSenderPersonNameListOut = new TabControl();
        this.tabLetterSenderPersonNameOut = new TabPage();
        this.lnlLetterSenderOut = new LinkLabel();
        this.clLetterSenderOut = new HoverToolTipListBox();
        this.tabLetterSenderPersonNameOutTemp = new TabPage();
        this.btnNewSenderOut = new Button();
        this.chkLetterSenderOut = new CheckedListBox();
        this.lbLetterSenderOut = new Label();
        this.pnlLocationArchivesTop = new Panel();
        this.picRefreshPersonName = new PictureBox();
        this.lblGroup = new Label();
        this.cbPersonName = new ComboBox();
        this.lbLetterLocationIn = new Label();
        this.tabLetterSenderPersonNameList = new TabControl();
        this.tabLetterSenderPersonName = new TabPage();
        this.lnlLetterSenderInfo = new LinkLabel();
        this.clLetterSenderPersonName = new HoverToolTipListBox();
        this.tabLetterSenderPersonNameTemp = new TabPage();
        this.btnNewSender = new Button();
        this.chkLetterSender = new CheckedListBox();
        this.tabLetterSenderCategory = new TabPage();
        this.linkSubjectServer = new LinkLabel();
        this.chkLetterCategory = new CheckedListBox();
        this.txtLetterNumber = new TextBox();
        this.lbLetterNumber = new Label();
        this.cbDocType = new ComboBox();
        this.label7 = new Label();
        this.cbArchivesPersonName = new ComboBox();
        this.label15 = new Label();
        this.cbRelationCode = new ComboBox();
        this.lbRelationCode = new Label();
        this.txtLetterText = new TextBox();
        this.lbLetterText = new Label();
        this.txtRemarks = new TextBox();
        this.label4 = new Label();
        this.cbDateDay = new ComboBox();
        this.cbDateMonth = new ComboBox();
        this.cbDateYear = new ComboBox();
        this.lbLetterDate = new Label();
        this.txtLetterTitle = new TextBox();
        this.lbLetterTitle = new Label();
        this.cbLetterType = new ComboBox();
        this.label8 = new Label();
        this.lbIdentity = new Label();
        this.pnlBottom = new Panel();
        this.btnCancelEditing = new Button();
        this.btnSaveEditing = new Button();
        this.pnlImageViewer = new Panel();
        this.pbLetterImage = new PictureBox();
        this.pnlLetterImageNotFound = new Panel();
        this.lbHintEdit = new Label();
        this.lbHintOr = new Label();
        this.lbHintSuffix = new Label();
        this.lbHintBrowse = new Label();
        this.lbHintScan = new Label();
        this.lbHintSeparator = new Label();
        this.pnlLocationButtom = new Panel();
        this.grpImageRemarks = new GroupBox();
        this.btnAddImageToList = new Button();
        this.txtImageRemarks = new TextBox();
        this.grpImageSource = new GroupBox();
        this.lbEditorHint2 = new Label();
        this.lbEditorHint1 = new Label();
        this.btnOpenEditor = new Button();
        this.btnBrowserImage = new Button();
        this.btnCameraImage = new Button();
        this.pnlImageHeader = new Panel();
        this.cbViewImageMode = new ComboBox();
        this.lbInfoPictureMode = new Label();
        this.lbLetterImage = new Label();
        this.pbLetterImageIcon = new PictureBox();
        this.pnlImageList = new Panel();
        this.lbLetterListOfImage = new Label();
        this.pbLetterListOfImage = new PictureBox();
        this.lvLetterBarcodeImage = new ListView();
        this.pnlTop.SuspendLayout();
        this.pnlCenter.Panel1.SuspendLayout();
        this.pnlCenter.Panel2.SuspendLayout();
        this.pnlCenter.SuspendLayout();
        this.pnlLeft.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picFormData)).BeginInit();
        this.pnlTopLeft.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picAddPersonContact)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.picRefreshArchivesPerson)).BeginInit();
        this.pnlAdditionalLocation.SuspendLayout();
        this.tabFileLetter.SuspendLayout();
        this.tabLocationFileLetterIn.SuspendLayout();
        this.tabFileLetterServer.SuspendLayout();
        this.tabTabLocationFileLetterTemp.SuspendLayout();
        this.tabLetterSenderPersonNameListOut.SuspendLayout();
        this.tabLetterSenderPersonNameOut.SuspendLayout();
        this.tabLetterSenderPersonNameOutTemp.SuspendLayout();
        this.pnlLocationArchivesTop.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picRefreshPersonName)).BeginInit();
        this.tabLetterSenderPersonNameList.SuspendLayout();
        this.tabLetterSenderPersonName.SuspendLayout();
        this.tabLetterSenderPersonNameTemp.SuspendLayout();
        this.tabLetterSenderCategory.SuspendLayout();
        this.pnlBottom.SuspendLayout();
        this.pnlImageViewer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbLetterImage)).BeginInit();
        this.pnlLetterImageNotFound.SuspendLayout();
        this.pnlLocationButtom.SuspendLayout();
        this.grpImageRemarks.SuspendLayout();
        this.grpImageSource.SuspendLayout();
        this.pnlImageHeader.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbLetterImageIcon)).BeginInit();
        this.pnlImageList.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbLetterListOfImage)).BeginInit();
        this.SuspendLayout();
        // 
        // pnlTop
        // 
        this.pnlTop.Controls.Add(this.lbFormTitle);
        this.pnlTop.Dock = DockStyle.Top;
        this.pnlTop.Location = new Point(0, 0);
        this.pnlTop.Name = StringResources.Get(206039562);
        this.pnlTop.Size = new Size(1084, 42);
        this.pnlTop.TabIndex = 0;
        // 
        // lbFormTitle
        // 
        this.lbFormTitle.AutoSize = true;
        this.lbFormTitle.Font = new Font(StringResources.Get(206024342), 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lbFormTitle.ForeColor = Color.Teal;
        this.lbFormTitle.Location = new Point(21, 20);
        this.lbFormTitle.Name = StringResources.Get(206026844);
        this.lbFormTitle.Size = new Size(153, 18);
        this.lbFormTitle.TabIndex = 42;
        this.lbFormTitle.Text = StringResources.Get(206029605);
        // 
        // imageListBarcodeImage
        // 
        this.imageListBarcodeImage.ColorDepth = ColorDepth.Depth8Bit;
        this.imageListBarcodeImage.ImageSize = new Size(48, 48);
        this.imageListBarcodeImage.TransparentColor = Color.Transparent;
        // 
        // openFileDialog1
        // 
        this.openFileDialog1.Filter = StringResources.Get(206041460);
        // 
        // tmrEdit
        // 
        this.tmrEdit.Enabled = true;
        this.tmrEdit.Interval = 18000000;
        this.tmrEdit.Tick += new EventHandler(this.tmrEdit_Tick);
        // 
        // pnlCenter
        // 
        this.pnlCenter.Dock = DockStyle.Fill;
        this.pnlCenter.Location = new Point(0, 42);
        this.pnlCenter.Name = StringResources.Get(206029627);
        // 
        // pnlCenter.Panel1
        // 
        this.pnlCenter.Panel1.AutoScroll = true;
        this.pnlCenter.Panel1.Controls.Add(this.pnlLeft);
        this.pnlCenter.Panel1.Controls.Add(this.pnlBottom);
        // 
        // pnlCenter.Panel2
        // 
        this.pnlCenter.Panel2.Controls.Add(this.pnlImageViewer);
        this.pnlCenter.Panel2.Controls.Add(this.pnlLocationButtom);
        this.pnlCenter.Panel2.Controls.Add(this.pnlImageHeader);
        this.pnlCenter.Panel2.Controls.Add(this.pnlImageList);
        this.pnlCenter.Size = new Size(1084, 570);
        this.pnlCenter.SplitterDistance = 289;
        this.pnlCenter.TabIndex = 2;
        // 
        // pnlLeft
        // 
        this.pnlLeft.AutoScroll = true;
        this.pnlLeft.Controls.Add(this.picFormData);
        this.pnlLeft.Controls.Add(this.lbFormData);
        this.pnlLeft.Controls.Add(this.pnlTopLeft);
        this.pnlLeft.Dock = DockStyle.Fill;
        this.pnlLeft.Location = new Point(0, 0);
        this.pnlLeft.Name = StringResources.Get(206029649);
        this.pnlLeft.Size = new Size(289, 511);
        this.pnlLeft.TabIndex = 3;
        // 
        // picFormData
        // 
        this.picFormData.Image = ((Image)(resources.GetObject(StringResources.Get(206029667))));
        this.picFormData.Location = new Point(11, 5);
        this.picFormData.Name = StringResources.Get(206029691);
        this.picFormData.Size = new Size(20, 20);
        this.picFormData.SizeMode = PictureBoxSizeMode.StretchImage;
        this.picFormData.TabIndex = 1;
        this.picFormData.TabStop = false;
        // 
        // lbFormData
        // 
        this.lbFormData.AutoSize = true;
        this.lbFormData.Font = new Font(StringResources.Get(206024342), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbFormData.ForeColor = Color.SteelBlue;
        this.lbFormData.Location = new Point(32, 7);
        this.lbFormData.Name = StringResources.Get(206040412);
        this.lbFormData.Size = new Size(150, 16);
        this.lbFormData.TabIndex = 2;
        this.lbFormData.Text = StringResources.Get(206029709);
        // 
        // pnlTopLeft
        // 
        this.pnlTopLeft.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.pnlTopLeft.Controls.Add(this.picAddPersonContact);
        this.pnlTopLeft.Controls.Add(this.picRefreshArchivesPerson);
        this.pnlTopLeft.Controls.Add(this.pnlAdditionalLocation);
        this.pnlTopLeft.Controls.Add(this.pnlLocationArchivesTop);
        this.pnlTopLeft.Controls.Add(this.txtLetterNumber);
        this.pnlTopLeft.Controls.Add(this.lbLetterNumber);
        this.pnlTopLeft.Controls.Add(this.cbDocType);
        this.pnlTopLeft.Controls.Add(this.label7);
        this.pnlTopLeft.Controls.Add(this.cbArchivesPersonName);
        this.pnlTopLeft.Controls.Add(this.label15);
        this.pnlTopLeft.Controls.Add(this.cbRelationCode);
        this.pnlTopLeft.Controls.Add(this.lbRelationCode);
        this.pnlTopLeft.Controls.Add(this.txtLetterText);
        this.pnlTopLeft.Controls.Add(this.lbLetterText);
        this.pnlTopLeft.Controls.Add(this.txtRemarks);
        this.pnlTopLeft.Controls.Add(this.label4);
        this.pnlTopLeft.Controls.Add(this.cbDateDay);
        this.pnlTopLeft.Controls.Add(this.cbDateMonth);
        this.pnlTopLeft.Controls.Add(this.cbDateYear);
        this.pnlTopLeft.Controls.Add(this.lbLetterDate);
        this.pnlTopLeft.Controls.Add(this.txtLetterTitle);
        this.pnlTopLeft.Controls.Add(this.lbLetterTitle);
        this.pnlTopLeft.Controls.Add(this.cbLetterType);
        this.pnlTopLeft.Controls.Add(this.label8);
        this.pnlTopLeft.Controls.Add(this.lbIdentity);
        this.pnlTopLeft.Location = new Point(7, 28);
        this.pnlTopLeft.Name = StringResources.Get(206029733);
        this.pnlTopLeft.Size = new Size(262, 1422);
        this.pnlTopLeft.TabIndex = 0;
        this.pnlTopLeft.Click += new EventHandler(this.OnClickPanelTopLeft);
        // 
        // picAddPersonContact
        // 
        this.picAddPersonContact.Image = ((Image)(resources.GetObject(StringResources.Get(206029749))));
        this.picAddPersonContact.Location = new Point(262, 175);
        this.picAddPersonContact.Name = StringResources.Get(206029773);
        this.picAddPersonContact.Size = new Size(14, 14);
        this.picAddPersonContact.SizeMode = PictureBoxSizeMode.AutoSize;
        this.picAddPersonContact.TabIndex = 33;
        this.picAddPersonContact.TabStop = false;
        this.picAddPersonContact.Click += new EventHandler(this.OnAddNewPersonContact);
        // 
        // picRefreshArchivesPerson
        // 
        this.picRefreshArchivesPerson.Image = ImageResources.GetMemorize16x16();
        this.picRefreshArchivesPerson.Location = new Point(246, 175);
        this.picRefreshArchivesPerson.Name = StringResources.Get(206028392);
        this.picRefreshArchivesPerson.Size = new Size(14, 14);
        this.picRefreshArchivesPerson.SizeMode = PictureBoxSizeMode.AutoSize;
        this.picRefreshArchivesPerson.TabIndex = 32;
        this.picRefreshArchivesPerson.TabStop = false;
        this.picRefreshArchivesPerson.Click += new EventHandler(this.OnRefreshArchivesPersonName);
        // 
        // pnlAdditionalLocation
        // 
        this.pnlAdditionalLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.pnlAdditionalLocation.BackColor = Color.LavenderBlush;
        this.pnlAdditionalLocation.Controls.Add(this.tabFileLetter);
        this.pnlAdditionalLocation.Controls.Add(this.linkLocationCollections);
        this.pnlAdditionalLocation.Controls.Add(this.clLocationCollections);
        this.pnlAdditionalLocation.Controls.Add(this.lbLocationCollections);
        this.pnlAdditionalLocation.Controls.Add(this.lbLetterLocation);
        this.pnlAdditionalLocation.Controls.Add(this.tabLetterSenderPersonNameListOut);
        this.pnlAdditionalLocation.Controls.Add(this.lbLetterSenderOut);
        this.pnlAdditionalLocation.Location = new Point(7, 760);
        this.pnlAdditionalLocation.Name = StringResources.Get(206029791);
        this.pnlAdditionalLocation.Size = new Size(249, 623);
        this.pnlAdditionalLocation.TabIndex = 31;
        this.pnlAdditionalLocation.Click += new EventHandler(this.OnClickPanelAdditionalLocation);
        // 
        // tabFileLetter
        // 
        this.tabFileLetter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tabFileLetter.Controls.Add(this.tabLocationFileLetterIn);
        this.tabFileLetter.Controls.Add(this.tabFileLetterServer);
        this.tabFileLetter.Controls.Add(this.tabTabLocationFileLetterTemp);
        this.tabFileLetter.Location = new Point(4, 252);
        this.tabFileLetter.Name = StringResources.Get(206032710);
        this.tabFileLetter.SelectedIndex = 0;
        this.tabFileLetter.Size = new Size(238, 217);
        this.tabFileLetter.TabIndex = 35;
        // 
        // tabLocationFileLetterIn
        // 
        this.tabLocationFileLetterIn.Controls.Add(this.btnNewFileLetterCategory);
        this.tabLocationFileLetterIn.Controls.Add(this.linkLocationFileLetter);
        this.tabLocationFileLetterIn.Controls.Add(this.chkLocationFileLetterIn);
        this.tabLocationFileLetterIn.Location = new Point(4, 22);
        this.tabLocationFileLetterIn.Name = StringResources.Get(206040089);
        this.tabLocationFileLetterIn.Padding = new Padding(3);
        this.tabLocationFileLetterIn.Size = new Size(230, 191);
        this.tabLocationFileLetterIn.TabIndex = 0;
        this.tabLocationFileLetterIn.Text = StringResources.Get(206016588);
        this.tabLocationFileLetterIn.UseVisualStyleBackColor = true;
        // 
        // btnNewFileLetterCategory
        // 
        this.btnNewFileLetterCategory.Image = ImageResources.GetMailOutBox32x32();
        this.btnNewFileLetterCategory.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnNewFileLetterCategory.Location = new Point(4, 6);
        this.btnNewFileLetterCategory.Name = StringResources.Get(206029803);
        this.btnNewFileLetterCategory.Size = new Size(104, 23);
        this.btnNewFileLetterCategory.TabIndex = 30;
        this.btnNewFileLetterCategory.Text = StringResources.Get(206029315);
        this.btnNewFileLetterCategory.TextAlign = ContentAlignment.MiddleRight;
        this.btnNewFileLetterCategory.UseVisualStyleBackColor = true;
        this.btnNewFileLetterCategory.Click += new EventHandler(this.OnAddNewFileLetterCategory);
        // 
        // linkLocationFileLetter
        // 
        this.linkLocationFileLetter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.linkLocationFileLetter.AutoSize = true;
        this.linkLocationFileLetter.Location = new Point(168, 16);
        this.linkLocationFileLetter.Name = StringResources.Get(206029326);
        this.linkLocationFileLetter.Size = new Size(59, 13);
        this.linkLocationFileLetter.TabIndex = 29;
        this.linkLocationFileLetter.TabStop = true;
        this.linkLocationFileLetter.Text = StringResources.Get(206029355);
        this.linkLocationFileLetter.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRefreshFileLetterLocations);
        // 
        // chkLocationFileLetterIn
        // 
        this.chkLocationFileLetterIn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.chkLocationFileLetterIn.FormattingEnabled = true;
        this.chkLocationFileLetterIn.Location = new Point(4, 34);
        this.chkLocationFileLetterIn.Name = StringResources.Get(206029370);
        this.chkLocationFileLetterIn.Size = new Size(222, 154);
        this.chkLocationFileLetterIn.TabIndex = 28;
        // 
        // tabFileLetterServer
        // 
        this.tabFileLetterServer.Controls.Add(this.lnlFileLetterLocation);
        this.tabFileLetterServer.Controls.Add(this.clLocationFileLetter);
        this.tabFileLetterServer.Location = new Point(4, 22);
        this.tabFileLetterServer.Name = StringResources.Get(206040122);
        this.tabFileLetterServer.Padding = new Padding(3);
        this.tabFileLetterServer.Size = new Size(196, 191);
        this.tabFileLetterServer.TabIndex = 1;
        this.tabFileLetterServer.Text = StringResources.Get(206016839);
        this.tabFileLetterServer.UseVisualStyleBackColor = true;
        // 
        // lnlFileLetterLocation
        // 
        this.lnlFileLetterLocation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.lnlFileLetterLocation.AutoSize = true;
        this.lnlFileLetterLocation.Location = new Point(131, 5);
        this.lnlFileLetterLocation.Name = StringResources.Get(206029393);
        this.lnlFileLetterLocation.Size = new Size(59, 13);
        this.lnlFileLetterLocation.TabIndex = 30;
        this.lnlFileLetterLocation.TabStop = true;
        this.lnlFileLetterLocation.Text = StringResources.Get(206029355);
        this.lnlFileLetterLocation.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRefreshFileLetterServers);
        // 
        // clLocationFileLetter
        // 
        this.clLocationFileLetter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.clLocationFileLetter.FormattingEnabled = true;
        this.clLocationFileLetter.Location = new Point(1, 21);
        this.clLocationFileLetter.Name = StringResources.Get(206029418);
        this.clLocationFileLetter.Size = new Size(191, 214);
        this.clLocationFileLetter.TabIndex = 24;
        // 
        // tabTabLocationFileLetterTemp
        // 
        this.tabTabLocationFileLetterTemp.Controls.Add(this.btnAddNewSubjectTemp);
        this.tabTabLocationFileLetterTemp.Controls.Add(this.chkLocationFileLetterTemp);
        this.tabTabLocationFileLetterTemp.Location = new Point(4, 22);
        this.tabTabLocationFileLetterTemp.Name = StringResources.Get(206029441);
        this.tabTabLocationFileLetterTemp.Size = new Size(196, 191);
        this.tabTabLocationFileLetterTemp.TabIndex = 2;
        this.tabTabLocationFileLetterTemp.Text = StringResources.Get(206016880);
        this.tabTabLocationFileLetterTemp.UseVisualStyleBackColor = true;
        // 
        // btnAddNewSubjectTemp
        // 
        this.btnAddNewSubjectTemp.Image = ImageResources.GetPaste16x16();
        this.btnAddNewSubjectTemp.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnAddNewSubjectTemp.Location = new Point(3, 6);
        this.btnAddNewSubjectTemp.Name = StringResources.Get(206029454);
        this.btnAddNewSubjectTemp.Size = new Size(104, 23);
        this.btnAddNewSubjectTemp.TabIndex = 32;
        this.btnAddNewSubjectTemp.Text = StringResources.Get(206029481);
        this.btnAddNewSubjectTemp.TextAlign = ContentAlignment.MiddleRight;
        this.btnAddNewSubjectTemp.UseVisualStyleBackColor = true;
        this.btnAddNewSubjectTemp.Click += new EventHandler(this.OnAddNewSubjectTemp);
        // 
        // chkLocationFileLetterTemp
        // 
        this.chkLocationFileLetterTemp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.chkLocationFileLetterTemp.FormattingEnabled = true;
        this.chkLocationFileLetterTemp.Location = new Point(3, 35);
        this.chkLocationFileLetterTemp.Name = StringResources.Get(206029492);
        this.chkLocationFileLetterTemp.Size = new Size(190, 154);
        this.chkLocationFileLetterTemp.TabIndex = 29;
        // 
        // linkLocationCollections
        // 
        this.linkLocationCollections.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.linkLocationCollections.AutoSize = true;
        this.linkLocationCollections.Location = new Point(177, 484);
        this.linkLocationCollections.Name = StringResources.Get(206029512);
        this.linkLocationCollections.Size = new Size(59, 13);
        this.linkLocationCollections.TabIndex = 25;
        this.linkLocationCollections.TabStop = true;
        this.linkLocationCollections.Text = StringResources.Get(206029355);
        this.linkLocationCollections.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRefreshLocationCollections);
        // 
        // clLocationCollections
        // 
        this.clLocationCollections.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.clLocationCollections.FormattingEnabled = true;
        this.clLocationCollections.Location = new Point(7, 500);
        this.clLocationCollections.Name = StringResources.Get(206029535);
        this.clLocationCollections.Size = new Size(228, 109);
        this.clLocationCollections.TabIndex = 24;
        // 
        // lbLocationCollections
        // 
        this.lbLocationCollections.AutoSize = true;
        this.lbLocationCollections.Font = new Font(StringResources.Get(206021897), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbLocationCollections.Location = new Point(3, 484);
        this.lbLocationCollections.Name = StringResources.Get(206040470);
        this.lbLocationCollections.Size = new Size(65, 13);
        this.lbLocationCollections.TabIndex = 16;
        this.lbLocationCollections.Text = StringResources.Get(206016922);
        // 
        // lbLetterLocation
        // 
        this.lbLetterLocation.AutoSize = true;
        this.lbLetterLocation.Font = new Font(StringResources.Get(206021897), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbLetterLocation.Location = new Point(3, 236);
        this.lbLetterLocation.Name = StringResources.Get(206040520);
        this.lbLetterLocation.Size = new Size(50, 13);
        this.lbLetterLocation.TabIndex = 14;
        this.lbLetterLocation.Text = StringResources.Get(206029548);
        // 
        // tabLetterSenderPersonNameListOut
        // 
        this.tabLetterSenderPersonNameListOut.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tabLetterSenderPersonNameListOut.Controls.Add(this.tabLetterSenderPersonNameOut);
        this.tabLetterSenderPersonNameListOut.Controls.Add(this.tabLetterSenderPersonNameOutTemp);
        this.tabLetterSenderPersonNameListOut.Location = new Point(4, 26);
        this.tabLetterSenderPersonNameListOut.Name = StringResources.Get(206016804);
        this.tabLetterSenderPersonNameListOut.SelectedIndex = 0;
        this.tabLetterSenderPersonNameListOut.Size = new Size(238, 203);
        this.tabLetterSenderPersonNameListOut.TabIndex = 13;
        // 
        // tabLetterSenderPersonNameOut
        // 
        this.tabLetterSenderPersonNameOut.Controls.Add(this.lnlLetterSenderOut);
        this.tabLetterSenderPersonNameOut.Controls.Add(this.clLetterSenderOut);
        this.tabLetterSenderPersonNameOut.Location = new Point(4, 22);
        this.tabLetterSenderPersonNameOut.Name = StringResources.Get(206040240);
        this.tabLetterSenderPersonNameOut.Padding = new Padding(3);
        this.tabLetterSenderPersonNameOut.Size = new Size(230, 177);
        this.tabLetterSenderPersonNameOut.TabIndex = 0;
        this.tabLetterSenderPersonNameOut.Text = StringResources.Get(206016839);
        this.tabLetterSenderPersonNameOut.UseVisualStyleBackColor = true;
        // 
        // lnlLetterSenderOut
        // 
        this.lnlLetterSenderOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.lnlLetterSenderOut.AutoSize = true;
        this.lnlLetterSenderOut.Location = new Point(168, 4);
        this.lnlLetterSenderOut.Name = StringResources.Get(206029563);
        this.lnlLetterSenderOut.Size = new Size(59, 13);
        this.lnlLetterSenderOut.TabIndex = 24;
        this.lnlLetterSenderOut.TabStop = true;
        this.lnlLetterSenderOut.Text = StringResources.Get(206029355);
        this.lnlLetterSenderOut.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRefreshLetterSendersOut);
        // 
        // clLetterSenderOut
        // 
        this.clLetterSenderOut.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.clLetterSenderOut.FormattingEnabled = true;
        this.clLetterSenderOut.Location = new Point(5, 19);
        this.clLetterSenderOut.Name = StringResources.Get(206029075);
        this.clLetterSenderOut.Size = new Size(224, 154);
        this.clLetterSenderOut.TabIndex = 23;
        // 
        // tabLetterSenderPersonNameOutTemp
        // 
        this.tabLetterSenderPersonNameOutTemp.Controls.Add(this.btnNewSenderOut);
        this.tabLetterSenderPersonNameOutTemp.Controls.Add(this.chkLetterSenderOut);
        this.tabLetterSenderPersonNameOutTemp.Location = new Point(4, 22);
        this.tabLetterSenderPersonNameOutTemp.Name = StringResources.Get(206040274);
        this.tabLetterSenderPersonNameOutTemp.Padding = new Padding(3);
        this.tabLetterSenderPersonNameOutTemp.Size = new Size(196, 177);
        this.tabLetterSenderPersonNameOutTemp.TabIndex = 1;
        this.tabLetterSenderPersonNameOutTemp.Text = StringResources.Get(206016880);
        this.tabLetterSenderPersonNameOutTemp.UseVisualStyleBackColor = true;
        // 
        // btnNewSenderOut
        // 
        this.btnNewSenderOut.Image = ImageResources.GetPaste16x16();
        this.btnNewSenderOut.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnNewSenderOut.Location = new Point(4, 6);
        this.btnNewSenderOut.Name = StringResources.Get(206029094);
        this.btnNewSenderOut.Size = new Size(104, 23);
        this.btnNewSenderOut.TabIndex = 28;
        this.btnNewSenderOut.Text = StringResources.Get(206026699);
        this.btnNewSenderOut.TextAlign = ContentAlignment.MiddleRight;
        this.btnNewSenderOut.UseVisualStyleBackColor = true;
        this.btnNewSenderOut.Click += new EventHandler(this.OnAddNewSenderOut);
        // 
        // chkLetterSenderOut
        // 
        this.chkLetterSenderOut.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.chkLetterSenderOut.FormattingEnabled = true;
        this.chkLetterSenderOut.Location = new Point(5, 34);
        this.chkLetterSenderOut.Name = StringResources.Get(206029116);
        this.chkLetterSenderOut.Size = new Size(187, 139);
        this.chkLetterSenderOut.TabIndex = 27;
        // 
        // lbLetterSenderOut
        // 
        this.lbLetterSenderOut.AutoSize = true;
        this.lbLetterSenderOut.Font = new Font(StringResources.Get(206021897), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbLetterSenderOut.Location = new Point(3, 10);
        this.lbLetterSenderOut.Name = StringResources.Get(206040548);
        this.lbLetterSenderOut.Size = new Size(30, 13);
        this.lbLetterSenderOut.TabIndex = 12;
        this.lbLetterSenderOut.Text = StringResources.Get(206029136);
        // 
        // pnlLocationArchivesTop
        // 
        this.pnlLocationArchivesTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.pnlLocationArchivesTop.BackColor = Color.Honeydew;
        this.pnlLocationArchivesTop.Controls.Add(this.picRefreshPersonName);
        this.pnlLocationArchivesTop.Controls.Add(this.lblGroup);
        this.pnlLocationArchivesTop.Controls.Add(this.cbPersonName);
        this.pnlLocationArchivesTop.Controls.Add(this.lbLetterLocationIn);
        this.pnlLocationArchivesTop.Controls.Add(this.tabLetterSenderPersonNameList);
        this.pnlLocationArchivesTop.Location = new Point(6, 416);
        this.pnlLocationArchivesTop.Name = StringResources.Get(206029149);
        this.pnlLocationArchivesTop.Size = new Size(250, 338);
        this.pnlLocationArchivesTop.TabIndex = 30;
        this.pnlLocationArchivesTop.Click += new EventHandler(this.OnClickPanelLocationArchives);
        // 
        // picRefreshPersonName
        // 
        this.picRefreshPersonName.Image = ImageResources.GetMemorize16x16();
        this.picRefreshPersonName.Location = new Point(221, 30);
        this.picRefreshPersonName.Name = StringResources.Get(206029158);
        this.picRefreshPersonName.Size = new Size(14, 14);
        this.picRefreshPersonName.SizeMode = PictureBoxSizeMode.AutoSize;
        this.picRefreshPersonName.TabIndex = 33;
        this.picRefreshPersonName.TabStop = false;
        this.picRefreshPersonName.Click += new EventHandler(this.OnRefreshPersonName);
        // 
        // lblGroup
        // 
        this.lblGroup.AutoSize = true;
        this.lblGroup.Font = new Font(StringResources.Get(206021897), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lblGroup.Location = new Point(3, 10);
        this.lblGroup.Name = StringResources.Get(206021852);
        this.lblGroup.Size = new Size(30, 13);
        this.lblGroup.TabIndex = 11;
        this.lblGroup.Text = StringResources.Get(206029136);
        // 
        // cbPersonName
        // 
        this.cbPersonName.FormattingEnabled = true;
        this.cbPersonName.Location = new Point(6, 26);
        this.cbPersonName.MaxLength = 100;
        this.cbPersonName.Name = StringResources.Get(206029176);
        this.cbPersonName.Size = new Size(210, 21);
        this.cbPersonName.TabIndex = 13;
        // 
        // lbLetterLocationIn
        // 
        this.lbLetterLocationIn.AutoSize = true;
        this.lbLetterLocationIn.Font = new Font(StringResources.Get(206021897), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbLetterLocationIn.Location = new Point(3, 61);
        this.lbLetterLocationIn.Name = StringResources.Get(206039825);
        this.lbLetterLocationIn.Size = new Size(50, 13);
        this.lbLetterLocationIn.TabIndex = 21;
        this.lbLetterLocationIn.Text = StringResources.Get(206029548);
        // 
        // tabLetterSenderPersonNameList
        // 
        this.tabLetterSenderPersonNameList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tabLetterSenderPersonNameList.Controls.Add(this.tabLetterSenderPersonName);
        this.tabLetterSenderPersonNameList.Controls.Add(this.tabLetterSenderPersonNameTemp);
        this.tabLetterSenderPersonNameList.Controls.Add(this.tabLetterSenderCategory);
        this.tabLetterSenderPersonNameList.Location = new Point(6, 77);
        this.tabLetterSenderPersonNameList.Name = StringResources.Get(206040321);
        this.tabLetterSenderPersonNameList.SelectedIndex = 0;
        this.tabLetterSenderPersonNameList.Size = new Size(237, 252);
        this.tabLetterSenderPersonNameList.TabIndex = 27;
        // 
        // tabLetterSenderPersonName
        // 
        this.tabLetterSenderPersonName.Controls.Add(this.lnlLetterSenderInfo);
        this.tabLetterSenderPersonName.Controls.Add(this.clLetterSenderPersonName);
        this.tabLetterSenderPersonName.Location = new Point(4, 22);
        this.tabLetterSenderPersonName.Name = StringResources.Get(206040339);
        this.tabLetterSenderPersonName.Padding = new Padding(3);
        this.tabLetterSenderPersonName.Size = new Size(229, 226);
        this.tabLetterSenderPersonName.TabIndex = 0;
        this.tabLetterSenderPersonName.Text = StringResources.Get(206016839);
        this.tabLetterSenderPersonName.UseVisualStyleBackColor = true;
        // 
        // lnlLetterSenderInfo
        // 
        this.lnlLetterSenderInfo.AutoSize = true;
        this.lnlLetterSenderInfo.Location = new Point(166, 5);
        this.lnlLetterSenderInfo.Name = StringResources.Get(206029195);
        this.lnlLetterSenderInfo.Size = new Size(59, 13);
        this.lnlLetterSenderInfo.TabIndex = 23;
        this.lnlLetterSenderInfo.TabStop = true;
        this.lnlLetterSenderInfo.Text = StringResources.Get(206029355);
        this.lnlLetterSenderInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRefreshLetterSenders);
        // 
        // clLetterSenderPersonName
        // 
        this.clLetterSenderPersonName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.clLetterSenderPersonName.FormattingEnabled = true;
        this.clLetterSenderPersonName.Location = new Point(5, 21);
        this.clLetterSenderPersonName.Name = StringResources.Get(206029216);
        this.clLetterSenderPersonName.Size = new Size(219, 199);
        this.clLetterSenderPersonName.TabIndex = 22;
        // 
        // tabLetterSenderPersonNameTemp
        // 
        this.tabLetterSenderPersonNameTemp.Controls.Add(this.btnNewSender);
        this.tabLetterSenderPersonNameTemp.Controls.Add(this.chkLetterSender);
        this.tabLetterSenderPersonNameTemp.Location = new Point(4, 22);
        this.tabLetterSenderPersonNameTemp.Name = StringResources.Get(206040061);
        this.tabLetterSenderPersonNameTemp.Padding = new Padding(3);
        this.tabLetterSenderPersonNameTemp.Size = new Size(195, 226);
        this.tabLetterSenderPersonNameTemp.TabIndex = 1;
        this.tabLetterSenderPersonNameTemp.Text = StringResources.Get(206016880);
        this.tabLetterSenderPersonNameTemp.UseVisualStyleBackColor = true;
        // 
        // btnNewSender
        // 
        this.btnNewSender.Image = ImageResources.GetPaste16x16();
        this.btnNewSender.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnNewSender.Location = new Point(4, 6);
        this.btnNewSender.Name = StringResources.Get(206029239);
        this.btnNewSender.Size = new Size(104, 23);
        this.btnNewSender.TabIndex = 27;
        this.btnNewSender.Text = StringResources.Get(206029481);
        this.btnNewSender.TextAlign = ContentAlignment.MiddleRight;
        this.btnNewSender.UseVisualStyleBackColor = true;
        this.btnNewSender.Click += new EventHandler(this.OnAddNewSender);
        // 
        // chkLetterSender
        // 
        this.chkLetterSender.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.chkLetterSender.FormattingEnabled = true;
        this.chkLetterSender.Location = new Point(5, 34);
        this.chkLetterSender.Name = StringResources.Get(206029262);
        this.chkLetterSender.Size = new Size(219, 184);
        this.chkLetterSender.TabIndex = 26;
        // 
        // tabLetterSenderCategory
        // 
        this.tabLetterSenderCategory.Controls.Add(this.linkSubjectServer);
        this.tabLetterSenderCategory.Controls.Add(this.chkLetterCategory);
        this.tabLetterSenderCategory.Location = new Point(4, 22);
        this.tabLetterSenderCategory.Name = StringResources.Get(206040207);
        this.tabLetterSenderCategory.Size = new Size(195, 226);
        this.tabLetterSenderCategory.TabIndex = 2;
        this.tabLetterSenderCategory.Text = StringResources.Get(206016922);
        this.tabLetterSenderCategory.UseVisualStyleBackColor = true;
        // 
        // linkSubjectServer
        // 
        this.linkSubjectServer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.linkSubjectServer.AutoSize = true;
        this.linkSubjectServer.Location = new Point(136, 6);
        this.linkSubjectServer.Name = StringResources.Get(206029282);
        this.linkSubjectServer.Size = new Size(59, 13);
        this.linkSubjectServer.TabIndex = 26;
        this.linkSubjectServer.TabStop = true;
        this.linkSubjectServer.Text = StringResources.Get(206029355);
        this.linkSubjectServer.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnRefreshLetterCategories);
        // 
        // chkLetterCategory
        // 
        this.chkLetterCategory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.chkLetterCategory.FormattingEnabled = true;
        this.chkLetterCategory.Location = new Point(5, 21);
        this.chkLetterCategory.Name = StringResources.Get(206029311);
        this.chkLetterCategory.Size = new Size(187, 199);
        this.chkLetterCategory.TabIndex = 25;
        // 
        // txtLetterNumber
        // 
        this.txtLetterNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtLetterNumber.Location = new Point(67, 118);
        this.txtLetterNumber.MaxLength = 100;
        this.txtLetterNumber.Name = StringResources.Get(206040014);
        this.txtLetterNumber.Size = new Size(189, 20);
        this.txtLetterNumber.TabIndex = 5;
        // 
        // lbLetterNumber
        // 
        this.lbLetterNumber.AutoSize = true;
        this.lbLetterNumber.Location = new Point(23, 121);
        this.lbLetterNumber.Name = StringResources.Get(206040306);
        this.lbLetterNumber.Size = new Size(38, 13);
        this.lbLetterNumber.TabIndex = 28;
        this.lbLetterNumber.Text = StringResources.Get(206026290);
        // 
        // cbDocType
        // 
        this.cbDocType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbDocType.FormattingEnabled = true;
        this.cbDocType.Location = new Point(67, 198);
        this.cbDocType.Name = StringResources.Get(206028817);
        this.cbDocType.Size = new Size(177, 21);
        this.cbDocType.TabIndex = 10;
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new Point(31, 201);
        this.label7.Name = StringResources.Get(206040156);
        this.label7.Size = new Size(28, 13);
        this.label7.TabIndex = 25;
        this.label7.Text = StringResources.Get(206028831);
        // 
        // cbArchivesPersonName
        // 
        this.cbArchivesPersonName.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbArchivesPersonName.FormattingEnabled = true;
        this.cbArchivesPersonName.Location = new Point(67, 171);
        this.cbArchivesPersonName.Name = StringResources.Get(206026926);
        this.cbArchivesPersonName.Size = new Size(177, 21);
        this.cbArchivesPersonName.TabIndex = 9;
        // 
        // label15
        // 
        this.label15.AutoSize = true;
        this.label15.Location = new Point(15, 174);
        this.label15.Name = StringResources.Get(206020698);
        this.label15.Size = new Size(46, 13);
        this.label15.TabIndex = 19;
        this.label15.Text = StringResources.Get(206026945);
        // 
        // cbRelationCode
        // 
        this.cbRelationCode.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbRelationCode.FormattingEnabled = true;
        this.cbRelationCode.Location = new Point(80, 36);
        this.cbRelationCode.Name = StringResources.Get(206026958);
        this.cbRelationCode.Size = new Size(91, 21);
        this.cbRelationCode.TabIndex = 3;
        this.cbRelationCode.SelectedIndexChanged += new EventHandler(this.OnChangedRelationCode);
        // 
        // lbRelationCode
        // 
        this.lbRelationCode.AutoSize = true;
        this.lbRelationCode.Location = new Point(42, 39);
        this.lbRelationCode.Name = StringResources.Get(206020712);
        this.lbRelationCode.Size = new Size(32, 13);
        this.lbRelationCode.TabIndex = 17;
        this.lbRelationCode.Text = StringResources.Get(206026972);
        // 
        // txtLetterText
        // 
        this.txtLetterText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtLetterText.Location = new Point(12, 340);
        this.txtLetterText.MaxLength = 2500;
        this.txtLetterText.Multiline = true;
        this.txtLetterText.Name = StringResources.Get(206039851);
        this.txtLetterText.Size = new Size(244, 70);
        this.txtLetterText.TabIndex = 12;
        // 
        // lbLetterText
        // 
        this.lbLetterText.AutoSize = true;
        this.lbLetterText.Location = new Point(9, 324);
        this.lbLetterText.Name = StringResources.Get(206021880);
        this.lbLetterText.Size = new Size(62, 13);
        this.lbLetterText.TabIndex = 15;
        this.lbLetterText.Text = StringResources.Get(206023340);
        // 
        // txtRemarks
        // 
        this.txtRemarks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtRemarks.Location = new Point(12, 248);
        this.txtRemarks.MaxLength = 2500;
        this.txtRemarks.Multiline = true;
        this.txtRemarks.Name = StringResources.Get(206028843);
        this.txtRemarks.Size = new Size(244, 73);
        this.txtRemarks.TabIndex = 11;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(12, 233);
        this.label4.Name = StringResources.Get(206021725);
        this.label4.Size = new Size(77, 13);
        this.label4.TabIndex = 13;
        this.label4.Text = StringResources.Get(206028856);
        // 
        // cbDateDay
        // 
        this.cbDateDay.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbDateDay.FormattingEnabled = true;
        this.cbDateDay.Location = new Point(223, 144);
        this.cbDateDay.Name = StringResources.Get(206028879);
        this.cbDateDay.Size = new Size(51, 21);
        this.cbDateDay.TabIndex = 8;
        // 
        // cbDateMonth
        // 
        this.cbDateMonth.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbDateMonth.FormattingEnabled = true;
        this.cbDateMonth.Location = new Point(131, 144);
        this.cbDateMonth.Name = StringResources.Get(206016656);
        this.cbDateMonth.Size = new Size(86, 21);
        this.cbDateMonth.TabIndex = 7;
        this.cbDateMonth.SelectedIndexChanged += new EventHandler(this.OnChangedDateMonth);
        // 
        // cbDateYear
        // 
        this.cbDateYear.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbDateYear.FormattingEnabled = true;
        this.cbDateYear.Location = new Point(68, 144);
        this.cbDateYear.Name = StringResources.Get(206016670);
        this.cbDateYear.Size = new Size(57, 21);
        this.cbDateYear.TabIndex = 6;
        this.cbDateYear.SelectedIndexChanged += new EventHandler(this.OnChangedDateYear);
        // 
        // lbLetterDate
        // 
        this.lbLetterDate.AutoSize = true;
        this.lbLetterDate.Location = new Point(15, 147);
        this.lbLetterDate.Name = StringResources.Get(206021773);
        this.lbLetterDate.Size = new Size(46, 13);
        this.lbLetterDate.TabIndex = 5;
        this.lbLetterDate.Text = StringResources.Get(206023326);
        // 
        // txtLetterTitle
        // 
        this.txtLetterTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtLetterTitle.Location = new Point(67, 92);
        this.txtLetterTitle.MaxLength = 255;
        this.txtLetterTitle.Name = StringResources.Get(206040028);
        this.txtLetterTitle.Size = new Size(189, 20);
        this.txtLetterTitle.TabIndex = 4;
        // 
        // lbLetterTitle
        // 
        this.lbLetterTitle.AutoSize = true;
        this.lbLetterTitle.Location = new Point(22, 95);
        this.lbLetterTitle.Name = StringResources.Get(206023684);
        this.lbLetterTitle.Size = new Size(39, 13);
        this.lbLetterTitle.TabIndex = 3;
        this.lbLetterTitle.Text = StringResources.Get(206026276);
        // 
        // cbLetterType
        // 
        this.cbLetterType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbLetterType.FormattingEnabled = true;
        this.cbLetterType.Location = new Point(80, 11);
        this.cbLetterType.Name = StringResources.Get(206026984);
        this.cbLetterType.Size = new Size(193, 21);
        this.cbLetterType.TabIndex = 2;
        this.cbLetterType.SelectedIndexChanged += new EventHandler(this.OnChangedLetterType);
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Font = new Font(StringResources.Get(206021897), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.label8.Location = new Point(9, 14);
        this.label8.Name = StringResources.Get(206023743);
        this.label8.Size = new Size(65, 13);
        this.label8.TabIndex = 1;
        this.label8.Text = StringResources.Get(206026752);
        // 
        // lbIdentity
        // 
        this.lbIdentity.AutoSize = true;
        this.lbIdentity.Font = new Font(StringResources.Get(206021897), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbIdentity.Location = new Point(9, 72);
        this.lbIdentity.Name = StringResources.Get(206024453);
        this.lbIdentity.Size = new Size(58, 13);
        this.lbIdentity.TabIndex = 0;
        this.lbIdentity.Text = StringResources.Get(206040352);
        // 
        // pnlBottom
        // 
        this.pnlBottom.BackColor = Color.SteelBlue;
        this.pnlBottom.BorderStyle = BorderStyle.FixedSingle;
        this.pnlBottom.Controls.Add(this.btnCancelEditing);
        this.pnlBottom.Controls.Add(this.btnSaveEditing);
        this.pnlBottom.Dock = DockStyle.Bottom;
        this.pnlBottom.Location = new Point(0, 511);
        this.pnlBottom.Name = StringResources.Get(206028895);
        this.pnlBottom.Size = new Size(289, 59);
        this.pnlBottom.TabIndex = 4;
        this.pnlBottom.Resize += new EventHandler(this.OnResizePanelButton);
        // 
        // btnCancelEditing
        // 
        this.btnCancelEditing.Image = ((Image)(resources.GetObject(StringResources.Get(206028912))));
        this.btnCancelEditing.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnCancelEditing.Location = new Point(118, 5);
        this.btnCancelEditing.Name = StringResources.Get(206028932);
        this.btnCancelEditing.Size = new Size(105, 46);
        this.btnCancelEditing.TabIndex = 6;
        this.btnCancelEditing.Text = StringResources.Get(206030279);
        this.btnCancelEditing.TextAlign = ContentAlignment.MiddleRight;
        this.btnCancelEditing.UseVisualStyleBackColor = true;
        this.btnCancelEditing.Click += new EventHandler(this.OnCancelEditing);
        // 
        // btnSaveEditing
        // 
        this.btnSaveEditing.Image = ((Image)(resources.GetObject(StringResources.Get(206028946))));
        this.btnSaveEditing.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnSaveEditing.Location = new Point(6, 5);
        this.btnSaveEditing.Name = StringResources.Get(206023800);
        this.btnSaveEditing.Size = new Size(105, 46);
        this.btnSaveEditing.TabIndex = 5;
        this.btnSaveEditing.Text = StringResources.Get(206023817);
        this.btnSaveEditing.TextAlign = ContentAlignment.MiddleRight;
        this.btnSaveEditing.UseVisualStyleBackColor = true;
        this.btnSaveEditing.Click += new EventHandler(this.OnSaveEditing);
        // 
        // pnlImageViewer
        // 
        this.pnlImageViewer.AutoScroll = true;
        this.pnlImageViewer.BackColor = Color.DimGray;
        this.pnlImageViewer.Controls.Add(this.pbLetterImage);
        this.pnlImageViewer.Controls.Add(this.pnlLetterImageNotFound);
        this.pnlImageViewer.Dock = DockStyle.Fill;
        this.pnlImageViewer.Location = new Point(0, 30);
        this.pnlImageViewer.Name = StringResources.Get(206028969);
        this.pnlImageViewer.Size = new Size(599, 433);
        this.pnlImageViewer.TabIndex = 3;
        this.pnlImageViewer.Click += new EventHandler(this.OnClickImageViewer);
        this.pnlImageViewer.Resize += new EventHandler(this.OnResizeImageViewer);
        // 
        // pbLetterImage
        // 
        this.pbLetterImage.Location = new Point(3, 3);
        this.pbLetterImage.Name = StringResources.Get(206028983);
        this.pbLetterImage.Size = new Size(100, 50);
        this.pbLetterImage.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pbLetterImage.TabIndex = 0;
        this.pbLetterImage.TabStop = false;
        this.pbLetterImage.Click += new EventHandler(this.OnClickLetterImage);
        // 
        // pnlLetterImageNotFound
        // 
        this.pnlLetterImageNotFound.Controls.Add(this.lbHintEdit);
        this.pnlLetterImageNotFound.Controls.Add(this.lbHintOr);
        this.pnlLetterImageNotFound.Controls.Add(this.lbHintSuffix);
        this.pnlLetterImageNotFound.Controls.Add(this.lbHintBrowse);
        this.pnlLetterImageNotFound.Controls.Add(this.lbHintScan);
        this.pnlLetterImageNotFound.Controls.Add(this.lbHintSeparator);
        this.pnlLetterImageNotFound.Location = new Point(33, 124);
        this.pnlLetterImageNotFound.Name = StringResources.Get(206028997);
        this.pnlLetterImageNotFound.Size = new Size(552, 100);
        this.pnlLetterImageNotFound.TabIndex = 2;
        // 
        // lbHintEdit
        // 
        this.lbHintEdit.AutoSize = true;
        this.lbHintEdit.Font = new Font(StringResources.Get(206021897), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lbHintEdit.ForeColor = Color.Yellow;
        this.lbHintEdit.Location = new Point(227, 37);
        this.lbHintEdit.Name = StringResources.Get(206023981);
        this.lbHintEdit.Size = new Size(114, 20);
        this.lbHintEdit.TabIndex = 6;
        this.lbHintEdit.Text = StringResources.Get(206029904);
        // 
        // lbHintOr
        // 
        this.lbHintOr.AutoSize = true;
        this.lbHintOr.Font = new Font(StringResources.Get(206021897), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lbHintOr.ForeColor = Color.Gainsboro;
        this.lbHintOr.Location = new Point(187, 37);
        this.lbHintOr.Name = StringResources.Get(206023950);
        this.lbHintOr.Size = new Size(41, 20);
        this.lbHintOr.TabIndex = 5;
        this.lbHintOr.Text = StringResources.Get(206029012);
        // 
        // lbHintSuffix
        // 
        this.lbHintSuffix.AutoSize = true;
        this.lbHintSuffix.Font = new Font(StringResources.Get(206021897), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lbHintSuffix.ForeColor = Color.Gainsboro;
        this.lbHintSuffix.Location = new Point(339, 37);
        this.lbHintSuffix.Name = StringResources.Get(206041286);
        this.lbHintSuffix.Size = new Size(188, 20);
        this.lbHintSuffix.TabIndex = 4;
        this.lbHintSuffix.Text = StringResources.Get(206029025);
        // 
        // lbHintBrowse
        // 
        this.lbHintBrowse.AutoSize = true;
        this.lbHintBrowse.Font = new Font(StringResources.Get(206021897), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lbHintBrowse.ForeColor = Color.Yellow;
        this.lbHintBrowse.Location = new Point(82, 37);
        this.lbHintBrowse.Name = StringResources.Get(206041181);
        this.lbHintBrowse.Size = new Size(108, 20);
        this.lbHintBrowse.TabIndex = 3;
        this.lbHintBrowse.Text = StringResources.Get(206029052);
        // 
        // lbHintScan
        // 
        this.lbHintScan.AutoSize = true;
        this.lbHintScan.Font = new Font(StringResources.Get(206021897), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lbHintScan.ForeColor = Color.Yellow;
        this.lbHintScan.Location = new Point(24, 37);
        this.lbHintScan.Name = StringResources.Get(206036750);
        this.lbHintScan.Size = new Size(52, 20);
        this.lbHintScan.TabIndex = 1;
        this.lbHintScan.Text = StringResources.Get(206036769);
        // 
        // lbHintSeparator
        // 
        this.lbHintSeparator.AutoSize = true;
        this.lbHintSeparator.Font = new Font(StringResources.Get(206021897), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lbHintSeparator.ForeColor = Color.Gainsboro;
        this.lbHintSeparator.Location = new Point(73, 37);
        this.lbHintSeparator.Name = StringResources.Get(206028556);
        this.lbHintSeparator.Size = new Size(17, 20);
        this.lbHintSeparator.TabIndex = 2;
        this.lbHintSeparator.Text = StringResources.Get(206022293);
        // 
        // pnlLocationButtom
        // 
        this.pnlLocationButtom.Controls.Add(this.grpImageRemarks);
        this.pnlLocationButtom.Controls.Add(this.grpImageSource);
        this.pnlLocationButtom.Dock = DockStyle.Right;
        this.pnlLocationButtom.Location = new Point(599, 30);
        this.pnlLocationButtom.Name = StringResources.Get(206036780);
        this.pnlLocationButtom.Size = new Size(192, 433);
        this.pnlLocationButtom.TabIndex = 2;
        // 
        // grpImageRemarks
        // 
        this.grpImageRemarks.Controls.Add(this.btnAddImageToList);
        this.grpImageRemarks.Controls.Add(this.txtImageRemarks);
        this.grpImageRemarks.Enabled = false;
        this.grpImageRemarks.Location = new Point(6, 228);
        this.grpImageRemarks.Name = StringResources.Get(206036795);
        this.grpImageRemarks.Size = new Size(174, 134);
        this.grpImageRemarks.TabIndex = 1;
        this.grpImageRemarks.TabStop = false;
        this.grpImageRemarks.Text = StringResources.Get(206029709);
        // 
        // btnAddImageToList
        // 
        this.btnAddImageToList.Image = ImageResources.GetEvents16x16();
        this.btnAddImageToList.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnAddImageToList.Location = new Point(16, 81);
        this.btnAddImageToList.Name = StringResources.Get(206036813);
        this.btnAddImageToList.Size = new Size(141, 51);
        this.btnAddImageToList.TabIndex = 2;
        this.btnAddImageToList.Text = StringResources.Get(206036834);
        this.btnAddImageToList.TextAlign = ContentAlignment.MiddleRight;
        this.btnAddImageToList.UseVisualStyleBackColor = true;
        this.btnAddImageToList.Click += new EventHandler(this.OnAddNewImageToBarcodeList);
        // 
        // txtImageRemarks
        // 
        this.txtImageRemarks.Location = new Point(16, 19);
        this.txtImageRemarks.Multiline = true;
        this.txtImageRemarks.Name = StringResources.Get(206036869);
        this.txtImageRemarks.Size = new Size(141, 56);
        this.txtImageRemarks.TabIndex = 0;
        // 
        // grpImageSource
        // 
        this.grpImageSource.Controls.Add(this.lbEditorHint2);
        this.grpImageSource.Controls.Add(this.lbEditorHint1);
        this.grpImageSource.Controls.Add(this.btnOpenEditor);
        this.grpImageSource.Controls.Add(this.btnBrowserImage);
        this.grpImageSource.Controls.Add(this.btnCameraImage);
        this.grpImageSource.Location = new Point(6, 0);
        this.grpImageSource.Name = StringResources.Get(206020667);
        this.grpImageSource.Size = new Size(174, 224);
        this.grpImageSource.TabIndex = 0;
        this.grpImageSource.TabStop = false;
        this.grpImageSource.Text = StringResources.Get(206036887);
        // 
        // lbEditorHint2
        // 
        this.lbEditorHint2.AutoSize = true;
        this.lbEditorHint2.ForeColor = Color.Blue;
        this.lbEditorHint2.Location = new Point(63, 201);
        this.lbEditorHint2.Name = StringResources.Get(206029952);
        this.lbEditorHint2.Size = new Size(94, 13);
        this.lbEditorHint2.TabIndex = 46;
        this.lbEditorHint2.Text = StringResources.Get(206029966);
        // 
        // lbEditorHint1
        // 
        this.lbEditorHint1.AutoSize = true;
        this.lbEditorHint1.ForeColor = Color.Blue;
        this.lbEditorHint1.Location = new Point(41, 188);
        this.lbEditorHint1.Name = StringResources.Get(206029988);
        this.lbEditorHint1.Size = new Size(116, 13);
        this.lbEditorHint1.TabIndex = 45;
        this.lbEditorHint1.Text = StringResources.Get(206030002);
        // 
        // btnOpenEditor
        // 
        this.btnOpenEditor.Image = ImageResources.GetChange();
        this.btnOpenEditor.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnOpenEditor.Location = new Point(27, 135);
        this.btnOpenEditor.Name = StringResources.Get(206029888);
        this.btnOpenEditor.Size = new Size(130, 51);
        this.btnOpenEditor.TabIndex = 2;
        this.btnOpenEditor.Text = StringResources.Get(206029904);
        this.btnOpenEditor.TextAlign = ContentAlignment.MiddleRight;
        this.btnOpenEditor.UseVisualStyleBackColor = true;
        this.btnOpenEditor.Click += new EventHandler(this.OnOpenEditor);
        // 
        // btnBrowserImage
        // 
        this.btnBrowserImage.Image = ImageResources.GetLinkTo16x16();
        this.btnBrowserImage.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnBrowserImage.Location = new Point(27, 78);
        this.btnBrowserImage.Name = StringResources.Get(206036906);
        this.btnBrowserImage.Size = new Size(130, 51);
        this.btnBrowserImage.TabIndex = 1;
        this.btnBrowserImage.Text = StringResources.Get(206029052);
        this.btnBrowserImage.TextAlign = ContentAlignment.MiddleRight;
        this.btnBrowserImage.UseVisualStyleBackColor = true;
        this.btnBrowserImage.Click += new EventHandler(this.OnGetImageFromBrowser);
        // 
        // btnCameraImage
        // 
        this.btnCameraImage.Image = ImageResources.GetPaper32x32();
        this.btnCameraImage.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnCameraImage.Location = new Point(27, 19);
        this.btnCameraImage.Name = StringResources.Get(206036924);
        this.btnCameraImage.Size = new Size(130, 53);
        this.btnCameraImage.TabIndex = 0;
        this.btnCameraImage.Text = StringResources.Get(206036769);
        this.btnCameraImage.TextAlign = ContentAlignment.MiddleRight;
        this.btnCameraImage.UseVisualStyleBackColor = true;
        this.btnCameraImage.Click += new EventHandler(this.OnGetImageFromCamera);
        // 
        // pnlImageHeader
        // 
        this.pnlImageHeader.Controls.Add(this.cbViewImageMode);
        this.pnlImageHeader.Controls.Add(this.lbInfoPictureMode);
        this.pnlImageHeader.Controls.Add(this.lbLetterImage);
        this.pnlImageHeader.Controls.Add(this.pbLetterImageIcon);
        this.pnlImageHeader.Dock = DockStyle.Top;
        this.pnlImageHeader.Location = new Point(0, 0);
        this.pnlImageHeader.Name = StringResources.Get(206039577);
        this.pnlImageHeader.Size = new Size(791, 30);
        this.pnlImageHeader.TabIndex = 1;
        // 
        // cbViewImageMode
        // 
        this.cbViewImageMode.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbViewImageMode.FormattingEnabled = true;
        this.cbViewImageMode.Items.AddRange(new object[] {
            StringResources.Get(206032883),
            StringResources.Get(206032384),
            StringResources.Get(206032400),
            StringResources.Get(206032419)});
        this.cbViewImageMode.Location = new Point(374, 5);
        this.cbViewImageMode.Name = StringResources.Get(206032432);
        this.cbViewImageMode.Size = new Size(82, 21);
        this.cbViewImageMode.TabIndex = 6;
        this.cbViewImageMode.SelectedIndexChanged += new EventHandler(this.OnChangedViewImageMode);
        // 
        // lbInfoPictureMode
        // 
        this.lbInfoPictureMode.AutoSize = true;
        this.lbInfoPictureMode.Location = new Point(284, 9);
        this.lbInfoPictureMode.Name = StringResources.Get(206024375);
        this.lbInfoPictureMode.Size = new Size(90, 13);
        this.lbInfoPictureMode.TabIndex = 5;
        this.lbInfoPictureMode.Text = StringResources.Get(206032452);
        // 
        // lbLetterImage
        // 
        this.lbLetterImage.AutoSize = true;
        this.lbLetterImage.Font = new Font(StringResources.Get(206024342), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbLetterImage.ForeColor = Color.SteelBlue;
        this.lbLetterImage.Location = new Point(30, 7);
        this.lbLetterImage.Name = StringResources.Get(206041261);
        this.lbLetterImage.Size = new Size(235, 16);
        this.lbLetterImage.TabIndex = 4;
        this.lbLetterImage.Text = StringResources.Get(206036942);
        // 
        // pbLetterImageIcon
        // 
        this.pbLetterImageIcon.Image = ((Image)(resources.GetObject(StringResources.Get(206036977))));
        this.pbLetterImageIcon.Location = new Point(7, 5);
        this.pbLetterImageIcon.Name = StringResources.Get(206036489);
        this.pbLetterImageIcon.Size = new Size(20, 20);
        this.pbLetterImageIcon.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pbLetterImageIcon.TabIndex = 3;
        this.pbLetterImageIcon.TabStop = false;
        // 
        // pnlImageList
        // 
        this.pnlImageList.Controls.Add(this.lbLetterListOfImage);
        this.pnlImageList.Controls.Add(this.pbLetterListOfImage);
        this.pnlImageList.Controls.Add(this.lvLetterBarcodeImage);
        this.pnlImageList.Dock = DockStyle.Bottom;
        this.pnlImageList.Location = new Point(0, 463);
        this.pnlImageList.Name = StringResources.Get(206039612);
        this.pnlImageList.Size = new Size(791, 107);
        this.pnlImageList.TabIndex = 0;
        // 
        // lbLetterListOfImage
        // 
        this.lbLetterListOfImage.AutoSize = true;
        this.lbLetterListOfImage.Font = new Font(StringResources.Get(206024342), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.lbLetterListOfImage.ForeColor = Color.SteelBlue;
        this.lbLetterListOfImage.Location = new Point(29, 4);
        this.lbLetterListOfImage.Name = StringResources.Get(206041210);
        this.lbLetterListOfImage.Size = new Size(114, 16);
        this.lbLetterListOfImage.TabIndex = 6;
        this.lbLetterListOfImage.Text = StringResources.Get(206036507);
        // 
        // pbLetterListOfImage
        // 
        this.pbLetterListOfImage.Image = ((Image)(resources.GetObject(StringResources.Get(206036527))));
        this.pbLetterListOfImage.Location = new Point(7, 2);
        this.pbLetterListOfImage.Name = StringResources.Get(206036551);
        this.pbLetterListOfImage.Size = new Size(20, 20);
        this.pbLetterListOfImage.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pbLetterListOfImage.TabIndex = 5;
        this.pbLetterListOfImage.TabStop = false;
        // 
        // lvLetterBarcodeImage
        // 
        this.lvLetterBarcodeImage.AllowDrop = true;
        this.lvLetterBarcodeImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.lvLetterBarcodeImage.LargeImageList = this.imageListBarcodeImage;
        this.lvLetterBarcodeImage.Location = new Point(0, 22);
        this.lvLetterBarcodeImage.MultiSelect = false;
        this.lvLetterBarcodeImage.Name = StringResources.Get(206039653);
        this.lvLetterBarcodeImage.Size = new Size(791, 85);
        this.lvLetterBarcodeImage.SmallImageList = this.imageListBarcodeImage;
        this.lvLetterBarcodeImage.TabIndex = 0;
        this.lvLetterBarcodeImage.UseCompatibleStateImageBehavior = false;
        this.lvLetterBarcodeImage.DoubleClick += new EventHandler(this.OnDoubleClickImageViewer);
        this.lvLetterBarcodeImage.KeyUp += new KeyEventHandler(this.OnKeyUpImageViewer);
        // 
        // RecordEditorForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(1084, 612);
        this.Controls.Add(this.pnlCenter);
        this.Controls.Add(this.pnlTop);
        this.Icon = ((Icon)(resources.GetObject(StringResources.Get(206023828))));
        this.Name = StringResources.Get(206036569);
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.Get(206036588);
        this.Load += new EventHandler(this.OnLoad);
        this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
        this.Resize += new EventHandler(this.OnResizePanelBlocker);
        this.pnlTop.ResumeLayout(false);
        this.pnlTop.PerformLayout();
        this.pnlCenter.Panel1.ResumeLayout(false);
        this.pnlCenter.Panel2.ResumeLayout(false);
        this.pnlCenter.ResumeLayout(false);
        this.pnlLeft.ResumeLayout(false);
        this.pnlLeft.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picFormData)).EndInit();
        this.pnlTopLeft.ResumeLayout(false);
        this.pnlTopLeft.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picAddPersonContact)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picRefreshArchivesPerson)).EndInit();
        this.pnlAdditionalLocation.ResumeLayout(false);
        this.pnlAdditionalLocation.PerformLayout();
        this.tabFileLetter.ResumeLayout(false);
        this.tabLocationFileLetterIn.ResumeLayout(false);
        this.tabLocationFileLetterIn.PerformLayout();
        this.tabFileLetterServer.ResumeLayout(false);
        this.tabFileLetterServer.PerformLayout();
        this.tabTabLocationFileLetterTemp.ResumeLayout(false);
        this.tabLetterSenderPersonNameListOut.ResumeLayout(false);
        this.tabLetterSenderPersonNameOut.ResumeLayout(false);
        this.tabLetterSenderPersonNameOut.PerformLayout();
        this.tabLetterSenderPersonNameOutTemp.ResumeLayout(false);
        this.pnlLocationArchivesTop.ResumeLayout(false);
        this.pnlLocationArchivesTop.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picRefreshPersonName)).EndInit();
        this.tabLetterSenderPersonNameList.ResumeLayout(false);
        this.tabLetterSenderPersonName.ResumeLayout(false);
        this.tabLetterSenderPersonName.PerformLayout();
        this.tabLetterSenderPersonNameTemp.ResumeLayout(false);
        this.tabLetterSenderCategory.ResumeLayout(false);
        this.tabLetterSenderCategory.PerformLayout();
        this.pnlBottom.ResumeLayout(false);
        this.pnlImageViewer.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pbLetterImage)).EndInit();
        this.pnlLetterImageNotFound.ResumeLayout(false);
        this.pnlLetterImageNotFound.PerformLayout();
        this.pnlLocationButtom.ResumeLayout(false);
        this.grpImageRemarks.ResumeLayout(false);
        this.grpImageRemarks.PerformLayout();
        this.grpImageSource.ResumeLayout(false);
        this.grpImageSource.PerformLayout();
        this.pnlImageHeader.ResumeLayout(false);
        this.pnlImageHeader.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbLetterImageIcon)).EndInit();
        this.pnlImageList.ResumeLayout(false);
        this.pnlImageList.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbLetterListOfImage)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Caption label inside pnlLocationArchivesTop; it is created and placed in InitializeComponent
    /// like the controls declared above.
    /// </summary>
    private Label lblGroup;

    #endregion

    #region Database Connection

    /// <summary>
    /// Opens the shared connection from the configured connection string and binds dbCommand and
    /// myDa to it. On failure the error is shown and logged and mIsConnected is false. dbCommand
    /// and myDa then keep whatever they held before, which is null when this runs from OnLoad.
    /// </summary>
    private void OpenDbConnection()
    {
        try
        {
            this.dbGlobalConnection = new MySqlConnection(AppConstants.DbSettings.GetConnectionString());
            this.dbGlobalConnection.Open();

            this.dbCommand = new MySqlCommand();
            this.dbCommand.Connection = this.dbGlobalConnection;

            this.myDa = new MySqlDataAdapter();
            this.myDa.SelectCommand = this.dbCommand;

            // Set only after Open has succeeded and both command objects exist.
            this.mIsConnected = true;
        }
        catch (Exception ex)
        {
            this.mIsConnected = false;
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(206036610), ex.Message, ex);
        }
    }

    /// <summary>
    /// Called when the form closes. It returns when no connection was ever created, and a failure
    /// to close is only logged, so closing the form is never blocked.
    /// </summary>
    private void CloseDbConnection()
    {
        if (this.dbGlobalConnection == null)
            return;

        try
        {
            this.dbGlobalConnection.Close();
        }
        catch (Exception ex)
        {
            Logger.WriteLogWithException(StringResources.Get(206036650), ex.Message, ex);
        }
    }

    /// <summary>
    /// Runs a looked-up statement through dbCommand so the idle connection is used. Success sets
    /// mIsConnected back to true, so a later tick can re-enable the loaders after a failure. A
    /// failure clears the flag and logs and shows the error.
    /// </summary>
    private void KeepConnectionAlive()
    {
        try
        {
            this.dbCommand.CommandText = StringResources.Get(205988856);
            this.dbCommand.ExecuteNonQuery();
            this.mIsConnected = true;
        }
        catch (Exception ex)
        {
            this.mIsConnected = false;
            Logger.WriteLogWithException(StringResources.Get(205988365), ex.Message, ex);
            MessageDialogs.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// A Windows Forms timer raises Tick on the thread that owns the form, so the keep-alive query
    /// runs on the UI thread between user actions.
    /// </summary>
    private void tmrEdit_Tick(object sender, EventArgs e)
    {
        this.KeepConnectionAlive();
    }

    /// <summary>
    /// The shared connection is closed on every close, whether it follows a save, a cancel or the
    /// window's close button.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        this.CloseDbConnection();
    }

    #endregion

    #region Event Load

    /// <summary>
    /// Prepares the form in a fixed order. The connection must be open before InitializeControls,
    /// whose archives person query uses it. The incoming lists load because the relation combo
    /// starts at index 0. LoadLetter runs last because it selects items in combos and lists that
    /// the earlier steps filled.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
        if (this.mLetterID != 0)
        {
            // An existing letter gets its own window text and a title built from the passed title
            // plus a looked-up suffix.
            this.Text = StringResources.Get(206036693);
            this.lbFormTitle.Text = this.mTitle + StringResources.Get(206036715);
        }

        // Maximizing first lets the centering steps that follow use the final panel sizes.
        this.WindowState = FormWindowState.Maximized;
        this.OpenDbConnection();
        this.InitializeControls();
        this.LoadIncomingLists();
        this.OnLocationImageViewer();
        this.LocationArrangements();

        // The outgoing panel is moved onto the incoming panel's position and hidden, so the two
        // share one place and OnChangedRelationCode shows only one of them. 780 is the height used
        // while the incoming panel is visible.
        this.pnlTopLeft.Height = 780;
        this.pnlAdditionalLocation.Location = this.pnlLocationArchivesTop.Location;
        this.pnlAdditionalLocation.Visible = false;

        // Only an existing letter is read back; a new letter keeps the defaults set above.
        if (this.mLetterID != 0)
        {
            this.LoadLetter();
        }
    }

    #endregion

    #region Initialize Controls

    /// <summary>
    /// Fills the fixed combos with handlers muted. Letter types must be filled before
    /// InitializeArchivesPersonName, whose query is formatted with cbLetterType.Text. When
    /// connected, that call clears mIsLoading itself, so the later steps run with handlers active.
    /// Setting the view mode to 0 then draws the empty viewer through OnChangedViewImageMode.
    /// </summary>
    private void InitializeControls()
    {
        this.mIsLoading = true;
        this.InitializeRelationCodes();
        this.InitializeLetterTypes();
        // Day 0 asks InitializeDays to select today, because the current year and month are the
        // ones shown.
        this.InitializeDate(DatabaseStatistics.GetCurrentYear(), DatabaseStatistics.GetCurrentMonth(), 0);
        this.InitializeArchivesPersonName();
        this.InitializeLetterDocumentTypes();
        this.cbViewImageMode.SelectedIndex = 0;
        this.mIsLoading = false;
    }

    /// <summary>
    /// Two fixed entries: index 0, the incoming item, and index 1, the outgoing item. The rest of
    /// the form tests SelectedIndex 0 or 1, and LoadLetter compares the stored relation code with
    /// the first item's looked-up value.
    /// </summary>
    private void InitializeRelationCodes()
    {
        this.cbRelationCode.Items.Clear();

        var incoming = new ComboItem();
        incoming.SetValue(StringResources.Get(206025295));
        incoming.SetText(StringResources.Get(206025302));
        this.cbRelationCode.Items.Add(incoming);

        var outgoing = new ComboItem();
        outgoing.SetValue(StringResources.Get(206025314));
        outgoing.SetText(StringResources.Get(206025324));
        this.cbRelationCode.Items.Add(outgoing);

        // Selecting index 0 raises OnChangedRelationCode, which returns because InitializeControls
        // has set mIsLoading.
        this.cbRelationCode.SelectedIndex = 0;
    }

    /// <summary>
    /// Lists the tags from the record set. With none, nothing is selected, the queries are
    /// formatted with empty text, and HaveTextBoxValid refuses to save.
    /// </summary>
    private void InitializeLetterTypes()
    {
        this.cbLetterType.Items.Clear();

        foreach (string tag in this.mRecordSet.GetTags())
        {
            this.cbLetterType.Items.Add(tag);
        }

        if (this.cbLetterType.Items.Count > 0)
            this.cbLetterType.SelectedIndex = 0;
    }

    /// <summary>
    /// Fills years from AppConstants.ApplicationInfo.BaseYear through the current year, plus the
    /// twelve month names, then selects the year and month. month must be 1 to 12 because it
    /// becomes SelectedIndex month - 1, so month 5 selects index 4. Changing the year or month
    /// raises the date handlers, which rebuild days with day 0, so the final InitializeDays(day)
    /// call decides the day.
    /// </summary>
    private void InitializeDate(int year, int month, int day)
    {
        this.cbDateYear.Items.Clear();

        for (var y = AppConstants.ApplicationInfo.BaseYear; y <= DatabaseStatistics.GetCurrentYear(); y++)
        {
            this.cbDateYear.Items.Add(y);
        }

        this.cbDateYear.Text = year.ToString();

        this.cbDateMonth.Items.Clear();

        for (var m = 1; m <= 12; m++)
        {
            this.cbDateMonth.Items.Add(DateTimeHelper.MonthName(m));
        }

        this.cbDateMonth.SelectedIndex = month - 1;
        this.InitializeDays(day);
    }

    /// <summary>
    /// Rebuilds the day list for the selected year and month, so the count follows GetDaysInMonth.
    /// A nonzero day selects index day - 1, so day 15 selects index 14, and day must not exceed the
    /// count. Day 0 selects today in the current month and the first day otherwise.
    /// </summary>
    private void InitializeDays(int day)
    {
        this.cbDateDay.Items.Clear();

        var days = DateTimeHelper.GetDaysInMonth(Convert.ToInt32(this.cbDateYear.Text), this.cbDateMonth.SelectedIndex + 1);

        for (var d = 1; d <= days; d++)
        {
            this.cbDateDay.Items.Add(d);
        }

        if (day != 0)
        {
            this.cbDateDay.SelectedIndex = day - 1;
            return;
        }

        // Today is selected only when both the year and the month shown are the current ones.
        if (Convert.ToInt32(this.cbDateYear.Text) == DatabaseStatistics.GetCurrentYear() &&
            this.cbDateMonth.SelectedIndex + 1 == DatabaseStatistics.GetCurrentMonth())
        {
            this.cbDateDay.SelectedIndex = DatabaseStatistics.GetCurrentDay() - 1;
            return;
        }

        this.cbDateDay.SelectedIndex = 0;
    }

    /// <summary>
    /// Loads the archives persons of the selected letter type. The looked-up query gets
    /// cbLetterType.Text through string.Format. Each row becomes a ComboItem with a name as text
    /// and an integer id as value, and the first item is selected. On success it leaves mIsLoading
    /// false, whatever its value on entry.
    /// </summary>
    private void InitializeArchivesPersonName()
    {
        if (!this.mIsConnected)
            return;

        try
        {
            var sql = StringResources.Get(206025339);
            sql = string.Format(sql, this.cbLetterType.Text);

            this.myDa.SelectCommand.CommandText = sql;

            var data = new DataTable();
            this.myDa.Fill(data);

            this.mIsLoading = true;
            this.cbArchivesPersonName.Items.Clear();

            foreach (DataRow row in data.Rows)
            {
                var item = new ComboItem();
                item.SetText(Convert.ToString(row[StringResources.Get(206026019)]));
                item.SetValue(Convert.ToInt32(row[StringResources.Get(206026473)]));
                this.cbArchivesPersonName.Items.Add(item);
            }

            if (this.cbArchivesPersonName.Items.Count > 0)
                this.cbArchivesPersonName.SelectedIndex = 0;

            this.mIsLoading = false;
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(206036226), ex.Message, ex);
        }
    }

    /// <summary>
    /// Three fixed document types, with index 1 selected. Saving stores SelectedIndex + 1 and
    /// LoadLetter selects docType - 1, so the position in this combo is what gets stored: the third
    /// item is saved as 3.
    /// </summary>
    private void InitializeLetterDocumentTypes()
    {
        this.cbDocType.Items.Clear();

        var first = new ComboItem();
        first.SetValue(1);
        first.SetText(StringResources.Get(206032005));
        this.cbDocType.Items.Add(first);

        var second = new ComboItem();
        second.SetValue(2);
        second.SetText(StringResources.Get(206032024));
        this.cbDocType.Items.Add(second);

        var third = new ComboItem();
        third.SetValue(2);
        third.SetText(StringResources.Get(206032038));
        this.cbDocType.Items.Add(third);

        this.cbDocType.SelectedIndex = 1;
    }

    /// <summary>
    /// Fills cbPersonName for the letter type without selecting anything. The combo is editable, so
    /// a typed name that matches no item is accepted; SaveLetterContactPerson finds or creates that
    /// person when saving.
    /// </summary>
    private void InitializeLetterPersonName()
    {
        if (!this.mIsConnected)
            return;

        try
        {
            var sql = StringResources.Get(206036264);
            sql = string.Format(sql, this.cbLetterType.Text);

            this.myDa.SelectCommand.CommandText = sql;

            var data = new DataTable();
            this.myDa.Fill(data);

            this.mIsLoading = true;
            this.cbPersonName.Items.Clear();

            foreach (DataRow row in data.Rows)
            {
                var item = new ComboItem();
                item.SetText(Convert.ToString(row[StringResources.Get(206026073)]));
                item.SetValue(Convert.ToInt32(row[StringResources.Get(206026473)]));
                this.cbPersonName.Items.Add(item);
            }

            this.mIsLoading = false;
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(206036426), ex.Message, ex);
        }
    }

    /// <summary>
    /// Builds the incoming sender list. One query returns sender id and name, then a second query
    /// per sender returns detail rows whose first columns are joined into the tooltip text. For a
    /// sender with two detail rows, the text is the first value, the separator, then the second
    /// value. Replacing the items drops all check marks, which OnRefreshLetterSenders restores.
    /// </summary>
    private void InitializeLetterSenders()
    {
        if (!this.mIsConnected)
            return;

        try
        {
            var sql = StringResources.Get(206036464);
            sql = string.Format(sql, this.cbLetterType.Text);

            this.myDa.SelectCommand.CommandText = sql;

            var data = new DataTable();
            this.myDa.Fill(data);

            var entries = new List<ListEntry>();

            foreach (DataRow row in data.Rows)
            {
                var senderId = Convert.ToInt32(row[0]);
                var senderName = Convert.ToString(row[1]);

                sql = StringResources.Get(206036115);
                sql = string.Format(sql, senderId);
                this.myDa.SelectCommand.CommandText = sql;

                var details = new DataTable();
                this.myDa.Fill(details);

                var detailText = string.Empty;

                foreach (DataRow detail in details.Rows)
                {
                    // The separator goes only between values, so a single detail row gives just
                    // its value and no rows give an empty text.
                    if (detailText != string.Empty)
                        detailText += StringResources.Get(206022293);

                    detailText = string.Concat(detailText, detail[0]);
                }

                entries.Add(new ListEntry(senderName, detailText, senderId));
            }

            this.clLetterSenderPersonName.Items.Clear();
            this.clLetterSenderPersonName.Items.AddRange(entries.ToArray());
        }
        catch (Exception ex)
        {
            Logger.WriteLogWithException(StringResources.Get(206035776), ex.Message, ex);
            MessageDialogs.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Fills the category check list for the letter type, taking the value from each row's first
    /// column and the text from its second.
    /// </summary>
    private void InitializeLetterCategories()
    {
        if (!this.mIsConnected)
            return;

        try
        {
            var sql = StringResources.Get(206035818);
            sql = string.Format(sql, this.cbLetterType.Text);

            this.myDa.SelectCommand.CommandText = sql;

            var data = new DataTable();
            this.myDa.Fill(data);

            // New letters start with every category checked. When editing, they start unchecked so
            // that LoadLetterCategories checks only the stored ones.
            var checkState = this.mLetterID != 0 ? CheckState.Unchecked : CheckState.Checked;

            this.chkLetterCategory.Items.Clear();

            foreach (DataRow row in data.Rows)
            {
                var item = new ComboItem();
                item.SetValue(Convert.ToString(row[0]));
                item.SetText(Convert.ToString(row[1]));
                this.chkLetterCategory.Items.Add(item);
                this.chkLetterCategory.SetItemCheckState(this.chkLetterCategory.Items.Count - 1, checkState);
            }
        }
        catch (Exception ex)
        {
            Logger.WriteLogWithException(StringResources.Get(206035519), ex.Message, ex);
            MessageDialogs.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Same pattern as InitializeLetterCategories, for the outgoing collections list. Everything is
    /// checked for a new letter and nothing when editing, where LoadLocationCollections checks the
    /// stored entries.
    /// </summary>
    private void InitializeLocationCollections()
    {
        if (!this.mIsConnected)
            return;

        try
        {
            var sql = StringResources.Get(206035556);
            sql = string.Format(sql, this.cbLetterType.Text);

            this.myDa.SelectCommand.CommandText = sql;

            var data = new DataTable();
            this.myDa.Fill(data);

            var checkState = this.mLetterID != 0 ? CheckState.Unchecked : CheckState.Checked;

            this.clLocationCollections.Items.Clear();

            foreach (DataRow row in data.Rows)
            {
                var item = new ComboItem();
                item.SetValue(Convert.ToString(row[0]));
                item.SetText(Convert.ToString(row[1]));
                this.clLocationCollections.Items.Add(item);
                this.clLocationCollections.SetItemCheckState(this.clLocationCollections.Items.Count - 1, checkState);
            }
        }
        catch (Exception ex)
        {
            Logger.WriteLogWithException(StringResources.Get(206035259), ex.Message, ex);
            MessageDialogs.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Fills the file-letter location list for the letter type and checks the row whose id equals
    /// selectedId. Every caller passes 0, so nothing is checked unless a row has id 0.
    /// OnCategorySaved and the refresh handler check items afterwards.
    /// </summary>
    private void InitializeLocationFileLetter(int selectedId)
    {
        if (!this.mIsConnected)
            return;

        try
        {
            var sql = StringResources.Get(206035295);
            sql = string.Format(sql, this.cbLetterType.Text);

            this.myDa.SelectCommand.CommandText = sql;

            var data = new DataTable();
            this.myDa.Fill(data);

            this.chkLocationFileLetterIn.Items.Clear();

            foreach (DataRow row in data.Rows)
            {
                var item = new ComboItem();
                item.SetText(Convert.ToString(row[StringResources.Get(206026084)]));
                item.SetValue(Convert.ToInt32(row[StringResources.Get(206026473)]));
                this.chkLocationFileLetterIn.Items.Add(item);

                if (Convert.ToInt32(row[StringResources.Get(206026473)]) == selectedId)
                {
                    var index = this.chkLocationFileLetterIn.Items.Count - 1;
                    this.chkLocationFileLetterIn.SetItemChecked(index, true);
                }
            }
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(206034944), ex.Message, ex);
        }
    }

    /// <summary>
    /// Shared loader for the two outgoing ListEntry lists. It runs the same sender and detail
    /// queries as InitializeLetterSenders, so clLetterSenderOut and clLocationFileLetter show the
    /// same rows, each with its own check marks.
    /// </summary>
    private void InitializeSenderList(HoverToolTipListBox list)
    {
        if (!this.mIsConnected)
            return;

        try
        {
            var sql = StringResources.Get(206036464);
            sql = string.Format(sql, this.cbLetterType.Text);

            this.myDa.SelectCommand.CommandText = sql;

            var data = new DataTable();
            this.myDa.Fill(data);

            var entries = new List<ListEntry>();

            foreach (DataRow row in data.Rows)
            {
                var senderId = Convert.ToInt32(row[0]);
                var senderName = Convert.ToString(row[1]);

                sql = StringResources.Get(206036115);
                sql = string.Format(sql, senderId);
                this.myDa.SelectCommand.CommandText = sql;

                var details = new DataTable();
                this.myDa.Fill(details);

                var detailText = string.Empty;

                foreach (DataRow detail in details.Rows)
                {
                    if (detailText != string.Empty)
                        detailText += StringResources.Get(206022293);

                    detailText = string.Concat(detailText, detail[0]);
                }

                entries.Add(new ListEntry(senderName, detailText, senderId));
            }

            list.Items.Clear();
            list.Items.AddRange(entries.ToArray());
        }
        catch (Exception ex)
        {
            Logger.WriteLogWithException(StringResources.Get(206034986), ex.Message, ex);
            MessageDialogs.ShowError(ex.Message);
        }
    }

    private void InitializeFileLetterServers()
    {
        this.InitializeSenderList(this.clLocationFileLetter);
    }

    private void InitializeLetterSendersOut()
    {
        this.InitializeSenderList(this.clLetterSenderOut);
    }

    /// <summary>
    /// Reloads the three incoming lists for the current letter type with handlers muted; each
    /// loader returns at once when not connected. The temporary sender list is not touched.
    /// </summary>
    private void LoadIncomingLists()
    {
        this.mIsLoading = true;
        this.InitializeLetterPersonName();
        this.InitializeLetterSenders();
        this.InitializeLetterCategories();
        this.mIsLoading = false;
    }

    /// <summary>
    /// Outgoing counterpart of LoadIncomingLists. The temporary picker lists are not touched, so
    /// their entries survive a change of letter type.
    /// </summary>
    private void LoadOutgoingLists()
    {
        this.mIsLoading = true;
        this.InitializeLetterSendersOut();
        this.InitializeFileLetterServers();
        this.InitializeLocationFileLetter(0);
        this.InitializeLocationCollections();
        this.mIsLoading = false;
    }

    #endregion

    #region Deleting Image From Barcodelist

    /// <summary>
    /// Deletes the focused thumbnail on the Delete key after confirmation. The list item and the
    /// image-list entry at the same position are removed. The PhotoEntry found through the item's
    /// Tag is only marked inactive, so SaveImage skips it and the other Tags stay valid.
    /// </summary>
    private void OnKeyUpImageViewer(object sender, KeyEventArgs e)
    {
        var lv = (ListView)sender;
        if (!lv.Focused || lv.FocusedItem == null) return;
        if (e.KeyCode != Keys.Delete) return;

        var result = MessageDialogs.ShowConfirm(StringResources.Get(206035027));
        if (result == DialogResult.Cancel) return;

        var objIndex = lv.FocusedItem.Index;
        var objIndexList = Convert.ToInt32(lv.Items[objIndex].Tag);

        // Item and image-list entry are removed at the same index because, up to now, item i has
        // always shown image i.
        lv.Items.RemoveAt(objIndex);
        this.imageListBarcodeImage.Images.RemoveAt(objIndex);
        this.LetterImages[objIndexList].IsActive = false;

        // The later thumbnails moved up one place in the image list.
        for (var i = objIndex; i < lv.Items.Count; i++)
            lv.Items[i].ImageIndex = i;
    }

    #endregion

    #region Resize Panel Blocker

    private void OnResizePanelBlocker(object sender, EventArgs e)
    {
        this.RefreshLayout();
    }

    public void RefreshLayout()
    {
    }

    /// <summary>
    /// The no-image hint is re-centered whenever the viewer changes size.
    /// </summary>
    private void OnResizeImageViewer(object sender, EventArgs e)
    {
        this.OnLocationImageViewer();
    }

    /// <summary>
    /// Centers the no-image hint inside the viewer panel, using 0 on any axis where the hint is
    /// larger. With the sizes set in InitializeComponent, a 599 by 433 viewer and a 552 by 100 hint
    /// give x = 23 and y = 166 after integer division.
    /// </summary>
    private void OnLocationImageViewer()
    {
        var x = 0;
        var y = 0;

        if (this.pnlLetterImageNotFound.Width <= this.pnlImageViewer.Width)
        {
            x = (this.pnlImageViewer.Width - this.pnlLetterImageNotFound.Width) / 2;
        }

        if (this.pnlLetterImageNotFound.Height <= this.pnlImageViewer.Height)
        {
            y = (this.pnlImageViewer.Height - this.pnlLetterImageNotFound.Height) / 2;
        }

        this.pnlLetterImageNotFound.Location = new Point(x, y);
    }

    #endregion

    #region Change ComboBox Item

    /// <summary>
    /// Switches between the incoming and outgoing panels and reloads the lists of the chosen side;
    /// the taller 1070 height leaves room for the outgoing panel. The handler is ignored while
    /// mIsLoading is set, which lets InitializeControls and LoadLetter change the relation without
    /// a reload.
    /// </summary>
    private void OnChangedRelationCode(object sender, EventArgs e)
    {
        if (this.mIsLoading)
            return;

        this.pnlAdditionalLocation.Visible = this.cbRelationCode.SelectedIndex == 1;
        this.pnlLocationArchivesTop.Visible = !this.pnlAdditionalLocation.Visible;
        this.pnlTopLeft.Height = this.pnlLocationArchivesTop.Visible ? 780 : 1070;

        if (this.cbRelationCode.SelectedIndex == 0)
        {
            this.LoadIncomingLists();
            return;
        }

        this.LoadOutgoingLists();
    }

    /// <summary>
    /// All list queries are formatted with the letter type text, so a new type reloads the archives
    /// persons and the lists of the current relation. Check marks in the rebuilt lists are lost.
    /// </summary>
    private void OnChangedLetterType(object sender, EventArgs e)
    {
        if (this.mIsLoading)
            return;

        this.InitializeArchivesPersonName();

        if (this.cbRelationCode.SelectedIndex == 0)
        {
            this.LoadIncomingLists();
            return;
        }

        this.LoadOutgoingLists();
    }

    /// <summary>
    /// Day 0 makes InitializeDays select today in the current month and the first day otherwise, so
    /// the earlier day choice is not kept.
    /// </summary>
    private void OnChangedDateYear(object sender, EventArgs e)
    {
        this.InitializeDays(0);
    }

    private void OnChangedDateMonth(object sender, EventArgs e)
    {
        this.InitializeDays(0);
    }

    /// <summary>
    /// Redraws the image already in the viewer with the newly chosen sizing mode; with no image, it
    /// just shows the hint.
    /// </summary>
    private void OnChangedViewImageMode(object sender, EventArgs e)
    {
        if (this.mIsLoading)
            return;

        this.ShowLetterImage(this.pbLetterImage.Image);
    }

    #endregion

    #region Panel Clicks

    /// <summary>
    /// A click on empty panel space moves focus to pnlLeft, away from the input control that had
    /// it.
    /// </summary>
    private void OnClickPanelTopLeft(object sender, EventArgs e)
    {
        this.pnlLeft.Focus();
    }

    private void OnClickPanelLocationArchives(object sender, EventArgs e)
    {
        this.pnlLeft.Focus();
    }

    private void OnClickPanelAdditionalLocation(object sender, EventArgs e)
    {
        this.pnlLeft.Focus();
    }

    /// <summary>
    /// Clicks on the image or on the viewer background give focus to the viewer panel.
    /// </summary>
    private void OnClickLetterImage(object sender, EventArgs e)
    {
        this.pnlImageViewer.Focus();
    }

    private void OnClickImageViewer(object sender, EventArgs e)
    {
        this.pnlImageViewer.Focus();
    }

    #endregion

    #region Saving Letter Editing

    /// <summary>
    /// Checks the form in a fixed order and stops at the first problem, showing a message and
    /// mostly focusing the control concerned. Title and remarks must pass InputValidator with a
    /// length of 3 to 100. The incoming side needs a contact person name of that length and one
    /// checked sender in either sender list. The outgoing side needs a sender and a file location
    /// in any of their lists. The last step asks for confirmation, and only OK returns true.
    /// </summary>
    private bool HaveTextBoxValid()
    {
        // Without letter types the queries have no type. Without an archives person,
        // AddOrModifyLetter could not read the selected item's id.
        if (this.cbLetterType.Items.Count == 0)
        {
            MessageDialogs.ShowError(StringResources.Get(206035070));
            this.cbLetterType.Focus();
            return false;
        }

        if (this.cbArchivesPersonName.Items.Count == 0)
        {
            MessageDialogs.ShowError(StringResources.Get(206035105));
            this.cbArchivesPersonName.Focus();
            return false;
        }

        var valid = InputValidator.ValidateTextBoxLength(this.txtLetterTitle, 3, 100) &&
                    InputValidator.ValidateTextBoxLength(this.txtRemarks, 3, 100);

        if (!valid)
            return false;

        if (this.cbRelationCode.SelectedIndex == 0)
        {
            if (!InputValidator.ValidateComboBoxLength(this.cbPersonName, 3, 100))
                return false;

            if (this.clLetterSenderPersonName.CheckedItems.Count == 0 && this.chkLetterSender.CheckedItems.Count == 0)
            {
                MessageDialogs.ShowError(StringResources.Get(206035134));
                this.clLetterSenderPersonName.Focus();
                return false;
            }
        }
        else
        {
            if (this.clLetterSenderOut.CheckedItems.Count == 0 && this.chkLetterSenderOut.CheckedItems.Count == 0)
            {
                MessageDialogs.ShowError(StringResources.Get(206035197));
                this.clLetterSenderOut.Focus();
                return false;
            }

            if (this.chkLocationFileLetterIn.CheckedItems.Count == 0 && this.clLocationFileLetter.CheckedItems.Count == 0 && this.chkLocationFileLetterTemp.CheckedItems.Count == 0)
            {
                MessageDialogs.ShowError(StringResources.Get(206034747));
                this.chkLocationFileLetterIn.Focus();
                return false;
            }
        }

        // imageListBarcodeImage holds exactly one entry per active image, because deletion removes
        // from it, so a count of 0 means no image would be saved.
        if (this.imageListBarcodeImage.Images.Count == 0)
        {
            MessageDialogs.ShowError(StringResources.Get(206034809));
            return false;
        }

        // This confirmation is the last gate; OnSaveEditing enqueues the save only when it returns
        // OK.
        var result = MessageDialogs.ShowConfirm(StringResources.Get(206034863));
        return result == DialogResult.OK;
    }

    /// <summary>
    /// Returns the form to a blank new-letter state after a save or a cancel. Text fields, the
    /// temporary picker lists and all image state are cleared. Both the incoming and the outgoing
    /// lists are rebuilt whatever the relation, so the next letter starts with defaults on either
    /// side. Letter type, relation, date and archives person keep their selections.
    /// </summary>
    private void SetForAddNew()
    {
        this.mIsLoading = true;

        this.txtLetterTitle.Text = string.Empty;
        this.txtLetterNumber.Text = string.Empty;
        this.txtRemarks.Text = string.Empty;
        this.txtLetterText.Text = string.Empty;

        // The temporary lists have no loader, so they are emptied here explicitly.
        this.chkLetterSender.Items.Clear();
        this.InitializeLetterPersonName();
        this.InitializeLetterSenders();
        this.InitializeLetterCategories();

        this.chkLetterSenderOut.Items.Clear();
        this.chkLocationFileLetterTemp.Items.Clear();
        this.InitializeLocationFileLetter(0);
        this.InitializeLetterSendersOut();
        this.InitializeFileLetterServers();
        this.InitializeLocationCollections();

        this.txtImageRemarks.Text = string.Empty;
        this.grpImageRemarks.Enabled = false;

        this.imageListBarcodeImage.Images.Clear();
        this.lvLetterBarcodeImage.Items.Clear();
        // Clearing LetterImages together with the image list and the list view keeps Tags and
        // image indices consistent for the next letter.
        this.LetterImages.Clear();
        this.pbLetterImage.Image = null;
        // The picture box shrinks to 10 by 10 and scrolling returns to the origin before the hint
        // is shown and centered again.
        this.pbLetterImage.Width = 10;
        this.pbLetterImage.Height = 10;
        this.pnlImageViewer.VerticalScroll.Value = 0;
        this.pnlImageViewer.HorizontalScroll.Value = 0;
        this.pnlLetterImageNotFound.Visible = true;
        this.OnLocationImageViewer();

        this.mIsLoading = false;
    }

    #endregion

    #region Save Letter

    /// <summary>
    /// Receives the confirmation result from mInvoker. false only shows an information message;
    /// true runs the transactional save.
    /// </summary>
    private void OnSaveConfirmed(bool confirmed)
    {
        if (!confirmed)
        {
            MessageDialogs.ShowInformation(StringResources.Get(206034903));
            return;
        }

        this.OnSaveEditingCallback();
    }

    /// <summary>
    /// Validation, including its confirmation dialog, runs first. The save itself is handed to
    /// mInvoker as a ConfirmCallback and starts only when OnSaveConfirmed receives true. The
    /// handler is ignored while a scan is running.
    /// </summary>
    private void OnSaveEditing(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        if (!this.HaveTextBoxValid())
            return;

        this.mInvoker.Enqueue(this, new ConfirmCallback(this.OnSaveConfirmed));
    }

    /// <summary>
    /// Returns the contact person's id. A picked item gives its value directly. A typed name has
    /// its apostrophes changed to backticks and is escaped with MySqlHelper.EscapeString, then
    /// formatted with the letter type into a lookup query. An existing match returns its id;
    /// otherwise the name is inserted and the scalar result of a follow-up statement is returned as
    /// the new id.
    /// </summary>
    private int SaveLetterContactPerson(ref MySqlCommand myCmd)
    {
        var item = this.cbPersonName.SelectedItem as ComboItem;

        if (item != null)
            return Convert.ToInt32(item.GetValue());

        var personName = MySqlHelper.EscapeString(this.cbPersonName.Text.Trim().Replace('\'', '`'));

        var sql = StringResources.Get(206034439);
        sql = string.Format(sql, this.cbLetterType.Text, personName);

        myCmd.CommandText = sql;
        // The reader is closed on both paths before the command runs again, since a MySQL
        // connection allows only one open data reader at a time.
        var myReader = myCmd.ExecuteReader();

        if (myReader.Read())
        {
            var personID = Convert.ToInt32(myReader[0]);
            myReader.Close();

            return personID;
        }

        myReader.Close();

        sql = StringResources.Get(206034578);
        sql = string.Format(sql, this.cbLetterType.Text, personName);

        myCmd.CommandText = sql;
        myCmd.ExecuteNonQuery();

        // The same statement text follows the insert in AddOrModifyLetter. Its result is used as
        // the id of the row just inserted, so it must run on this command and transaction straight
        // after the insert.
        sql = StringResources.Get(206027749);
        myCmd.CommandText = sql;

        return Convert.ToInt32(myCmd.ExecuteScalar());
    }

    /// <summary>
    /// Writes the letter row and returns its id. A new letter uses the insert statement; an
    /// existing one uses the update text with mLetterID appended. The same ten named parameters are
    /// filled either way before the statement runs. For a new letter, the parameters are then
    /// cleared and the id is read with the follow-up statement also used for new persons.
    /// </summary>
    private int AddOrModifyLetter(ref MySqlCommand myCmd)
    {
        string sql;

        if (this.mLetterID == 0)
        {
            sql = StringResources.Get(206034207);
        }
        else
        {
            sql = StringResources.Get(206033939) + this.mLetterID;
        }

        myCmd.CommandText = sql;

        // The command object is reused for every step of the save, so parameters left by an
        // earlier step are removed before these ten are added.
        myCmd.Parameters.Clear();
        myCmd.Parameters.Add(StringResources.Get(206033689), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033707), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033718), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033735), MySqlDbType.DateTime);
        myCmd.Parameters.Add(StringResources.Get(206033748), MySqlDbType.Int32);
        myCmd.Parameters.Add(StringResources.Get(206033766), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033781), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033792), MySqlDbType.Text);
        myCmd.Parameters.Add(StringResources.Get(206033811), MySqlDbType.Text);
        myCmd.Parameters.Add(StringResources.Get(206033829), MySqlDbType.VarString);

        // The date is rebuilt from the combos: the year from the year text, the month from index +
        // 1 and the day from the day text. Month index 4 and day text 9 give the ninth day of the
        // fifth month.
        var year = Convert.ToInt32(this.cbDateYear.Text);
        var month = this.cbDateMonth.SelectedIndex + 1;
        var day = Convert.ToInt32(this.cbDateDay.Text);

        myCmd.Parameters[StringResources.Get(206033689)].Value = this.cbLetterType.Text;
        myCmd.Parameters[StringResources.Get(206033707)].Value = this.txtLetterNumber.Text;
        myCmd.Parameters[StringResources.Get(206033718)].Value = this.txtLetterTitle.Text;
        myCmd.Parameters[StringResources.Get(206033735)].Value = new DateTime(year, month, day);
        // HaveTextBoxValid ensured the archives combo has items, and both
        // InitializeArchivesPersonName and SelectArchivesPerson select one when items exist, so
        // SelectedItem is set here.
        myCmd.Parameters[StringResources.Get(206033748)].Value = ((ComboItem)this.cbArchivesPersonName.SelectedItem).GetValue();
        myCmd.Parameters[StringResources.Get(206033766)].Value = ((ComboItem)this.cbRelationCode.SelectedItem).GetValue();
        myCmd.Parameters[StringResources.Get(206033781)].Value = this.cbDocType.SelectedIndex + 1;
        myCmd.Parameters[StringResources.Get(206033792)].Value = this.txtRemarks.Text.Trim();
        myCmd.Parameters[StringResources.Get(206033811)].Value = this.txtLetterText.Text.Trim();
        // The user name is stored as null when the record set's name equals a looked-up value, and
        // as the name itself otherwise; SaveImage applies the same rule.
        myCmd.Parameters[StringResources.Get(206033829)].Value =
            this.mRecordSet.GetName().Equals(StringResources.Get(206033842)) ? null : this.mRecordSet.GetName();

        // The scalar result is discarded; for a new letter, only the follow-up statement below
        // produces the id.
        myCmd.ExecuteScalar();

        // An update keeps its id, so no read-back is needed.
        if (this.mLetterID != 0)
            return this.mLetterID;

        sql = StringResources.Get(206027749);
        myCmd.Parameters.Clear();
        myCmd.CommandText = sql;

        return Convert.ToInt32(myCmd.ExecuteScalar());
    }

    /// <summary>
    /// Resolves or creates the contact person, then links it to the letter with a formatted
    /// statement carrying both ids.
    /// </summary>
    private void SaveLetterContact(int letterID, ref MySqlCommand myCmd)
    {
        var personID = this.SaveLetterContactPerson(ref myCmd);

        var sql = StringResources.Get(206033854);
        sql = string.Format(sql, letterID, personID);

        myCmd.CommandText = sql;
        myCmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Writes one link row per checked entry in the server sender list, with both ids formatted
    /// into the looked-up statement.
    /// </summary>
    private void SaveLetterSenders(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ListEntry entry in this.clLetterSenderPersonName.CheckedItems)
        {
            var value = entry.GetValue();
            myCmd.CommandText = string.Format(StringResources.Get(206033421), letterID, value);
            myCmd.ExecuteNonQuery();
        }
    }

    private void SaveLetterSendersOut(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ListEntry entry in this.clLetterSenderOut.CheckedItems)
        {
            var value = entry.GetValue();
            myCmd.CommandText = string.Format(StringResources.Get(206033505), letterID, value);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes one row per checked entry in the temporary sender list. Each value has the form
    /// category, separator, code, as built by OnLetterSenderAdded and LoadTempSenders. The value is
    /// split, and the category chooses which code column the statement names.
    /// </summary>
    private void SaveTempSenders(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ComboItem objSelect in this.chkLetterSender.CheckedItems)
        {
            var value = objSelect.GetValue().ToString();
            var arr = value.Split(new[] { StringResources.Get(206016794) }, StringSplitOptions.RemoveEmptyEntries);

            // RemoveEmptyEntries drops empty parts. A value with an empty category or code, or
            // with the separator inside the code, therefore gives a length other than 2 and is
            // skipped without an error.
            if (arr.Length != 2)
                continue;

            var category = arr[0];
            var code = arr[1];
            var codeColumn = category.Equals(StringResources.Get(206033588)) ? StringResources.Get(206015419) : StringResources.Get(206015440);

            myCmd.CommandText = string.Format(StringResources.Get(206033596), letterID, codeColumn, code, category);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Outgoing copy of SaveTempSenders for chkLetterSenderOut, using a different looked-up
    /// statement.
    /// </summary>
    private void SaveTempSendersOut(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ComboItem objSelect in this.chkLetterSenderOut.CheckedItems)
        {
            var value = objSelect.GetValue().ToString();
            var arr = value.Split(new[] { StringResources.Get(206016794) }, StringSplitOptions.RemoveEmptyEntries);

            if (arr.Length != 2)
                continue;

            var category = arr[0];
            var code = arr[1];
            var codeColumn = category.Equals(StringResources.Get(206033588)) ? StringResources.Get(206015419) : StringResources.Get(206015440);

            myCmd.CommandText = string.Format(StringResources.Get(206033177), letterID, codeColumn, code, category);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes one row per checked category, except categories already named by a checked temporary
    /// sender. For category value V, the test looks for the separator followed by V inside each
    /// sender value, so a sender built from any category and code V suppresses the row. It is a
    /// substring test, so a code that only starts with V also matches.
    /// </summary>
    private void SaveLetterCategories(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ComboItem category in this.chkLetterCategory.CheckedItems)
        {
            var value = category.GetValue();
            var suffix = StringResources.Get(206016794) + value;
            var found = false;

            foreach (ComboItem sender in this.chkLetterSender.CheckedItems)
            {
                found = sender.GetValue().ToString().IndexOf(suffix) >= 0;

                if (found)
                    break;
            }

            if (found)
                continue;

            myCmd.CommandText = string.Format(StringResources.Get(206033269), letterID, value);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Same rule as SaveLetterCategories, applied to the collection list and tested against the
    /// temporary outgoing senders.
    /// </summary>
    private void SaveLocationCollections(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ComboItem collection in this.clLocationCollections.CheckedItems)
        {
            var value = collection.GetValue();
            var suffix = StringResources.Get(206016794) + value;
            var found = false;

            foreach (ComboItem sender in this.chkLetterSenderOut.CheckedItems)
            {
                found = sender.GetValue().ToString().IndexOf(suffix) >= 0;

                if (found)
                    break;
            }

            if (found)
                continue;

            myCmd.CommandText = string.Format(StringResources.Get(206033344), letterID, value);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Inserts every active image with one parameterized statement. The parameters are added once
    /// and only their values change per image: letter id, relation code, encoded bytes, width,
    /// height, byte count, source, trimmed caption and user name. Images loaded from the database
    /// are active too and are written again like new ones.
    /// </summary>
    private void SaveImage(int letterID, ref MySqlCommand myCmd)
    {
        myCmd.Parameters.Clear();

        var sql = StringResources.Get(206032910);
        myCmd.CommandText = sql;

        myCmd.Parameters.Add(StringResources.Get(206033129), MySqlDbType.Int32);
        myCmd.Parameters.Add(StringResources.Get(206033766), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033142), MySqlDbType.Blob);
        myCmd.Parameters.Add(StringResources.Get(205991684), MySqlDbType.Int32);
        myCmd.Parameters.Add(StringResources.Get(205991695), MySqlDbType.Int32);
        myCmd.Parameters.Add(StringResources.Get(205991702), MySqlDbType.Int32);
        myCmd.Parameters.Add(StringResources.Get(205991714), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033792), MySqlDbType.VarString);
        myCmd.Parameters.Add(StringResources.Get(206033829), MySqlDbType.VarString);

        var userName = this.mRecordSet.GetName().Equals(StringResources.Get(206033842)) ? null : this.mRecordSet.GetName();
        var relationCode = ((ComboItem)this.cbRelationCode.SelectedItem).GetValue();

        foreach (var item in this.LetterImages)
        {
            if (!item.IsActive)
                continue;

            // The stored size counts the encoded bytes, so width and height describe the picture
            // while the length describes its encoding.
            var imageBytes = ImageHelper.ImageToBytes(item.Picture);

            myCmd.Parameters[StringResources.Get(206033129)].Value = letterID;
            myCmd.Parameters[StringResources.Get(206033766)].Value = relationCode;
            myCmd.Parameters[StringResources.Get(206033142)].Value = imageBytes;
            myCmd.Parameters[StringResources.Get(205991684)].Value = item.Picture.Width;
            myCmd.Parameters[StringResources.Get(205991695)].Value = item.Picture.Height;
            myCmd.Parameters[StringResources.Get(205991702)].Value = imageBytes.Length;
            myCmd.Parameters[StringResources.Get(205991714)].Value = item.Source;
            myCmd.Parameters[StringResources.Get(206033792)].Value = item.Caption.Trim();
            myCmd.Parameters[StringResources.Get(206033829)].Value = userName;

            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes one link row per checked file-letter location, using the location id from the
    /// ComboItem value.
    /// </summary>
    private void SaveFileLetterLocations(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ComboItem objSelect in this.chkLocationFileLetterIn.CheckedItems)
        {
            var value = objSelect.GetValue();
            myCmd.CommandText = string.Format(StringResources.Get(205991728), letterID, value);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes one row per checked entry in the server list of the file-letter tab.
    /// </summary>
    private void SaveFileLetterServers(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ListEntry entry in this.clLocationFileLetter.CheckedItems)
        {
            var value = entry.GetValue();
            myCmd.CommandText = string.Format(StringResources.Get(205991841), letterID, value);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Temporary file locations use the same category, separator, code format and the same skip
    /// rule as SaveTempSenders.
    /// </summary>
    private void SaveTempFileLocations(int letterID, ref MySqlCommand myCmd)
    {
        foreach (ComboItem objSelect in this.chkLocationFileLetterTemp.CheckedItems)
        {
            var value = objSelect.GetValue().ToString();
            var arr = value.Split(new[] { StringResources.Get(206016794) }, StringSplitOptions.RemoveEmptyEntries);

            if (arr.Length != 2)
                continue;

            var category = arr[0];
            var code = arr[1];
            var codeColumn = category.Equals(StringResources.Get(206033588)) ? StringResources.Get(206015419) : StringResources.Get(206015440);

            myCmd.CommandText = string.Format(StringResources.Get(205991443), letterID, codeColumn, code, category);
            myCmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Clears the stored details of the letter being edited before they are written again. One
    /// statement runs for both relations, then four incoming or four outgoing statements run, each
    /// a looked-up prefix with mLetterID appended. The branch follows the relation combo, which
    /// LoadLetter set from the stored letter and then disabled, so it matches the stored relation.
    /// </summary>
    private void DeleteLetterDetails(ref MySqlCommand myCmd)
    {
        var sql = StringResources.Get(206026185) + this.mLetterID;
        myCmd.CommandText = sql;
        myCmd.ExecuteNonQuery();

        if (this.cbRelationCode.SelectedIndex == 0)
        {
            sql = StringResources.Get(206025728) + this.mLetterID;
            myCmd.CommandText = sql;
            myCmd.ExecuteNonQuery();

            sql = StringResources.Get(206025784) + this.mLetterID;
            myCmd.CommandText = sql;
            myCmd.ExecuteNonQuery();

            sql = StringResources.Get(206025847) + this.mLetterID;
            myCmd.CommandText = sql;
            myCmd.ExecuteNonQuery();

            sql = StringResources.Get(206025907) + this.mLetterID;
            myCmd.CommandText = sql;
            myCmd.ExecuteNonQuery();
            return;
        }

        sql = StringResources.Get(206025965) + this.mLetterID;
        myCmd.CommandText = sql;
        myCmd.ExecuteNonQuery();

        sql = StringResources.Get(206025508) + this.mLetterID;
        myCmd.CommandText = sql;
        myCmd.ExecuteNonQuery();

        sql = StringResources.Get(206025570) + this.mLetterID;
        myCmd.CommandText = sql;
        myCmd.ExecuteNonQuery();

        sql = StringResources.Get(206025633) + this.mLetterID;
        myCmd.CommandText = sql;
        myCmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Performs the whole save in one ReadCommitted transaction on the shared connection, with one
    /// command bound to it and passed to every step. An edited letter first loses its detail rows.
    /// The letter row is then written, which gives the id for the images and for the links of the
    /// chosen relation. Any exception rolls everything back and leaves the form's entries in place.
    /// </summary>
    private void OnSaveEditingCallback()
    {
        MySqlTransaction myTrans = null;

        try
        {
            myTrans = this.dbGlobalConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            var myCmd = new MySqlCommand();
            myCmd.Connection = this.dbGlobalConnection;
            myCmd.Transaction = myTrans;

            if (this.mLetterID != 0)
            {
                this.DeleteLetterDetails(ref myCmd);
            }

            var letterID = this.AddOrModifyLetter(ref myCmd);

            this.SaveImage(letterID, ref myCmd);

            if (this.cbRelationCode.SelectedIndex == 0)
            {
                this.SaveLetterContact(letterID, ref myCmd);
                this.SaveLetterSenders(letterID, ref myCmd);
                this.SaveTempSenders(letterID, ref myCmd);
                this.SaveLetterCategories(letterID, ref myCmd);
            }
            else
            {
                this.SaveFileLetterLocations(letterID, ref myCmd);
                this.SaveFileLetterServers(letterID, ref myCmd);
                this.SaveTempFileLocations(letterID, ref myCmd);
                this.SaveLetterSendersOut(letterID, ref myCmd);
                this.SaveTempSendersOut(letterID, ref myCmd);
                this.SaveLocationCollections(letterID, ref myCmd);
            }

            // After the commit the form is reset, even for an edited letter. An edited letter then
            // closes and notifies the caller, while a new one just shows a confirmation.
            myTrans.Commit();
            this.SetForAddNew();

            if (this.mLetterID != 0)
            {
                this.Close();
                this.EditLetterCompletedEvent.Invoke();
            }
            else
            {
                MessageDialogs.ShowInformation(StringResources.Get(205991551));
            }
        }
        catch (Exception ex)
        {
            // myTrans is null only when BeginTransaction itself failed.
            if (myTrans != null) myTrans.Rollback();
            Logger.WriteLogWithException(StringResources.Get(205991578), ex.Message, ex);
            MessageDialogs.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// For a new letter, cancel asks for confirmation and then clears the form instead of closing
    /// it. For an edited letter, it closes at once without saving.
    /// </summary>
    private void OnCancelEditing(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        if (this.mLetterID == 0)
        {
            if (MessageDialogs.ShowConfirm(StringResources.Get(205988406)) == DialogResult.Cancel)
                return;

            this.SetForAddNew();
            return;
        }

        this.Close();
    }

    #endregion

    #region Item Picker Callbacks

    /// <summary>
    /// Callback from ItemPicker for the incoming temporary sender list. The entry's value is built
    /// as category code, separator, item code, the format that SaveTempSenders and
    /// SaveLetterCategories parse, and the description becomes its text. A value already in the
    /// list is ignored; otherwise the entry is appended checked.
    /// </summary>
    private void OnLetterSenderAdded(
        string categoryCode,
        string classificationCode,
        string groupCode,
        string itemCode,
        string description,
        string extra,
        Image image,
        string fileName)
    {
        try
        {
            var value = categoryCode + StringResources.Get(206016794) + itemCode;
            var found = false;

            // The loop condition stops the search at the first equal value.
            for (var i = 0; !found && i < this.chkLetterSender.Items.Count; i++)
            {
                var itemValue = ((ComboItem)this.chkLetterSender.Items[i]).GetValue();

                if (itemValue.Equals(value))
                    found = true;
            }

            if (found)
                return;

            var item = new ComboItem();
            item.SetValue(value);
            item.SetText(description);
            this.chkLetterSender.Items.Add(item);

            this.chkLetterSender.SetItemCheckState(this.chkLetterSender.Items.Count - 1, CheckState.Checked);
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205991615), ex.Message, ex);
        }
    }

    /// <summary>
    /// Opens the picker modally; each selection comes back through OnLetterSenderAdded.
    /// </summary>
    private void OnAddNewSender(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        var picker = new ItemPicker(this.mRecordSet, new ItemPicker.SelectedHandler(this.OnLetterSenderAdded), false);
        picker.ShowDialog();
    }

    /// <summary>
    /// Same as OnLetterSenderAdded, but for chkLetterSenderOut, which SaveTempSendersOut and
    /// SaveLocationCollections read.
    /// </summary>
    private void OnLetterSenderOutAdded(
        string categoryCode,
        string classificationCode,
        string groupCode,
        string itemCode,
        string description,
        string extra,
        Image image,
        string fileName)
    {
        try
        {
            var value = categoryCode + StringResources.Get(206016794) + itemCode;
            var found = false;

            for (var i = 0; !found && i < this.chkLetterSenderOut.Items.Count; i++)
            {
                var itemValue = ((ComboItem)this.chkLetterSenderOut.Items[i]).GetValue();

                if (itemValue.Equals(value))
                    found = true;
            }

            if (found)
                return;

            var item = new ComboItem();
            item.SetValue(value);
            item.SetText(description);
            this.chkLetterSenderOut.Items.Add(item);

            this.chkLetterSenderOut.SetItemCheckState(this.chkLetterSenderOut.Items.Count - 1, CheckState.Checked);
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205991352), ex.Message, ex);
        }
    }

    /// <summary>
    /// SetOutgoingMode is called before ShowDialog, so the picker is set up before it is displayed;
    /// selections return through OnLetterSenderOutAdded.
    /// </summary>
    private void OnAddNewSenderOut(object sender, EventArgs e)
    {
        var picker = new ItemPicker(this.mRecordSet, new ItemPicker.SelectedHandler(this.OnLetterSenderOutAdded), false);
        picker.SetOutgoingMode();
        picker.ShowDialog();
    }

    /// <summary>
    /// Same pattern, for the temporary file-location list that SaveTempFileLocations reads.
    /// </summary>
    private void OnTempFileLocationAdded(
        string categoryCode,
        string classificationCode,
        string groupCode,
        string itemCode,
        string description,
        string extra,
        Image image,
        string fileName)
    {
        try
        {
            var value = categoryCode + StringResources.Get(206016794) + itemCode;
            var found = false;

            for (var i = 0; !found && i < this.chkLocationFileLetterTemp.Items.Count; i++)
            {
                var itemValue = ((ComboItem)this.chkLocationFileLetterTemp.Items[i]).GetValue();

                if (itemValue.Equals(value))
                    found = true;
            }

            if (found)
                return;

            var item = new ComboItem();
            item.SetValue(value);
            item.SetText(description);
            this.chkLocationFileLetterTemp.Items.Add(item);

            this.chkLocationFileLetterTemp.SetItemCheckState(this.chkLocationFileLetterTemp.Items.Count - 1, CheckState.Checked);
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205988462), ex.Message, ex);
        }
    }

    /// <summary>
    /// Opens the picker for temporary file locations, which feeds OnTempFileLocationAdded.
    /// </summary>
    private void OnAddNewSubjectTemp(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        var picker = new ItemPicker(this.mRecordSet, new ItemPicker.SelectedHandler(this.OnTempFileLocationAdded), false);
        picker.ShowDialog();
    }

    #endregion

    #region Refresh Lists

    /// <summary>
    /// Reloads the incoming sender list while keeping check marks. The ids of checked entries are
    /// saved, the list is rebuilt, and each saved id is rechecked on the first entry with that id.
    /// An id missing from the reload loses its check: with 4 and 9 checked and only 4 returned,
    /// just 4 stays checked. Entries appended by LoadLetterSenders that the query does not return
    /// disappear.
    /// </summary>
    private void OnRefreshLetterSenders(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            var items = new List<int>();

            foreach (var obj in this.clLetterSenderPersonName.CheckedItems)
            {
                items.Add(Convert.ToInt32(((ListEntry)obj).GetValue()));
            }

            this.InitializeLetterSenders();

            for (var iCountSubject = 0; iCountSubject < items.Count; iCountSubject++)
            {
                var objFound = false;

                for (var iCountItems = 0; !objFound && iCountItems < this.clLetterSenderPersonName.Items.Count; iCountItems++)
                {
                    var itemVal = Convert.ToInt32(((ListEntry)this.clLetterSenderPersonName.Items[iCountItems]).GetValue());

                    if (itemVal == items[iCountSubject])
                    {
                        this.clLetterSenderPersonName.SetItemChecked(iCountItems, true);
                        objFound = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.Get(205991655), ex.Message, ex);
        }
    }

    /// <summary>
    /// Same keep-the-checks refresh for categories, matching by string value. For a new letter the
    /// reload checks every category, so earlier unchecked entries come back checked; when editing,
    /// the reload starts unchecked and the restore decides.
    /// </summary>
    private void OnRefreshLetterCategories(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            var objSubject = new List<string>();

            for (var iCountItems = 0; iCountItems < this.chkLetterCategory.Items.Count; iCountItems++)
            {
                if (!this.chkLetterCategory.GetItemChecked(iCountItems))
                    continue;

                var str = ((ComboItem)this.chkLetterCategory.Items[iCountItems]).GetValue().ToString();
                objSubject.Add(str);
            }

            this.InitializeLetterCategories();

            for (var iCountSubject = 0; iCountSubject < objSubject.Count; iCountSubject++)
            {
                var objSubjectVal = objSubject[iCountSubject];
                var found = false;

                for (var iCountItems = 0; !found && iCountItems < this.chkLetterCategory.Items.Count; iCountItems++)
                {
                    var itemVal = ((ComboItem)this.chkLetterCategory.Items[iCountItems]).GetValue().ToString();

                    if (itemVal.Equals(objSubjectVal))
                    {
                        this.chkLetterCategory.SetItemChecked(iCountItems, true);
                        found = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.Get(205991195), ex.Message, ex);
        }
    }

    /// <summary>
    /// Same refresh for the outgoing server sender list, matching by integer id.
    /// </summary>
    private void OnRefreshLetterSendersOut(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            var items = new List<int>();

            foreach (var obj in this.clLetterSenderOut.CheckedItems)
            {
                items.Add(Convert.ToInt32(((ListEntry)obj).GetValue()));
            }

            this.InitializeLetterSendersOut();

            for (var iCountSubject = 0; iCountSubject < items.Count; iCountSubject++)
            {
                var objFound = false;

                for (var iCountItems = 0; !objFound && iCountItems < this.clLetterSenderOut.Items.Count; iCountItems++)
                {
                    var itemVal = Convert.ToInt32(((ListEntry)this.clLetterSenderOut.Items[iCountItems]).GetValue());

                    if (itemVal == items[iCountSubject])
                    {
                        this.clLetterSenderOut.SetItemChecked(iCountItems, true);
                        objFound = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.Get(205991251), ex.Message, ex);
        }
    }

    /// <summary>
    /// Same refresh for the collection list, matching by string value; for a new letter the reload
    /// again checks every entry.
    /// </summary>
    private void OnRefreshLocationCollections(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            var objSubject = new List<string>();

            for (var iCountItems = 0; iCountItems < this.clLocationCollections.Items.Count; iCountItems++)
            {
                if (!this.clLocationCollections.GetItemChecked(iCountItems))
                    continue;

                var str = Convert.ToString(((ComboItem)this.clLocationCollections.Items[iCountItems]).GetValue());
                objSubject.Add(str);
            }

            this.InitializeLocationCollections();

            for (var iCountSubject = 0; iCountSubject < objSubject.Count; iCountSubject++)
            {
                var objSubjectVal = objSubject[iCountSubject];
                var found = false;

                for (var iCountItems = 0; !found && iCountItems < this.clLocationCollections.Items.Count; iCountItems++)
                {
                    var itemVal = Convert.ToString(((ComboItem)this.clLocationCollections.Items[iCountItems]).GetValue());

                    if (itemVal == objSubjectVal)
                    {
                        this.clLocationCollections.SetItemChecked(iCountItems, true);
                        found = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.Get(205991302), ex.Message, ex);
        }
    }

    /// <summary>
    /// Same refresh for file-letter locations. InitializeLocationFileLetter is called with 0, and
    /// the saved ids are rechecked afterwards.
    /// </summary>
    private void OnRefreshFileLetterLocations(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            var items = new List<int>();

            foreach (var obj in this.chkLocationFileLetterIn.CheckedItems)
            {
                items.Add(Convert.ToInt32(((ComboItem)obj).GetValue()));
            }

            this.InitializeLocationFileLetter(0);

            for (var iCountSubject = 0; iCountSubject < items.Count; iCountSubject++)
            {
                var objFound = false;

                for (var iCountItems = 0; !objFound && iCountItems < this.chkLocationFileLetterIn.Items.Count; iCountItems++)
                {
                    var itemVal = Convert.ToInt32(((ComboItem)this.chkLocationFileLetterIn.Items[iCountItems]).GetValue());

                    if (itemVal == items[iCountSubject])
                    {
                        this.chkLocationFileLetterIn.SetItemChecked(iCountItems, true);
                        objFound = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.Get(205988502), ex.Message, ex);
        }
    }

    /// <summary>
    /// Same refresh for the server list of the file-letter tab.
    /// </summary>
    private void OnRefreshFileLetterServers(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            var items = new List<int>();

            foreach (var obj in this.clLocationFileLetter.CheckedItems)
            {
                items.Add(Convert.ToInt32(((ListEntry)obj).GetValue()));
            }

            this.InitializeFileLetterServers();

            for (var iCountSubject = 0; iCountSubject < items.Count; iCountSubject++)
            {
                var objFound = false;

                for (var iCountItems = 0; !objFound && iCountItems < this.clLocationFileLetter.Items.Count; iCountItems++)
                {
                    var itemVal = Convert.ToInt32(((ListEntry)this.clLocationFileLetter.Items[iCountItems]).GetValue());

                    if (itemVal == items[iCountSubject])
                    {
                        this.clLocationFileLetter.SetItemChecked(iCountItems, true);
                        objFound = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.Get(205988544), ex.Message, ex);
        }
    }

    /// <summary>
    /// Reloads the archives person combo. When connected, the loader clears mIsLoading itself; the
    /// final assignment covers the early return when it is not.
    /// </summary>
    private void OnRefreshArchivesPersonName(object sender, EventArgs e)
    {
        this.mIsLoading = true;
        this.InitializeArchivesPersonName();
        this.mIsLoading = false;
    }

    /// <summary>
    /// Reloads cbPersonName with handlers muted; unlike the archives loader, it selects no item.
    /// </summary>
    private void OnRefreshPersonName(object sender, EventArgs e)
    {
        this.mIsLoading = true;
        this.InitializeLetterPersonName();
        this.mIsLoading = false;
    }

    #endregion

    #region Add or Edit New Person Contact

    /// <summary>
    /// Callback from PersonEditor. After the reload, assigning the saved name as Text selects the
    /// matching item in the drop-down list combo.
    /// </summary>
    private void OnArchivesPersonSaved(string personName)
    {
        this.mIsLoading = true;
        this.InitializeArchivesPersonName();
        this.cbArchivesPersonName.Text = personName;
        this.mIsLoading = false;
    }

    /// <summary>
    /// Users of rank 2 get an error instead of the editor. PersonEditor opens with id 0 and the
    /// current letter type and reports the saved name to OnArchivesPersonSaved.
    /// </summary>
    private void OnAddNewPersonContact(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        if (this.mRecordSet.GetRank() == 2)
        {
            MessageDialogs.ShowError(StringResources.Get(206022921));
            return;
        }

        var frm = new PersonEditor(0, this.cbLetterType.Text, new PersonSavedHandler(this.OnArchivesPersonSaved));
        frm.ShowDialog();
    }

    /// <summary>
    /// Callback from CategoryEditor. The checked location ids plus the new categoryId are
    /// collected, the list is reloaded, and every entry whose id is in that set is checked. The
    /// inner loop does not stop at the first match, so duplicate ids are all checked.
    /// </summary>
    private void OnCategorySaved(int categoryId, string categoryName)
    {
        try
        {
            var items = new List<int>();

            foreach (var obj in this.chkLocationFileLetterIn.CheckedItems)
            {
                items.Add(Convert.ToInt32(((ComboItem)obj).GetValue()));
            }

            items.Add(categoryId);

            this.InitializeLocationFileLetter(0);

            for (var iCountSubject = 0; iCountSubject < items.Count; iCountSubject++)
            {
                for (var iCountItems = 0; iCountItems < this.chkLocationFileLetterIn.Items.Count; iCountItems++)
                {
                    var itemVal = Convert.ToInt32(((ComboItem)this.chkLocationFileLetterIn.Items[iCountItems]).GetValue());

                    if (itemVal == items[iCountSubject])
                    {
                        this.chkLocationFileLetterIn.SetItemChecked(iCountItems, true);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.LogErrorAndReport(StringResources.Get(205988502), ex.Message, ex);
        }
    }

    /// <summary>
    /// Same rank check as OnAddNewPersonContact; the new category returns through OnCategorySaved.
    /// </summary>
    private void OnAddNewFileLetterCategory(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        if (this.mRecordSet.GetRank() == 2)
        {
            MessageDialogs.ShowError(StringResources.Get(206022921));
            return;
        }

        var frm = new CategoryEditor(0, this.cbLetterType.Text, new CategorySavedHandler(this.OnCategorySaved));
        frm.ShowDialog();
    }

    #endregion

    #region Show Letter Image

    /// <summary>
    /// Sizes and places the picture box for the chosen view mode, then shows img. Mode 0 uses the
    /// image's own size; mode 1 scales to the viewer width and mode 2 to its height. Mode 3 scales
    /// to the height unless the result is too wide, and then to the width. Scaling only shrinks,
    /// since the rate is 1 when the image already fits, and 40 pixels are taken off each side of
    /// the result.
    /// </summary>
    private void ShowLetterImage(Image img)
    {
        // With no image, the hint is shown and the picture box is cleared without being resized.
        if (img == null)
        {
            this.pnlLetterImageNotFound.Visible = true;
            this.pbLetterImage.Image = null;
            return;
        }

        // Scrolling returns to the origin before the new size and position are set.
        this.pnlImageViewer.VerticalScroll.Value = 0;
        this.pnlImageViewer.HorizontalScroll.Value = 0;

        if (this.cbViewImageMode.SelectedIndex == 0)
        {
            this.pbLetterImage.Width = img.Width;
            this.pbLetterImage.Height = img.Height;
        }
        else if (this.cbViewImageMode.SelectedIndex == 1)
        {
            // For a 1200 by 1600 image in a 600-wide viewer the rate is 0.5, which gives 560 by
            // 760 pixels.
            double xRate = this.pnlImageViewer.Width < img.Width ? (float)this.pnlImageViewer.Width / (float)img.Width : 1;
            this.pbLetterImage.Height = (int)(img.Height * xRate) - 40;
            this.pbLetterImage.Width = (int)(img.Width * xRate) - 40;
        }
        else if (this.cbViewImageMode.SelectedIndex == 2)
        {
            double yRate = this.pnlImageViewer.Height < img.Height ? (float)this.pnlImageViewer.Height / (float)img.Height : 1;
            this.pbLetterImage.Height = (int)(img.Height * yRate) - 40;
            this.pbLetterImage.Width = (int)(img.Width * yRate) - 40;
        }
        else if (this.cbViewImageMode.SelectedIndex == 3)
        {
            // Example: a 2000 by 1000 image in a 600 by 400 viewer gets rate 0.4 and width 760,
            // which is not below 600. The width rate of 0.3 is then used instead, giving 560 by
            // 260.
            double yRate = this.pnlImageViewer.Height < img.Height ? (float)this.pnlImageViewer.Height / (float)img.Height : 1;
            var iTempHeight = (int)(img.Height * yRate) - 40;
            var iTempWidth = (int)(img.Width * yRate) - 40;

            if (iTempWidth >= this.pnlImageViewer.Width)
            {
                yRate = this.pnlImageViewer.Width < img.Width ? (float)this.pnlImageViewer.Width / (float)img.Width : 1;
                iTempHeight = (int)(img.Height * yRate) - 40;
                iTempWidth = (int)(img.Width * yRate) - 40;
            }

            this.pbLetterImage.Height = iTempHeight;
            this.pbLetterImage.Width = iTempWidth;
        }

        // A picture smaller than the viewer is centered on that axis, and a larger one starts 5
        // pixels in. The 560-wide picture in a 600-wide viewer gets x = 20.
        var y = this.pbLetterImage.Height < this.pnlImageViewer.Height ? (this.pnlImageViewer.Height - this.pbLetterImage.Height) / 2 : 5;
        var x = this.pbLetterImage.Width < this.pnlImageViewer.Width ? (this.pnlImageViewer.Width - this.pbLetterImage.Width) / 2 : 5;

        this.pbLetterImage.Location = new Point(x, y);
        this.pbLetterImage.Image = img;
        this.pnlLetterImageNotFound.Visible = false;
    }

    #endregion

    #region Get Image From Camera

    /// <summary>
    /// Scans one page and puts it in the viewer; the scanner is connected on first use. During the
    /// scan mIsBusy is set, a loading form is shown, the cursor is hidden and the six action
    /// buttons are disabled, and both success and failure undo all of this. The scan is scaled,
    /// re-encoded as JPEG, shown, and the caption group is enabled so the image can be added to the
    /// list.
    /// </summary>
    private void OnGetImageFromCamera(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        LoadingForm loadingForm = null;

        try
        {
            if (ScannerConfig.scanner == null)
                ScanService.ConnectScanner();

            this.mIsBusy = true;
            loadingForm = new LoadingForm(this.mMainForm);

            loadingForm.Show();
            loadingForm.BringToFront();
            Cursor.Hide();

            this.btnCameraImage.Enabled = false;
            this.btnBrowserImage.Enabled = false;
            this.btnOpenEditor.Enabled = false;
            this.btnAddImageToList.Enabled = false;
            this.btnSaveEditing.Enabled = false;
            this.btnCancelEditing.Enabled = false;

            var img = ScanService.ScanImage();

            // The longer side decides the helper: wider images are scaled by width and the others
            // by height, both to AppConstants.PageLayout.Limits.MaxImageSide.
            if (img.Width > img.Height)
            {
                img = ImageHelper.ScaleToWidth(img, AppConstants.PageLayout.Limits.MaxImageSide);
            }
            else
            {
                img = ImageHelper.ScaleToHeight(img, AppConstants.PageLayout.Limits.MaxImageSide);
            }

            // Re-encoding with ScannerConfig.JpegQuality happens before display, so the image
            // later added to the list is already the JPEG version.
            img = ImageHelper.SaveWithQuality(img, ImageFormat.Jpeg, ScannerConfig.JpegQuality);

            this.ShowLetterImage(img);

            this.strImageSource = StringResources.Get(205991392);
            this.grpImageRemarks.Enabled = true;
            this.txtImageRemarks.Text = string.Empty;
            this.txtImageRemarks.Focus();

            this.mIsBusy = false;
            loadingForm.Close();

            Cursor.Show();
            this.btnCameraImage.Enabled = true;
            this.btnBrowserImage.Enabled = true;
            this.btnOpenEditor.Enabled = true;
            this.btnAddImageToList.Enabled = true;
            this.btnSaveEditing.Enabled = true;
            this.btnCancelEditing.Enabled = true;
        }
        catch (Exception ex)
        {
            this.mIsBusy = false;
            this.btnCameraImage.Enabled = true;
            this.btnBrowserImage.Enabled = true;
            this.btnOpenEditor.Enabled = true;
            this.btnAddImageToList.Enabled = true;
            this.btnSaveEditing.Enabled = true;
            this.btnCancelEditing.Enabled = true;

            Cursor.Show();

            // The loading form exists only if the failure came after it was created; it does not
            // exist when connecting the scanner failed.
            if (loadingForm != null) loadingForm.Close();

            // A failed scan leaves no new image to caption, so the caption group is disabled.
            this.grpImageRemarks.Enabled = false;

            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205991405), ex.Message, ex);
        }
    }

    #endregion

    #region Get Image From Browser Event

    /// <summary>
    /// Loads a picture chosen in the file dialog and prepares it exactly like a scan: the same
    /// longer-side scaling and the same JPEG quality. It is then shown with the caption group
    /// enabled. A cancelled dialog or a missing file returns without changes; a file that cannot be
    /// read as an image is reported and logged.
    /// </summary>
    private void OnGetImageFromBrowser(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        try
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;

            var objFileName = this.openFileDialog1.FileName;
            if (!File.Exists(objFileName)) return;

            var img = Image.FromFile(objFileName);

            if (img.Width > img.Height)
            {
                img = ImageHelper.ScaleToWidth(img, AppConstants.PageLayout.Limits.MaxImageSide);
            }
            else
            {
                img = ImageHelper.ScaleToHeight(img, AppConstants.PageLayout.Limits.MaxImageSide);
            }

            img = ImageHelper.SaveWithQuality(img, ImageFormat.Jpeg, ScannerConfig.JpegQuality);

            this.ShowLetterImage(img);
            this.strImageSource = StringResources.Get(205990929);
            this.grpImageRemarks.Enabled = true;
            this.txtImageRemarks.Text = string.Empty;
            this.txtImageRemarks.Focus();
        }
        catch (Exception ex)
        {
            this.grpImageRemarks.Enabled = false;
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205990938), ex.Message, ex);
        }
    }

    #endregion

    #region Image Editor

    /// <summary>
    /// Disables the action buttons and shows the shared editor dialog modally. The buttons come
    /// back only when ReturnWithImage calls EnableActions.
    /// </summary>
    private void OnOpenEditor(object sender, EventArgs e)
    {
        this.DisableActions();
        this.mEditorDialog.Reset();
        this.mEditorDialog.ShowDialog();
    }

    /// <summary>
    /// Disables the six buttons that start an image or save action; the scanner handler disables
    /// the same set inline.
    /// </summary>
    public void DisableActions()
    {
        this.btnCameraImage.Enabled = false;
        this.btnBrowserImage.Enabled = false;
        this.btnOpenEditor.Enabled = false;
        this.btnAddImageToList.Enabled = false;
        this.btnSaveEditing.Enabled = false;
        this.btnCancelEditing.Enabled = false;
    }

    public void EnableActions()
    {
        this.btnCameraImage.Enabled = true;
        this.btnBrowserImage.Enabled = true;
        this.btnOpenEditor.Enabled = true;
        this.btnAddImageToList.Enabled = true;
        this.btnSaveEditing.Enabled = true;
        this.btnCancelEditing.Enabled = true;
    }

    /// <summary>
    /// Callback of the editor dialog. A non-null image is shown and marked with the editor's source
    /// text, ready for a caption; null only restores the buttons. The form is then shown and
    /// brought to the front.
    /// </summary>
    public void ReturnWithImage(Image img)
    {
        if (img != null)
        {
            this.ShowLetterImage(img);
            this.strImageSource = StringResources.Get(205988600);
            this.grpImageRemarks.Enabled = true;
            this.txtImageRemarks.Text = string.Empty;
            this.txtImageRemarks.Focus();
        }

        this.EnableActions();
        base.Show();
        this.BringToFront();
    }

    #endregion

    #region Add New Image To Barcode List

    /// <summary>
    /// Moves the image in the viewer into the list. The counter gives it a label, and the picture
    /// goes to the end of the image list. A PhotoEntry stores it with the current source and
    /// trimmed caption, and a list-view item uses the last image index with a Tag holding the
    /// entry's index. The viewer is then cleared for the next image.
    /// </summary>
    private void OnAddNewImageToBarcodeList(object sender, EventArgs e)
    {
        if (this.mIsBusy)
            return;

        try
        {
            // The button sits in grpImageRemarks, which is enabled only after an image has been
            // shown, so the picture box normally holds an image here.
            this._mBarcodeId++;
            var barcodeID = StringResources.Get(206038012) + this._mBarcodeId;

            this.imageListBarcodeImage.Images.Add(this.pbLetterImage.Image);
            this.LetterImages.Add(new PhotoEntry
            {
                DatabaseId = 0,
                IsActive = true,
                Picture = this.pbLetterImage.Image,
                Source = this.strImageSource,
                Caption = this.txtImageRemarks.Text.Trim(),
                Label = barcodeID
            });

            this.lvLetterBarcodeImage.Items.Add(
                new ListViewItem(
                    barcodeID,
                    this.imageListBarcodeImage.Images.Count - 1
                ));

            // Example: with three images added and the second deleted, a new image gets
            // LetterImages index 3 as its Tag but image index 2, because the image list holds only
            // active images.
            this.lvLetterBarcodeImage.Items[this.lvLetterBarcodeImage.Items.Count - 1].Tag = this.LetterImages.Count - 1;

            this.pbLetterImage.Image = null;
            this.pbLetterImage.Width = 10;
            this.pbLetterImage.Height = 10;
            this.pnlImageViewer.VerticalScroll.Value = 0;
            this.pnlImageViewer.HorizontalScroll.Value = 0;
            this.pnlLetterImageNotFound.Visible = true;
            this.OnLocationImageViewer();

            this.strImageSource = string.Empty;
            this.txtImageRemarks.Text = string.Empty;
            this.grpImageRemarks.Enabled = false;
        }
        catch (Exception ex)
        {
            // After a failure the caption group stays enabled so the add can be tried again. The
            // counter has already moved on, so the next label skips a number.
            this.grpImageRemarks.Enabled = true;
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205990981), ex.Message, ex);
        }
    }

    /// <summary>
    /// Callback from ImagePickerForm, where indexList addresses LetterImages. When bolChange is
    /// set, the entry gets the new picture and source and every thumbnail is rebuilt from the
    /// active entries in list order. Image indices become contiguous again while each Tag keeps its
    /// list index. The caption is updated in both cases.
    /// </summary>
    private void OnUpdateImageToBarcodeList(int indexList, int indexForm, Image imageObject, string caption, string source, bool bolChange)
    {
        if (bolChange)
        {
            this.LetterImages[indexList].Picture = imageObject;
            this.LetterImages[indexList].Source = source;

            this.imageListBarcodeImage.Images.Clear();
            this.lvLetterBarcodeImage.Items.Clear();

            for (var i = 0; i < this.LetterImages.Count; i++)
            {
                if (!this.LetterImages[i].IsActive)
                    continue;

                this.imageListBarcodeImage.Images.Add(this.LetterImages[i].Picture);
                this.lvLetterBarcodeImage.Items.Add(new ListViewItem(this.LetterImages[i].Label, this.imageListBarcodeImage.Images.Count - 1));

                this.lvLetterBarcodeImage.Items[this.lvLetterBarcodeImage.Items.Count - 1].Tag = i;
            }
        }

        this.LetterImages[indexList].Caption = caption;
    }

    #endregion

    #region Open Image For Viewing

    /// <summary>
    /// Opens the double-clicked thumbnail in a non-modal ImagePickerForm that is an MDI child of
    /// the main form. The entry is found through the item's Tag. Its picture and caption are passed
    /// along with both indices, so OnUpdateImageToBarcodeList can write changes back.
    /// </summary>
    private void OnDoubleClickImageViewer(object sender, EventArgs e)
    {
        try
        {
            var lv = (ListView)sender;
            if (!lv.Focused) return;

            var objIndex = lv.FocusedItem.Index;
            var objIndexList = Convert.ToInt32(lv.Items[objIndex].Tag);

            var objLetterBarcodeImage = this.LetterImages[objIndexList].Picture;
            var objCaption = this.LetterImages[objIndexList].Caption;

            var frmSnd = new ImagePickerForm(objIndexList, objIndex, objLetterBarcodeImage,
                objCaption, this.lbFormTitle.Text, new PhotoSavedHandler(this.OnUpdateImageToBarcodeList), this.mMainForm);

            frmSnd.MdiParent = this.mMainForm;
            frmSnd.Show();
            frmSnd.Activate();
            frmSnd.BringToFront();
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205991027), ex.Message, ex);
        }
    }

    #endregion

    #region Load Letter For Editing

    /// <summary>
    /// Selects the archives person with the given id, searching the combo first. If it is absent,
    /// the person is read by id and appended as a new selected item, so a person outside the
    /// current type's list can still be shown. If no row exists, a warning is shown and the
    /// selection is left unchanged. Every path that finishes returns true; query errors reach
    /// LoadLetter's catch.
    /// </summary>
    private bool SelectArchivesPerson(int personId)
    {
        var found = false;

        for (var i = 0; !found && i < this.cbArchivesPersonName.Items.Count; i++)
        {
            var itemVal = Convert.ToInt32(((ComboItem)this.cbArchivesPersonName.Items[i]).GetValue());

            if (itemVal == personId)
            {
                found = true;
                this.cbArchivesPersonName.SelectedIndex = i;
            }
        }

        if (found)
            return true;

        var sql = StringResources.Get(205991072);
        sql = string.Format(sql, personId);

        this.dbCommand.CommandText = sql;
        var reader = this.dbCommand.ExecuteReader();

        if (!reader.Read())
        {
            reader.Close();
            MessageDialogs.ShowWarning(StringResources.Get(205990678));
            return true;
        }

        var personName = Convert.ToString(reader[StringResources.Get(206026019)]);
        reader.Close();

        var item = new ComboItem();
        item.SetValue(personId);
        item.SetText(personName);
        this.cbArchivesPersonName.Items.Add(item);
        this.cbArchivesPersonName.SelectedIndex = this.cbArchivesPersonName.Items.Count - 1;

        return true;
    }

    /// <summary>
    /// Reads the letter's contact person id with a scalar query, then selects it as
    /// SelectArchivesPerson does, appending the person read by id when the combo lacks it. A null
    /// scalar result converts to 0.
    /// </summary>
    private bool SelectContactPerson()
    {
        var sql = StringResources.Get(205990717);
        sql = string.Format(sql, this.mLetterID);

        this.dbCommand.CommandText = sql;
        var personId = Convert.ToInt32(this.dbCommand.ExecuteScalar());

        var found = false;

        for (var i = 0; !found && i < this.cbPersonName.Items.Count; i++)
        {
            var itemVal = Convert.ToInt32(((ComboItem)this.cbPersonName.Items[i]).GetValue());

            if (itemVal == personId)
            {
                found = true;
                this.cbPersonName.SelectedIndex = i;
            }
        }

        if (found)
            return true;

        sql = StringResources.Get(205990836);
        sql = string.Format(sql, personId);

        this.dbCommand.CommandText = sql;
        var reader = this.dbCommand.ExecuteReader();

        if (!reader.Read())
        {
            reader.Close();
            MessageDialogs.ShowWarning(StringResources.Get(205990432));
            return true;
        }

        var personName = Convert.ToString(reader[StringResources.Get(206026073)]);
        reader.Close();

        var item = new ComboItem();
        item.SetValue(personId);
        item.SetText(personName);
        this.cbPersonName.Items.Add(item);
        this.cbPersonName.SelectedIndex = this.cbPersonName.Items.Count - 1;

        return true;
    }

    /// <summary>
    /// Checks each stored server sender of the letter. An id already in the list is checked in
    /// place; any other is appended checked, with its name from a scalar query and an empty tooltip
    /// text.
    /// </summary>
    private bool LoadLetterSenders()
    {
        var sql = StringResources.Get(205990481);
        sql = string.Format(sql, this.mLetterID);

        this.myDa.SelectCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var senderId = Convert.ToInt32(row[StringResources.Get(206014986)]);
            var found = false;

            for (var i = 0; !found && i < this.clLetterSenderPersonName.Items.Count; i++)
            {
                var itemVal = Convert.ToInt32(((ListEntry)this.clLetterSenderPersonName.Items[i]).GetValue());

                if (senderId == itemVal)
                {
                    found = true;
                    this.clLetterSenderPersonName.SetItemCheckState(i, CheckState.Checked);
                }
            }

            if (found)
                continue;

            sql = StringResources.Get(205990609);
            sql = string.Format(sql, senderId);

            this.dbCommand.CommandText = sql;
            var senderName = Convert.ToString(this.dbCommand.ExecuteScalar());

            var item = new ListEntry(senderName, string.Empty, senderId);
            this.clLetterSenderPersonName.Items.Add(item);
            this.clLetterSenderPersonName.SetItemCheckState(this.clLetterSenderPersonName.Items.Count - 1, CheckState.Checked);
        }

        return true;
    }

    /// <summary>
    /// Rebuilds the incoming temporary sender list from the letter's stored rows. Column 4 holds
    /// the category. When it equals the looked-up value, code and description come from columns 0
    /// and 2, and otherwise from 1 and 3. The value is rebuilt as category, separator, code, the
    /// form SaveTempSenders splits.
    /// </summary>
    private void LoadTempSenders()
    {
        this.chkLetterSender.Items.Clear();

        var sql = StringResources.Get(205990223);
        sql = string.Format(sql, this.mLetterID);

        this.dbCommand.CommandText = sql;
        var reader = this.dbCommand.ExecuteReader();

        while (reader.Read())
        {
            var category = Convert.ToString(reader[4]);
            var isPrimary = category.Equals(StringResources.Get(206033588));
            var code = isPrimary ? Convert.ToString(reader[0]) : Convert.ToString(reader[1]);
            var description = isPrimary ? Convert.ToString(reader[2]) : Convert.ToString(reader[3]);

            code = category + StringResources.Get(206016794) + code;

            var item = new ComboItem();
            item.SetValue(code);
            item.SetText(description);
            this.chkLetterSender.Items.Add(item);
            this.chkLetterSender.SetItemCheckState(this.chkLetterSender.Items.Count - 1, CheckState.Checked);
        }

        reader.Close();
    }

    /// <summary>
    /// Checks the letter's stored categories and appends any not in the list. The query is set on
    /// dbCommand, which is myDa's SelectCommand, so Fill runs it.
    /// </summary>
    private bool LoadLetterCategories()
    {
        var sql = StringResources.Get(205989951);
        sql = string.Format(sql, this.mLetterID);

        this.dbCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var code = Convert.ToString(row[0]);
            var description = Convert.ToString(row[1]);
            var found = false;

            for (var i = 0; !found && i < this.chkLetterCategory.Items.Count; i++)
            {
                var itemVal = Convert.ToString(((ComboItem)this.chkLetterCategory.Items[i]).GetValue());

                if (code == itemVal)
                {
                    found = true;
                    this.chkLetterCategory.SetItemCheckState(i, CheckState.Checked);
                }
            }

            if (found)
                continue;

            var item = new ComboItem();
            item.SetValue(code);
            item.SetText(description);
            this.chkLetterCategory.Items.Add(item);
            this.chkLetterCategory.SetItemCheckState(this.chkLetterCategory.Items.Count - 1, CheckState.Checked);
        }

        return true;
    }

    /// <summary>
    /// Appends the letter's temporary file locations as checked entries. Code and description
    /// columns are chosen by category as in LoadTempSenders, but by column name. The list is not
    /// cleared first; it is empty when LoadLetter runs from OnLoad.
    /// </summary>
    private bool LoadTempFileLocations()
    {
        var sql = StringResources.Get(205990130);
        sql = string.Format(sql, this.mLetterID);

        this.myDa.SelectCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var category = Convert.ToString(row[StringResources.Get(206026007)]);
            var isPrimary = category.Equals(StringResources.Get(206033588));
            var code = isPrimary ? Convert.ToString(row[StringResources.Get(206015419)]) : Convert.ToString(row[StringResources.Get(206015440)]);
            var description = isPrimary ? Convert.ToString(row[StringResources.Get(205989377)]) : Convert.ToString(row[StringResources.Get(205989873)]);
            var value = category + StringResources.Get(206016794) + code;

            var item = new ComboItem();
            item.SetValue(value);
            item.SetText(description);
            this.chkLocationFileLetterTemp.Items.Add(item);
            this.chkLocationFileLetterTemp.SetItemCheckState(this.chkLocationFileLetterTemp.Items.Count - 1, CheckState.Checked);
        }

        return true;
    }

    /// <summary>
    /// Checks the stored entries of the file-letter server list. Unlike LoadLetterSenders, it does
    /// not add ids that are missing from the list.
    /// </summary>
    private bool LoadFileLetterServers()
    {
        var sql = StringResources.Get(205989395);
        sql = string.Format(sql, this.mLetterID);

        this.myDa.SelectCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var senderId = Convert.ToInt32(row[StringResources.Get(206014986)]);
            var found = false;

            for (var i = 0; !found && i < this.clLocationFileLetter.Items.Count; i++)
            {
                var itemVal = Convert.ToInt32(((ListEntry)this.clLocationFileLetter.Items[i]).GetValue());

                if (itemVal == senderId)
                {
                    found = true;
                    this.clLocationFileLetter.SetItemChecked(i, true);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Checks the letter's stored file-letter locations; ids missing from the list are not added.
    /// </summary>
    private bool LoadFileLetterLocations()
    {
        var sql = StringResources.Get(205989541);
        sql = string.Format(sql, this.mLetterID);

        this.myDa.SelectCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var locationId = Convert.ToInt32(row[StringResources.Get(206014525)]);
            var found = false;

            for (var i = 0; !found && i < this.chkLocationFileLetterIn.Items.Count; i++)
            {
                var itemVal = Convert.ToInt32(((ComboItem)this.chkLocationFileLetterIn.Items[i]).GetValue());

                if (itemVal == locationId)
                {
                    found = true;
                    this.chkLocationFileLetterIn.SetItemChecked(i, true);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Outgoing copy of LoadLetterSenders: stored senders are checked, and missing ones are
    /// appended checked with a name from the same scalar lookup.
    /// </summary>
    private bool LoadLetterSendersOut()
    {
        var sql = StringResources.Get(205989172);
        sql = string.Format(sql, this.mLetterID);

        this.myDa.SelectCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var senderId = Convert.ToInt32(row[StringResources.Get(206014986)]);
            var found = false;

            for (var i = 0; !found && i < this.clLetterSenderOut.Items.Count; i++)
            {
                var itemVal = Convert.ToInt32(((ListEntry)this.clLetterSenderOut.Items[i]).GetValue());

                if (senderId == itemVal)
                {
                    found = true;
                    this.clLetterSenderOut.SetItemCheckState(i, CheckState.Checked);
                }
            }

            if (found)
                continue;

            sql = StringResources.Get(205990609);
            sql = string.Format(sql, senderId);

            this.dbCommand.CommandText = sql;
            var senderName = Convert.ToString(this.dbCommand.ExecuteScalar());

            var item = new ListEntry(senderName, string.Empty, senderId);
            this.clLetterSenderOut.Items.Add(item);
            this.clLetterSenderOut.SetItemCheckState(this.clLetterSenderOut.Items.Count - 1, CheckState.Checked);
        }

        return true;
    }

    /// <summary>
    /// Rebuilds the outgoing temporary sender list. Column 3 holds the category, which picks the
    /// code from column 0 or 1; the description is read from column 1 in both cases.
    /// </summary>
    private void LoadTempSendersOut()
    {
        this.chkLetterSenderOut.Items.Clear();

        var sql = StringResources.Get(205989303);
        sql = string.Format(sql, this.mLetterID);

        this.dbCommand.CommandText = sql;
        var reader = this.dbCommand.ExecuteReader();

        while (reader.Read())
        {
            var category = Convert.ToString(reader[3]);
            var code = category.Equals(StringResources.Get(206033588)) ? Convert.ToString(reader[0]) : Convert.ToString(reader[1]);

            code = category + StringResources.Get(206016794) + code;

            var description = Convert.ToString(reader[1]);

            var item = new ComboItem();
            item.SetValue(code);
            item.SetText(description);
            this.chkLetterSenderOut.Items.Add(item);
            this.chkLetterSenderOut.SetItemCheckState(this.chkLetterSenderOut.Items.Count - 1, CheckState.Checked);
        }

        reader.Close();
    }

    /// <summary>
    /// Checks the letter's stored collections and appends missing ones as checked entries. As in
    /// LoadLetterCategories, the query is set on dbCommand and runs through myDa.
    /// </summary>
    private bool LoadLocationCollections()
    {
        var sql = StringResources.Get(205988989);
        sql = string.Format(sql, this.mLetterID);

        this.dbCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var code = Convert.ToString(row[0]);
            var description = Convert.ToString(row[1]);
            var found = false;

            for (var i = 0; !found && i < this.clLocationCollections.Items.Count; i++)
            {
                var itemVal = Convert.ToString(((ComboItem)this.clLocationCollections.Items[i]).GetValue());

                if (code == itemVal)
                {
                    found = true;
                    this.clLocationCollections.SetItemCheckState(i, CheckState.Checked);
                }
            }

            if (found)
                continue;

            var item = new ComboItem();
            item.SetValue(code);
            item.SetText(description);
            this.clLocationCollections.Items.Add(item);
            this.clLocationCollections.SetItemCheckState(this.clLocationCollections.Items.Count - 1, CheckState.Checked);
        }

        return true;
    }

    /// <summary>
    /// Replaces all image state with the letter's stored images. For each row the image comes from
    /// column 0, and the source, caption and id from columns 1 to 3. The thumbnail uses the image
    /// as read. The PhotoEntry gets a clone re-encoded at the configured JPEG quality, which
    /// SaveImage later writes.
    /// </summary>
    private bool LoadLetterImages()
    {
        this._mBarcodeId = 0;
        this.LetterImages.Clear();
        this.imageListBarcodeImage.Images.Clear();
        this.lvLetterBarcodeImage.Items.Clear();

        var sql = StringResources.Get(206037867);
        sql = string.Format(sql, this.mLetterID);

        this.myDa.SelectCommand.CommandText = sql;

        var data = new DataTable();
        this.myDa.Fill(data);

        foreach (DataRow row in data.Rows)
        {
            var img = ImageHelper.ReadImageFromRow(row, 0);
            var source = Convert.ToString(row[1]);
            var caption = Convert.ToString(row[2]);
            var imageId = Convert.ToInt32(row[3]);

            this._mBarcodeId++;

            var barcodeID = StringResources.Get(206038012) + this._mBarcodeId;
            var picture = ImageHelper.SaveWithQuality(ImageHelper.CloneImage(img), ImageFormat.Jpeg, ScannerConfig.JpegQuality);

            this.LetterImages.Add(new PhotoEntry
            {
                DatabaseId = imageId,
                IsActive = true,
                Picture = picture,
                Caption = caption,
                Source = source,
                Label = barcodeID
            });

            this.imageListBarcodeImage.Images.Add(img);
            this.lvLetterBarcodeImage.Items.Add(new ListViewItem(barcodeID, this.imageListBarcodeImage.Images.Count - 1));
            this.lvLetterBarcodeImage.Items[this.lvLetterBarcodeImage.Items.Count - 1].Tag = this.LetterImages.Count - 1;
        }

        return true;
    }

    /// <summary>
    /// Reads the letter row and fills the form. The stored date, type and relation are applied with
    /// handlers muted, and listsChanged records whether type or relation differ from the defaults.
    /// If so, the panels are switched and the matching lists reloaded once. Then the fields are
    /// set, the relation combo is locked, and the archives person, images and relation-specific
    /// links are loaded.
    /// </summary>
    private void LoadLetter()
    {
        try
        {
            var sql = StringResources.Get(205988659);
            sql = string.Format(sql, this.mLetterID);

            this.dbCommand.CommandText = sql;
            var reader = this.dbCommand.ExecuteReader();

            // A missing letter only produces a warning; the form keeps the defaults set by OnLoad.
            if (!reader.Read())
            {
                reader.Close();
                MessageDialogs.ShowWarning(StringResources.Get(205988775));
                return;
            }

            var letterType = Convert.ToString(reader[StringResources.Get(206039395)]);
            var letterNumber = Convert.ToString(reader[StringResources.Get(206026032)]);
            var letterTitle = Convert.ToString(reader[StringResources.Get(206026044)]);
            var letterDate = Convert.ToDateTime(reader[StringResources.Get(206025993)]);
            var archivesPersonId = Convert.ToInt32(reader[StringResources.Get(205988809)]);
            var relationCode = Convert.ToString(reader[StringResources.Get(206026007)]);
            var docType = Convert.ToInt32(reader[StringResources.Get(206039458)]);
            var remarks = Convert.ToString(reader[StringResources.Get(206039427)]);
            var letterText = Convert.ToString(reader[StringResources.Get(206039443)]);

            // The reader is closed before any other query runs on the shared connection.
            reader.Close();

            var listsChanged = false;

            this.mIsLoading = true;
            this.InitializeDate(letterDate.Year, letterDate.Month, letterDate.Day);

            if (!this.cbLetterType.Text.Equals(letterType))
            {
                this.cbLetterType.Text = letterType;
                listsChanged = true;
            }

            // The stored relation code maps to index 0 when it equals the first relation item's
            // value, and to index 1 otherwise.
            var relationIndex = relationCode.Equals(StringResources.Get(206025295)) ? 0 : 1;

            if (this.cbRelationCode.SelectedIndex != relationIndex)
            {
                this.cbRelationCode.SelectedIndex = relationIndex;
                listsChanged = true;
            }

            this.mIsLoading = false;

            if (listsChanged)
            {
                // Same panel switch as OnChangedRelationCode, done here by hand because that
                // handler returned while mIsLoading was set.
                this.pnlAdditionalLocation.Visible = this.cbRelationCode.SelectedIndex == 1;
                this.pnlLocationArchivesTop.Visible = !this.pnlAdditionalLocation.Visible;
                this.pnlTopLeft.Height = this.pnlLocationArchivesTop.Visible ? 780 : 990;

                this.InitializeArchivesPersonName();

                if (this.cbRelationCode.SelectedIndex == 0)
                {
                    this.LoadIncomingLists();
                }
                else
                {
                    this.LoadOutgoingLists();
                }
            }

            this.txtLetterNumber.Text = letterNumber;
            this.txtLetterTitle.Text = letterTitle;
            // The date combos are set again after the list reloads, and the day index follows the
            // stored day, so day 9 selects index 8.
            this.cbDateYear.Text = letterDate.Year.ToString();
            this.cbDateMonth.SelectedIndex = letterDate.Month - 1;
            this.cbDateDay.SelectedIndex = letterDate.Day - 1;
            this.cbRelationCode.SelectedIndex = relationCode.Equals(StringResources.Get(206025295)) ? 0 : 1;
            // Locking the relation keeps DeleteLetterDetails and the save steps on the stored
            // relation.
            this.cbRelationCode.Enabled = false;
            // Reverses the SelectedIndex + 1 used when saving, so docType 3 selects index 2.
            this.cbDocType.SelectedIndex = docType - 1;
            this.txtRemarks.Text = remarks;
            this.txtLetterText.Text = letterText;

            if (!this.SelectArchivesPerson(archivesPersonId))
                return;

            // Images load for both relations; the link tables loaded next depend on the stored
            // relation code.
            this.LoadLetterImages();

            if (relationCode.Equals(StringResources.Get(206025295)))
            {
                this.SelectContactPerson();
                this.LoadLetterSenders();
                this.LoadTempSenders();
                this.LoadLetterCategories();
            }
            else
            {
                this.LoadLetterSendersOut();
                this.LoadTempSendersOut();
                this.LoadFileLetterLocations();
                this.LoadFileLetterServers();
                this.LoadTempFileLocations();
                this.LoadLocationCollections();
            }
        }
        catch (Exception ex)
        {
            MessageDialogs.ShowError(ex.Message);
            Logger.WriteLogWithException(StringResources.Get(205988824), ex.Message, ex);
        }
    }

    #endregion

    #region View Rearrange

    /// <summary>
    /// Centers the save and cancel buttons in pnlBottom with a 14-pixel gap, or starts them at x =
    /// 5 when the panel is too narrow. With the sizes from InitializeComponent, two 105-wide
    /// buttons need 224 pixels. A 289-wide panel then gives x = 32, which puts the cancel button at
    /// x = 151.
    /// </summary>
    private void LocationArrangements()
    {
        var buttonsWidth = this.btnSaveEditing.Width + 14 + this.btnCancelEditing.Width;
        var y = 5;
        var x = this.pnlBottom.Width > buttonsWidth ? (this.pnlBottom.Width - buttonsWidth) / 2 : 5;

        this.btnSaveEditing.Location = new Point(x, y);
        this.btnCancelEditing.Location = new Point(x + this.btnSaveEditing.Width + 14, y);
    }

    /// <summary>
    /// Re-centers the buttons whenever the bottom panel changes size.
    /// </summary>
    private void OnResizePanelButton(object sender, EventArgs e)
    {
        this.LocationArrangements();
    }

    #endregion
}
