#region File information
// **********************************************************************
// Class name            : BootableCDAlertControl.cs
// Description           : Alert control that displays option to create
//                         bootable CD
// **********************************************************************
#endregion

using meldanix.controllers;
using meldanix.models.externaltools;
using meldanix.models.properties;

namespace meldanix.views.pages.alerts
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;


    /// <summary>
    /// Alert control that displays option to create bootable CD
    /// </summary>
    public class BootableCDAlertControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BootableCDAlertControl()
        {
            // InitializeComponent has to run first, because the lines below set images, text and
            // colors on the controls it creates.
            this.InitializeComponent();
            this.headerPicture.Image = ImageManagerFactory.GetImage48("results");
            // The message, footer and link text all come from localization keys, so the designer's
            // placeholder text is replaced here.
            this.messageLabel.Text = MeldanixLocalization.GetString("recommendedTipDescription");
            this.footerLabel.Text = MeldanixLocalization.GetString("bootCDNote");
            this.linkImage.Image = ImageManagerFactory.GetImage24("yield-1");
            this.linkLabel.Text = MeldanixLocalization.GetString("CUIWindow.bootableDiagnosticCD");

            // When the main page style setting is touch, the explanatory footer note is hidden,
            // and only the message and the link stay visible.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
            {
               this.footerLabel.Visible = false; 
            }

            // The message is shown in bold to set it apart from the footer note below it.
            this.messageLabel.SmartFont = new custom.utilities.SmartFont(custom.utilities.SmartFontStyle.Bold);
            this.messageLabel.PostResizeParentLayout = true;
            // Foreground and link colors come from application settings rather than the designer,
            // so all three labels follow the configured control panel body colors.
            this.messageLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;

            this.footerLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.ForeColor = AppSetting.COLOR_CPANEL_BODY_FORECOLOR.ColorValue;
            this.linkLabel.LinkColor = AppSetting.COLOR_CPANEL_BODY_LINKCOLOR.ColorValue;
        }

        #region Event Handlers

        /// <summary>
        /// Executes when link to create bootable CD is clicked
        /// </summary>
        /// <param name="sender">An instance of sender class</param>
        /// <param name="e">Event arguments</param>
        private void createBootableCDLink_Click(object sender, EventArgs e)
        {
            // Both the link icon and the link label are wired to this handler. It passes the
            // CREATE_BOOTABLE_CD action id to the main controller's action manager, so this
            // control does not build the CD itself.
            MainController.Instance.ActionManager.Execute(ExternalToolsUtility.CREATE_BOOTABLE_CD);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the double-buffered layout panels created with it, and they are
            // released only when disposing is true.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.mainTableLayout = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.linkLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.linkImage = new System.Windows.Forms.PictureBox();
            this.linkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.tableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.headerPicture = new System.Windows.Forms.PictureBox();
            this.messageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.footerLabel = new meldanix.views.custom.controls.SmartLabel();
            this.mainTableLayout.SuspendLayout();
            this.linkLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkImage)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.AutoSize = true;
            this.mainTableLayout.ColumnCount = 1;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.Controls.Add(this.linkLayoutPanel, 0, 2);
            this.mainTableLayout.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.mainTableLayout.Controls.Add(this.footerLabel, 0, 1);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 3;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayout.Size = new System.Drawing.Size(425, 127);
            this.mainTableLayout.TabIndex = 0;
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
            this.linkLayoutPanel.Location = new System.Drawing.Point(158, 86);
            this.linkLayoutPanel.Name = "linkLayoutPanel";
            this.linkLayoutPanel.RowCount = 1;
            this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.linkLayoutPanel.Size = new System.Drawing.Size(108, 38);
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
            this.linkImage.Click += new System.EventHandler(this.createBootableCDLink_Click);
            // 
            // linkLabel
            // 
            this.linkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.linkLabel.AutoSize = true;
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel.Location = new System.Drawing.Point(41, 10);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(64, 17);
            this.linkLabel.TabIndex = 1;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "linkLabel";
            this.linkLabel.TitleStyle = false;
            this.linkLabel.ToolTipText = "";
            this.linkLabel.Click += new System.EventHandler(this.createBootableCDLink_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.headerPicture, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.messageLabel, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(419, 54);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // headerPicture
            // 
            this.headerPicture.Location = new System.Drawing.Point(3, 3);
            this.headerPicture.Name = "headerPicture";
            this.headerPicture.Size = new System.Drawing.Size(48, 48);
            this.headerPicture.TabIndex = 0;
            this.headerPicture.TabStop = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.AutoSizeVertical = true;
            this.messageLabel.Location = new System.Drawing.Point(57, 18);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(359, 17);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "messageLabel";
            this.messageLabel.TitleStyle = false;
            this.messageLabel.ToolTipText = "";
            // 
            // footerLabel
            // 
            this.footerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.footerLabel.AutoSizeVertical = true;
            this.footerLabel.Location = new System.Drawing.Point(3, 63);
            this.footerLabel.Margin = new System.Windows.Forms.Padding(3);
            this.footerLabel.Name = "footerLabel";
            this.footerLabel.Size = new System.Drawing.Size(419, 17);
            this.footerLabel.TabIndex = 3;
            this.footerLabel.Text = "footerLabel";
            this.footerLabel.TitleStyle = false;
            this.footerLabel.ToolTipText = "";
            // 
            // BootableCDAlertControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "BootableCDAlertControl";
            this.Size = new System.Drawing.Size(425, 127);
            this.mainTableLayout.ResumeLayout(false);
            this.mainTableLayout.PerformLayout();
            this.linkLayoutPanel.ResumeLayout(false);
            this.linkLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linkImage)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Windows container for all controls.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Stacks the header row, the footer note and the centered link row into rows 0, 1 and 2.
        /// </summary>
        private custom.controls.DoubleBufferedTableLayoutPanel mainTableLayout;
        private custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private PictureBox headerPicture;
        private custom.controls.SmartLabel messageLabel;
        private custom.controls.SmartLabel footerLabel;
        /// <summary>
        /// Anchored to None, so the icon-and-link pair stays centered in its row.
        /// </summary>
        private custom.controls.DoubleBufferedTableLayoutPanel linkLayoutPanel;
        private PictureBox linkImage;
        private custom.controls.SmartLinkLabel linkLabel;
    }
}
