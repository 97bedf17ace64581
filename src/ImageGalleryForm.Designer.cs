public sealed partial class ImageGalleryForm : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel pnContainer;
    private System.Windows.Forms.Panel pnStoreDownload;
    private System.Windows.Forms.Panel pnSpaceOut;
    private System.Windows.Forms.TabControl tcAdmin;
    private System.Windows.Forms.TabPage tpMenu;
    private System.Windows.Forms.Panel pnMenuSpaceOut;
    private System.Windows.Forms.Panel pnMenuSpace;
    private System.Windows.Forms.TextBox txStatus;
    private System.Windows.Forms.Label lbToken;
    private System.Windows.Forms.Panel pnInfoAdmin;
    private System.Windows.Forms.ListBox lbAreaMin;
    private System.Windows.Forms.Label lbPlaceAnna;
    private System.Windows.Forms.Label lbPersonName;
    private System.Windows.Forms.TabControl tcPersonNames;
    private System.Windows.Forms.TabPage tpPlaceMin;
    private System.Windows.Forms.ListBox lbPlaceNames;
    private System.Windows.Forms.TabPage tpPersonMin;
    private System.Windows.Forms.ListBox lbPersonNames;
    private System.Windows.Forms.Label lbSFilter;
    private System.Windows.Forms.Panel pnInfoEvnedor;
    private System.Windows.Forms.TabControl tcAnnotations;
    private System.Windows.Forms.TabPage tpRegi;
    private System.Windows.Forms.ListBox lbRegisterNumbers;
    private System.Windows.Forms.TabPage tpPerson;
    private System.Windows.Forms.ListBox lbPersons;
    private System.Windows.Forms.TabPage tpCategories;
    private System.Windows.Forms.ListBox lbCategories;
    private System.Windows.Forms.Label lbAnnonation;
    private System.Windows.Forms.TextBox txCalon;
    private System.Windows.Forms.Label lbCalon;
    private System.Windows.Forms.Label lbEvnedorRef;
    private System.Windows.Forms.TextBox txContacts;
    private System.Windows.Forms.Label lbContacts;
    private System.Windows.Forms.TextBox txPerson;
    private System.Windows.Forms.Label lbRels_j;
    private System.Windows.Forms.TextBox txData;
    private System.Windows.Forms.Label lbLetCat;
    private System.Windows.Forms.Label lbTokenTitle;
    private System.Windows.Forms.TextBox txPromiseLetter;
    private System.Windows.Forms.Label lbData;
    private System.Windows.Forms.Label lbTOA_j;
    private System.Windows.Forms.TextBox txRegNumber;
    private System.Windows.Forms.TextBox txLetterCat;
    private System.Windows.Forms.Label lbstatustoken;
    private System.Windows.Forms.Label lbRegNum;
    private System.Windows.Forms.TextBox txReleaser;
    private System.Windows.Forms.TextBox txTOA;
    private System.Windows.Forms.Label lbRelList;
    private System.Windows.Forms.TabPage tpSearchByID;
    private System.Windows.Forms.Panel pnImageContainer;
    private System.Windows.Forms.Panel pnImageArea;
    private System.Windows.Forms.Panel pnImageViewer;
    private System.Windows.Forms.PictureBox picImage;
    private System.Windows.Forms.Panel pnImageViewerInfo;
    private System.Windows.Forms.ListView ilsImsList;
    private RecordGrid annotList;
    private System.Windows.Forms.ImageList ilImsList;
    private System.Windows.Forms.Label lbDescription;
    private System.Windows.Forms.TextBox txDataOriginality;
    private System.Windows.Forms.TextBox txYear2;
    private System.Windows.Forms.Label lbDataValidtyInfo;
    private System.Windows.Forms.TextBox txDataValidity;
    private System.Windows.Forms.TextBox txYear;
    private System.Windows.Forms.Label lbDatavalyInfo2;
    private System.Windows.Forms.TextBox txTypes;
    private System.Windows.Forms.Label lbInputFilterInfo;
    private System.Windows.Forms.TextBox txId;
    private System.Windows.Forms.Label lbInputFilterTypeInfo;
    private System.Windows.Forms.Label lbCaption;
    private System.Windows.Forms.ComboBox cbSize;
    private System.Windows.Forms.Label lbZoom;
    private System.Windows.Forms.LinkLabel litFullSave;
    private System.Windows.Forms.LinkLabel litImageSave;
    private System.Windows.Forms.SaveFileDialog sdgSave;
    private System.Windows.Forms.TabControl tcPlaceNames;
    private System.Windows.Forms.TabPage tpVillage;
    private System.Windows.Forms.ListBox lbVillages;
    private System.Windows.Forms.TabPage tpDistrict;
    private System.Windows.Forms.ListBox lbDistricts;
    private System.Windows.Forms.TabPage tpArea;
    private System.Windows.Forms.ListBox lbArea;


    #region Windows Form Designer generated code
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageGalleryForm));
        this.pnContainer = new System.Windows.Forms.Panel();
        this.txDataOriginality = new System.Windows.Forms.TextBox();
        this.txYear2 = new System.Windows.Forms.TextBox();
        this.lbDataValidtyInfo = new System.Windows.Forms.Label();
        this.txDataValidity = new System.Windows.Forms.TextBox();
        this.txYear = new System.Windows.Forms.TextBox();
        this.lbDatavalyInfo2 = new System.Windows.Forms.Label();
        this.txTypes = new System.Windows.Forms.TextBox();
        this.lbInputFilterInfo = new System.Windows.Forms.Label();
        this.txId = new System.Windows.Forms.TextBox();
        this.lbInputFilterTypeInfo = new System.Windows.Forms.Label();
        this.pnStoreDownload = new System.Windows.Forms.Panel();
        this.lbCaption = new System.Windows.Forms.Label();
        this.annotList = new RecordGrid();
        this.pnSpaceOut = new System.Windows.Forms.Panel();
        this.tcAdmin = new System.Windows.Forms.TabControl();
        this.tpMenu = new System.Windows.Forms.TabPage();
        this.pnMenuSpaceOut = new System.Windows.Forms.Panel();
        this.pnMenuSpace = new System.Windows.Forms.Panel();
        this.txStatus = new System.Windows.Forms.TextBox();
        this.lbToken = new System.Windows.Forms.Label();
        this.pnInfoAdmin = new System.Windows.Forms.Panel();
        this.tcPlaceNames = new System.Windows.Forms.TabControl();
        this.tpArea = new System.Windows.Forms.TabPage();
        this.lbArea = new System.Windows.Forms.ListBox();
        this.tpVillage = new System.Windows.Forms.TabPage();
        this.lbVillages = new System.Windows.Forms.ListBox();
        this.tpDistrict = new System.Windows.Forms.TabPage();
        this.lbDistricts = new System.Windows.Forms.ListBox();
        this.lbAreaMin = new System.Windows.Forms.ListBox();
        this.lbPlaceAnna = new System.Windows.Forms.Label();
        this.lbPersonName = new System.Windows.Forms.Label();
        this.tcPersonNames = new System.Windows.Forms.TabControl();
        this.tpPlaceMin = new System.Windows.Forms.TabPage();
        this.lbPlaceNames = new System.Windows.Forms.ListBox();
        this.tpPersonMin = new System.Windows.Forms.TabPage();
        this.lbPersonNames = new System.Windows.Forms.ListBox();
        this.lbSFilter = new System.Windows.Forms.Label();
        this.pnInfoEvnedor = new System.Windows.Forms.Panel();
        this.tcAnnotations = new System.Windows.Forms.TabControl();
        this.tpRegi = new System.Windows.Forms.TabPage();
        this.lbRegisterNumbers = new System.Windows.Forms.ListBox();
        this.tpPerson = new System.Windows.Forms.TabPage();
        this.lbPersons = new System.Windows.Forms.ListBox();
        this.tpCategories = new System.Windows.Forms.TabPage();
        this.lbCategories = new System.Windows.Forms.ListBox();
        this.lbAnnonation = new System.Windows.Forms.Label();
        this.txCalon = new System.Windows.Forms.TextBox();
        this.lbCalon = new System.Windows.Forms.Label();
        this.lbEvnedorRef = new System.Windows.Forms.Label();
        this.txContacts = new System.Windows.Forms.TextBox();
        this.lbContacts = new System.Windows.Forms.Label();
        this.txPerson = new System.Windows.Forms.TextBox();
        this.lbRels_j = new System.Windows.Forms.Label();
        this.txData = new System.Windows.Forms.TextBox();
        this.lbLetCat = new System.Windows.Forms.Label();
        this.lbTokenTitle = new System.Windows.Forms.Label();
        this.txPromiseLetter = new System.Windows.Forms.TextBox();
        this.lbData = new System.Windows.Forms.Label();
        this.lbTOA_j = new System.Windows.Forms.Label();
        this.txRegNumber = new System.Windows.Forms.TextBox();
        this.txLetterCat = new System.Windows.Forms.TextBox();
        this.lbstatustoken = new System.Windows.Forms.Label();
        this.lbRegNum = new System.Windows.Forms.Label();
        this.txReleaser = new System.Windows.Forms.TextBox();
        this.txTOA = new System.Windows.Forms.TextBox();
        this.lbRelList = new System.Windows.Forms.Label();
        this.tpSearchByID = new System.Windows.Forms.TabPage();
        this.pnImageContainer = new System.Windows.Forms.Panel();
        this.pnImageArea = new System.Windows.Forms.Panel();
        this.cbSize = new System.Windows.Forms.ComboBox();
        this.lbZoom = new System.Windows.Forms.Label();
        this.pnImageViewer = new System.Windows.Forms.Panel();
        this.lbDescription = new System.Windows.Forms.Label();
        this.picImage = new System.Windows.Forms.PictureBox();
        this.pnImageViewerInfo = new System.Windows.Forms.Panel();
        this.litFullSave = new System.Windows.Forms.LinkLabel();
        this.litImageSave = new System.Windows.Forms.LinkLabel();
        this.ilsImsList = new System.Windows.Forms.ListView();
        this.ilImsList = new System.Windows.Forms.ImageList(this.components);
        this.sdgSave = new System.Windows.Forms.SaveFileDialog();
        this.pnContainer.SuspendLayout();
        this.pnStoreDownload.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.annotList)).BeginInit();
        this.pnSpaceOut.SuspendLayout();
        this.tcAdmin.SuspendLayout();
        this.tpMenu.SuspendLayout();
        this.pnMenuSpaceOut.SuspendLayout();
        this.pnMenuSpace.SuspendLayout();
        this.pnInfoAdmin.SuspendLayout();
        this.tcPlaceNames.SuspendLayout();
        this.tpArea.SuspendLayout();
        this.tpVillage.SuspendLayout();
        this.tpDistrict.SuspendLayout();
        this.tcPersonNames.SuspendLayout();
        this.tpPlaceMin.SuspendLayout();
        this.tpPersonMin.SuspendLayout();
        this.pnInfoEvnedor.SuspendLayout();
        this.tcAnnotations.SuspendLayout();
        this.tpRegi.SuspendLayout();
        this.tpPerson.SuspendLayout();
        this.tpCategories.SuspendLayout();
        this.tpSearchByID.SuspendLayout();
        this.pnImageContainer.SuspendLayout();
        this.pnImageArea.SuspendLayout();
        this.pnImageViewer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
        this.pnImageViewerInfo.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnContainer
        // 
        this.pnContainer.BackColor = System.Drawing.Color.SteelBlue;
        this.pnContainer.Controls.Add(this.txDataOriginality);
        this.pnContainer.Controls.Add(this.txYear2);
        this.pnContainer.Controls.Add(this.lbDataValidtyInfo);
        this.pnContainer.Controls.Add(this.txDataValidity);
        this.pnContainer.Controls.Add(this.txYear);
        this.pnContainer.Controls.Add(this.lbDatavalyInfo2);
        this.pnContainer.Controls.Add(this.txTypes);
        this.pnContainer.Controls.Add(this.lbInputFilterInfo);
        this.pnContainer.Controls.Add(this.txId);
        this.pnContainer.Controls.Add(this.lbInputFilterTypeInfo);
        this.pnContainer.Dock = System.Windows.Forms.DockStyle.Top;
        this.pnContainer.Location = new System.Drawing.Point(0, 0);
        this.pnContainer.Name = "pnContainer";
        this.pnContainer.Size = new System.Drawing.Size(1086, 81);
        this.pnContainer.TabIndex = 0;
        // 
        // txDataOriginality
        // 
        this.txDataOriginality.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txDataOriginality.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txDataOriginality.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txDataOriginality.Location = new System.Drawing.Point(356, 54);
        this.txDataOriginality.Name = "txDataOriginality";
        this.txDataOriginality.ReadOnly = true;
        this.txDataOriginality.Size = new System.Drawing.Size(51, 21);
        this.txDataOriginality.TabIndex = 11;
        // 
        // txYear2
        // 
        this.txYear2.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txYear2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txYear2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txYear2.Location = new System.Drawing.Point(265, 54);
        this.txYear2.Name = "txYear2";
        this.txYear2.ReadOnly = true;
        this.txYear2.Size = new System.Drawing.Size(88, 21);
        this.txYear2.TabIndex = 10;
        // 
        // lbDataValidtyInfo
        // 
        this.lbDataValidtyInfo.AutoSize = true;
        this.lbDataValidtyInfo.ForeColor = System.Drawing.Color.White;
        this.lbDataValidtyInfo.Location = new System.Drawing.Point(238, 58);
        this.lbDataValidtyInfo.Name = "lbDataValidtyInfo";
        this.lbDataValidtyInfo.Size = new System.Drawing.Size(21, 13);
        this.lbDataValidtyInfo.TabIndex = 9;
        this.lbDataValidtyInfo.Text = "To:";
        // 
        // txDataValidity
        // 
        this.txDataValidity.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txDataValidity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txDataValidity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txDataValidity.Location = new System.Drawing.Point(181, 54);
        this.txDataValidity.Name = "txDataValidity";
        this.txDataValidity.ReadOnly = true;
        this.txDataValidity.Size = new System.Drawing.Size(51, 21);
        this.txDataValidity.TabIndex = 8;
        // 
        // txYear
        // 
        this.txYear.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txYear.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txYear.Location = new System.Drawing.Point(90, 54);
        this.txYear.Name = "txYear";
        this.txYear.ReadOnly = true;
        this.txYear.Size = new System.Drawing.Size(88, 21);
        this.txYear.TabIndex = 7;
        // 
        // lbDatavalyInfo2
        // 
        this.lbDatavalyInfo2.AutoSize = true;
        this.lbDatavalyInfo2.ForeColor = System.Drawing.Color.White;
        this.lbDatavalyInfo2.Location = new System.Drawing.Point(47, 58);
        this.lbDatavalyInfo2.Name = "lbDatavalyInfo2";
        this.lbDatavalyInfo2.Size = new System.Drawing.Size(37, 13);
        this.lbDatavalyInfo2.TabIndex = 6;
        this.lbDatavalyInfo2.Text = "Year :";
        // 
        // txTypes
        // 
        this.txTypes.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txTypes.Location = new System.Drawing.Point(90, 31);
        this.txTypes.Name = "txTypes";
        this.txTypes.ReadOnly = true;
        this.txTypes.Size = new System.Drawing.Size(249, 21);
        this.txTypes.TabIndex = 5;
        // 
        // lbInputFilterInfo
        // 
        this.lbInputFilterInfo.AutoSize = true;
        this.lbInputFilterInfo.ForeColor = System.Drawing.Color.White;
        this.lbInputFilterInfo.Location = new System.Drawing.Point(42, 35);
        this.lbInputFilterInfo.Name = "lbInputFilterInfo";
        this.lbInputFilterInfo.Size = new System.Drawing.Size(42, 13);
        this.lbInputFilterInfo.TabIndex = 4;
        this.lbInputFilterInfo.Text = "Letter :";
        // 
        // txId
        // 
        this.txId.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txId.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txId.Location = new System.Drawing.Point(90, 8);
        this.txId.Name = "txId";
        this.txId.ReadOnly = true;
        this.txId.Size = new System.Drawing.Size(249, 21);
        this.txId.TabIndex = 3;
        // 
        // lbInputFilterTypeInfo
        // 
        this.lbInputFilterTypeInfo.AutoSize = true;
        this.lbInputFilterTypeInfo.ForeColor = System.Drawing.Color.White;
        this.lbInputFilterTypeInfo.Location = new System.Drawing.Point(16, 12);
        this.lbInputFilterTypeInfo.Name = "lbInputFilterTypeInfo";
        this.lbInputFilterTypeInfo.Size = new System.Drawing.Size(68, 13);
        this.lbInputFilterTypeInfo.TabIndex = 0;
        this.lbInputFilterTypeInfo.Text = "Name of Data :";
        // 
        // pnStoreDownload
        // 
        this.pnStoreDownload.Controls.Add(this.lbCaption);
        this.pnStoreDownload.Controls.Add(this.annotList);
        this.pnStoreDownload.Dock = System.Windows.Forms.DockStyle.Left;
        this.pnStoreDownload.Location = new System.Drawing.Point(0, 81);
        this.pnStoreDownload.Name = "pnStoreDownload";
        this.pnStoreDownload.Size = new System.Drawing.Size(271, 509);
        this.pnStoreDownload.TabIndex = 1;
        // 
        // lbCaption
        // 
        this.lbCaption.AutoSize = true;
        this.lbCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lbCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
        this.lbCaption.Location = new System.Drawing.Point(5, 8);
        this.lbCaption.Name = "lbCaption";
        this.lbCaption.Size = new System.Drawing.Size(76, 13);
        this.lbCaption.TabIndex = 95;
        this.lbCaption.Text = "Annotations";
        // 
        // annotList
        // 
        this.annotList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.annotList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
        this.annotList.BackgroundColor = System.Drawing.Color.White;
        this.annotList.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.annotList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.annotList.DefaultCellStyle = dataGridViewCellStyle1;
        this.annotList.Location = new System.Drawing.Point(8, 28);
        this.annotList.Name = "annotList";
        this.annotList.Size = new System.Drawing.Size(253, 469);
        this.annotList.TabIndex = 94;
        // 
        // pnSpaceOut
        // 
        this.pnSpaceOut.AutoScroll = true;
        this.pnSpaceOut.Controls.Add(this.tcAdmin);
        this.pnSpaceOut.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnSpaceOut.Location = new System.Drawing.Point(271, 81);
        this.pnSpaceOut.Name = "pnSpaceOut";
        this.pnSpaceOut.Size = new System.Drawing.Size(815, 509);
        this.pnSpaceOut.TabIndex = 2;
        // 
        // tcAdmin
        // 
        this.tcAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.tcAdmin.Controls.Add(this.tpMenu);
        this.tcAdmin.Controls.Add(this.tpSearchByID);
        this.tcAdmin.Location = new System.Drawing.Point(6, 6);
        this.tcAdmin.Name = "tcAdmin";
        this.tcAdmin.SelectedIndex = 0;
        this.tcAdmin.Size = new System.Drawing.Size(806, 500);
        this.tcAdmin.TabIndex = 45;
        // 
        // tpMenu
        // 
        this.tpMenu.Controls.Add(this.pnMenuSpaceOut);
        this.tpMenu.Location = new System.Drawing.Point(4, 22);
        this.tpMenu.Name = "tpMenu";
        this.tpMenu.Padding = new System.Windows.Forms.Padding(3);
        this.tpMenu.Size = new System.Drawing.Size(798, 474);
        this.tpMenu.TabIndex = 0;
        this.tpMenu.Text = "Attribute Description";
        this.tpMenu.UseVisualStyleBackColor = true;
        // 
        // pnMenuSpaceOut
        // 
        this.pnMenuSpaceOut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pnMenuSpaceOut.AutoScroll = true;
        this.pnMenuSpaceOut.Controls.Add(this.pnMenuSpace);
        this.pnMenuSpaceOut.Location = new System.Drawing.Point(6, 6);
        this.pnMenuSpaceOut.Name = "pnMenuSpaceOut";
        this.pnMenuSpaceOut.Size = new System.Drawing.Size(786, 462);
        this.pnMenuSpaceOut.TabIndex = 11;
        // 
        // pnMenuSpace
        // 
        this.pnMenuSpace.Controls.Add(this.txStatus);
        this.pnMenuSpace.Controls.Add(this.lbToken);
        this.pnMenuSpace.Controls.Add(this.pnInfoAdmin);
        this.pnMenuSpace.Controls.Add(this.pnInfoEvnedor);
        this.pnMenuSpace.Controls.Add(this.txContacts);
        this.pnMenuSpace.Controls.Add(this.lbContacts);
        this.pnMenuSpace.Controls.Add(this.txPerson);
        this.pnMenuSpace.Controls.Add(this.lbRels_j);
        this.pnMenuSpace.Controls.Add(this.txData);
        this.pnMenuSpace.Controls.Add(this.lbLetCat);
        this.pnMenuSpace.Controls.Add(this.lbTokenTitle);
        this.pnMenuSpace.Controls.Add(this.txPromiseLetter);
        this.pnMenuSpace.Controls.Add(this.lbData);
        this.pnMenuSpace.Controls.Add(this.lbTOA_j);
        this.pnMenuSpace.Controls.Add(this.txRegNumber);
        this.pnMenuSpace.Controls.Add(this.txLetterCat);
        this.pnMenuSpace.Controls.Add(this.lbstatustoken);
        this.pnMenuSpace.Controls.Add(this.lbRegNum);
        this.pnMenuSpace.Controls.Add(this.txReleaser);
        this.pnMenuSpace.Controls.Add(this.txTOA);
        this.pnMenuSpace.Controls.Add(this.lbRelList);
        this.pnMenuSpace.Location = new System.Drawing.Point(3, 3);
        this.pnMenuSpace.Name = "pnMenuSpace";
        this.pnMenuSpace.Size = new System.Drawing.Size(656, 1306);
        this.pnMenuSpace.TabIndex = 0;
        this.pnMenuSpace.Click += new System.EventHandler(this.pnMenuSpace_Click);
        // 
        // txStatus
        // 
        this.txStatus.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txStatus.Location = new System.Drawing.Point(266, 120);
        this.txStatus.Name = "txStatus";
        this.txStatus.ReadOnly = true;
        this.txStatus.Size = new System.Drawing.Size(195, 21);
        this.txStatus.TabIndex = 20;
        // 
        // lbToken
        // 
        this.lbToken.AutoSize = true;
        this.lbToken.Location = new System.Drawing.Point(229, 122);
        this.lbToken.Name = "lbToken";
        this.lbToken.Size = new System.Drawing.Size(31, 13);
        this.lbToken.TabIndex = 19;
        this.lbToken.Text = "Token";
        // 
        // pnInfoAdmin
        // 
        this.pnInfoAdmin.Controls.Add(this.tcPlaceNames);
        this.pnInfoAdmin.Controls.Add(this.lbAreaMin);
        this.pnInfoAdmin.Controls.Add(this.lbPlaceAnna);
        this.pnInfoAdmin.Controls.Add(this.lbPersonName);
        this.pnInfoAdmin.Controls.Add(this.tcPersonNames);
        this.pnInfoAdmin.Controls.Add(this.lbSFilter);
        this.pnInfoAdmin.Location = new System.Drawing.Point(0, 689);
        this.pnInfoAdmin.Name = "pnInfoAdmin";
        this.pnInfoAdmin.Size = new System.Drawing.Size(620, 614);
        this.pnInfoAdmin.TabIndex = 18;
        this.pnInfoAdmin.Click += new System.EventHandler(this.pnInfoAdmin_Click);
        // 
        // tcPlaceNames
        // 
        this.tcPlaceNames.Controls.Add(this.tpArea);
        this.tcPlaceNames.Controls.Add(this.tpVillage);
        this.tcPlaceNames.Controls.Add(this.tpDistrict);
        this.tcPlaceNames.Location = new System.Drawing.Point(31, 245);
        this.tcPlaceNames.Name = "tcPlaceNames";
        this.tcPlaceNames.SelectedIndex = 0;
        this.tcPlaceNames.Size = new System.Drawing.Size(385, 174);
        this.tcPlaceNames.TabIndex = 19;
        // 
        // tpArea
        // 
        this.tpArea.Controls.Add(this.lbArea);
        this.tpArea.Location = new System.Drawing.Point(4, 22);
        this.tpArea.Name = "tpArea";
        this.tpArea.Size = new System.Drawing.Size(377, 148);
        this.tpArea.TabIndex = 2;
        this.tpArea.Text = "Region";
        this.tpArea.UseVisualStyleBackColor = true;
        // 
        // lbArea
        // 
        this.lbArea.FormattingEnabled = true;
        this.lbArea.Location = new System.Drawing.Point(6, 7);
        this.lbArea.Name = "lbArea";
        this.lbArea.Size = new System.Drawing.Size(365, 134);
        this.lbArea.TabIndex = 2;
        // 
        // tpVillage
        // 
        this.tpVillage.Controls.Add(this.lbVillages);
        this.tpVillage.Location = new System.Drawing.Point(4, 22);
        this.tpVillage.Name = "tpVillage";
        this.tpVillage.Padding = new System.Windows.Forms.Padding(3);
        this.tpVillage.Size = new System.Drawing.Size(377, 148);
        this.tpVillage.TabIndex = 0;
        this.tpVillage.Text = "Personal";
        this.tpVillage.UseVisualStyleBackColor = true;
        // 
        // lbVillages
        // 
        this.lbVillages.FormattingEnabled = true;
        this.lbVillages.Location = new System.Drawing.Point(6, 7);
        this.lbVillages.Name = "lbVillages";
        this.lbVillages.Size = new System.Drawing.Size(365, 134);
        this.lbVillages.TabIndex = 1;
        // 
        // tpDistrict
        // 
        this.tpDistrict.Controls.Add(this.lbDistricts);
        this.tpDistrict.Location = new System.Drawing.Point(4, 22);
        this.tpDistrict.Name = "tpDistrict";
        this.tpDistrict.Padding = new System.Windows.Forms.Padding(3);
        this.tpDistrict.Size = new System.Drawing.Size(377, 148);
        this.tpDistrict.TabIndex = 1;
        this.tpDistrict.Text = "Others";
        this.tpDistrict.UseVisualStyleBackColor = true;
        // 
        // lbDistricts
        // 
        this.lbDistricts.FormattingEnabled = true;
        this.lbDistricts.Location = new System.Drawing.Point(6, 7);
        this.lbDistricts.Name = "lbDistricts";
        this.lbDistricts.Size = new System.Drawing.Size(365, 134);
        this.lbDistricts.TabIndex = 2;
        // 
        // lbAreaMin
        // 
        this.lbAreaMin.FormattingEnabled = true;
        this.lbAreaMin.Location = new System.Drawing.Point(31, 448);
        this.lbAreaMin.Name = "lbAreaMin";
        this.lbAreaMin.Size = new System.Drawing.Size(381, 121);
        this.lbAreaMin.TabIndex = 18;
        // 
        // lbPlaceAnna
        // 
        this.lbPlaceAnna.AutoSize = true;
        this.lbPlaceAnna.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.lbPlaceAnna.Location = new System.Drawing.Point(12, 429);
        this.lbPlaceAnna.Name = "lbPlaceAnna";
        this.lbPlaceAnna.Size = new System.Drawing.Size(120, 16);
        this.lbPlaceAnna.TabIndex = 17;
        this.lbPlaceAnna.Text = "Places identified";
        // 
        // lbPersonName
        // 
        this.lbPersonName.AutoSize = true;
        this.lbPersonName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.lbPersonName.Location = new System.Drawing.Point(15, 226);
        this.lbPersonName.Name = "lbPersonName";
        this.lbPersonName.Size = new System.Drawing.Size(95, 16);
        this.lbPersonName.TabIndex = 4;
        this.lbPersonName.Text = "Name of the Person";
        // 
        // tcPersonNames
        // 
        this.tcPersonNames.Controls.Add(this.tpPlaceMin);
        this.tcPersonNames.Controls.Add(this.tpPersonMin);
        this.tcPersonNames.Location = new System.Drawing.Point(31, 34);
        this.tcPersonNames.Name = "tcPersonNames";
        this.tcPersonNames.SelectedIndex = 0;
        this.tcPersonNames.Size = new System.Drawing.Size(385, 174);
        this.tcPersonNames.TabIndex = 3;
        // 
        // tpPlaceMin
        // 
        this.tpPlaceMin.Controls.Add(this.lbPlaceNames);
        this.tpPlaceMin.Location = new System.Drawing.Point(4, 22);
        this.tpPlaceMin.Name = "tpPlaceMin";
        this.tpPlaceMin.Padding = new System.Windows.Forms.Padding(3);
        this.tpPlaceMin.Size = new System.Drawing.Size(377, 148);
        this.tpPlaceMin.TabIndex = 0;
        this.tpPlaceMin.Text = "Personal";
        this.tpPlaceMin.UseVisualStyleBackColor = true;
        // 
        // lbPlaceNames
        // 
        this.lbPlaceNames.FormattingEnabled = true;
        this.lbPlaceNames.Location = new System.Drawing.Point(6, 7);
        this.lbPlaceNames.Name = "lbPlaceNames";
        this.lbPlaceNames.Size = new System.Drawing.Size(365, 134);
        this.lbPlaceNames.TabIndex = 1;
        // 
        // tpPersonMin
        // 
        this.tpPersonMin.Controls.Add(this.lbPersonNames);
        this.tpPersonMin.Location = new System.Drawing.Point(4, 22);
        this.tpPersonMin.Name = "tpPersonMin";
        this.tpPersonMin.Padding = new System.Windows.Forms.Padding(3);
        this.tpPersonMin.Size = new System.Drawing.Size(377, 148);
        this.tpPersonMin.TabIndex = 1;
        this.tpPersonMin.Text = "Others";
        this.tpPersonMin.UseVisualStyleBackColor = true;
        // 
        // lbPersonNames
        // 
        this.lbPersonNames.FormattingEnabled = true;
        this.lbPersonNames.Location = new System.Drawing.Point(6, 7);
        this.lbPersonNames.Name = "lbPersonNames";
        this.lbPersonNames.Size = new System.Drawing.Size(365, 134);
        this.lbPersonNames.TabIndex = 2;
        // 
        // lbSFilter
        // 
        this.lbSFilter.AutoSize = true;
        this.lbSFilter.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.lbSFilter.Location = new System.Drawing.Point(12, 14);
        this.lbSFilter.Name = "lbSFilter";
        this.lbSFilter.Size = new System.Drawing.Size(103, 16);
        this.lbSFilter.TabIndex = 2;
        this.lbSFilter.Text = "Referenced to";
        // 
        // pnInfoEvnedor
        // 
        this.pnInfoEvnedor.Controls.Add(this.tcAnnotations);
        this.pnInfoEvnedor.Controls.Add(this.lbAnnonation);
        this.pnInfoEvnedor.Controls.Add(this.txCalon);
        this.pnInfoEvnedor.Controls.Add(this.lbCalon);
        this.pnInfoEvnedor.Controls.Add(this.lbEvnedorRef);
        this.pnInfoEvnedor.Location = new System.Drawing.Point(3, 359);
        this.pnInfoEvnedor.Name = "pnInfoEvnedor";
        this.pnInfoEvnedor.Size = new System.Drawing.Size(617, 324);
        this.pnInfoEvnedor.TabIndex = 17;
        this.pnInfoEvnedor.Click += new System.EventHandler(this.pnInfoEvnedor_Click);
        // 
        // tcAnnotations
        // 
        this.tcAnnotations.Controls.Add(this.tpRegi);
        this.tcAnnotations.Controls.Add(this.tpPerson);
        this.tcAnnotations.Controls.Add(this.tpCategories);
        this.tcAnnotations.Location = new System.Drawing.Point(32, 108);
        this.tcAnnotations.Name = "tcAnnotations";
        this.tcAnnotations.SelectedIndex = 0;
        this.tcAnnotations.Size = new System.Drawing.Size(385, 201);
        this.tcAnnotations.TabIndex = 16;
        // 
        // tpRegi
        // 
        this.tpRegi.Controls.Add(this.lbRegisterNumbers);
        this.tpRegi.Location = new System.Drawing.Point(4, 22);
        this.tpRegi.Name = "tpRegi";
        this.tpRegi.Padding = new System.Windows.Forms.Padding(3);
        this.tpRegi.Size = new System.Drawing.Size(377, 175);
        this.tpRegi.TabIndex = 0;
        this.tpRegi.Text = "Personal";
        this.tpRegi.UseVisualStyleBackColor = true;
        // 
        // lbRegisterNumbers
        // 
        this.lbRegisterNumbers.FormattingEnabled = true;
        this.lbRegisterNumbers.Location = new System.Drawing.Point(6, 6);
        this.lbRegisterNumbers.Name = "lbRegisterNumbers";
        this.lbRegisterNumbers.Size = new System.Drawing.Size(365, 160);
        this.lbRegisterNumbers.TabIndex = 0;
        // 
        // tpPerson
        // 
        this.tpPerson.Controls.Add(this.lbPersons);
        this.tpPerson.Location = new System.Drawing.Point(4, 22);
        this.tpPerson.Name = "tpPerson";
        this.tpPerson.Padding = new System.Windows.Forms.Padding(3);
        this.tpPerson.Size = new System.Drawing.Size(377, 175);
        this.tpPerson.TabIndex = 1;
        this.tpPerson.Text = "Others";
        this.tpPerson.UseVisualStyleBackColor = true;
        // 
        // lbPersons
        // 
        this.lbPersons.FormattingEnabled = true;
        this.lbPersons.Location = new System.Drawing.Point(6, 7);
        this.lbPersons.Name = "lbPersons";
        this.lbPersons.Size = new System.Drawing.Size(365, 160);
        this.lbPersons.TabIndex = 1;
        // 
        // tpCategories
        // 
        this.tpCategories.Controls.Add(this.lbCategories);
        this.tpCategories.Location = new System.Drawing.Point(4, 22);
        this.tpCategories.Name = "tpCategories";
        this.tpCategories.Size = new System.Drawing.Size(377, 175);
        this.tpCategories.TabIndex = 2;
        this.tpCategories.Text = "Personal names";
        this.tpCategories.UseVisualStyleBackColor = true;
        // 
        // lbCategories
        // 
        this.lbCategories.FormattingEnabled = true;
        this.lbCategories.Location = new System.Drawing.Point(6, 7);
        this.lbCategories.Name = "lbCategories";
        this.lbCategories.Size = new System.Drawing.Size(365, 160);
        this.lbCategories.TabIndex = 1;
        // 
        // lbAnnonation
        // 
        this.lbAnnonation.AutoSize = true;
        this.lbAnnonation.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.lbAnnonation.Location = new System.Drawing.Point(12, 83);
        this.lbAnnonation.Name = "lbAnnonation";
        this.lbAnnonation.Size = new System.Drawing.Size(95, 16);
        this.lbAnnonation.TabIndex = 15;
        this.lbAnnonation.Text = "Name of the Person";
        // 
        // txCalon
        // 
        this.txCalon.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txCalon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txCalon.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txCalon.Location = new System.Drawing.Point(96, 45);
        this.txCalon.Name = "txCalon";
        this.txCalon.ReadOnly = true;
        this.txCalon.Size = new System.Drawing.Size(317, 21);
        this.txCalon.TabIndex = 14;
        // 
        // lbCalon
        // 
        this.lbCalon.AutoSize = true;
        this.lbCalon.Location = new System.Drawing.Point(56, 47);
        this.lbCalon.Name = "lbCalon";
        this.lbCalon.Size = new System.Drawing.Size(29, 13);
        this.lbCalon.TabIndex = 13;
        this.lbCalon.Text = "Name of Data :";
        // 
        // lbEvnedorRef
        // 
        this.lbEvnedorRef.AutoSize = true;
        this.lbEvnedorRef.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.lbEvnedorRef.Location = new System.Drawing.Point(12, 19);
        this.lbEvnedorRef.Name = "lbEvnedorRef";
        this.lbEvnedorRef.Size = new System.Drawing.Size(103, 16);
        this.lbEvnedorRef.TabIndex = 1;
        this.lbEvnedorRef.Text = "Referenced to";
        // 
        // txContacts
        // 
        this.txContacts.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txContacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txContacts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txContacts.Location = new System.Drawing.Point(99, 274);
        this.txContacts.Multiline = true;
        this.txContacts.Name = "txContacts";
        this.txContacts.ReadOnly = true;
        this.txContacts.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.txContacts.Size = new System.Drawing.Size(484, 71);
        this.txContacts.TabIndex = 16;
        // 
        // lbContacts
        // 
        this.lbContacts.AutoSize = true;
        this.lbContacts.Location = new System.Drawing.Point(28, 276);
        this.lbContacts.Name = "lbContacts";
        this.lbContacts.Size = new System.Drawing.Size(65, 13);
        this.lbContacts.TabIndex = 15;
        this.lbContacts.Text = "phone, adr.:";
        // 
        // txPerson
        // 
        this.txPerson.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txPerson.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txPerson.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txPerson.Location = new System.Drawing.Point(99, 172);
        this.txPerson.Multiline = true;
        this.txPerson.Name = "txPerson";
        this.txPerson.ReadOnly = true;
        this.txPerson.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.txPerson.Size = new System.Drawing.Size(484, 96);
        this.txPerson.TabIndex = 14;
        // 
        // lbRels_j
        // 
        this.lbRels_j.AutoSize = true;
        this.lbRels_j.Location = new System.Drawing.Point(40, 174);
        this.lbRels_j.Name = "lbRels_j";
        this.lbRels_j.Size = new System.Drawing.Size(53, 13);
        this.lbRels_j.TabIndex = 13;
        this.lbRels_j.Text = "Person  :";
        // 
        // txData
        // 
        this.txData.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txData.Location = new System.Drawing.Point(266, 146);
        this.txData.Name = "txData";
        this.txData.ReadOnly = true;
        this.txData.Size = new System.Drawing.Size(317, 21);
        this.txData.TabIndex = 12;
        // 
        // lbLetCat
        // 
        this.lbLetCat.AutoSize = true;
        this.lbLetCat.Location = new System.Drawing.Point(211, 148);
        this.lbLetCat.Name = "lbLetCat";
        this.lbLetCat.Size = new System.Drawing.Size(49, 13);
        this.lbLetCat.TabIndex = 11;
        this.lbLetCat.Text = "Evnedor Mod:";
        // 
        // lbTokenTitle
        // 
        this.lbTokenTitle.AutoSize = true;
        this.lbTokenTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.lbTokenTitle.Location = new System.Drawing.Point(12, 11);
        this.lbTokenTitle.Name = "lbTokenTitle";
        this.lbTokenTitle.Size = new System.Drawing.Size(114, 16);
        this.lbTokenTitle.TabIndex = 0;
        this.lbTokenTitle.Text = "Data basic Information";
        // 
        // txPromiseLetter
        // 
        this.txPromiseLetter.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txPromiseLetter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txPromiseLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txPromiseLetter.Location = new System.Drawing.Point(99, 146);
        this.txPromiseLetter.Name = "txPromiseLetter";
        this.txPromiseLetter.ReadOnly = true;
        this.txPromiseLetter.Size = new System.Drawing.Size(97, 21);
        this.txPromiseLetter.TabIndex = 10;
        // 
        // lbData
        // 
        this.lbData.AutoSize = true;
        this.lbData.Location = new System.Drawing.Point(25, 44);
        this.lbData.Name = "lbData";
        this.lbData.Size = new System.Drawing.Size(68, 13);
        this.lbData.TabIndex = 1;
        this.lbData.Text = "Name of Data :";
        // 
        // lbTOA_j
        // 
        this.lbTOA_j.AutoSize = true;
        this.lbTOA_j.Location = new System.Drawing.Point(59, 148);
        this.lbTOA_j.Name = "lbTOA_j";
        this.lbTOA_j.Size = new System.Drawing.Size(34, 13);
        this.lbTOA_j.TabIndex = 9;
        this.lbTOA_j.Text = "Type :";
        // 
        // txRegNumber
        // 
        this.txRegNumber.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txRegNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txRegNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txRegNumber.Location = new System.Drawing.Point(99, 42);
        this.txRegNumber.Name = "txRegNumber";
        this.txRegNumber.ReadOnly = true;
        this.txRegNumber.Size = new System.Drawing.Size(249, 21);
        this.txRegNumber.TabIndex = 2;
        // 
        // txLetterCat
        // 
        this.txLetterCat.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txLetterCat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txLetterCat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txLetterCat.Location = new System.Drawing.Point(99, 120);
        this.txLetterCat.Name = "txLetterCat";
        this.txLetterCat.ReadOnly = true;
        this.txLetterCat.Size = new System.Drawing.Size(97, 21);
        this.txLetterCat.TabIndex = 8;
        // 
        // lbstatustoken
        // 
        this.lbstatustoken.AutoSize = true;
        this.lbstatustoken.Location = new System.Drawing.Point(52, 70);
        this.lbstatustoken.Name = "lbstatustoken";
        this.lbstatustoken.Size = new System.Drawing.Size(41, 13);
        this.lbstatustoken.TabIndex = 3;
        this.lbstatustoken.Text = "Status :";
        // 
        // lbRegNum
        // 
        this.lbRegNum.AutoSize = true;
        this.lbRegNum.Location = new System.Drawing.Point(44, 122);
        this.lbRegNum.Name = "lbRegNum";
        this.lbRegNum.Size = new System.Drawing.Size(49, 13);
        this.lbRegNum.TabIndex = 7;
        this.lbRegNum.Text = "Reg. No. :";
        // 
        // txReleaser
        // 
        this.txReleaser.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txReleaser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txReleaser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txReleaser.Location = new System.Drawing.Point(99, 68);
        this.txReleaser.Name = "txReleaser";
        this.txReleaser.ReadOnly = true;
        this.txReleaser.Size = new System.Drawing.Size(188, 21);
        this.txReleaser.TabIndex = 4;
        // 
        // txTOA
        // 
        this.txTOA.BackColor = System.Drawing.Color.WhiteSmoke;
        this.txTOA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txTOA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.txTOA.Location = new System.Drawing.Point(99, 94);
        this.txTOA.Name = "txTOA";
        this.txTOA.ReadOnly = true;
        this.txTOA.Size = new System.Drawing.Size(484, 21);
        this.txTOA.TabIndex = 6;
        // 
        // lbRelList
        // 
        this.lbRelList.AutoSize = true;
        this.lbRelList.Location = new System.Drawing.Point(51, 96);
        this.lbRelList.Name = "lbRelList";
        this.lbRelList.Size = new System.Drawing.Size(42, 13);
        this.lbRelList.TabIndex = 5;
        this.lbRelList.Text = "Person:";
        // 
        // tpSearchByID
        // 
        this.tpSearchByID.Controls.Add(this.pnImageContainer);
        this.tpSearchByID.Location = new System.Drawing.Point(4, 22);
        this.tpSearchByID.Name = "tpSearchByID";
        this.tpSearchByID.Padding = new System.Windows.Forms.Padding(3);
        this.tpSearchByID.Size = new System.Drawing.Size(798, 474);
        this.tpSearchByID.TabIndex = 1;
        this.tpSearchByID.Text = "Annotation / Image";
        this.tpSearchByID.UseVisualStyleBackColor = true;
        // 
        // pnImageContainer
        // 
        this.pnImageContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pnImageContainer.Controls.Add(this.pnImageArea);
        this.pnImageContainer.Controls.Add(this.pnImageViewerInfo);
        this.pnImageContainer.Location = new System.Drawing.Point(6, 6);
        this.pnImageContainer.Name = "pnImageContainer";
        this.pnImageContainer.Size = new System.Drawing.Size(786, 462);
        this.pnImageContainer.TabIndex = 0;
        // 
        // pnImageArea
        // 
        this.pnImageArea.Controls.Add(this.cbSize);
        this.pnImageArea.Controls.Add(this.lbZoom);
        this.pnImageArea.Controls.Add(this.pnImageViewer);
        this.pnImageArea.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnImageArea.Location = new System.Drawing.Point(0, 0);
        this.pnImageArea.Name = "pnImageArea";
        this.pnImageArea.Size = new System.Drawing.Size(786, 357);
        this.pnImageArea.TabIndex = 2;
        // 
        // cbSize
        // 
        this.cbSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbSize.FormattingEnabled = true;
        this.cbSize.Items.AddRange(new object[] {
        "Orginal size",
        "Fit to width",
        "Fit to height",
        "Best fit"});
        this.cbSize.Location = new System.Drawing.Point(98, 5);
        this.cbSize.Name = "cbSize";
        this.cbSize.Size = new System.Drawing.Size(82, 21);
        this.cbSize.TabIndex = 10;
        this.cbSize.SelectedIndexChanged += new System.EventHandler(this.cbSize_SelectedIndexChanged);
        // 
        // lbZoom
        // 
        this.lbZoom.AutoSize = true;
        this.lbZoom.Location = new System.Drawing.Point(8, 9);
        this.lbZoom.Name = "lbZoom";
        this.lbZoom.Size = new System.Drawing.Size(90, 13);
        this.lbZoom.TabIndex = 9;
        this.lbZoom.Text = "Zoom to Dimension:";
        // 
        // pnImageViewer
        // 
        this.pnImageViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pnImageViewer.AutoScroll = true;
        this.pnImageViewer.BackColor = System.Drawing.Color.DimGray;
        this.pnImageViewer.Controls.Add(this.lbDescription);
        this.pnImageViewer.Controls.Add(this.picImage);
        this.pnImageViewer.Location = new System.Drawing.Point(8, 32);
        this.pnImageViewer.Name = "pnImageViewer";
        this.pnImageViewer.Size = new System.Drawing.Size(769, 319);
        this.pnImageViewer.TabIndex = 0;
        this.pnImageViewer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.pnDisplayScroll);
        this.pnImageViewer.Resize += new System.EventHandler(this.pnImageViewerScroll);
        // 
        // lbDescription
        // 
        this.lbDescription.AutoSize = true;
        this.lbDescription.BackColor = System.Drawing.Color.Maroon;
        this.lbDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.lbDescription.ForeColor = System.Drawing.Color.White;
        this.lbDescription.Location = new System.Drawing.Point(352, 307);
        this.lbDescription.Name = "lbDescription";
        this.lbDescription.Size = new System.Drawing.Size(48, 15);
        this.lbDescription.TabIndex = 0;
        this.lbDescription.Text = "Opis zdjęcia";
        // 
        // picImage
        // 
        this.picImage.Location = new System.Drawing.Point(3, 3);
        this.picImage.Name = "picImage";
        this.picImage.Size = new System.Drawing.Size(443, 240);
        this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.picImage.TabIndex = 0;
        this.picImage.TabStop = false;
        this.picImage.Click += new System.EventHandler(this.picDisplayClick);
        // 
        // pnImageViewerInfo
        // 
        this.pnImageViewerInfo.Controls.Add(this.litFullSave);
        this.pnImageViewerInfo.Controls.Add(this.litImageSave);
        this.pnImageViewerInfo.Controls.Add(this.ilsImsList);
        this.pnImageViewerInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnImageViewerInfo.Location = new System.Drawing.Point(0, 357);
        this.pnImageViewerInfo.Name = "pnImageViewerInfo";
        this.pnImageViewerInfo.Size = new System.Drawing.Size(786, 105);
        this.pnImageViewerInfo.TabIndex = 0;
        // 
        // litFullSave
        // 
        this.litFullSave.AutoSize = true;
        this.litFullSave.Location = new System.Drawing.Point(131, 3);
        this.litFullSave.Name = "litFullSave";
        this.litFullSave.Size = new System.Drawing.Size(118, 13);
        this.litFullSave.TabIndex = 3;
        this.litFullSave.TabStop = true;
        this.litFullSave.Text = "Save all to evnedor file ...";
        this.litFullSave.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.litFullSave_LinkClicked);
        // 
        // litImageSave
        // 
        this.litImageSave.AutoSize = true;
        this.litImageSave.Location = new System.Drawing.Point(8, 3);
        this.litImageSave.Name = "litImageSave";
        this.litImageSave.Size = new System.Drawing.Size(117, 13);
        this.litImageSave.TabIndex = 2;
        this.litImageSave.TabStop = true;
        this.litImageSave.Text = "Save picture as ...";
        this.litImageSave.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.litImageSave_LinkClicked);
        // 
        // ilsImsList
        // 
        this.ilsImsList.AllowDrop = true;
        this.ilsImsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.ilsImsList.LargeImageList = this.ilImsList;
        this.ilsImsList.Location = new System.Drawing.Point(8, 20);
        this.ilsImsList.MultiSelect = false;
        this.ilsImsList.Name = "ilsImsList";
        this.ilsImsList.Size = new System.Drawing.Size(769, 82);
        this.ilsImsList.SmallImageList = this.ilImsList;
        this.ilsImsList.TabIndex = 1;
        this.ilsImsList.UseCompatibleStateImageBehavior = false;
        this.ilsImsList.DoubleClick += new System.EventHandler(this.ShowImageFromList);
        // 
        // ilImsList
        // 
        this.ilImsList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
        this.ilImsList.ImageSize = new System.Drawing.Size(48, 48);
        this.ilImsList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // ImageGalleryForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1086, 590);
        this.Controls.Add(this.pnSpaceOut);
        this.Controls.Add(this.pnStoreDownload);
        this.Controls.Add(this.pnContainer);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "ImageGalleryForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Manager the Repository";
        this.Load += new System.EventHandler(this.ImageGalleryForm_Load);
        this.pnContainer.ResumeLayout(false);
        this.pnContainer.PerformLayout();
        this.pnStoreDownload.ResumeLayout(false);
        this.pnStoreDownload.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.annotList)).EndInit();
        this.pnSpaceOut.ResumeLayout(false);
        this.tcAdmin.ResumeLayout(false);
        this.tpMenu.ResumeLayout(false);
        this.pnMenuSpaceOut.ResumeLayout(false);
        this.pnMenuSpace.ResumeLayout(false);
        this.pnMenuSpace.PerformLayout();
        this.pnInfoAdmin.ResumeLayout(false);
        this.pnInfoAdmin.PerformLayout();
        this.tcPlaceNames.ResumeLayout(false);
        this.tpArea.ResumeLayout(false);
        this.tpVillage.ResumeLayout(false);
        this.tpDistrict.ResumeLayout(false);
        this.tcPersonNames.ResumeLayout(false);
        this.tpPlaceMin.ResumeLayout(false);
        this.tpPersonMin.ResumeLayout(false);
        this.pnInfoEvnedor.ResumeLayout(false);
        this.pnInfoEvnedor.PerformLayout();
        this.tcAnnotations.ResumeLayout(false);
        this.tpRegi.ResumeLayout(false);
        this.tpPerson.ResumeLayout(false);
        this.tpCategories.ResumeLayout(false);
        this.tpSearchByID.ResumeLayout(false);
        this.pnImageContainer.ResumeLayout(false);
        this.pnImageArea.ResumeLayout(false);
        this.pnImageArea.PerformLayout();
        this.pnImageViewer.ResumeLayout(false);
        this.pnImageViewer.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
        this.pnImageViewerInfo.ResumeLayout(false);
        this.pnImageViewerInfo.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion
}
