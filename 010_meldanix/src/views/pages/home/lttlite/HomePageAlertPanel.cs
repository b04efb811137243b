/*
 * A WinForms control that shows one critical home-page alert. The constructor fills its labels
 * from a HomePageMessage, with HTML tags removed, and shows the last scan time. OnPaint draws a
 * grey shadow of the heading, an orange border and a close image. Mouse handlers treat the
 * top-right rectangle as a close button. Both that button and the link from the message's first
 * button end in OnClose, which marks the message viewed and raises Close.
 */
namespace meldanix.views.pages.home.lttlite
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using System.IO;
    using meldanix.views.custom.controls;
    using meldanix.models.messages;
    using meldanix.models.properties;
    using meldanix.helpers.externalinterfaces;
    using meldanix.models.scriptlet.customproperties;
    using meldanix.models.test;
    using meldanix.views.custom.utilities;
    using meldanix.models.scriptlet.actions;
    using meldanix.controllers.actions.utility;
    using meldanix.controllers;
    using meldanix.controllers.tonopah;
    using meldanix.models.scriptlet.controller;
    using meldanix.helpers.Utilities;

    public class HomePageAlertPanel : UserControl
    {
        /// <summary>
        /// Backing delegate for the explicit Close accessors; OnClose invokes it directly.
        /// </summary>
        private System.EventHandler closeHandler;
        public event System.EventHandler Close
        {
            add
            {
                this.closeHandler += value;
            }

            remove
            {
                this.closeHandler -= value;
            }
        }

        /// <summary>
        /// Key passed to DismissFlag when the close button is clicked; stays null when the
        /// parameterless constructor is used alone.
        /// </summary>
        private string group;

        private Image closeButton;
        /// <summary>
        /// Shared by OnPaint, OnMouseMove and OnMouseClick, so the drawn close image and its hit
        /// area always match.
        /// </summary>
        private Rectangle closeButtonRectangle;
        /// <summary>
        /// Makes the Toaster.exe check in OnPaint run only on the first paint.
        /// </summary>
        private bool hasRendered;
        private HomePageMessage message_;

        private IContainer components;
        private SmartLabel dateLabel;
        private Label welcomeLabel;
        private SmartLabel titleLabel;
        private SmartLabel lastScanLabel;
        private SmartLabel contentLabel;
        private SmartLinkLabel linkLabel;
        private DoubleBufferedFlowLayoutPanel doubleBufferedFlowLayoutPanel1;

        public HomePageAlertPanel()
        {
            this.InitializeComponent();

            // AutoScaleMode is None, so this is the only DPI scaling; with a factor of 1.25 the
            // 453x277 designer size becomes 566x346.
            this.Width = (int) (this.Width * UtilDPIFactor.getDPIFactor());
            this.Height = (int) (this.Height * UtilDPIFactor.getDPIFactor());

            // UserPaint with double buffering lets OnPaint draw the border and close image without
            // flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackgroundImage = ImageManager.GetImage("jaldalix\\home\\ubt_welcome_critical_alert");
            this.closeButton = ImageManager.GetImage("jaldalix\\alert_close");
            // Built after the width is scaled, so it hugs the top-right corner; at factor 1 it is
            // x=419 (453-34), y=0, 34x33.
            this.closeButtonRectangle = new Rectangle(
                this.Width - (int) (34 * UtilDPIFactor.getDPIFactor()), 0, (int) (34 * UtilDPIFactor.getDPIFactor()), (int) (33 * UtilDPIFactor.getDPIFactor()));

            Font f = new Font(SmartFont.DefaultFont.FontFamily, 32, FontStyle.Bold);
            this.welcomeLabel.Font = f;
            this.welcomeLabel.Text = MeldanixLocalization.GetString("homepage.alert.alert") + "!";

            this.dateLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.titleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.lastScanLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
            this.UpdateLastScanTime();
        }

        public HomePageAlertPanel(HomePageMessage message)
            : this()
        {
            // With no Content, the title, content and link labels keep their designer text and the
            // link gets no click handler.
            if (message.Content != null)
            {
                this.LoadDocument(message.Content);

                if (message.Content.Buttons.Count > 0)
                {
                    // Only the first button is used; any others are ignored.
                    HomePageMessageButton button = message.Content.Buttons[0];

                    this.linkLabel.Text = button.Text;
                    // Unlike the close button, this path closes without setting a dismiss flag.
                    this.linkLabel.Click += delegate
                    {
                        ClickTracker.SendClickInfo(message.Name, button.ExecutablePath);
                        HomePageMessage.Launch(button.ExecutablePath, button.SecondaryPath);
                        OnClose();
                    };
                }
            }

            this.group = message.Group;
            // Month name, day without leading zero, four-digit year.
            this.dateLabel.Text = message.ReceivedDate.ToString("MMMM d, yyyy");
            this.message_ = message;
        }

        #region Panel Overrides

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        private void LoadDocument(HomePageMessageContent content)
        {
            this.titleLabel.Text = StripHtml(content.Title);
            this.contentLabel.Text = StripHtml(content.Body);
        }

        // Removes all html code like <p>, <b>, <i>.
        private string StripHtml(string title)
        {
            // The lazy .*? stops at the first '>', so "<p>Hi <b>you</b></p>" becomes "Hi you"
            // rather than losing everything between the outer brackets.
            Regex htmlRegex = new Regex("\\<.*?\\>");

            foreach (Match match in htmlRegex.Matches(title))
            {
                // Replace removes every copy of a tag at once, so later matches of the same tag
                // change nothing.
                title = title.Replace(match.Value, "");
            }

            return title;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The label is transparent and paints over this, so the dark grey copy offset by (4,2)
            // shows as a shadow.
            Point location = this.welcomeLabel.Location;
            g.DrawString(this.welcomeLabel.Text, this.welcomeLabel.Font, Brushes.DarkGray, location.X + 4, location.Y + 2);

            // The 3-pixel pen is centred on its path; insetting by 1 and shrinking by 3 keeps the
            // whole stroke inside the control.
            Rectangle r = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
            g.DrawRectangle(new Pen(Color.FromArgb(210, 109, 0), 3.0f), r);

            if (this.closeButton != null)
            {
                g.DrawImage(this.closeButton, this.closeButtonRectangle);
            }

            if (!this.hasRendered)
            {
                // Set before the check so later repaints skip it even when the file is missing.
                this.hasRendered = true;
                // Looked up in the current working directory and, if present, run with "-c Quit"
                // through the action manager.
                string toasterPath = Environment.CurrentDirectory + "\\Toaster.exe";
                if (File.Exists(toasterPath))
                {
                    MainController.Instance.ActionManager.Execute(
                        new RunExternalToolAction(toasterPath, "-c Quit"));
                }
            }

            base.OnPaint(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.closeButtonRectangle.Contains(e.Location))
            {
                // Assigned only on change, so ordinary mouse movement does not reset the cursor
                // each time.
                if (this.Cursor != Cursors.Hand)
                {
                    this.Cursor = Cursors.Hand;
                }
            }
            else
            {
                if (this.Cursor != Cursors.Default)
                {
                    this.Cursor = Cursors.Default;
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.closeButtonRectangle.Contains(e.Location))
                {
                    // Sets the dismiss flag for this group for the configured number of days, then
                    // closes; other clicks only reach the base handler.
                    DismissFlag.SetForNumberOfDays(this.group, TonopahSettings.Get.CriticalMessageDismissDays);
                    this.OnClose();
                }
            }

            base.OnMouseClick(e);
        }
        #endregion

        #region Private functions

        private void OnClose()
        {
            // Null when the control was built without a message.
            if (this.message_ != null)
            {
                this.message_.Viewed();
            }

            if (this.closeHandler != null)
            {
                this.closeHandler(this, new EventArgs());
            }
        }

        private void UpdateLastScanTime()
        {
            // Re-queues itself on the UI thread, since the label can only be set there.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((ExecuteOperationDelegate)UpdateLastScanTime);
                return;
            }

            // Handed to GetTimeOfLastScan as a callback that re-runs this method.
            ExecuteOperationDelegate d = delegate()
            {
                this.UpdateLastScanTime();
            };

            DateTime lastScanTime = LastHardwareCheckInfo.GetTimeOfLastScan(d);

            // Verify if there is a scan time.
            string timeString = string.Empty;

            // MinValue means no scan is known, shown as "-"; otherwise the "f" format gives the
            // long date with a short time.
            if (lastScanTime == DateTime.MinValue)
            {
                timeString = "-";
            }
            else
            {
                timeString = lastScanTime.ToString("f");
            }

            // Fills the {Time} placeholder in the localized template.
            this.lastScanLabel.Text = MeldanixLocalization.GetString("homepage.welcome.last.scan").Replace("{Time}", timeString);
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and sizes here are unscaled pixels. The flow panel stacks the title above the
        /// content and grows with the control through its anchors.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.welcomeLabel = new System.Windows.Forms.Label();
            this.doubleBufferedFlowLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel(this.components);
            this.titleLabel = new meldanix.views.custom.controls.SmartLabel();
            this.contentLabel = new meldanix.views.custom.controls.SmartLabel();
            this.linkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.lastScanLabel = new meldanix.views.custom.controls.SmartLabel();
            this.dateLabel = new meldanix.views.custom.controls.SmartLabel();
            this.doubleBufferedFlowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // welcomeLabel
            //
            this.welcomeLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.welcomeLabel.BackColor = System.Drawing.Color.Transparent;
            this.welcomeLabel.ForeColor = System.Drawing.Color.FromArgb(163, 10, 10);
            this.welcomeLabel.Location = new System.Drawing.Point(30, 50);
            this.welcomeLabel.Name = "welcomeLabel";
            this.welcomeLabel.Size = new System.Drawing.Size(402, 50);
            this.welcomeLabel.TabIndex = 4;
            this.welcomeLabel.Text = "welcomeLabel";
            this.welcomeLabel.UseMnemonic = false;
            //
            // doubleBufferedFlowLayoutPanel1
            //
            this.doubleBufferedFlowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.doubleBufferedFlowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.titleLabel);
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.contentLabel);
            this.doubleBufferedFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.doubleBufferedFlowLayoutPanel1.Location = new System.Drawing.Point(16, 120);
            this.doubleBufferedFlowLayoutPanel1.Name = "doubleBufferedFlowLayoutPanel1";
            this.doubleBufferedFlowLayoutPanel1.Size = new System.Drawing.Size(423, 100);
            this.doubleBufferedFlowLayoutPanel1.TabIndex = 9;
            //
            // titleLabel
            //
            this.titleLabel.ApplyDialogStyle = true;
            this.titleLabel.AutoSize = true;
            this.titleLabel.AutoSizeVertical = true;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.titleLabel.MaximumSize = new System.Drawing.Size(423, 50);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(65, 17);
            this.titleLabel.TabIndex = 5;
            this.titleLabel.Text = "titleLabel";
            this.titleLabel.UseMnemonic = false;
            //
            // contentLabel
            //
            this.contentLabel.ApplyDialogStyle = true;
            this.contentLabel.AutoSize = true;
            this.contentLabel.AutoSizeVertical = true;
            this.contentLabel.BackColor = System.Drawing.Color.Transparent;
            this.contentLabel.Location = new System.Drawing.Point(0, 17);
            this.contentLabel.Margin = new System.Windows.Forms.Padding(0);
            this.contentLabel.Name = "contentLabel";
            this.contentLabel.Size = new System.Drawing.Size(90, 17);
            this.contentLabel.TabIndex = 7;
            this.contentLabel.Text = "contentLabel";
            this.contentLabel.UseMnemonic = false;
            //
            // linkLabel
            //
            this.linkLabel.Action = null;
            this.linkLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.linkLabel.ApplyDialogStyle = true;
            this.linkLabel.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel.DisabledLinkColor = System.Drawing.Color.Blue;
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabel.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel.Location = new System.Drawing.Point(6, 222);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(433, 23);
            this.linkLabel.SmartLinkLabelBehavior = meldanix.views.custom.controls.SmartLinkLabelBehavior.AlwaysUnderline;
            this.linkLabel.TabIndex = 8;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "linkLabel";
            this.linkLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabel.UseMnemonic = false;
            this.linkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
            //
            // lastScanLabel
            //
            this.lastScanLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lastScanLabel.ApplyDialogStyle = true;
            this.lastScanLabel.BackColor = System.Drawing.Color.Transparent;
            this.lastScanLabel.Location = new System.Drawing.Point(10, 251);
            this.lastScanLabel.Name = "lastScanLabel";
            this.lastScanLabel.Size = new System.Drawing.Size(433, 23);
            this.lastScanLabel.TabIndex = 6;
            this.lastScanLabel.Text = "lastScanLabel";
            this.lastScanLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lastScanLabel.UseMnemonic = false;
            //
            // dateLabel
            //
            this.dateLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dateLabel.ApplyDialogStyle = true;
            this.dateLabel.BackColor = System.Drawing.Color.Transparent;
            this.dateLabel.ForeColor = System.Drawing.Color.White;
            this.dateLabel.Location = new System.Drawing.Point(20, 30);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(133, 25);
            this.dateLabel.TabIndex = 3;
            this.dateLabel.Text = "dateLabel";
            this.dateLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.dateLabel.UseMnemonic = false;
            //
            // HomePageAlertPanel
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.doubleBufferedFlowLayoutPanel1);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.lastScanLabel);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.welcomeLabel);
            this.Name = "HomePageAlertPanel";
            this.Size = new System.Drawing.Size(453, 277);
            this.doubleBufferedFlowLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedFlowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
