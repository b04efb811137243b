/*
 * Shows one NonFunctionalDeviceAlert as a card with the device's name and 48-pixel type icon, a
 * localized resolution message picked from the device's state, and a link that opens the
 * device-manager external tool. The constructor relies on InitializeComponent having built the
 * controls before it fills in text, images and colours. The link's icon and label share one click
 * handler, which passes the tool to MainController's action manager.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.models.alerts;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using asapi;

namespace meldanix.views.pages.alerts
{
    public class DeviceAlertControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private PictureBox deviceIcon;
        private SmartLabel deviceNameLabel;
        private SmartLabel alertMessageLabel;
        private DoubleBufferedTableLayoutPanel tableLayoutPanel2;
        private DoubleBufferedTableLayoutPanel linkLayoutPanel;
        private PictureBox linkImage;
        private SmartLinkLabel linkLabel;

        /// <summary>
        /// Fills the designer-built controls from alert.Device, so the alert and its Device must be
        /// non-null or the first property access throws.
        /// </summary>
        public DeviceAlertControl(NonFunctionalDeviceAlert alert)
        {
            InitializeComponent();

            this.deviceNameLabel.Text = alert.Device.name();
            this.deviceIcon.Image     = ImageManager.GetImage48(alert.Device.deviceType().iconName());
            
            this.linkImage.Image  = ImageManager.GetImage32("cp_DManager");            
            this.linkLabel.Text   = MeldanixLocalization.GetString("DeviceMangerToolName");

            // Only the disabled and misconfigured states set a message; any other state leaves the
            // label with the text it was given in InitializeComponent.
            if (alert.Device.deviceState().operatorEquals(DeviceState.DISABLED()))
            {
                this.alertMessageLabel.Text = MeldanixLocalization.GetString("devicestate.disabled.resolution");
            }
            else if (alert.Device.deviceState().operatorEquals(DeviceState.MISCONFIGURED()))
            {
                this.alertMessageLabel.Text = MeldanixLocalization.GetString("devicestate.misconfigured.resolution");
            }

            deviceNameLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            deviceNameLabel.PostResizeParentLayout = true;

            // Colours come from AppSetting when each control is built, so later changes to those
            // settings do not reach controls already on screen.
            this.deviceNameLabel.ForeColor  = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.alertMessageLabel.ForeColor= AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.ForeColor        = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.LinkColor        = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
        }

        /// <summary>
        /// Wired to both linkImage.Click and linkLabel.Click, so clicking either the icon or the
        /// text runs the same DEVICE_MANAGER tool.
        /// </summary>
        private void deviceManager_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(ExternalToolsUtility.DEVICE_MANAGER);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose (disposing true); the base
            // class is always disposed after it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new DoubleBufferedTableLayoutPanel();
            tableLayoutPanel2 = new DoubleBufferedTableLayoutPanel();
            deviceIcon = new System.Windows.Forms.PictureBox();
            linkLayoutPanel = new DoubleBufferedTableLayoutPanel();
            linkImage = new System.Windows.Forms.PictureBox();
            deviceNameLabel = new meldanix.views.custom.controls.SmartLabel();
            alertMessageLabel = new meldanix.views.custom.controls.SmartLabel();
            linkLabel = new SmartLinkLabel();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceIcon)).BeginInit();
            linkLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkImage)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Controls.Add(this.alertMessageLabel, 0, 1);
            tableLayoutPanel1.Controls.Add(linkLayoutPanel, 0, 2);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(425, 125);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.Controls.Add(this.deviceNameLabel, 1, 0);
            tableLayoutPanel2.Controls.Add(this.deviceIcon, 0, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            tableLayoutPanel2.Size = new System.Drawing.Size(419, 54);
            tableLayoutPanel2.TabIndex = 2;
            // 
            // deviceIcon
            // 
            deviceIcon.Location = new System.Drawing.Point(3, 3);
            deviceIcon.Name = "deviceIcon";
            deviceIcon.Size = new System.Drawing.Size(48, 48);
            deviceIcon.TabIndex = 0;
            deviceIcon.TabStop = false;
            // 
            // linkLayoutPanel
            // 
            linkLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            linkLayoutPanel.AutoSize = true;
            linkLayoutPanel.ColumnCount = 2;
            linkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            linkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            linkLayoutPanel.Controls.Add(this.linkImage, 0, 0);
            linkLayoutPanel.Controls.Add(this.linkLabel, 1, 0);
            linkLayoutPanel.Location = new System.Drawing.Point(166, 83);
            linkLayoutPanel.Name = "linkLayoutPanel";
            linkLayoutPanel.RowCount = 1;
            linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            linkLayoutPanel.Size = new System.Drawing.Size(93, 38);
            linkLayoutPanel.TabIndex = 3;
            // 
            // linkImage
            // 
            linkImage.Cursor = System.Windows.Forms.Cursors.Hand;
            linkImage.Location = new System.Drawing.Point(3, 3);
            linkImage.Name = "linkImage";
            linkImage.Size = new System.Drawing.Size(32, 32);
            linkImage.TabIndex = 0;
            linkImage.TabStop = false;
            linkImage.Click += new System.EventHandler(deviceManager_Click);
            // 
            // deviceNameLabel
            // 
            this.deviceNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceNameLabel.AutoSizeVertical = true;
            this.deviceNameLabel.Location = new System.Drawing.Point(57, 20);
            this.deviceNameLabel.Name = "deviceNameLabel";
            this.deviceNameLabel.Size = new System.Drawing.Size(359, 13);
            this.deviceNameLabel.TabIndex = 1;
            this.deviceNameLabel.Text = "deviceNameLabel";
            this.deviceNameLabel.ToolTipText = "";
            // 
            // alertMessageLabel
            // 
            this.alertMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.alertMessageLabel.AutoSizeVertical = true;
            this.alertMessageLabel.Location = new System.Drawing.Point(3, 63);
            this.alertMessageLabel.Margin = new System.Windows.Forms.Padding(3);
            this.alertMessageLabel.Name = "alertMessageLabel";
            this.alertMessageLabel.Size = new System.Drawing.Size(419, 13);
            this.alertMessageLabel.TabIndex = 1;
            this.alertMessageLabel.Text = "alertMessageLabel";
            this.alertMessageLabel.ToolTipText = "";
            // 
            // linkLabel
            // 
            linkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            linkLabel.AutoSize = true;
            linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            linkLabel.Location = new System.Drawing.Point(41, 12);
            linkLabel.Name = "linkLabel";
            linkLabel.Size = new System.Drawing.Size(49, 13);
            linkLabel.TabIndex = 1;
            linkLabel.TabStop = true;
            linkLabel.Text = "linkLabel";
            linkLabel.ToolTipText = "";
            linkLabel.Click += new System.EventHandler(deviceManager_Click);
            // 
            // DeviceAlertControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(tableLayoutPanel1);
            this.Name = "DeviceAlertControl";
            this.Size = new System.Drawing.Size(425, 125);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deviceIcon)).EndInit();
            linkLayoutPanel.ResumeLayout(false);
            linkLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
