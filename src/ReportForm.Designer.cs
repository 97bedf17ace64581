#pragma warning disable 1591

    public sealed partial class ReportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Label1 = new System.Windows.Forms.Label();
            this.CboSubCat1 = new System.Windows.Forms.ComboBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.CboCat = new System.Windows.Forms.ComboBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.CboYear = new System.Windows.Forms.ComboBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.CboPeriod1 = new System.Windows.Forms.ComboBox();
            this.CboFrom = new System.Windows.Forms.ComboBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.CboPeriod2 = new System.Windows.Forms.ComboBox();
            this.CboTo = new System.Windows.Forms.ComboBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.CboField = new System.Windows.Forms.ComboBox();
            this.TxtSearch = new System.Windows.Forms.TextBox();
            this.CboDivision = new System.Windows.Forms.ComboBox();
            this.TxtEmployee = new System.Windows.Forms.TextBox();
            this.BtnEmployee = new System.Windows.Forms.Button();
            this.DgView = new RecordGrid();
            this.BtnSearch = new System.Windows.Forms.Button();
            this.PbEmployee = new System.Windows.Forms.PictureBox();
            this.LnkHelp = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.DgView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PbEmployee)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.ForeColor = System.Drawing.Color.Teal;
            this.Label1.Location = new System.Drawing.Point(21, 20);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(149, 18);
            this.Label1.TabIndex = 26;
            this.Label1.Text = "PENCARIAN SURAT";
            // 
            // CboSubCat1
            // 
            this.CboSubCat1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboSubCat1.FormattingEnabled = true;
            this.CboSubCat1.Location = new System.Drawing.Point(264, 77);
            this.CboSubCat1.Name = "CboSubCat1";
            this.CboSubCat1.Size = new System.Drawing.Size(231, 21);
            this.CboSubCat1.TabIndex = 94;
            this.CboSubCat1.SelectedIndexChanged += new System.EventHandler(this.CboSubCat1_SelectedIndexChanged);
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(212, 80);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(46, 13);
            this.Label5.TabIndex = 93;
            this.Label5.Text = "Dari SKPD";
            // 
            // CboCat
            // 
            this.CboCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboCat.FormattingEnabled = true;
            this.CboCat.Location = new System.Drawing.Point(98, 77);
            this.CboCat.Name = "CboCat";
            this.CboCat.Size = new System.Drawing.Size(91, 21);
            this.CboCat.TabIndex = 91;
            this.CboCat.SelectedIndexChanged += new System.EventHandler(this.CboCat_SelectedIndexChanged);
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new System.Drawing.Point(60, 80);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(32, 13);
            this.Label7.TabIndex = 92;
            this.Label7.Text = "Jenis";
            // 
            // CboYear
            // 
            this.CboYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboYear.FormattingEnabled = true;
            this.CboYear.Location = new System.Drawing.Point(98, 50);
            this.CboYear.Name = "CboYear";
            this.CboYear.Size = new System.Drawing.Size(207, 21);
            this.CboYear.TabIndex = 90;
            this.CboYear.SelectedIndexChanged += new System.EventHandler(this.CboYear_SelectedIndexChanged);
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(27, 53);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(65, 13);
            this.Label8.TabIndex = 89;
            this.Label8.Text = "Tahun Penilaian";
            // 
            // CboPeriod1
            // 
            this.CboPeriod1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboPeriod1.FormattingEnabled = true;
            this.CboPeriod1.Location = new System.Drawing.Point(208, 104);
            this.CboPeriod1.Name = "CboPeriod1";
            this.CboPeriod1.Size = new System.Drawing.Size(72, 21);
            this.CboPeriod1.TabIndex = 97;
            this.CboPeriod1.SelectedIndexChanged += new System.EventHandler(this.CboPeriod1_SelectedIndexChanged);
            // 
            // CboFrom
            // 
            this.CboFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboFrom.FormattingEnabled = true;
            this.CboFrom.Location = new System.Drawing.Point(98, 104);
            this.CboFrom.Name = "CboFrom";
            this.CboFrom.Size = new System.Drawing.Size(104, 21);
            this.CboFrom.TabIndex = 95;
            this.CboFrom.SelectedIndexChanged += new System.EventHandler(this.CboFrom_SelectedIndexChanged);
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(58, 107);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(34, 13);
            this.Label4.TabIndex = 96;
            this.Label4.Text = "Tgl Surat";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(286, 107);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(21, 13);
            this.Label2.TabIndex = 98;
            this.Label2.Text = StringResources.Get(206026529);
            // 
            // CboPeriod2
            // 
            this.CboPeriod2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboPeriod2.FormattingEnabled = true;
            this.CboPeriod2.Location = new System.Drawing.Point(423, 104);
            this.CboPeriod2.Name = "CboPeriod2";
            this.CboPeriod2.Size = new System.Drawing.Size(72, 21);
            this.CboPeriod2.TabIndex = 100;
            this.CboPeriod2.SelectedIndexChanged += new System.EventHandler(this.CboPeriod2_SelectedIndexChanged);
            // 
            // CboTo
            // 
            this.CboTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboTo.FormattingEnabled = true;
            this.CboTo.Location = new System.Drawing.Point(313, 104);
            this.CboTo.Name = "CboTo";
            this.CboTo.Size = new System.Drawing.Size(104, 21);
            this.CboTo.TabIndex = 99;
            this.CboTo.SelectedIndexChanged += new System.EventHandler(this.CboTo_SelectedIndexChanged);
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(53, 133);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(39, 13);
            this.Label6.TabIndex = 101;
            this.Label6.Text = StringResources.Get(206026569);
            // 
            // CboField
            // 
            this.CboField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboField.FormattingEnabled = true;
            this.CboField.Location = new System.Drawing.Point(98, 130);
            this.CboField.Name = "CboField";
            this.CboField.Size = new System.Drawing.Size(143, 21);
            this.CboField.TabIndex = 102;
            this.CboField.SelectedIndexChanged += new System.EventHandler(this.CboField_SelectedIndexChanged);
            // 
            // TxtSearch
            // 
            this.TxtSearch.Location = new System.Drawing.Point(247, 130);
            this.TxtSearch.Name = "TxtSearch";
            this.TxtSearch.Size = new System.Drawing.Size(248, 20);
            this.TxtSearch.TabIndex = 103;
            // 
            // CboDivision
            // 
            this.CboDivision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboDivision.FormattingEnabled = true;
            this.CboDivision.IntegralHeight = false;
            this.CboDivision.Location = new System.Drawing.Point(382, 50);
            this.CboDivision.Name = "CboDivision";
            this.CboDivision.Size = new System.Drawing.Size(248, 21);
            this.CboDivision.TabIndex = 104;
            this.CboDivision.Visible = false;
            this.CboDivision.SelectedIndexChanged += new System.EventHandler(this.CboDivision_SelectedIndexChanged);
            // 
            // TxtEmployee
            // 
            this.TxtEmployee.Location = new System.Drawing.Point(382, 24);
            this.TxtEmployee.Name = "TxtEmployee";
            this.TxtEmployee.ReadOnly = true;
            this.TxtEmployee.Size = new System.Drawing.Size(208, 20);
            this.TxtEmployee.TabIndex = 107;
            this.TxtEmployee.Visible = false;
            // 
            // BtnEmployee
            // 
            this.BtnEmployee.Location = new System.Drawing.Point(596, 23);
            this.BtnEmployee.Name = "BtnEmployee";
            this.BtnEmployee.Size = new System.Drawing.Size(34, 23);
            this.BtnEmployee.TabIndex = 108;
            this.BtnEmployee.Text = StringResources.Get(206026788);
            this.BtnEmployee.UseVisualStyleBackColor = true;
            this.BtnEmployee.Visible = false;
            this.BtnEmployee.Click += new System.EventHandler(this.BtnEmployee_Click);
            // 
            // DgView
            // 
            this.DgView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.DgView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.DgView.BackgroundColor = System.Drawing.Color.White;
            this.DgView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DgView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DgView.DefaultCellStyle = dataGridViewCellStyle1;
            this.DgView.Location = new System.Drawing.Point(30, 157);
            this.DgView.Name = "DgView";
            this.DgView.Size = new System.Drawing.Size(848, 381);
            this.DgView.TabIndex = 105;
            // 
            // BtnSearch
            // 
            this.BtnSearch.Image = ImageResources.GetPickList16x16();
            this.BtnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSearch.Location = new System.Drawing.Point(539, 88);
            this.BtnSearch.Name = "BtnSearch";
            this.BtnSearch.Size = new System.Drawing.Size(118, 51);
            this.BtnSearch.TabIndex = 106;
            this.BtnSearch.Text = "Cari    ";
            this.BtnSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSearch.UseVisualStyleBackColor = true;
            this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
            // 
            // PbEmployee
            // 
            this.PbEmployee.Image = ImageResources.GetMemorize16x16();
            this.PbEmployee.Location = new System.Drawing.Point(500, 81);
            this.PbEmployee.Name = "PbEmployee";
            this.PbEmployee.Size = new System.Drawing.Size(14, 14);
            this.PbEmployee.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PbEmployee.TabIndex = 109;
            this.PbEmployee.TabStop = false;
            this.PbEmployee.Click += new System.EventHandler(this.PbEmployee_Click);
            // 
            // LnkHelp
            // 
            this.LnkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LnkHelp.AutoSize = true;
            this.LnkHelp.Location = new System.Drawing.Point(27, 544);
            this.LnkHelp.Name = "LnkHelp";
            this.LnkHelp.Size = new System.Drawing.Size(91, 13);
            this.LnkHelp.TabIndex = 118;
            this.LnkHelp.TabStop = true;
            this.LnkHelp.Text = "Panduan Aplikasi";
            this.LnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkHelp_LinkClicked);
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 563);
            this.Controls.Add(this.LnkHelp);
            this.Controls.Add(this.PbEmployee);
            this.Controls.Add(this.BtnEmployee);
            this.Controls.Add(this.TxtEmployee);
            this.Controls.Add(this.BtnSearch);
            this.Controls.Add(this.DgView);
            this.Controls.Add(this.CboDivision);
            this.Controls.Add(this.TxtSearch);
            this.Controls.Add(this.CboField);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.CboPeriod2);
            this.Controls.Add(this.CboTo);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.CboPeriod1);
            this.Controls.Add(this.CboFrom);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.CboSubCat1);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this.CboCat);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.CboYear);
            this.Controls.Add(this.Label8);
            this.Controls.Add(this.Label1);
            this.Name = "ReportForm";
            this.Text = "Pencarian Surat";
            this.Load += new System.EventHandler(this.FrmSearchLetter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DgView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PbEmployee)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.ComboBox CboSubCat1;
        private System.Windows.Forms.Label Label5;
        private System.Windows.Forms.ComboBox CboCat;
        private System.Windows.Forms.Label Label7;
        private System.Windows.Forms.ComboBox CboYear;
        private System.Windows.Forms.Label Label8;
        private System.Windows.Forms.ComboBox CboPeriod1;
        private System.Windows.Forms.ComboBox CboFrom;
        private System.Windows.Forms.Label Label4;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.ComboBox CboPeriod2;
        private System.Windows.Forms.ComboBox CboTo;
        private System.Windows.Forms.Label Label6;
        private System.Windows.Forms.ComboBox CboField;
        private System.Windows.Forms.TextBox TxtSearch;
        private System.Windows.Forms.ComboBox CboDivision;
        private RecordGrid DgView;
        private System.Windows.Forms.Button BtnSearch;
        private System.Windows.Forms.TextBox TxtEmployee;
        private System.Windows.Forms.Button BtnEmployee;
        private System.Windows.Forms.PictureBox PbEmployee;
        private System.Windows.Forms.LinkLabel LnkHelp;
    }

#pragma warning restore 1591
