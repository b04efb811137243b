/*
 * Builds a banner header: a picture strip painted with two banner images and the title, above a
 * row holding the current page's location text and a link. The constructor fixes title, images and
 * fonts once, then subscribes to the action manager's page-action event, which the designer's
 * Dispose unsubscribes. Each executed page action rewrites the location label and enables or
 * disables the link. Clicking the link starts a new UI instance and then exits this one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.headers
{
    public partial class HASHeader : UserControl
    {
        public HASHeader()
        {
            InitializeComponent();

            this.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            // splitTitle1 keeps the base title before the "fh" suffix can be appended, so a
            // two-line paint can draw the base and the suffix separately.
            splitTitle1 = title;
            advancedLink.Text = MeldanixLocalization.GetString("launchFullDiagnostics");

            MainController.Instance.ActionManager.OnPageActionExecuted +=
                new EventHandler<PageActionExecutedEvtArgs>(OnPageActionExecuted);

            // With the "fh" command-line option the title becomes "base - suffix"; a non-empty
            // splitTitle2 is what later allows the title to wrap onto two lines.
            if (MainController.Instance.CommandLineManager.HasGivenOption("fh"))
            {
                splitTitle2 = MeldanixLocalization.GetString("title.HAS.Maintenance");
                title = title + " - " + splitTitle2;
            }

            if (MainController.Instance.CustomizationManager.IsSolvorix)
            {
                leftImage = ImageManagerBase<Image, ImageManagerFactory>.GetImage("solvorix_logo");
            }

            locationLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle bounds = ((Control)sender).ClientRectangle;

            int rightImageWidth = 0;
            // 30 is the text's left inset when there is no left image; otherwise it becomes the
            // scaled width of the left image.
            int leftImageWidth = 30;
            if (rightImage != null)
            {
                // The right image is scaled to the strip's height, keeping its aspect ratio, and
                // pinned to the right edge; e.g. a 200x100 image in a 64-pixel strip becomes 128
                // wide, drawn at x = width - 128.
                rightImageWidth = (int)(bounds.Height * ((float)rightImage.Width / rightImage.Height));
                graphics.DrawImage(rightImage, bounds.Width - rightImageWidth, 0, rightImageWidth, bounds.Height);
            }

            // In right-to-left languages the left image moves to the right edge, placed using the
            // control's width and the image's unscaled width.
            int leftImageX = MeldanixLocalization.IsRTLLanguage ? this.Width - leftImageWidth : 0;
            if (leftImage != null)
            {
                if (MeldanixLocalization.IsRTLLanguage)
                {
                    leftImageX = this.Width - leftImage.Width;
                }
                leftImageWidth = (int)(bounds.Height * ((float)leftImage.Width / leftImage.Height));
                graphics.DrawImage(leftImage, leftImageX, 0, leftImageWidth, bounds.Height);
            }

            SmartLabel fontLabel = new SmartLabel();
            fontLabel.SmartFont = new SmartFont(SmartFontSize.Header_1);
            Brush brush = new SolidBrush(this.ForeColor);
            SizeF titleSize = graphics.MeasureString(title, fontLabel.Font);

            // Only a suffixed title wraps: when the panel width minus both image widths is less
            // than the measured title width, base and suffix are drawn as two lines, the second
            // one title-height lower.
            if (splitTitle2.Length > 0 && bodyLayoutPanel.Width - leftImageWidth - rightImageWidth - titleSize.Width < 0f)
            {
                graphics.DrawString(splitTitle1, fontLabel.Font, brush, (float)leftImageWidth, 0f);
                graphics.DrawString(splitTitle2, fontLabel.Font, brush, (float)leftImageWidth, titleSize.Height);
                return;
            }

            if (MeldanixLocalization.IsRTLLanguage)
            {
                // Right-to-left text ends where the left image begins, so it starts its own width
                // to the left of leftImageX.
                graphics.DrawString(title, fontLabel.Font, brush, leftImageX - titleSize.Width, 20f);
                return;
            }

            graphics.DrawString(title, fontLabel.Font, brush, (float)leftImageWidth, 20f);
        }

        private void OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
        {
            // Any exception while reading the header string leaves the label showing "Home...".
            try
            {
                locationLabel.Text = args.PageAction.HeaderString;
            }
            catch
            {
                locationLabel.Text = "Home...";
            }
            // The link is turned off while the executed page action requires disabling to run
            // tests.
            advancedLink.PrettyEnabled = !args.PageAction.RequiresDisablingToRunTests();
        }

        private void advancedLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link is turned off first, then the launch action is executed before the exit
            // action.
            advancedLink.PrettyEnabled = false;
            MainController.Instance.ActionManager.Execute(new LaunchUINoMultipleInstanceCheckAction());
            MainController.Instance.ActionManager.Execute(new ExitAction(false));
        }
    }
}
