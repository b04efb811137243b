/*
 * Builds a black, single-row footer bar with an icon and link for support, an icon and link for
 * feedback, and a logo image with a label at the far right. The constructor first builds the
 * controls, then fills in localized text and images, and then sizes the two link columns from the
 * finished text. Both links go through the shared ActionManager: clicks run actions on it, and
 * each page action it reports turns the links on or off.
 */
using System;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System.ComponentModel;
using System.Drawing;
using meldanix.models.properties;
using meldanix.controllers;
using meldanix.controllers.actions;
using System.Windows.Forms;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
namespace meldanix.views.footers.carecenter
{
    /// <summary>
    /// New Footer to conform to carecennter theme
    /// </summary>
    public class CareCenterFooterHDD : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Has one row of eight columns: images in columns 0, 2 and 6, links in 1 and 3, the logo
        /// label in 7, while columns 4 and 5 stay empty and push the logo to the right.
        /// </summary>
        private DoubleBufferedTableLayoutPanel bodyPanel;
        private DynamicPictureBox supportImage;
        private SmartLinkLabel supportLink;
        private DynamicPictureBox feedbackImage;
        private SmartLinkLabel feedbackLink;
        private DynamicPictureBox logoImage;
        private SmartLabel logoLabel;

        /// <summary>
        /// Initializes the <see cref="CareCenterFooterHDD"/> class.
        /// </summary>
        public CareCenterFooterHDD()
        {
            InitializeComponent();
            supportLink.Text = MeldanixLocalization.GetString("evritra.supportAndDownloads");         
            supportImage.Image = ImageManager.GetImage("carecenter\\support_downloads_icon");
            // Replaces the 80 set in InitializeComponent, so the initial and final percentages are
            // both 100.
            supportImage.PercentageInitial = 100;
            logoImage.Image = ImageManager.GetImage("carecenter\\powered_by");
            logoImage.PercentageInitial = 100;            
            BackColor = Color.Black;
            // A chained assignment that sets all three text colors to white so they show against
            // the black background.
            supportLink.LinkColor = feedbackLink.LinkColor = logoLabel.ForeColor = Color.White;
            // The handler is attached to the ActionManager singleton, so link state follows every
            // page action run anywhere in the application.
            MainController.Instance.ActionManager.OnPageActionExecuted += 
                new EventHandler<PageActionExecutedEvtArgs>(ActionManager_OnPageActionExecuted);

            feedbackImage.Image = ImageManager.GetImage("carecenter\\feedback_icon");
            feedbackImage.PercentageInitial = 100;
            feedbackLink.Text = MeldanixLocalization.GetString("footer.feedback");
            feedbackLink.LinkClicked += new LinkLabelLinkClickedEventHandler(ClickSendFeedback);
            feedbackLink.VisitedLinkColor = System.Drawing.Color.FromArgb(128, 0, 128);
            feedbackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            logoLabel.SmartFont = logoLabel.SmartFont.SetSmartFontSize(SmartFontSize.Small_1);
            logoLabel.Text = MeldanixLocalization.GetString("footer.logo");
            // Must run after both link texts are set, because the preferred widths it reads depend
            // on that text.
            setLabelPercentWidths();
        }

        /// <summary>
        /// We have two links to maintain the relative distance between
        /// Do the math. 
        /// </summary>
        private void setLabelPercentWidths()
        {
            //Compute width multiple
            float totalWidth = supportLink.PreferredWidth + feedbackLink.PreferredWidth;

            //Set Widths by assigning Percent widths to the column styles
            //Why don't we have an easy way to do this?
            bodyPanel.ColumnStyles[bodyPanel.GetColumn(supportLink)].Width = ((supportLink.PreferredWidth * 100) / totalWidth);
            // Example: preferred widths 62 and 72 give a total of 134, so the columns get about
            // 46.27 and 53.73. Column 5 keeps its 33.33, and the panel splits the spare width in
            // proportion to these values. If both widths are zero, the division gives NaN.
            bodyPanel.ColumnStyles[bodyPanel.GetColumn(feedbackLink)].Width = ((feedbackLink.PreferredWidth * 100) / totalWidth);
        }

        /// <summary>
        /// Sends feedback
        /// </summary>
        private void ClickSendFeedback(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url;
            // The feedback survey address depends on the configured main page style, so the
            // system_tools_hdd style gets its own survey.
            url = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd ? "https://www.surveymonkey.com/s.aspx?sm=AQAhWV2AjzwXX8lgbQTjjg_3d_3d " :
                    "https://www.surveymonkey.com/s.aspx?sm=q6alwtv_2fG5RaTl9FgIPpNA_3d_3d";

            // The page is opened through the ActionManager as a LaunchWebPage action, while the
            // support link uses RunExternalToolAction.
            MainController.Instance.ActionManager.Execute(new LaunchWebPage(url));
        }

        /// <summary>
        /// Disables or enables (as needed) the footer's links when when page actions
        /// are executed.
        /// </summary>
        /// <param name="source">sender</param>
        /// <param name="args">page action args</param>
        private void ActionManager_OnPageActionExecuted(object source, 
            PageActionExecutedEvtArgs args)
        {
            // Both links are set on every page action, so the most recent action decides whether
            // they are enabled.
            if (args.PageAction.RequiresDisablingToRunTests())
            {
                feedbackLink.PrettyEnabled = false;
                supportLink.PrettyEnabled = false;
            }
            else
            {
                feedbackLink.PrettyEnabled = true;
                supportLink.PrettyEnabled = true;
            }
        }

        /// <summary>
        /// Launches support and downloads
        /// </summary>
        private void supportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The support address is fixed here and does not depend on the page style, unlike the
            // feedback link.
            MainController.Instance.ActionManager.Execute(
                new RunExternalToolAction("http://support.example/pc/support/site.wss/home.do"));
        }

        /// <summary>
        /// Handles the loading of this footer list
        /// </summary>
        private void CareCenterFooter_Load(object sender, EventArgs e)
        {     
        }

        /// <summary>
        /// Launches the setting event
        /// </summary>
        private void settingsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(
                new ShowApplicationSettingsPage());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing, the container that owns bodyPanel is disposed as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the footer's controls and layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bodyPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.supportImage = new DynamicPictureBox();
            this.supportLink = new SmartLinkLabel();
            this.feedbackImage = new DynamicPictureBox();
            this.feedbackLink = new SmartLinkLabel();
            this.logoImage = new DynamicPictureBox();
            this.logoLabel = new SmartLabel();
            this.bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyPanel
            // 
            this.bodyPanel.ColumnCount = 8;
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.Controls.Add(this.supportImage, 0, 0);
            this.bodyPanel.Controls.Add(this.supportLink, 1, 0);
            this.bodyPanel.Controls.Add(this.feedbackImage, 2, 0);
            this.bodyPanel.Controls.Add(this.feedbackLink, 3, 0);
            this.bodyPanel.Controls.Add(this.logoImage, 6, 0);
            this.bodyPanel.Controls.Add(this.logoLabel, 7, 0);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.RowCount = 1;
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.Size = new System.Drawing.Size(699, 32);
            this.bodyPanel.TabIndex = 5;
            // 
            // supportImage
            // 
            this.supportImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.supportImage.AnimationInterval = 25;
            this.supportImage.BackColor = System.Drawing.Color.Transparent;
            this.supportImage.CurrentStep = 0;
            this.supportImage.Image = null;
            this.supportImage.Location = new System.Drawing.Point(3, 8);
            this.supportImage.Name = "supportImage";
            this.supportImage.PercentageFinal = 100D;
            this.supportImage.PercentageInitial = 80D;
            this.supportImage.PictureAlignment = PictureAlignments.TOP_RIGHT;
            this.supportImage.Size = new System.Drawing.Size(16, 16);
            this.supportImage.TabIndex = 5;
            this.supportImage.TabStop = false;
            this.supportImage.Text = "dynamicPictureBox1";
            this.supportImage.TimeToFinishAnimation = 0.2;
            this.supportImage.ToolTipText = "";
            // 
            // supportLink
            // 
            this.supportLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.supportLink.ApplyDialogStyle = true;
            this.supportLink.AutoSize = true;
            this.supportLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.supportLink.Location = new System.Drawing.Point(25, 9);
            this.supportLink.Name = "supportLink";
            this.supportLink.Size = new System.Drawing.Size(62, 13);
            this.supportLink.TabIndex = 0;
            ((System.Windows.Forms.Label)this.supportLink).TabStop = true;
            this.supportLink.Text = "supportLink";
            this.supportLink.TitleStyle = true;
            this.supportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.supportLink_LinkClicked);
            // 
            // feedbackImage
            // 
            this.feedbackImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.feedbackImage.AnimationInterval = 25;
            this.feedbackImage.BackColor = System.Drawing.Color.Transparent;
            this.feedbackImage.CurrentStep = 0;
            this.feedbackImage.Image = null;
            this.feedbackImage.Location = new System.Drawing.Point(216, 8);
            this.feedbackImage.Name = "feedbackImage";
            this.feedbackImage.PercentageFinal = 100D;
            this.feedbackImage.PercentageInitial = 80D;
            this.feedbackImage.PictureAlignment = PictureAlignments.MIDDLE_CENTER;
            this.feedbackImage.Size = new System.Drawing.Size(16, 16);
            this.feedbackImage.TabIndex = 0;
            this.feedbackImage.TabStop = false;
            this.feedbackImage.Text = "dynamicPictureBox1";
            this.feedbackImage.TimeToFinishAnimation = 0.2;
            this.feedbackImage.ToolTipText = "";
            // 
            // feedbackLink
            // 
            this.feedbackLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.feedbackLink.ApplyDialogStyle = true;
            this.feedbackLink.AutoSize = true;
            this.feedbackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.feedbackLink.Location = new System.Drawing.Point(238, 9);
            this.feedbackLink.Name = "feedbackLink";
            this.feedbackLink.Size = new System.Drawing.Size(72, 13);
            this.feedbackLink.TabIndex = 1;
            ((System.Windows.Forms.Label)this.feedbackLink).TabStop = true;
            this.feedbackLink.Text = "feedbackLink";
            // 
            // logoImage
            // 
            this.logoImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.logoImage.AnimationInterval = 25;
            this.logoImage.BackColor = System.Drawing.Color.Transparent;
            this.logoImage.CurrentStep = 0;
            this.logoImage.Image = null;
            this.logoImage.Location = new System.Drawing.Point(620, 8);
            this.logoImage.Name = "logoImage";
            this.logoImage.PercentageFinal = 100D;
            this.logoImage.PercentageInitial = 80D;
            this.logoImage.PictureAlignment = PictureAlignments.MIDDLE_CENTER;
            this.logoImage.Size = new System.Drawing.Size(16, 16);
            this.logoImage.TabIndex = 0;
            this.logoImage.TabStop = false;
            this.logoImage.Text = "dynamicPictureBox1";
            this.logoImage.TimeToFinishAnimation = 0.2;
            this.logoImage.ToolTipText = "";
            // 
            // logoLabel
            // 
            this.logoLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.logoLabel.ApplyDialogStyle = true;
            this.logoLabel.AutoSize = true;
            this.logoLabel.Location = new System.Drawing.Point(642, 9);
            this.logoLabel.Name = "logoLabel";
            this.logoLabel.Size = new System.Drawing.Size(53, 13);
            this.logoLabel.TabIndex = 0;
            this.logoLabel.Text = "logoLabel";
            // 
            // CareCenterFooterHDD
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bodyPanel);
            this.Name = "CareCenterFooterHDD";
            this.Size = new System.Drawing.Size(699, 32);
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
