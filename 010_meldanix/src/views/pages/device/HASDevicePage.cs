/*
 * Shows a header label over a scrolling four-column grid of device tiles, with a footer holding an
 * optional "powered by" logo and an exit button. The parameterless constructor sets the localized
 * texts and configures the logo from application settings. The capability constructor chains to
 * it, then walks the device list from asapicsharp and adds a DeviceControl for each qualifying
 * device. The scrolling panel's Paint handler draws the corner banner image when one is
 * configured, and the logo's hover handlers run its grow and shrink animation.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using asapi;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.device {
    public partial class HASDevicePage : UserControl {
        private DeviceCapability deviceCapability;
        /// <summary>
        /// Set once when the page is created. The Paint handler checks it before using
        /// rightJustifiedBannerImage, so the image is drawn only when the corner-image setting has
        /// a value.
        /// </summary>
        private bool hasImage = AppSetting.IMAGES_HOMEPAGE_CORNER.StringValue != null;
        private Image rightJustifiedBannerImage = AppSetting.IMAGES_HOMEPAGE_CORNER.ImageValue;

        public HASDevicePage() {
            InitializeComponent();
            this.selectADevice.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Header_2);
            this.selectADevice.Text = MeldanixLocalization.GetString("has.mainPageDescription");
            if (AppSetting.IMAGES_POWEREDBY_LOGO.StringValue != null) {
                this.poweredbylogo.Visible = true;
                this.poweredbylogo.Image = AppSetting.IMAGES_POWEREDBY_LOGO.ImageValue;
                this.poweredbylogo.PercentageInitial = 100.0;

                // Without the URL setting the logo is shown but gets no click, hover or hand
                // cursor. The URL is kept in Tag so poweredLogo_Click can read it back from the
                // sender.
                if (AppSetting.URL_POWERBY_LOGO.StringValue != null) {
                    poweredbylogo.Tag = AppSetting.URL_POWERBY_LOGO.StringValue;
                    poweredbylogo.Click += new EventHandler(poweredLogo_Click);
                    poweredbylogo.MouseEnter += new EventHandler(this.feedback_MouseEnter);
                    poweredbylogo.MouseLeave += new EventHandler(this.feedback_MouseLeave);
                    poweredbylogo.Cursor = Cursors.Hand;
                    poweredbylogo.PercentageFinal = 95.0;
                }
            }

            exitButton.Text = MeldanixLocalization.GetString("CUIWindow.exit");
        }

        public HASDevicePage(DeviceCapability deviceCapability)
            : this() {
            this.deviceCapability = deviceCapability;
            // devicePanel starts with one row and four columns, and tiles fill the last row left
            // to right. Example: the fifth matching device finds column == 4, so RowCount becomes
            // 2, column resets to 0 and the tile goes to cell (0, 1).
            int column = 0;

            for (uint i = 0; i < asapicsharp.deviceCount(); i++) {
                Device device = asapicsharp.deviceByIndex(i);

                // Only show devices that have the requested capability
                // and at least one test.
                if (device.capabilities().isCapable(deviceCapability) && device.firstTest() != null) {
                    DeviceControl deviceControl = new DeviceControl(device);

                    if (column == this.devicePanel.ColumnCount) {
                        this.devicePanel.RowCount += 1;
                        column = 0;
                    }

                    this.devicePanel.Controls.Add(deviceControl, column++, this.devicePanel.RowCount - 1);
                    deviceControl.Dock = DockStyle.Fill;
                }
            }
        }

        private void scrollingPanel_Paint(object sender, PaintEventArgs e) {
            if (this.hasImage) {
                Graphics graphics = e.Graphics;
                Rectangle rectangle = this.scrollingPanel.ClientRectangle;
                // Right-aligns the banner within the client area. Example: width 751 and a
                // 200-pixel image give x = 551; an image wider than the panel is drawn from x = 0.
                float startingLocation = (rectangle.Width > this.rightJustifiedBannerImage.Width ?
                    rectangle.Width - this.rightJustifiedBannerImage.Width : 0);
                // In right-to-left languages the banner is pinned to the left edge instead.
                if (MeldanixLocalization.IsRTLLanguage) {
                    startingLocation = 0f;
                }

                graphics.DrawImage(this.rightJustifiedBannerImage, startingLocation, 0, this.rightJustifiedBannerImage.Width, this.rightJustifiedBannerImage.Height);
            }
        }

        private void exitButton_Click(object sender, EventArgs e) {
            MainController.Instance.ActionManager.Execute(new ExitAction(true));
        }

        private void poweredLogo_Click(object sender, EventArgs e) {
            Control control = (Control)sender;
            string strURL = control.Tag as string;
            // An empty or non-string Tag launches nothing.
            if (!String.IsNullOrEmpty(strURL)) {
                Process.Start(strURL);
            }
        }

        private void feedback_MouseEnter(object sender, EventArgs e) {
            poweredbylogo.StartGrow();
        }

        private void feedback_MouseLeave(object sender, EventArgs e) {
            poweredbylogo.StartShrink();
        }
    }
}
