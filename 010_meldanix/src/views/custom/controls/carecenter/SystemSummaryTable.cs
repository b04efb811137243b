/*
 * Shows one row of product, serial, BIOS and warranty details read from asapi devices, each as a
 * bold label followed by its value in the configured summary color. The static values are filled
 * during construction. The warranty end date is looked up through the MainController queue, which
 * replaces the "checking" text with days remaining and an upgrade link, an expiry message, or an
 * undefined message. The Show properties hide label and value groups, and the link opens a
 * localized URL.
 */
namespace meldanix.views.custom.controls.carecenter
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using meldanix.controllers;
	using meldanix.models.properties;
	using meldanix.interfaces;
	using meldanix.views.custom.utilities;

	public class SystemSummaryTable : UserControl
	{
		private System.ComponentModel.IContainer components;
		private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
		private SmartLabel productLabel;
		private SmartLabel productValue;
		private SmartLabel serialLabel;
		private SmartLabel serialValue;
		private SmartLabel biosLabel;
		private SmartLabel biosValue;
		private SmartLabel warrantyLabel;
		private SmartLabel warrantyValue;
		private SmartLinkLabel warrantyUpgrade;

		#region Constructors
		public SystemSummaryTable()
		{
			InitializeComponent();

			// Must follow InitializeComponent, since it writes to the labels created there.
			InitializeSummaryBox();

			this.productValue.SmartFont = this.serialValue.SmartFont = this.biosValue.SmartFont = 
				this.warrantyValue.SmartFont = this.warrantyUpgrade.SmartFont
				= new SmartFont(SmartFontSize.Small_2);

			this.productLabel.SmartFont = this.serialLabel.SmartFont = this.biosLabel.SmartFont = 
				this.warrantyLabel.SmartFont 
				= new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold) ;

			PadTable();
		}

		private void PadTable()
		{
			// Adds 12 pixels of left padding to the table only when the app setting is enabled.
			if (AppSetting.SYSTEM_SUMMARY_STYLE_ADDPADDING.BoolValue)
			{
				doubleBufferedTableLayoutPanel1.Padding = new Padding(12, 0, 0, 0);
			}
		}
		#endregion

		#region Properties
		public bool ShowProduct
		{
			// True only when every control in the group is visible. The WinForms Visible property
			// also reads false while a parent is hidden, so this can report false before the
			// control is shown.
			get { return this.productLabel.Visible && this.productValue.Visible; }
			set { this.productLabel.Visible = this.productValue.Visible = value; }
		}
		public bool ShowSerial
		{
			get { return this.serialLabel.Visible && this.serialValue.Visible; }
			set { this.serialLabel.Visible = this.serialValue.Visible = value; }
		}
		public bool ShowBios
		{
			get { return this.biosLabel.Visible && this.biosValue.Visible; }
			set { this.biosLabel.Visible = this.biosValue.Visible = value; }
		}
		public bool ShowWarranty
		{
			get { return this.warrantyLabel.Visible && this.warrantyValue.Visible && this.warrantyUpgrade.Visible; }
			set { this.warrantyLabel.Visible = this.warrantyValue.Visible = this.warrantyUpgrade.Visible = value; }
		}
		#endregion

		#region Display Info
		private void InitializeSummaryBox()
		{
			// A missing device or property comes back as an empty string, so the label shows
			// blank.
			string product = GetProperty(asapi.DeviceCapability.System(), "t1_product");
			string serial = GetProperty(asapi.DeviceCapability.OEMInfo(), "OEMSerial");
			string bios = GetProperty(asapi.DeviceCapability.SMBIOS_Struct(), "t0_ver");

			this.BackColor = Color.Transparent;
			Color color = AppSetting.COLOR_SYSTEM_SUMMARY.ColorValue;

			productLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.product");
			productLabel.SmartColor = color;
			productValue.Text = product;
			productValue.SmartColor = color;
			serialLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.serial");
			serialLabel.SmartColor = color;
			serialValue.Text = serial;
			serialValue.SmartColor = color;
			biosLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.bios");
			biosLabel.SmartColor = color;
			biosValue.Text = bios;
			biosValue.SmartColor = color;
			warrantyLabel.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.label");
			warrantyLabel.SmartColor = color;
			// A placeholder until the queued lookup runs. The upgrade link keeps empty text unless
			// days remain.
			warrantyValue.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.checking");
			warrantyValue.SmartColor = color;
			warrantyUpgrade.Text = "";
			warrantyUpgrade.SmartColor = color;

			GetWarrantyInfo();
		}

		private void GetWarrantyInfoInMainThread()
		{
			string warrantEndDateStr;
			warrantEndDateStr = GetProperty(asapi.DeviceCapability.System(),
													 "WarrantyEndDate");

			// An empty value covers both a missing device and a missing property, since
			// GetProperty returns "" in both cases.
			if (String.IsNullOrEmpty(warrantEndDateStr))
			{
				warrantyValue.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.undefined");
			}
			else
			{
				// Expects year, month and day joined by '-'. Fewer than three parts, or a part
				// that is not a number, throws from the indexing or from Int32.Parse.
				string[] ymd = warrantEndDateStr.Trim().Split('-');
				DateTime warrantyEndDate = new DateTime(
						Int32.Parse(ymd[0]), 
						Int32.Parse(ymd[1]), 
						Int32.Parse(ymd[2]) );

				// Both dates fall at midnight, so Days is a whole-day difference. An end date ten
				// days ahead gives 10. An end date of today or earlier gives 0 or less and takes
				// the expiry-message branch.
				TimeSpan timeLeft = warrantyEndDate - DateTime.Today;

				LOG.Debug("days = " + timeLeft.Days);

				if (timeLeft.Days > 0)
				{
					string text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.expiry",
						new Params("NumberOfDays", timeLeft.Days.ToString()));
					warrantyValue.Text = text;

					// The link is styled and wired to UpdateWarrantyEvent only when days remain.
					warrantyUpgrade.VisitedLinkColor = Color.FromArgb(128, 0, 128);
					warrantyUpgrade.SmartColor = Color.Blue;
					warrantyUpgrade.LinkBehavior = LinkBehavior.AlwaysUnderline;
					warrantyUpgrade.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.upgrade");
					warrantyUpgrade.LinkClicked += UpdateWarrantyEvent;
				}
				else
				{
					warrantyValue.Text = MeldanixLocalization.GetString("SystemSummaryTable.warranty.expiry.message");
				}
			}
		}

		private void GetWarrantyInfo()
		{
			// Defers the lookup to the controller's queue instead of running it inside the
			// constructor.
			MainController.Instance.QueueAsynchronousProcess(() => GetWarrantyInfoInMainThread() );
		}

		private void UpdateWarrantyEvent(object sender, EventArgs e)
		{
			string warrantyUrl = MeldanixLocalization.GetString("warranty.upgrade.url");
			// Passes the localized URL string to Process.Start, which hands it to the shell to
			// open.
			System.Diagnostics.Process.Start(warrantyUrl);
		}

		#endregion

		#region ASAPI
		private String GetProperty(asapi.DeviceCapability dc, String propKey)
		{
			String val = "";
			asapi.Device dev = asapi.asapicsharp.firstDevice(dc);
			if (dev != null)
			{
				asapi.DeviceProperty prop = dev.property(propKey);
				if (prop != null)
				{
					val = prop.value().toString();
				}
				else
				{
					// A missing property is logged only for WarrantyEndDate, and other keys
					// quietly return "". A missing device is always logged.
					if (propKey == "WarrantyEndDate")
						LOG.Error("SystemSummaryTable.GetProperty - failed to get property from asapi, device = " +
							dev.toString() + " devcap = " + dc.toString() + ", prop = " + propKey);
				}
			}
			else
			{
				LOG.Error("SystemSummaryTable.GetProperty - failed to get device from asapi, devcap = " + 
					dc.toString() + ", prop = " + propKey);
			}
			return val;
		}
		#endregion

		#region Component Designer generated code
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
			this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
			this.productLabel = new SmartLabel();
			this.productValue = new SmartLabel();
			this.serialLabel = new SmartLabel();
			this.serialValue = new SmartLabel();
			this.biosLabel = new SmartLabel();
			this.biosValue = new SmartLabel();
			this.warrantyLabel = new SmartLabel();
			this.warrantyValue = new SmartLabel();
			this.warrantyUpgrade = new SmartLinkLabel();
			this.doubleBufferedTableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// doubleBufferedTableLayoutPanel1
			// 
			this.doubleBufferedTableLayoutPanel1.ColumnCount = 9;
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.productLabel, 0, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.productValue, 1, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.serialLabel, 2, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.serialValue, 3, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.biosLabel, 4, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.biosValue, 5, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.warrantyLabel, 6, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.warrantyValue, 7, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.warrantyUpgrade, 8, 0);
			this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
			this.doubleBufferedTableLayoutPanel1.RowCount = 1;
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(813, 30);
			this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
			// 
			// productLabel
			// 
			this.productLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.productLabel.ApplyDialogStyle = true;
			this.productLabel.AutoSize = true;
			this.productLabel.Location = new System.Drawing.Point(0, 8);
			this.productLabel.Margin = new System.Windows.Forms.Padding(0);
			this.productLabel.Name = "productLabel";
			this.productLabel.Size = new System.Drawing.Size(69, 13);
			this.productLabel.TabIndex = 0;
			this.productLabel.Text = "productLabel";
			// 
			// productValue
			// 
			this.productValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.productValue.ApplyDialogStyle = true;
			this.productValue.AutoSize = true;
			this.productValue.Location = new System.Drawing.Point(69, 8);
			this.productValue.Margin = new System.Windows.Forms.Padding(0);
			this.productValue.Name = "productValue";
			this.productValue.Size = new System.Drawing.Size(70, 13);
			this.productValue.TabIndex = 0;
			this.productValue.Text = "productValue";
			// 
			// serialLabel
			// 
			this.serialLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.serialLabel.ApplyDialogStyle = true;
			this.serialLabel.AutoSize = true;
			this.serialLabel.Location = new System.Drawing.Point(149, 8);
			this.serialLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.serialLabel.Name = "serialLabel";
			this.serialLabel.Size = new System.Drawing.Size(57, 13);
			this.serialLabel.TabIndex = 0;
			this.serialLabel.Text = "serialLabel";
			// 
			// serialValue
			// 
			this.serialValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.serialValue.ApplyDialogStyle = true;
			this.serialValue.AutoSize = true;
			this.serialValue.Location = new System.Drawing.Point(206, 8);
			this.serialValue.Margin = new System.Windows.Forms.Padding(0);
			this.serialValue.Name = "serialValue";
			this.serialValue.Size = new System.Drawing.Size(58, 13);
			this.serialValue.TabIndex = 0;
			this.serialValue.Text = "serialValue";
			// 
			// biosLabel
			// 
			this.biosLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.biosLabel.ApplyDialogStyle = true;
			this.biosLabel.AutoSize = true;
			this.biosLabel.Location = new System.Drawing.Point(274, 8);
			this.biosLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.biosLabel.Name = "biosLabel";
			this.biosLabel.Size = new System.Drawing.Size(52, 13);
			this.biosLabel.TabIndex = 0;
			this.biosLabel.Text = "biosLabel";
			// 
			// biosValue
			// 
			this.biosValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.biosValue.ApplyDialogStyle = true;
			this.biosValue.AutoSize = true;
			this.biosValue.Location = new System.Drawing.Point(326, 8);
			this.biosValue.Margin = new System.Windows.Forms.Padding(0);
			this.biosValue.Name = "biosValue";
			this.biosValue.Size = new System.Drawing.Size(53, 13);
			this.biosValue.TabIndex = 0;
			this.biosValue.Text = "biosValue";
			// 
			// warrantyLabel
			// 
			this.warrantyLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.warrantyLabel.ApplyDialogStyle = true;
			this.warrantyLabel.AutoSize = true;
			this.warrantyLabel.Location = new System.Drawing.Point(389, 8);
			this.warrantyLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.warrantyLabel.Name = "warrantyLabel";
			this.warrantyLabel.Size = new System.Drawing.Size(73, 13);
			this.warrantyLabel.TabIndex = 0;
			this.warrantyLabel.Text = "warrantyLabel";
			// 
			// warrantyValue
			// 
			this.warrantyValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.warrantyValue.ApplyDialogStyle = true;
			this.warrantyValue.AutoSize = true;
			this.warrantyValue.Location = new System.Drawing.Point(462, 8);
			this.warrantyValue.Margin = new System.Windows.Forms.Padding(0);
			this.warrantyValue.Name = "warrantyValue";
			this.warrantyValue.Size = new System.Drawing.Size(74, 13);
			this.warrantyValue.TabIndex = 0;
			this.warrantyValue.Text = "warrantyValue";
			// 
			// warrantyUpgrade
			// 
			this.warrantyUpgrade.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.warrantyUpgrade.ApplyDialogStyle = true;
			this.warrantyUpgrade.AutoSize = true;
			this.warrantyUpgrade.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.warrantyUpgrade.Location = new System.Drawing.Point(536, 8);
			this.warrantyUpgrade.Margin = new System.Windows.Forms.Padding(0);
			this.warrantyUpgrade.Name = "warrantyUpgrade";
			this.warrantyUpgrade.Size = new System.Drawing.Size(88, 13);
			this.warrantyUpgrade.TabIndex = 1;
			this.warrantyUpgrade.TabStop = true;
			this.warrantyUpgrade.Text = "warrantyUpgrade";
			// 
			// SystemSummaryTable
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
			this.Name = "SystemSummaryTable";
			this.Size = new System.Drawing.Size(813, 30);
			this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
			this.doubleBufferedTableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// One logger shared by every instance.
		/// </summary>
		private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SystemSummaryTable));
	}
}
