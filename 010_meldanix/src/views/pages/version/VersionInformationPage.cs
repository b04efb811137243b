/*
 * Builds a page that shows the product version and a two-column table of module versions. The
 * constructor runs the designer setup, fills the header labels and images, then calls
 * PopulateModulesVersionTable. That method walks the module cursor, sorts the entries by key and
 * adds one label pair per row. modulesTableLayoutPanel_CellPaint then shades every odd-numbered
 * row of that table as it is painted.
 */
using asapi;
using meldanix.models.properties;
using meldanix.models.version;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.pages.version
{
    public class VersionInformationPage : UserControl
    {
        #region Constructor
        public VersionInformationPage()
        {
            // Must run first: every label, picture box and table used below is created here and
            // would still be null before this call.
            InitializeComponent();

            titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_2);
			productVersionLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);

			titleLabel.Text = MeldanixLocalization.GetString("VersionInformationPage.title");
			subTitleLabel.Text = MeldanixLocalization.GetString("VersionInformationPage.description");
            productVersionLabel.Text = VersionUtility.GetMajorMinorBuildIDRevision();
            
            headerPictureBox.Image = ImageManagerFactory.GetImage48("system_information");
			infoDashPicture.Image = ImageManagerFactory.GetImage16("na");

            // Needs modulesTableLayoutPanel from InitializeComponent, whose RowCount of 2 the row
            // arithmetic depends on.
            PopulateModulesVersionTable();

            doubleBufferedTableLayoutPanel2.Focus();
        }



        #endregion Constructor
        #region Public Data
        #endregion Public Data
        #region Public Property
        #endregion Public Property
        #region Public Methods

        #endregion Public Methods
        #region Private Methods

        /// <summary>
        /// Every cell of the modules table comes from here, so all cells share the same auto-size
        /// and 3-pixel margin.
        /// </summary>
        private SmartLabel GetLabelForVersionTable(String text)
        {
            SmartLabel label = new SmartLabel();
            label.Text = text;
            label.AutoSize = true;
            label.Margin = new Padding(3, 3, 3, 3);
            return label;
        }

        /// <summary>
        /// Row 0 holds the two bold column headings. Data rows start at row 1.
        /// </summary>
        private void PopulateModulesVersionTable()
        {
            SmartLabel label = GetLabelForVersionTable(MeldanixLocalization.GetString("VersionInformationPage.moduleName"));
            label.SmartFont = new SmartFont(SmartFontStyle.Bold);
            modulesTableLayoutPanel.Controls.Add(label, 0, 0);
            label = GetLabelForVersionTable(MeldanixLocalization.GetString("VersionInformationPage.versionNumber"));
			label.SmartFont = new SmartFont(SmartFontStyle.Bold);
			modulesTableLayoutPanel.Controls.Add(label, 1, 0);
			// Keyed by module guid, so rows appear in key order. A repeated guid makes Add throw
			// ArgumentException.
			SortedDictionary<String, String> sortedDictionary = new SortedDictionary<string, string>();
			
            asapi.Module module;
			// Stops when the cursor returns null. If firstModule returns null, only the heading
			// row is filled.
			for (module = asapi.asapicsharp.firstModule(); module != null; module = asapi.asapicsharp.nextModule())
			{
				sortedDictionary.Add(module.guid(), module.version().toString());
			}

            int currentRowIndex;
			foreach(KeyValuePair<String, String> moduleNameVersionPair in sortedDictionary)
			{
                // RowCount starts at 2 from the designer. The first entry goes to row 1 and
                // RowCount becomes 3. With three modules the rows used are 1 to 3, and RowCount
                // ends at 5, leaving one empty row at the bottom.
                currentRowIndex = modulesTableLayoutPanel.RowCount;
				modulesTableLayoutPanel.Controls.Add(GetLabelForVersionTable(moduleNameVersionPair.Key), 0, currentRowIndex-1);
				modulesTableLayoutPanel.Controls.Add(GetLabelForVersionTable(moduleNameVersionPair.Value), 1, currentRowIndex-1);
                modulesTableLayoutPanel.RowCount += 1;
			}
        }

        #endregion Private Methods
        #region Private Events

		/// <summary>
		/// Row 0 (headings) stays unfilled. Rows 1, 3, 5 and so on are filled, so data rows
		/// alternate starting with the first.
		/// </summary>
		private void modulesTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			if ((e.Row % 2) == 1)
			{
				Brush rowFillBrush = new SolidBrush(AppSetting.COLOR_TESTROW_BACKCOLOR.ColorValue);
				e.Graphics.FillRectangle(rowFillBrush, e.CellBounds);
			}
		}
        #endregion Private Events

        #region Components

        private IContainer components = null;

        /// <summary>
        /// Disposes the container that owns the double-buffered panels created with it in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.tableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.headerPictureBox = new System.Windows.Forms.PictureBox();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.titleLabel = new meldanix.views.custom.controls.SmartLabel();
            this.subTitleLabel = new meldanix.views.custom.controls.SmartLabel();
            this.separatorLine1 = new meldanix.views.custom.controls.SeparatorLine();
            this.panel1 = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.doubleBufferedTableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.doubleBufferedTableLayoutPanel4 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.infoDashPicture = new System.Windows.Forms.PictureBox();
            this.productVersionLabel = new meldanix.views.custom.controls.SmartLabel();
            this.modulesTableLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPictureBox)).BeginInit();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            this.doubleBufferedTableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoDashPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.separatorLine1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(641, 331);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.headerPictureBox, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.doubleBufferedTableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(635, 54);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // headerPictureBox
            // 
            this.headerPictureBox.Location = new System.Drawing.Point(3, 3);
            this.headerPictureBox.Name = "headerPictureBox";
            this.headerPictureBox.Size = new System.Drawing.Size(48, 48);
            this.headerPictureBox.TabIndex = 0;
            this.headerPictureBox.TabStop = false;
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.titleLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.subTitleLabel, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(57, 3);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(575, 48);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 1;
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(10, 0);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(216, 24);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "Version Information _str_";
            // 
            // subTitleLabel
            // 
            this.subTitleLabel.AutoSize = true;
            this.subTitleLabel.Location = new System.Drawing.Point(10, 24);
            this.subTitleLabel.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.subTitleLabel.Name = "subTitleLabel";
            this.subTitleLabel.Size = new System.Drawing.Size(35, 13);
            this.subTitleLabel.TabIndex = 2;
            this.subTitleLabel.Text = "label1";
            // 
            // separatorLine1
            // 
            this.separatorLine1.AutoSize = true;
            this.separatorLine1.BackColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLine1.ForeColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Location = new System.Drawing.Point(0, 60);
            this.separatorLine1.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLine1.MinimumSize = new System.Drawing.Size(0, 3);
            this.separatorLine1.Name = "separatorLine1";
            this.separatorLine1.Size = new System.Drawing.Size(641, 3);
            this.separatorLine1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.doubleBufferedTableLayoutPanel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 66);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(635, 262);
            this.panel1.TabIndex = 3;
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedTableLayoutPanel2.AutoSize = true;
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.doubleBufferedTableLayoutPanel4, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.modulesTableLayoutPanel, 0, 1);
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 2;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(632, 59);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 2;
            // 
            // doubleBufferedTableLayoutPanel4
            // 
            this.doubleBufferedTableLayoutPanel4.AutoSize = true;
            this.doubleBufferedTableLayoutPanel4.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel4.Controls.Add(this.infoDashPicture, 0, 0);
            this.doubleBufferedTableLayoutPanel4.Controls.Add(this.productVersionLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.doubleBufferedTableLayoutPanel4.Name = "doubleBufferedTableLayoutPanel4";
            this.doubleBufferedTableLayoutPanel4.RowCount = 1;
            this.doubleBufferedTableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel4.Size = new System.Drawing.Size(153, 22);
            this.doubleBufferedTableLayoutPanel4.TabIndex = 1;
            // 
            // infoDashPicture
            // 
            this.infoDashPicture.Location = new System.Drawing.Point(3, 3);
            this.infoDashPicture.Name = "infoDashPicture";
            this.infoDashPicture.Size = new System.Drawing.Size(16, 16);
            this.infoDashPicture.TabIndex = 0;
            this.infoDashPicture.TabStop = false;
            // 
            // productVersionLabel
            // 
            this.productVersionLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.productVersionLabel.AutoSize = true;
            this.productVersionLabel.Location = new System.Drawing.Point(25, 4);
            this.productVersionLabel.Name = "productVersionLabel";
            this.productVersionLabel.Size = new System.Drawing.Size(125, 13);
            this.productVersionLabel.TabIndex = 1;
            this.productVersionLabel.Text = "Product version : NA";
            // 
            // modulesTableLayoutPanel
            // 
            this.modulesTableLayoutPanel.AutoSize = true;
            this.modulesTableLayoutPanel.ColumnCount = 2;
            this.modulesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.modulesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.modulesTableLayoutPanel.Location = new System.Drawing.Point(15, 31);
            this.modulesTableLayoutPanel.Margin = new System.Windows.Forms.Padding(15, 3, 50, 3);
            this.modulesTableLayoutPanel.MaximumSize = new System.Drawing.Size(600, 0);
            this.modulesTableLayoutPanel.Name = "modulesTableLayoutPanel";
            this.modulesTableLayoutPanel.RowCount = 2;
            this.modulesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.modulesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.modulesTableLayoutPanel.Size = new System.Drawing.Size(200, 0);
            this.modulesTableLayoutPanel.TabIndex = 0;
            this.modulesTableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.modulesTableLayoutPanel_CellPaint);
            // 
            // VersionInformationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "VersionInformationPage";
            this.Size = new System.Drawing.Size(641, 331);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPictureBox)).EndInit();
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel2.PerformLayout();
            this.doubleBufferedTableLayoutPanel4.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoDashPicture)).EndInit();
            this.ResumeLayout(false);

        }

        private DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private DoubleBufferedTableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.PictureBox headerPictureBox;
        private SmartLabel titleLabel;
        private SeparatorLine separatorLine1;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartLabel subTitleLabel;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
        private DoubleBufferedTableLayoutPanel modulesTableLayoutPanel;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel4;
        private System.Windows.Forms.PictureBox infoDashPicture;
        private SmartLabel productVersionLabel;
        private DoubleBufferedPanel panel1;
        #endregion Components
    }
}
