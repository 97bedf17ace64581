/*
 * Lets the user pick a WIA scanner and its scan settings, then connects to it and stores the
 * choices. On load it fills the resolution, colour, quality and page-size controls, and lists
 * every scanner device WIA reports. The scan button checks the input and converts the page size to
 * pixels. It reconnects to the chosen device by its ID through Scan, copies every setting into the
 * static ScannerConfig, notifies the calling form, saves the config and closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed class DetailsDialog : Form
{
	/// <summary>
	/// Receives ShowImageInfo once a scanner has been connected and ScannerConfig filled.
	/// </summary>
	private readonly PhotoDetailsForm _caller;
	/// <summary>
	/// True while InitPageSize refills the page-size list, so cmbPageSize_SelectedIndexChanged
	/// ignores the selection changes that the refill raises.
	/// </summary>
	private bool _init;

	private System.ComponentModel.IContainer components;
	private Button btnScan;
	private ComboBox cmbColors;
	private Label lblColors;
	private Label lblDpi;
	private ComboBox cmbResolution;
	private Label lblResolution;
	private Label lblDevices;
	private ListBox lstDevices;
	private Label lblScale;
	private ComboBox cmbScaleSize;
	private GroupBox grpSettings;
	private TextBox txtHeight;
	private Label lblHeight;
	private TextBox txtWidth;
	private Label lblWidth;
	private ComboBox cmbPageSize;
	private Label lblPageSize;
	private Label lblHeightUnit;
	private Label lblWidthUnit;

	/// <summary>
	/// Filled in the same order as lstDevices, so a list index picks the matching entry.
	/// </summary>
	private readonly List<DeviceEntry> _scanners = new List<DeviceEntry>();

	public DetailsDialog(PhotoDetailsForm caller)
	{
		InitializeComponent();
		_caller = caller;
	}

	private void DetailsDialog_Load(object sender, EventArgs e)
	{
		// The selected resolution text is later parsed with Convert.ToInt16, so the entries must
		// be whole numbers.
		cmbResolution.SelectedIndex = 2;
		cmbColors.SelectedIndex = 0;

		FormatCombo();
		InitPageSize();
		FindDevices();
	}

	/// <summary>
	/// Each item carries its percentage both as a number and as display text; index 1 makes 50 the
	/// default.
	/// </summary>
	private void FormatCombo()
	{
		var item75 = new ComboItem();
		item75.SetValue(75);
		item75.SetText("75%");
		cmbScaleSize.Items.Add(item75);
		var item50 = new ComboItem();
		item50.SetValue(50);
		item50.SetText("50%");
		cmbScaleSize.Items.Add(item50);
		var item25 = new ComboItem();
		item25.SetValue(25);
		item25.SetText("25%");
		cmbScaleSize.Items.Add(item25);
		cmbScaleSize.SelectedIndex = 1;
	}

	/// <summary>
	/// Replaces the designer's page-size items with the keys of GetPaperSizes plus a final "Custom"
	/// entry. The width and height boxes are set here from the first key, because the change
	/// handler is suppressed during the refill.
	/// </summary>
	private void InitPageSize()
	{
		_init = true;

		string firstpaper = String.Empty;
		cmbPageSize.Items.Clear();
		foreach (string paper in AppConstants.PageLayout.GetPaperSizes().Keys)
		{
			if (firstpaper == String.Empty) firstpaper = paper;

			cmbPageSize.Items.Add(paper);
		}
		cmbPageSize.Items.Add("Custom");
		cmbPageSize.SelectedIndex = 0;

		Size sz = AppConstants.PageLayout.GetPaperSizes()[firstpaper];
		txtWidth.Text = sz.Width.ToString();
		txtHeight.Text = sz.Height.ToString();

		_init = false;
	}

	/// <summary>
	/// Each scanner-type device adds one entry for each property named "Name", pairing that value
	/// with the device ID. Any exception is logged and shown, and the list may then stay partly or
	/// wholly empty.
	/// </summary>
	private void FindDevices()
	{
		try
		{
			var mgr = new WIA.DeviceManagerClass();
			foreach (WIA.DeviceInfo info in mgr.DeviceInfos)
			{
				if (info == null || !(info.Type == WIA.WiaDeviceType.ScannerDeviceType))
					continue;

				foreach (WIA.Property prop in info.Properties)
				{
					if (prop.Name != "Name")
						continue;

					string value = prop.get_Value().ToString();
					var dev = new DeviceEntry {DisplayName = value, DeviceId = info.DeviceID};
					_scanners.Add(dev);
				}
			}

			lstDevices.Items.Clear();
			foreach (DeviceEntry info in _scanners)
			{
				lstDevices.Items.Add(info.DisplayName);
			}
		}
		catch (Exception ex)
		{
			Logger.WriteLogWithException("aw:FindDevice", ex.Message, ex);
			MessageDialogs.ShowError(ex.Message);
		}
	}

	/// <summary>
	/// Maps the colour list position to the byte passed to ApplyScanSettings: 0 gives 1, 1 gives 2,
	/// and anything else, including -1 for no selection, gives 4.
	/// </summary>
	private byte GetColors()
	{
		switch (cmbColors.SelectedIndex)
		{
			case 0:
				return 1;
			case 1:
				return 2;
			default:
				return 4;
		}
	}

	/// <summary>
	/// Looks the device up again by ID, and if several match, the last one wins. Returns false with
	/// a null device when none matches or when any exception occurs, which is logged.
	/// </summary>
	private bool Scan(string id, short resolution, int width, int height, byte color, out WIA.Device device)
	{
		try
		{
			var mgr = new WIA.DeviceManagerClass();
			WIA.DeviceInfo dev = null;

			foreach (WIA.DeviceInfo info in mgr.DeviceInfos)
			{
				if (info == null || !(info.Type == WIA.WiaDeviceType.ScannerDeviceType))
					continue;

				if (info.DeviceID == id)
					dev = info;
			}

			if (dev == null)
			{
				device = null;
				return false;
			}

			device = dev.Connect();
			// WIA item collections start at 1, so this applies the settings to the device's first
			// item.
			ScanService.ApplyScanSettings(device.Items[1], resolution, 0, 0, width, height, 0, 0, color);
			return true;
		}
		catch (Exception ex)
		{
			Logger.WriteLogWithException("aw:FindDevice", ex.Message, ex);
			device = null;
			return false;
		}
	}

	private void btnScan_Click(object sender, EventArgs e)
	{
		if (lstDevices.SelectedItem == null)
		{
			MessageDialogs.ShowWarning("Please select one of the available scanner!");
			return;
		}
		if (txtWidth.Text.Trim().Length == 0)
		{
			MessageDialogs.ShowWarning("Please enter the page width");
			txtWidth.Focus();
			return;
		}
		if (txtHeight.Text.Trim().Length == 0)
		{
			MessageDialogs.ShowWarning("Please enter the page height");
			txtHeight.Focus();
			return;
		}
		// The list and _scanners share their order, so the selected index picks the chosen entry.
		DeviceEntry scanner = _scanners[lstDevices.SelectedIndex];
		string idScanner = scanner.DeviceId;
		var resolution = Convert.ToInt16(cmbResolution.Text);
		// The boxes are only checked for blankness. Their text is read as whole millimetres and
		// converted to pixels at the chosen resolution, and non-numeric text makes Convert.ToInt32
		// throw.
		int height = ImageHelper.MillimetersToPixels(resolution, Convert.ToInt32(txtHeight.Text));
		int width = ImageHelper.MillimetersToPixels(resolution, Convert.ToInt32(txtWidth.Text));
		byte colors = GetColors();
		// The chosen percentage (75, 50 or 25) is the JPEG quality scans are saved with.
		long quality = Convert.ToInt64(((ComboItem)cmbScaleSize.SelectedItem).GetValue());
		WIA.Device device = null;

		if (!Scan(idScanner, resolution, width, height, colors, out device))
		{
			MessageDialogs.ShowError("Unable to scan the document!");
			return;
		}

		// Reached only when Scan succeeded; both the typed sizes and their pixel equivalents are
		// kept.
		ScannerConfig.scanner = device;
		ScannerConfig.scannerName = scanner.DisplayName;
		ScannerConfig.scannerDeviceId = idScanner;
		ScannerConfig.Resolution = resolution;
		ScannerConfig.ColorDepth = colors;
		ScannerConfig.PageWidth = Convert.ToInt32(txtWidth.Text);
		ScannerConfig.PageHeight = Convert.ToInt32(txtHeight.Text);
		ScannerConfig.PageWidthPixels = width;
		ScannerConfig.PageHeightPixels = height;
		ScannerConfig.JpegQuality = quality;

		// Runs only after every ScannerConfig field is assigned; the dialog closes last.
		_caller.ShowImageInfo();
		ConfigFile.SaveConfig();
		Close();
	}

	/// <summary>
	/// A known paper name copies its size into the boxes. "Custom", or any name not in
	/// GetPaperSizes, clears both boxes for manual entry.
	/// </summary>
	private void cmbPageSize_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (_init) return;

		string pagesize = cmbPageSize.Text;
		if (AppConstants.PageLayout.GetPaperSizes().ContainsKey(pagesize))
		{
			Size size = AppConstants.PageLayout.GetPaperSizes()[pagesize];
			txtWidth.Text = size.Width.ToString();
			txtHeight.Text = size.Height.ToString();
		}
		else
		{
			txtWidth.Text = string.Empty;
			txtHeight.Text = string.Empty;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		btnScan = new Button();
		cmbColors = new ComboBox();
		lblColors = new Label();
		lblDpi = new Label();
		cmbResolution = new ComboBox();
		lblResolution = new Label();
		lblDevices = new Label();
		lstDevices = new ListBox();
		lblScale = new Label();
		cmbScaleSize = new ComboBox();
		grpSettings = new GroupBox();
		lblHeightUnit = new Label();
		lblWidthUnit = new Label();
		txtHeight = new TextBox();
		lblHeight = new Label();
		txtWidth = new TextBox();
		lblWidth = new Label();
		cmbPageSize = new ComboBox();
		lblPageSize = new Label();
		grpSettings.SuspendLayout();
		SuspendLayout();

		btnScan.Image = ImageResources.GetPaper16x16();
		btnScan.ImageAlign = ContentAlignment.MiddleLeft;
		btnScan.Location = new Point(117, 320);
		btnScan.Name = StringResources.GetString(206021014);
		btnScan.Size = new Size(154, 38);
		btnScan.TabIndex = 19;
		btnScan.Text = StringResources.GetString(206024105);
		btnScan.TextAlign = ContentAlignment.MiddleRight;
		btnScan.UseVisualStyleBackColor = true;
		btnScan.Click += btnScan_Click;

		cmbColors.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbColors.FormattingEnabled = true;
		cmbColors.Items.AddRange(new object[]
		{
			StringResources.GetString(206021574),
			StringResources.GetString(206021558),
			StringResources.GetString(206021031)
		});
		cmbColors.Location = new Point(75, 48);
		cmbColors.Name = StringResources.GetString(206021049);
		cmbColors.Size = new Size(92, 21);
		cmbColors.TabIndex = 18;

		lblColors.AutoSize = true;
		lblColors.Location = new Point(30, 51);
		lblColors.Name = StringResources.GetString(206023684);
		lblColors.Size = new Size(39, 13);
		lblColors.TabIndex = 17;
		lblColors.Text = StringResources.GetString(206021784);

		lblDpi.AutoSize = true;
		lblDpi.Location = new Point(145, 24);
		lblDpi.Name = StringResources.GetString(206023743);
		lblDpi.Size = new Size(25, 13);
		lblDpi.TabIndex = 14;
		lblDpi.Text = StringResources.GetString(206021698);

		cmbResolution.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbResolution.FormattingEnabled = true;
		cmbResolution.Items.AddRange(new object[]
		{
			StringResources.GetString(206021063),
			StringResources.GetString(206021070),
			StringResources.GetString(206021081)
		});
		cmbResolution.Location = new Point(75, 21);
		cmbResolution.Name = StringResources.GetString(206021088);
		cmbResolution.Size = new Size(64, 21);
		cmbResolution.TabIndex = 13;

		lblResolution.AutoSize = true;
		lblResolution.Location = new Point(22, 24);
		lblResolution.Name = StringResources.GetString(206022356);
		lblResolution.Size = new Size(47, 13);
		lblResolution.TabIndex = 12;
		lblResolution.Text = StringResources.GetString(206021666);

		lblDevices.AutoSize = true;
		lblDevices.Location = new Point(7, 9);
		lblDevices.Name = StringResources.GetString(206024453);
		lblDevices.Size = new Size(139, 13);
		lblDevices.TabIndex = 11;
		lblDevices.Text = StringResources.GetString(206021109);

		lstDevices.FormattingEnabled = true;
		lstDevices.Location = new Point(10, 25);
		lstDevices.Name = StringResources.GetString(206020631);
		lstDevices.Size = new Size(366, 173);
		lstDevices.TabIndex = 10;

		lblScale.AutoSize = true;
		lblScale.Location = new Point(19, 78);
		lblScale.Name = StringResources.GetString(206021773);
		lblScale.Size = new Size(50, 13);
		lblScale.TabIndex = 20;
		lblScale.Text = StringResources.GetString(206021867);

		cmbScaleSize.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbScaleSize.FormattingEnabled = true;
		cmbScaleSize.Location = new Point(75, 75);
		cmbScaleSize.Name = StringResources.GetString(206020647);
		cmbScaleSize.Size = new Size(64, 21);
		cmbScaleSize.TabIndex = 21;

		grpSettings.Controls.Add(lblHeightUnit);
		grpSettings.Controls.Add(lblWidthUnit);
		grpSettings.Controls.Add(txtHeight);
		grpSettings.Controls.Add(lblHeight);
		grpSettings.Controls.Add(txtWidth);
		grpSettings.Controls.Add(lblWidth);
		grpSettings.Controls.Add(cmbPageSize);
		grpSettings.Controls.Add(lblPageSize);
		grpSettings.Controls.Add(cmbColors);
		grpSettings.Controls.Add(cmbScaleSize);
		grpSettings.Controls.Add(lblResolution);
		grpSettings.Controls.Add(lblScale);
		grpSettings.Controls.Add(cmbResolution);
		grpSettings.Controls.Add(lblDpi);
		grpSettings.Controls.Add(lblColors);
		grpSettings.Location = new Point(12, 204);
		grpSettings.Name = StringResources.GetString(206020667);
		grpSettings.Size = new Size(364, 110);
		grpSettings.TabIndex = 22;
		grpSettings.TabStop = false;
		grpSettings.Text = StringResources.GetString(206020683);

		lblHeightUnit.AutoSize = true;
		lblHeightUnit.Location = new Point(301, 74);
		lblHeightUnit.Name = StringResources.GetString(206020698);
		lblHeightUnit.Size = new Size(23, 13);
		lblHeightUnit.TabIndex = 29;
		lblHeightUnit.Text = StringResources.GetString(206021383);

		lblWidthUnit.AutoSize = true;
		lblWidthUnit.Location = new Point(301, 51);
		lblWidthUnit.Name = StringResources.GetString(206020712);
		lblWidthUnit.Size = new Size(23, 13);
		lblWidthUnit.TabIndex = 28;
		lblWidthUnit.Text = StringResources.GetString(206021383);

		txtHeight.Location = new Point(252, 71);
		txtHeight.Name = StringResources.GetString(206020727);
		txtHeight.Size = new Size(43, 20);
		txtHeight.TabIndex = 27;

		lblHeight.AutoSize = true;
		lblHeight.Location = new Point(212, 74);
		lblHeight.Name = StringResources.GetString(206021880);
		lblHeight.Size = new Size(36, 13);
		lblHeight.TabIndex = 26;
		lblHeight.Text = StringResources.GetString(206020740);

		txtWidth.Location = new Point(252, 48);
		txtWidth.Name = StringResources.GetString(206020755);
		txtWidth.Size = new Size(43, 20);
		txtWidth.TabIndex = 25;

		lblWidth.AutoSize = true;
		lblWidth.Location = new Point(214, 51);
		lblWidth.Name = StringResources.GetString(206021852);
		lblWidth.Size = new Size(34, 13);
		lblWidth.TabIndex = 24;
		lblWidth.Text = StringResources.GetString(206020768);

		cmbPageSize.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbPageSize.FormattingEnabled = true;
		cmbPageSize.Items.AddRange(new object[]
		{
			StringResources.GetString(206021574),
			StringResources.GetString(206021558),
			StringResources.GetString(206021031)
		});
		cmbPageSize.Location = new Point(289, 19);
		cmbPageSize.Name = StringResources.GetString(206020780);
		cmbPageSize.Size = new Size(69, 21);
		cmbPageSize.TabIndex = 23;
		cmbPageSize.SelectedIndexChanged += cmbPageSize_SelectedIndexChanged;

		lblPageSize.AutoSize = true;
		lblPageSize.Location = new Point(192, 24);
		lblPageSize.Name = StringResources.GetString(206021725);
		lblPageSize.Size = new Size(91, 13);
		lblPageSize.TabIndex = 22;
		lblPageSize.Text = StringResources.GetString(206021736);

		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(388, 366);
		Controls.Add(grpSettings);
		Controls.Add(btnScan);
		Controls.Add(lblDevices);
		Controls.Add(lstDevices);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringResources.GetString(206020798);
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringResources.GetString(206020822);
		Load += DetailsDialog_Load;
		grpSettings.ResumeLayout(false);
		grpSettings.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Pairs the name shown in the list with the WIA device ID that Scan matches on.
	/// </summary>
	private struct DeviceEntry
	{
		public string DisplayName;
		public string DeviceId;
	}
}
