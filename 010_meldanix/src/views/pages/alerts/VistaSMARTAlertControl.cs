/*
 * Shows an alert panel for a disk diagnostic event: a bold header with the event's long date and
 * the disk's friendly name, a 48-pixel hard-drive icon and a link that starts a test on that disk.
 * The alert constructor fills the header and then calls hasAndGetDeviceAndScript. That method
 * matches the event's disk hardware ID against each device's WinPrimaryHardwareId property and
 * stores the matched device and its script for the click handler. If no device matches, no
 * specification exists, or the script has no test runs, the link is disabled and its image hidden.
 */
using log4net;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.alerts;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.pages.testing.scriptconfirmation;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace meldanix.views.pages.alerts
{
    public class VistaSMARTAlertControl : UserControl
    {
        private static ILog __log;
        /// <summary>
        /// Created from LogManager on first access and cached in __log; only the
        /// missing-specification path writes to it.
        /// </summary>
        private static ILog LOG { get {
            if (__log == null)
                __log = LogManager.GetLogger(typeof(VistaSMARTAlertControl));
            return __log;
        } }

        /// <summary>
        /// hasAndGetDeviceAndScript reads the hardware ID from this alert, so the constructor
        /// assigns it before calling that method.
        /// </summary>
        private meldanix.models.alerts.VistaSMARTAlert vistaSMARTAlert;
        /// <summary>
        /// Not cleared before the search, so a search with no match leaves whatever value the field
        /// already held.
        /// </summary>
        private asapi.Device device;
        private asapi.Script script;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel2;
        private meldanix.views.custom.controls.SmartLabel alertHeader;
        private System.Windows.Forms.PictureBox alertIcon;
        private meldanix.views.custom.controls.SmartLabel alertMessage;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel alertLinkLayoutPanel;
        private System.Windows.Forms.PictureBox alertLinkImage;
        private meldanix.views.custom.controls.SmartLinkLabel alertLinkLabel;

        /// <summary>
        /// The styling lines must follow InitializeComponent, because the labels they touch are
        /// created there.
        /// </summary>
        public VistaSMARTAlertControl() : base()
        {
            InitializeComponent();

            this.alertHeader.SmartFont = new custom.utilities.SmartFont(custom.utilities.SmartFontStyle.Bold);
            this.alertHeader.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.alertMessage.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.alertLinkLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.alertLinkLabel.LinkColor = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
        }

        public VistaSMARTAlertControl(VistaSMARTAlert vistaSMARTAlert) : this()
        {
            this.vistaSMARTAlert = vistaSMARTAlert;
            
            // The DateTime constructor throws ArgumentOutOfRangeException for an out-of-range
            // field such as month 0, which makes construction fail.
            DateTime dt = getDateTimeFromEventDateTime(vistaSMARTAlert.DiskDiagnosticEvent.dateTime());

            // Two format arguments: {0} is the long date and {1} the disk's friendly name.
            alertHeader.Text = string.Format(MeldanixLocalization.GetString("alert.VistaSmart.message"), dt.ToLongDateString(), vistaSMARTAlert.DiskDiagnosticEvent.diskFriendlyName());
            alertIcon.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage48(asapi.DeviceCapability.HardDrive().iconName());
            
            // The message row stays hidden; only the header row and the link row show.
            alertMessage.Visible = false;

            // On success the link shows the run-test text and a 32-pixel hard-drive icon;
            // otherwise it shows the no-devices text and cannot be clicked.
            if (hasAndGetDeviceAndScript())
            {
                alertLinkLabel.Text = MeldanixLocalization.GetString("AbstractDevicePage.runTest");
                alertLinkImage.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage32(asapi.DeviceCapability.HardDrive().iconName());
            }
            else
            {
                alertLinkImage.Visible = false;
                alertLinkLabel.Enabled = false;
                alertLinkLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.noDevices");
            }
        }

        private bool hasAndGetDeviceAndScript()
        {
            foreach (asapi.Device dev in MainController.Instance.EnumerationManager.GetHardwareDevices())
            {
                // Devices without this property return null and are skipped. The string ==
                // comparison is ordinal and case-sensitive, so IDs that differ only in case do not
                // match.
                asapi.DeviceProperty dp = dev.property("WinPrimaryHardwareId");
                if (dp != null && dp.value().toString() == vistaSMARTAlert.DiskDiagnosticEvent.diskHardwareId())
                {
                    device = dev;
                    // The first device with a matching ID wins.
                    break;
                }
            }

            if (device == null)
                return false;

            ScriptSpecification spec = ScriptSpecificationCache.Instance.GetSpecificationByDevice(device);
            // A missing specification leaves ssc null, which sends control to the branch that logs
            // an error.
            ScriptSpecificationControl ssc = spec == null ? null : new ScriptSpecificationControl(spec, device);
            if (ssc != null)
            {
                script = ssc.Script;

                // The count is unsigned, so this test means exactly zero runs.
                if (script.testRunSpecCount() <= 0u)
                    return false;
            }
            else
            {
                LOG.Error("Conditional Script by device could not be found.(" + device.toString() + ")");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles clicks on both the link label and its image, and opens the script-running page
        /// for the stored script and device.
        /// </summary>
        private void alertLinkLabel_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, device)));
        }

        private DateTime getDateTimeFromEventDateTime(asapi.EventDateTime edt)
        {
            // Builds a DateTime of unspecified kind from the event's year down to its second; no
            // sub-second part is carried over.
            return new DateTime((int)edt.year(), (int)edt.month(), (int)edt.day(), (int)edt.hour(), (int)edt.minute(), (int)edt.second());
        }
        
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.tableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.alertHeader = new meldanix.views.custom.controls.SmartLabel();
            this.alertIcon = new System.Windows.Forms.PictureBox();
            this.alertMessage = new meldanix.views.custom.controls.SmartLabel();
            this.alertLinkLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.alertLinkImage = new System.Windows.Forms.PictureBox();
            this.alertLinkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertIcon)).BeginInit();
            this.alertLinkLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertLinkImage)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.alertMessage, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.alertLinkLayoutPanel, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(425, 125);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.alertHeader, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.alertIcon, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(419, 54);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // alertHeader
            // 
            this.alertHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.alertHeader.AutoSizeVertical = true;
            this.alertHeader.Location = new System.Drawing.Point(57, 20);
            this.alertHeader.Name = "alertHeader";
            this.alertHeader.Size = new System.Drawing.Size(359, 13);
            this.alertHeader.TabIndex = 1;
            this.alertHeader.Text = "alertHeader";
            this.alertHeader.ToolTipText = "";
            // 
            // alertIcon
            // 
            this.alertIcon.Location = new System.Drawing.Point(3, 3);
            this.alertIcon.Name = "alertIcon";
            this.alertIcon.Size = new System.Drawing.Size(48, 48);
            this.alertIcon.TabIndex = 0;
            this.alertIcon.TabStop = false;
            // 
            // alertMessage
            // 
            this.alertMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alertMessage.AutoSizeVertical = true;
            this.alertMessage.Location = new System.Drawing.Point(3, 63);
            this.alertMessage.Margin = new System.Windows.Forms.Padding(3);
            this.alertMessage.Name = "alertMessage";
            this.alertMessage.Size = new System.Drawing.Size(419, 13);
            this.alertMessage.TabIndex = 1;
            this.alertMessage.Text = "alertMessage";
            this.alertMessage.ToolTipText = "";
            // 
            // alertLinkLayoutPanel
            // 
            this.alertLinkLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.alertLinkLayoutPanel.AutoSize = true;
            this.alertLinkLayoutPanel.ColumnCount = 2;
            this.alertLinkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.alertLinkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.alertLinkLayoutPanel.Controls.Add(this.alertLinkImage, 0, 0);
            this.alertLinkLayoutPanel.Controls.Add(this.alertLinkLabel, 1, 0);
            this.alertLinkLayoutPanel.Location = new System.Drawing.Point(154, 83);
            this.alertLinkLayoutPanel.Name = "alertLinkLayoutPanel";
            this.alertLinkLayoutPanel.RowCount = 1;
            this.alertLinkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.alertLinkLayoutPanel.Size = new System.Drawing.Size(117, 38);
            this.alertLinkLayoutPanel.TabIndex = 3;
            // 
            // alertLinkImage
            // 
            this.alertLinkImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.alertLinkImage.Location = new System.Drawing.Point(3, 3);
            this.alertLinkImage.Name = "alertLinkImage";
            this.alertLinkImage.Size = new System.Drawing.Size(32, 32);
            this.alertLinkImage.TabIndex = 0;
            this.alertLinkImage.TabStop = false;
            this.alertLinkImage.Click += new System.EventHandler(alertLinkLabel_Click);
            // 
            // alertLinkLabel
            // 
            this.alertLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.alertLinkLabel.AutoSize = true;
            this.alertLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.alertLinkLabel.Location = new System.Drawing.Point(41, 12);
            this.alertLinkLabel.Name = "alertLinkLabel";
            this.alertLinkLabel.Size = new System.Drawing.Size(73, 13);
            this.alertLinkLabel.TabIndex = 1;
            this.alertLinkLabel.TabStop = true;
            this.alertLinkLabel.Text = "alertLinkLabel";
            this.alertLinkLabel.ToolTipText = "";
            this.alertLinkLabel.Click += new System.EventHandler(alertLinkLabel_Click);
            // 
            // VistaSMARTAlertControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "VistaSMARTAlertControl";
            this.Size = new System.Drawing.Size(425, 125);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alertIcon)).EndInit();
            this.alertLinkLayoutPanel.ResumeLayout(false);
            this.alertLinkLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertLinkImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
