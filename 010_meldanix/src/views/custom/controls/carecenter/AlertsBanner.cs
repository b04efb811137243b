/*
 * Shows a banner with the number of unignored alert check results and, while any exist, makes a
 * click anywhere on the banner open the alerts page. The constructor sets the waiting texts and
 * registers ChecksComplete for the all-scriptlets-loaded notification. ChecksComplete registers
 * ScriptletsComplete under the same name, and ScriptletsComplete sets the shared ready flag,
 * refreshes the count and subscribes to alert changes and to category color updates. OnPaint loads
 * the bar images on first use, kick-starts the category manager once the flag is set, and
 * stretches the current bar image behind the label table. Dispose removes the alert subscription
 * and the registration.
 */
namespace meldanix.views.custom.controls.carecenter
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using meldanix.controllers;
    using meldanix.controllers.actions.pagenav;
    using meldanix.helpers.externalinterfaces;
    using meldanix.models.alerts;
    using meldanix.models.properties;
    using meldanix.views.custom.controls;
    using meldanix.views.custom.utilities;

    public class AlertsBanner : UserControl
    {
        #region Private Field
        /// <summary>
        /// Static, so it is shared by every banner: once any instance's ScriptletsComplete has run,
        /// every instance's OnPaint sees it as true. Each instance still kick-starts separately
        /// through its own kickStartEnabled.
        /// </summary>
        private static bool alertsReady = false;
        private Color initialBackground = Color.FromArgb(204, 204, 204); // #CCCCCC
        private Color initialBackgroundGradient1 = Color.FromArgb(204, 204, 204); // #CCCCCC
        private Color initialBackgroundGradient2 = Color.FromArgb(229, 229, 229); // #E5E5E5

        private Color noAlertBackground = Color.FromArgb(0, 255, 0); // #00FF00
        private Color noAlertBackgroundGradient1 = Color.FromArgb(223, 255, 223); // #DFFFDF
        private Color noAlertBackgroundGradient2 = Color.FromArgb(130, 255, 130); // #82FF82

        private Color noAlertDarkBackground = Color.FromArgb(0, 136, 0); // #008800
        private Color noAlertDarkBackgroundGradient1 = Color.FromArgb(218, 238, 218); // #DAEEDA
        private Color noAlertDarkBackgroundGradient2 = Color.FromArgb(110, 183, 110); // #6EB76E

        private Color hasAlertBackground = Color.FromArgb(255, 0, 0); // #FF0000
        private Color hasAlertBackgroundGradient1 = Color.FromArgb(255, 218, 218); // #FFDADA
        private Color hasAlertBackgroundGradient2 = Color.FromArgb(255, 130, 130); // #FF8282

        private Color hasAlertDarkBackground = Color.FromArgb(128, 0, 0); // #800000
        private Color hasAlertDarkBackgroundGradient1 = Color.FromArgb(238, 218, 218); // #EEDADA
        private Color hasAlertDarkBackgroundGradient2 = Color.FromArgb(183, 110, 110); // #b76e6e

        /// <summary>
        /// Image stretched over the whole client area by OnPaint. It is null until the first paint
        /// loads the bars, then gray until a category color arrives.
        /// </summary>
        private Image imgBackground = null;
        /// <summary>
        /// Per-instance guard so that KickStart is called at most once per banner, and only after
        /// alertsReady is set.
        /// </summary>
        private bool kickStartEnabled = false;

        /// <summary>
        /// OnPaint checks redbar for null to decide whether the bar images are loaded. If loading
        /// fails before redbar is set, it stays null and loading is retried on the next paint.
        /// </summary>
        private Image redbar = null;
        private Image greenbar = null;
        private Image graybar = null;
        private Image yellowbar = null;


        #endregion Private Fields
        #region UI

        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel mainTable;
        private DynamicPictureBox tickImage;
        private SmartLabel mainLabel;
        private SmartLabel systemAlertsLabel;
        private SmartLabel messageLabel;
        private SmartLabel alertCountLabel;
        private SmartLinkLabel alertPageLink;

        #endregion UI


        #region Constructor
        public AlertsBanner()
        {
            this.InitializeComponent();

            // ResizeRedraw makes the stretched background repaint whenever the size changes.
            // Double buffering with all painting in WM_PAINT keeps the image and labels from
            // flickering.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            try
            {
                this.mainLabel.Text = MeldanixLocalization.GetString("AlertsBanner.alerts.message.wait");
                this.mainLabel.AutoSize = true;
                this.systemAlertsLabel.Text = MeldanixLocalization.GetString("AlertsBanner.alerts.label");
                this.systemAlertsLabel.AutoSize = true;
                this.messageLabel.AutoSize = true;

                this.alertPageLink.Text = MeldanixLocalization.GetString("AlertsBanner.alertspage.link");

                // Both percentages are set to 100, which replaces the designer's initial 80 so the
                // two values match.
                this.tickImage.PercentageInitial = 100;
                this.tickImage.PercentageFinal = 100;

                this.alertCountLabel.SmartFont = this.alertCountLabel.SmartFont.SetSmartFontSize(SmartFontSize.Header_2);
                this.mainLabel.SmartFont = this.mainLabel.SmartFont.SetSmartFontSize(SmartFontSize.Header_2);

                // Everything in this try is skipped from the failing step onward. For example, if
                // a localization lookup throws, this registration never happens and the banner
                // keeps its waiting text.
                MainController.Instance.RegisterAllScriptletLoadingComplete(nameof(AlertsBanner), new MainController.AllScriptletsFinishedLoadingEvent(ChecksComplete));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the first completion notification and only re-registers, under the same nameof
        /// key. The count refresh and the subscriptions happen in ScriptletsComplete.
        /// </summary>
        private void ChecksComplete()
        {
            MainController.Instance.RegisterAllScriptletLoadingComplete(nameof(AlertsBanner),
                                 new MainController.AllScriptletsFinishedLoadingEvent(ScriptletsComplete));
        }

        /// <summary>
        /// The order matters: the flag is set and the count refreshed immediately, so the banner is
        /// current before later changes arrive through OnAlertsChanged.
        /// </summary>
        private void ScriptletsComplete()
        {
            AlertsBanner.alertsReady = true;
            this.OnAlertsCountChanged();
            AlertsCache.Instance.OnAlertsChanged += new AlertsCache.AlertsChangedHandler(OnAlertsCountChanged);


            AlertsCache.Instance.mgrScriptCategoryResults.UpdateAll += new ScriptletCategoryResultManager.OnScripletChange(this.ScriptCategoryChange);
        }


        /// <summary>
        /// Maps the four category colors to their bar images and throws for any other value. Red
        /// and yellow get black text; green and gray get white. alertCountLabel is blackened only
        /// for yellow, so on red it keeps whatever color it had before (white from the designer or
        /// an earlier green or gray update).
        /// </summary>
        private void ScriptCategoryChange(ScriptletCategoryResultManager.ScriptletCategoryColor color)
        {

            if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
            {
                this.imgBackground = this.redbar;
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
            {
                this.imgBackground = this.yellowbar;
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.green)
            {
                this.imgBackground = this.greenbar;
            }
            else if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.gray)
            {
                this.imgBackground = this.graybar;
            }
            else
            {
                // Reached for any enum value other than red, yellow, green or gray. The throw
                // happens before any image or color is changed.
                throw new ApplicationException("Broken logic, color not supported");
            }

            // Hidden on every category update. Nothing else in this class sets it visible again.
            this.tickImage.Visible = false;

            if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow ||
                color == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
            {
                this.mainLabel.ForeColor = Color.Black;
                this.systemAlertsLabel.ForeColor = Color.Black;
                this.messageLabel.ForeColor = Color.Black;

                if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow)
                {
                    this.alertCountLabel.ForeColor = Color.Black;
                }

                this.alertPageLink.ForeColor = Color.Black;
                this.alertPageLink.LinkColor = Color.Black;
                // Forces the link to redraw with its new black link color.
                this.alertPageLink.Invalidate();
            }
            else
            {
                this.mainLabel.ForeColor = Color.White;
                this.systemAlertsLabel.ForeColor = Color.White;
                this.messageLabel.ForeColor = Color.White;
                this.alertCountLabel.ForeColor = Color.White;
                this.alertPageLink.ForeColor = Color.White;
                this.alertPageLink.LinkColor = Color.White;
            }

            // Triggers OnPaint, which draws the newly chosen bar image.
            this.Invalidate();
        }
        #endregion Constructor

        #region Implementation

        /// <summary>
        /// Counts check results with alert status, leaving out ignored checks. Any exception yields
        /// 0, which the banner shows as the success state. Each read queries the cache again.
        /// </summary>
        private int AlertCount
        {
            get
            {
                try
                {
                    return AlertsCache.Instance.GetCheckResultCount(ActionItemStatusCode.alert, AlertsCache.IgnoredChecksPolicy.ReturnOnlyUnignoredChecks);
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Worked example with a count of 3: the count label shows "3", the link becomes visible,
        /// the main text is cleared and the alert message is shown. Every child and the banner
        /// itself then get a hand cursor and the click handler, and the error icon is set. With a
        /// count of 0, the success texts and pass icon are shown and every click handler is
        /// detached.
        /// </summary>
        private void OnAlertsCountChanged()
        {
            this.alertCountLabel.Text = this.AlertCount.ToString();
            if (this.AlertCount > 0)
            {
                this.alertPageLink.Visible = true;
                this.mainLabel.Text = "";
                this.messageLabel.Text = MeldanixLocalization.GetString("AlertsBanner.alerts.message.alert");

                // Each handler is removed before it is added, so repeated refreshes leave exactly
                // one handler per control. Removing a delegate that is not attached does nothing.
                mainLabel.Cursor = Cursors.Hand; mainLabel.Click -= new EventHandler(this.alertBanner_Clicked); mainLabel.Click += new EventHandler(this.alertBanner_Clicked);
                messageLabel.Cursor = Cursors.Hand; messageLabel.Click -= new EventHandler(this.alertBanner_Clicked); messageLabel.Click += new EventHandler(this.alertBanner_Clicked);
                tickImage.Cursor = Cursors.Hand; tickImage.Click -= new EventHandler(this.alertBanner_Clicked); tickImage.Click += new EventHandler(this.alertBanner_Clicked);
                alertCountLabel.Cursor = Cursors.Hand; alertCountLabel.Click -= new EventHandler(this.alertBanner_Clicked); alertCountLabel.Click += new EventHandler(this.alertBanner_Clicked);
                systemAlertsLabel.Cursor = Cursors.Hand; systemAlertsLabel.Click -= new EventHandler(this.alertBanner_Clicked); systemAlertsLabel.Click += new EventHandler(this.alertBanner_Clicked);
                Cursor = Cursors.Hand; Click -= new EventHandler(this.alertBanner_Clicked); Click += new EventHandler(this.alertBanner_Clicked);
                // The link is wired through both Click and LinkClicked, each removed first and
                // then added.
                alertPageLink.Cursor = Cursors.Hand; alertPageLink.Click -= new EventHandler(this.alertBanner_Clicked); alertPageLink.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.alertBanner_Clicked); alertPageLink.Click += new EventHandler(this.alertBanner_Clicked); alertPageLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.alertBanner_Clicked);

                try
                {
                    // If the icon lookup throws, the previous image stays in place.
                    this.tickImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("error_x");
                }
                catch
                {
                }
            }
            else
            {
                this.alertPageLink.Visible = false;
                this.mainLabel.Text = MeldanixLocalization.GetString("AlertsBanner.alerts.message.success.short");
                this.messageLabel.Text = MeldanixLocalization.GetString("AlertsBanner.alerts.message.success.long");

                mainLabel.Cursor = Cursors.Default; mainLabel.Click -= new EventHandler(this.alertBanner_Clicked);
                messageLabel.Cursor = Cursors.Default; messageLabel.Click -= new EventHandler(this.alertBanner_Clicked);
                tickImage.Cursor = Cursors.Default; tickImage.Click -= new EventHandler(this.alertBanner_Clicked);
                alertCountLabel.Cursor = Cursors.Default; alertCountLabel.Click -= new EventHandler(this.alertBanner_Clicked);
                systemAlertsLabel.Cursor = Cursors.Default; systemAlertsLabel.Click -= new EventHandler(this.alertBanner_Clicked);
                Cursor = Cursors.Default; Click -= new EventHandler(this.alertBanner_Clicked);
                alertPageLink.Cursor = Cursors.Default; alertPageLink.Click -= new EventHandler(this.alertBanner_Clicked); alertPageLink.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.alertBanner_Clicked);
                try
                {
                    this.tickImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("pass");
                }
                catch
                {
                }
            }

            this.Invalidate();
        }

        /// <summary>
        /// If BANNER_IMAGE_TYPE is exactly "status", the systemtools bar set is used; any other
        /// value uses the carecenter set. An exception partway keeps the images already assigned,
        /// and redbar is the third one assigned in either branch.
        /// </summary>
        private void ReadAlertBarImages()
        {
            try
            {
                if (AppSetting.BANNER_IMAGE_TYPE.StringValue == "status")
                {
                    this.graybar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("systemtools\\status_bar_gray");
                    this.greenbar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("systemtools\\status_bar_green");
                    this.redbar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("systemtools\\status_bar_red");
                    this.yellowbar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("systemtools\\status_bar_yellow");
                }
                else
                {
                    this.graybar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("carecenter\\alert_bar_gray");
                    this.greenbar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("carecenter\\alert_bar_green");
                    this.redbar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("carecenter\\alert_bar_red");
                    this.yellowbar = ImageManagerBase<Image, ImageManagerFactory>.GetImage("carecenter\\alert_bar_yellow");
                }
            }
            catch
            {
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // do not move this into the constructor, as the graphic system (I think) does not get initialized at the right time
            if (this.redbar == null)
            {
                this.ReadAlertBarImages();
                // If a category color arrived before this first load, it picked a still-null
                // image. This line then shows gray instead.
                this.imgBackground = graybar;
            }

            // Kickstart the scriptlet
            if (AlertsBanner.alertsReady && this.kickStartEnabled == false)
            {
                // The category manager is started from painting, so it begins only after the
                // banner has painted at least once with alertsReady true.
                AlertsCache.Instance.mgrScriptCategoryResults.KickStart();
                this.kickStartEnabled = true;
            }

            if (this.imgBackground != null)
            {
                // The image is stretched to fill the client rectangle. base.OnPaint runs
                // afterwards so Paint handlers draw over it.
                e.Graphics.DrawImage(this.imgBackground, this.ClientRectangle);
            }
            base.OnPaint(e);
        }


        private void mainTable_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
        }

        /// <summary>
        /// Shared by every click source. Its signature fits both EventHandler and
        /// LinkLabelLinkClickedEventHandler, because LinkLabelLinkClickedEventArgs derives from
        /// EventArgs.
        /// </summary>
        private void alertBanner_Clicked(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowAlertsPage());
        }

        /// <summary>
        /// Only repaints the banner. While alerts exist, this label also has alertBanner_Clicked
        /// attached.
        /// </summary>
        private void systemAlertsLabel_Click(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Disposes the designer container, then detaches from the alerts cache and the scriptlet
        /// registration. Exceptions from that step are swallowed so that base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            try
            {
                AlertsCache.Instance.OnAlertsChanged -= new AlertsCache.AlertsChangedHandler(OnAlertsCountChanged);
                MainController.Instance.UnregisterAllScriptletLoadingComplete(nameof(AlertsBanner));
            }
            catch (Exception ex)
            {
                string s = ex.Message;      // just need to do something, since Catch is empty.
            }

            base.Dispose(disposing);
        }

        #endregion Implementation

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTable = new DoubleBufferedTableLayoutPanel(this.components);
            this.tickImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.systemAlertsLabel = new meldanix.views.custom.controls.SmartLabel();
            this.mainLabel = new meldanix.views.custom.controls.SmartLabel();
            this.messageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.alertCountLabel = new meldanix.views.custom.controls.SmartLabel();
            this.alertPageLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.mainTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTable
            // 
            this.mainTable.BackColor = System.Drawing.Color.Transparent;
            this.mainTable.ColumnCount = 6;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.mainTable.Controls.Add(this.tickImage, 0, 0);
            this.mainTable.Controls.Add(this.systemAlertsLabel, 4, 0);
            this.mainTable.Controls.Add(this.mainLabel, 1, 0);
            this.mainTable.Controls.Add(this.messageLabel, 2, 0);
            this.mainTable.Controls.Add(this.alertCountLabel, 5, 0);
            this.mainTable.Controls.Add(this.alertPageLink, 3, 0);
            this.mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTable.Location = new System.Drawing.Point(0, 0);
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 1;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.Size = new System.Drawing.Size(764, 58);
            this.mainTable.TabIndex = 0;
            this.mainTable.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.mainTable_CellPaint);
            // 
            // tickImage
            // 
            this.tickImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tickImage.AnimationInterval = 25;
            this.tickImage.BackColor = System.Drawing.Color.Transparent;
            this.tickImage.CurrentStep = 0;
            this.tickImage.Image = null;
            this.tickImage.Location = new System.Drawing.Point(3, 3);
            this.tickImage.Name = "tickImage";
            this.tickImage.PercentageFinal = 100D;
            this.tickImage.PercentageInitial = 80D;
            this.tickImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.tickImage.Size = new System.Drawing.Size(42, 52);
            this.tickImage.TabIndex = 0;
            this.tickImage.TabStop = false;
            this.tickImage.Text = "dynamicPictureBox1";
            this.tickImage.TimeToFinishAnimation = 0.2D;
            this.tickImage.ToolTipText = "";
            // 
            // systemAlertsLabel
            // 
            this.systemAlertsLabel.Antialiased = true;
            this.systemAlertsLabel.ApplyDialogStyle = true;
            this.systemAlertsLabel.BackColor = System.Drawing.Color.Transparent;
            this.systemAlertsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemAlertsLabel.Location = new System.Drawing.Point(604, 0);
            this.systemAlertsLabel.Name = "systemAlertsLabel";
            this.systemAlertsLabel.Size = new System.Drawing.Size(94, 58);
            this.systemAlertsLabel.TabIndex = 0;
            this.systemAlertsLabel.Text = "L System Issues";
            this.systemAlertsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.systemAlertsLabel.Click += new System.EventHandler(this.systemAlertsLabel_Click);
            // 
            // mainLabel
            // 
            this.mainLabel.Antialiased = true;
            this.mainLabel.ApplyDialogStyle = true;
            this.mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.mainLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLabel.Location = new System.Drawing.Point(51, 0);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(176, 58);
            this.mainLabel.TabIndex = 0;
            this.mainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // messageLabel
            // 
            this.messageLabel.Antialiased = false;
            this.messageLabel.ApplyDialogStyle = true;
            this.messageLabel.BackColor = System.Drawing.Color.Transparent;
            this.messageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageLabel.Location = new System.Drawing.Point(233, 0);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(277, 58);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // alertCountLabel
            // 
            this.alertCountLabel.Antialiased = true;
            this.alertCountLabel.ApplyDialogStyle = true;
            this.alertCountLabel.BackColor = System.Drawing.Color.Transparent;
            this.alertCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertCountLabel.ForeColor = System.Drawing.Color.White;
            this.alertCountLabel.Location = new System.Drawing.Point(704, 0);
            this.alertCountLabel.Name = "alertCountLabel";
            this.alertCountLabel.Size = new System.Drawing.Size(57, 58);
            this.alertCountLabel.TabIndex = 0;
            this.alertCountLabel.Text = "0";
            this.alertCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // alertPageLink
            // 
            this.alertPageLink.Antialiased = true;
            this.alertPageLink.ApplyDialogStyle = true;
            this.alertPageLink.AutoSize = true;
            this.alertPageLink.BackColor = System.Drawing.Color.Transparent;
            this.alertPageLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertPageLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.alertPageLink.LinkColor = System.Drawing.Color.White;
            this.alertPageLink.Location = new System.Drawing.Point(516, 0);
            this.alertPageLink.Name = "alertPageLink";
            this.alertPageLink.Size = new System.Drawing.Size(82, 58);
            this.alertPageLink.SmartLinkLabelBehavior = meldanix.views.custom.controls.SmartLinkLabelBehavior.AlwaysUnderline;
            this.alertPageLink.TabIndex = 2;
            this.alertPageLink.TabStop = true;
            this.alertPageLink.Text = "LClick here to view and fix";
            this.alertPageLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alertPageLink.Visible = false;
            // 
            // AlertsBanner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTable);
            this.Name = "AlertsBanner";
            this.Size = new System.Drawing.Size(764, 58);
            this.mainTable.ResumeLayout(false);
            this.mainTable.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
