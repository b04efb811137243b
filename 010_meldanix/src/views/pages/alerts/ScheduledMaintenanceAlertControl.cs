/*
 * Shows a fixed scheduled-maintenance alert card: a 48-pixel header icon with localized bold text,
 * and a link that opens the application settings page. Unlike the device alert, it takes no model
 * and its content is the same every time. The constructor builds the controls first, then sets
 * images and strings, then attaches debug-logging handlers to the header label, and applies font
 * and colours last. Clicks on the link's icon and on its text both run launchTaskScheduler_Click,
 * which queues a ShowApplicationSettingsPage action through MainController.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using log4net;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.alerts
{
    public class ScheduledMaintenanceAlertControl : UserControl
    {
        private static ILog __log;

        /// <summary>
        /// Creates the log4net logger on first use and caches it in __log, so it is fetched only
        /// when one of the debug handlers first fires.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if( __log == null )
                {
                    __log = LogManager.GetLogger(typeof(ScheduledMaintenanceAlertControl));
                }
                return __log;
            }
        }

        public ScheduledMaintenanceAlertControl()
        {
            InitializeComponent();

            this.headerPicture.Image  = ImageManager.GetImage48("burn_in");
            this.headerLabel.Text     = MeldanixLocalization.GetString("CUIWindow.scheduledMaintenanceAlertText");

            this.linkImage.Image= ImageManager.GetImage32("tools");
            this.linkLabel.Text = MeldanixLocalization.GetString("CUIWindow.scheduledMaintenanceAlertLink");

            // Each handler logs the header label's current value when that property changes. They
            // are attached after the header text is set, so that first text assignment is not
            // logged, while changes made later, such as the bold SmartFont below, are logged.
            headerLabel.PaddingChanged       += (a, b) => LOG.Debug("PaddingChanged: "       + this.headerLabel.Padding);
            headerLabel.MarginChanged        += (a, b) => LOG.Debug("MarginChanged +=: "     + this.headerLabel.Margin);
            headerLabel.SizeChanged          += (a, b) => LOG.Debug("SizeChanged: "          + this.headerLabel.Size);
            headerLabel.LocationChanged      += (a, b) => LOG.Debug("LocationChanged: "      + this.headerLabel.Location);
            headerLabel.TextChanged          += (a, b) => LOG.Debug("TextChanged: "          + this.headerLabel.Text);
            headerLabel.AutoSizeChanged      += (a, b) => LOG.Debug("AutoSizeChanged: "      + this.headerLabel.AutoSize);
            headerLabel.DockChanged          += (a, b) => LOG.Debug("DockChanged: "          + this.headerLabel.Dock);
            headerLabel.ClientSizeChanged    += (a, b) => LOG.Debug("ClientSizeChanged: "    + this.headerLabel.ClientSize);
            headerLabel.EnabledChanged       += (a, b) => LOG.Debug("EnabledChanged: "       + this.headerLabel.Enabled);
            headerLabel.FontChanged          += (a, b) => LOG.Debug("FontChanged: "          + this.headerLabel.Font);
            headerLabel.VisibleChanged       += (a, b) => LOG.Debug("VisibleChanged: "       + this.headerLabel.Visible);
            
            // Applied after the logging handlers are attached, so any resulting font or size
            // change on the label reaches the debug log.
            headerLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.headerLabel.ForeColor  = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.ForeColor    = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.LinkColor    = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
        }

        /// <summary>
        /// Both linkImage.Click and linkLabel.Click are wired here; a new
        /// ShowApplicationSettingsPage action is created for each click and run by the shared
        /// action manager.
        /// </summary>
        private void launchTaskScheduler_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage());
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true; base.Dispose runs in every
            // case.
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
            this.bodyLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.linkLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.linkImage = new System.Windows.Forms.PictureBox();
            this.linkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.headerLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.headerPicture = new System.Windows.Forms.PictureBox();
            this.headerLabel = new meldanix.views.custom.controls.SmartLabel();
            this.bodyLayoutPanel.SuspendLayout();
            this.linkLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkImage)).BeginInit();
            this.headerLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.AutoSize = true;
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayoutPanel.Controls.Add(this.linkLayoutPanel, 0, 1);
            this.bodyLayoutPanel.Controls.Add(this.headerLayoutPanel, 0, 0);
            this.bodyLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.RowCount = 2;
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.Size = new System.Drawing.Size(425, 125);
            this.bodyLayoutPanel.TabIndex = 0;
            // 
            // linkLayoutPanel
            // 
            this.linkLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.linkLayoutPanel.AutoSize = true;
            this.linkLayoutPanel.ColumnCount = 2;
            this.linkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.linkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.linkLayoutPanel.Controls.Add(this.linkImage, 0, 0);
            this.linkLayoutPanel.Controls.Add(this.linkLabel, 1, 0);
            this.linkLayoutPanel.Location = new System.Drawing.Point(166, 73);
            this.linkLayoutPanel.Name = "linkLayoutPanel";
            this.linkLayoutPanel.RowCount = 1;
            this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.linkLayoutPanel.Size = new System.Drawing.Size(93, 38);
            this.linkLayoutPanel.TabIndex = 4;
            // 
            // linkImage
            // 
            this.linkImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkImage.Location = new System.Drawing.Point(3, 3);
            this.linkImage.Name = "linkImage";
            this.linkImage.Size = new System.Drawing.Size(32, 32);
            this.linkImage.TabIndex = 0;
            this.linkImage.TabStop = false;
            this.linkImage.Click += new System.EventHandler(this.launchTaskScheduler_Click);
            // 
            // linkLabel
            // 
            this.linkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.linkLabel.AutoSize = true;
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel.Location = new System.Drawing.Point(41, 12);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(49, 13);
            this.linkLabel.TabIndex = 1;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "linkLabel";
            this.linkLabel.ToolTipText = "";
            this.linkLabel.Click += new System.EventHandler(this.launchTaskScheduler_Click);
            // 
            // headerLayoutPanel
            // 
            this.headerLayoutPanel.AutoSize = true;
            this.headerLayoutPanel.ColumnCount = 2;
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayoutPanel.Controls.Add(this.headerPicture, 0, 0);
            this.headerLayoutPanel.Controls.Add(this.headerLabel, 1, 0);
            this.headerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.headerLayoutPanel.Name = "headerLayoutPanel";
            this.headerLayoutPanel.RowCount = 1;
            this.headerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerLayoutPanel.Size = new System.Drawing.Size(419, 54);
            this.headerLayoutPanel.TabIndex = 0;
            // 
            // headerPicture
            // 
            this.headerPicture.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.headerPicture.Location = new System.Drawing.Point(3, 3);
            this.headerPicture.Name = "headerPicture";
            this.headerPicture.Size = new System.Drawing.Size(48, 48);
            this.headerPicture.TabIndex = 0;
            this.headerPicture.TabStop = false;
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLabel.AutoSizeVertical = true;
            this.headerLabel.Location = new System.Drawing.Point(57, 20);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(359, 13);
            this.headerLabel.TabIndex = 1;
            this.headerLabel.Text = "headerLabel";
            this.headerLabel.ToolTipText = "";
            // 
            // ScheduledMaintenanceAlertControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.bodyLayoutPanel);
            this.Name = "ScheduledMaintenanceAlertControl";
            this.Size = new System.Drawing.Size(425, 125);
            this.bodyLayoutPanel.ResumeLayout(false);
            this.bodyLayoutPanel.PerformLayout();
            this.linkLayoutPanel.ResumeLayout(false);
            this.linkLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkImage)).EndInit();
            this.headerLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the header panel in row 0 and the centred link panel in row 1, and fills the whole
        /// control.
        /// </summary>
        private DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private DoubleBufferedTableLayoutPanel headerLayoutPanel;
        private DoubleBufferedTableLayoutPanel linkLayoutPanel;
        private PictureBox headerPicture;
        private PictureBox linkImage;
        private SmartLabel headerLabel;
        private SmartLinkLabel linkLabel;
    }
}
