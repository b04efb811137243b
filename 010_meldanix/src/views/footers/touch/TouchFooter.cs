/*
 * Shows a black footer with three picture boxes whose images are chosen at construction, one of
 * them depending on the Solvorix customization flag. It also paints a gray-to-black gradient strip
 * along the top. Two of the pictures hold a URL in their Tag and share one Click handler that
 * opens it.
 */
using meldanix.controllers;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace meldanix.views.footers.touch
{
    public partial class TouchFooter : UserControl
    {
        #region Constructors

        public TouchFooter()
        {
            InitializeComponent();

            // Only the main logo changes with customization; the other two images are fixed.
            dynamicPictureBox1.Image = MainController.Instance.CustomizationManager.IsSolvorix
                ? ImageManager.GetImage(@"solvorix_logo")
                : ImageManager.GetImage(@"jan\hp_logo");
            dynamicPictureBox2.Image = ImageManager.GetImage(@"jan\powered_by_text");
            dynamicPictureBox3.Image = ImageManager.GetImage(@"jan\meldanix_sphere_logo");

            //url opened on click
            dynamicPictureBox2.Tag = AppSetting.URL_POWERBY_LOGO.StringValue;
            dynamicPictureBox3.Tag = AppSetting.URL_POWERBY_LOGO.StringValue;
        }

        #endregion Constructors

        private void TouchFooter_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle rect;
            rect = new Rectangle();

            Color c1 = Color.FromArgb(80, 80, 80);

            // The strip starts at the top-left corner, is 40 pixels tall and spans the full client
            // width. The width is read on every paint, so it follows resizes.
            rect.Height = 40;
            rect.Width = ClientRectangle.Width;

            SolidBrush solidBrush = new SolidBrush(c1);
            // An angle of 90 degrees runs the gradient vertically, from the gray at the top of the
            // strip to black at its bottom.
            Brush brush = new LinearGradientBrush(rect, c1, Color.Black, 90.0f, true);

            graphics.FillRectangle(brush, rect);
        }

        private void common_onClick(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            string path = control.Tag as string;

            // A missing or non-string Tag becomes null through the as cast and is skipped here, so
            // clicking a picture without a URL does nothing.
            if (!string.IsNullOrEmpty(path))
            {
                Process.Start(path);
            }
        }
    }
}
