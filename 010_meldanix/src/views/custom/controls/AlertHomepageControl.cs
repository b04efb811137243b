/*
 * Shows a homepage tile with an alert icon, a title link and a subtitle that reports how many
 * alerts in the shared alerts cache are still unviewed. The constructor builds the layout, counts
 * the unviewed alerts and picks the subtitle text. When there are some and the animation setting
 * is on, it starts a timer whose ticks alternately grow and shrink the icon and switch the title's
 * link colour. Hovering over the title or icon stops any running animation and grows the icon, and
 * leaving shrinks it. Clicking either one runs the action that shows the alerts page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using meldanix.helpers.externalinterfaces;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.alerts;
using meldanix.models.properties;
using meldanix.views;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    public class AlertHomepageControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Created only when there are unviewed alerts and animation is enabled, so the hover
        /// handlers must check it for null.
        /// </summary>
        private System.Windows.Forms.Timer initialAnimationTimer;
        /// <summary>
        /// Number of ticks handled so far; its parity picks grow or shrink.
        /// </summary>
        private int animationCounter;
        /// <summary>
        /// Stays 2 if reading the setting throws; being readonly still lets the constructor
        /// overwrite it.
        /// </summary>
        private readonly int numAnimations = 2;

        #region Windows Designer Generated Variables
        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private DynamicPictureBox alertDynamicPictureBox;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
        private SmartLinkLabel alertTitleLinkLabel;
        private SmartLabel alertSubTitleLabel;
        #endregion

        #region Constructor
        public AlertHomepageControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //this double buffered property reduces flickering *and* the expense of double-buffering the entire app.  The DoubleBuffer property flickers the controls within the app, and DoubleBufferOptimized was not working well with our custom table layout classes.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true); //specifically on this one control
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            //set the styles
            string alertToolTip = MeldanixLocalization.GetString("DeviceAlertsPage.title.description");
            alertTitleLinkLabel.Text = MeldanixLocalization.GetString("DeviceAlertsPage.title");
            alertTitleLinkLabel.ToolTipText = alertToolTip;
            alertTitleLinkLabel.TitleStyle = true;
            alertDynamicPictureBox.Image = ImageManagerFactory.GetImage64("alert_2");
            alertDynamicPictureBox.ToolTipText = alertToolTip;

            // get the number of alerts
            int count = 0;
            // Only alerts not yet viewed count towards the subtitle and the animation.
            foreach (IAlert alert in AlertsCache.Instance.Alerts)
            {
                if (!alert.Viewed)
                {
                    count++;
                }
            }

            // determine what we're going to say
            if (count > 0)
            {
                // set the link color
                alertTitleLinkLabel.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;

                // set the text string
                if (count == 1)
                {
                    alertSubTitleLabel.Text = MeldanixLocalization.GetString("singleAlert");
                }
                else
                {
                    string text = MeldanixLocalization.GetString("multipleAlerts");
                    // The localized text holds a {0} placeholder, so with 3 unviewed alerts it
                    // becomes the digit 3; concatenating with "" turns the count into a string.
                    alertSubTitleLabel.Text = text.Replace("{0}", "" + count);
                }

                // set up the animation
                if (AppSetting.ALERT_HOMEPAGE_ANIMATION_ENABLED.BoolValue)
                {
                    this.initialAnimationTimer = new Timer();
                    this.initialAnimationTimer.Interval = 250;
                    this.initialAnimationTimer.Tick += new EventHandler(this.initialAnimationTimer_Tick);
                    // A Windows Forms timer ticks through the UI message loop, so no tick can run
                    // before this constructor returns, and the animation count read below is in
                    // place by then.
                    this.initialAnimationTimer.Start();

                    // define the number of animations
                    try
                    {
                        this.numAnimations = AppSetting.ALERT_HOMEPAGE_ANIMATION_COUNT.IntValue;
                    }
                    catch { } // use default value
                }
            }
            else
            {
                // set the text, and disable animation
                alertSubTitleLabel.Text = MeldanixLocalization.GetString("noAlertsFound");
                // With nothing to show, the icon is disabled rather than hidden.
                alertDynamicPictureBox.Enabled = false;

                // reset all of the event handlers
                alertTitleLinkLabel.PrettyEnabled = false;
                // A newly built delegate compares equal to the designer's one by target and
                // method, so this undoes its subscription and hovering the title no longer grows
                // the icon.
                alertTitleLinkLabel.MouseEnter -= new EventHandler(this.alertTitleLabel_MouseEnter);
                alertTitleLinkLabel.MouseLeave -= new EventHandler(this.alertTitleLabel_MouseLeave);
            }
        }
        #endregion

        #region UI Methods

        #region Event Handlers
        /// <summary>
        /// With numAnimations 2, the ticks go: counter 0 grows and sets the active colour, 1
        /// shrinks and restores the colour, 2 grows, then the counter is 3, which is above 2, so
        /// the timer stops after three ticks at 250 ms each.
        /// </summary>
        private void initialAnimationTimer_Tick(object sender, EventArgs e)
        {
            // start growing/shrinking
            if ((this.animationCounter % 2) == 0)
            {
                this.alertDynamicPictureBox.StartGrow();
                this.alertTitleLinkLabel.LinkColor = AppSetting.COLOR_FORECOLOR_LINK_ACTIVE.ColorValue;
            }
            else
            {
                this.alertDynamicPictureBox.StartShrink();
                this.alertTitleLinkLabel.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;
            }
            this.animationCounter++;

            // found our number, so stop
            if (this.animationCounter > this.numAnimations)
            {
                // The last tick may have been an even one that set the active colour, so the
                // header colour is restored before stopping.
                this.alertTitleLinkLabel.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;
                this.initialAnimationTimer.Stop();
            }
        }

        private void alertTitleLabel_MouseEnter(object sender, EventArgs e)
        {
            // The first hover cancels the intro animation and restores the colour, so the
            // animation and the hover growth do not fight over the icon.
            if (this.initialAnimationTimer != null && this.initialAnimationTimer.Enabled)
            {
                this.initialAnimationTimer.Stop();
                this.alertTitleLinkLabel.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;
            }
            // Hover growth runs whether or not the animation was running.
            alertDynamicPictureBox.StartGrow();
        }

        private void alertTitleLabel_MouseLeave(object sender, EventArgs e)
        {
            // Undoes the growth started on mouse enter.
            alertDynamicPictureBox.StartShrink();
        }

        private void alertDynamicPictureBox_MouseEnter(object sender, EventArgs e)
        {
            // Mirrors the title's hover handling, so the icon and title behave the same.
            if (this.initialAnimationTimer != null && this.initialAnimationTimer.Enabled)
            {
                this.initialAnimationTimer.Stop();
                this.alertTitleLinkLabel.LinkColor = AppSetting.COLOR_ALERTSHEADER_LINK.ColorValue;
            }
            alertDynamicPictureBox.StartGrow();
        }

        private void alertDynamicPictureBox_MouseLeave(object sender, EventArgs e)
        {
            alertDynamicPictureBox.StartShrink();
        }

        private void alert_Click()
        {
            // Both click handlers route here, so the icon and the title link open the same alerts
            // page through the controller's action manager.
            MainController.Instance.ActionManager.Execute(new controllers.actions.pagenav.ShowAlertsPage());
        }

        private void alertDynamicPictureBox_Click(object sender, System.EventArgs e)
        {
            alert_Click();
        }

        private void alertTitleLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            alert_Click();
        }
        #endregion

        #endregion

        #region Windows Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container owns the two table panels, which were created with it in
            // InitializeComponent, so disposing it disposes them.
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.doubleBufferedTableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.alertTitleLinkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.alertSubTitleLabel = new meldanix.views.custom.controls.SmartLabel();
            this.alertDynamicPictureBox = new meldanix.views.custom.controls.DynamicPictureBox();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.alertDynamicPictureBox, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel2, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 1;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(434, 70);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // alertDynamicPictureBox
            // 
            this.alertDynamicPictureBox.AnimationInterval = 25;
            this.alertDynamicPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.alertDynamicPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.alertDynamicPictureBox.Image = null;
            this.alertDynamicPictureBox.Location = new System.Drawing.Point(3, 3);
            this.alertDynamicPictureBox.Name = "alertDynamicPictureBox";
            this.alertDynamicPictureBox.PercentageFinal = 100;
            this.alertDynamicPictureBox.PercentageInitial = 80;
            this.alertDynamicPictureBox.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.alertDynamicPictureBox.Size = new System.Drawing.Size(64, 64);
            this.alertDynamicPictureBox.TabIndex = 0;
            this.alertDynamicPictureBox.Text = "alertDynamicPictureBox";
            this.alertDynamicPictureBox.TimeToFinishAnimation = 0.2;
            this.alertDynamicPictureBox.ToolTipText = "";
            this.alertDynamicPictureBox.Click += new System.EventHandler(this.alertDynamicPictureBox_Click);
            this.alertDynamicPictureBox.MouseEnter += new System.EventHandler(this.alertDynamicPictureBox_MouseEnter);
            this.alertDynamicPictureBox.MouseLeave += new System.EventHandler(this.alertDynamicPictureBox_MouseLeave);
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.AutoSize = true;
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.alertTitleLinkLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.alertSubTitleLabel, 0, 1);
            this.doubleBufferedTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(73, 3);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 2;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(358, 64);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 1;
            // 
            // alertTitleLinkLabel
            // 
            this.alertTitleLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.alertTitleLinkLabel.ApplyDialogStyle = true;
            this.alertTitleLinkLabel.AutoSize = true;
            this.alertTitleLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.alertTitleLinkLabel.Location = new System.Drawing.Point(3, 4);
            this.alertTitleLinkLabel.Name = "alertTitleLinkLabel";
            this.alertTitleLinkLabel.Size = new System.Drawing.Size(63, 24);
            this.alertTitleLinkLabel.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Header_2, meldanix.views.custom.utilities.SmartFontStyle.Bold);
            this.alertTitleLinkLabel.TabIndex = 0;
            this.alertTitleLinkLabel.TabStop = true;
            this.alertTitleLinkLabel.Text = "Alerts";
            this.alertTitleLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alertTitleLinkLabel_LinkClicked);
            this.alertTitleLinkLabel.MouseEnter += new System.EventHandler(this.alertTitleLabel_MouseEnter);
            this.alertTitleLinkLabel.MouseLeave += new System.EventHandler(this.alertTitleLabel_MouseLeave);
            // 
            // alertSubTitleLabel
            // 
            this.alertSubTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.alertSubTitleLabel.ApplyDialogStyle = true;
            this.alertSubTitleLabel.AutoSize = true;
            this.alertSubTitleLabel.Location = new System.Drawing.Point(3, 39);
            this.alertSubTitleLabel.Name = "alertSubTitleLabel";
            this.alertSubTitleLabel.Size = new System.Drawing.Size(148, 17);
            this.alertSubTitleLabel.TabIndex = 1;
            this.alertSubTitleLabel.Text = "There are some alerts";
            this.alertSubTitleLabel.ToolTipText = "";
            // 
            // AlertHomepageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "AlertHomepageControl";
            this.Size = new System.Drawing.Size(434, 70);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
