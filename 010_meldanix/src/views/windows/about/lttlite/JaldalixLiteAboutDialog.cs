/*
 * A borderless, custom-shaped about dialog. The constructor fills the designer controls with
 * localized text, version strings, setting colors and images. OnPaint cuts the window to a
 * rectangle with a rounded top-left corner joined with a circle around the toolbox image. It then
 * paints a grey rim and a fill in the content color. Clicking the content panel, or pressing Enter
 * or Escape, closes it.
 */
using System;
using System.Windows.Forms;

using meldanix.models.version;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

using System.Drawing;
using System.Drawing.Drawing2D;
using meldanix.views.custom.controls;

namespace meldanix.views.windows.about.lttlite
{
    /// <summary>
    /// Displays version information for this application.
    /// 
    /// This is the JALDALIX_LITE version of this dialog.
    /// </summary>
    public partial class JaldalixLiteAboutDialog : Form
    {
        public JaldalixLiteAboutDialog()
        {
            InitializeComponent();

            // With these styles, every resize repaints the whole form, so OnPaint rebuilds the
            // shape.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);

            Text = MeldanixLocalization.GetString("title");

            // The version is appended after two spaces only when the setting is on.
            if ( AppSetting.SHOW_VERSION_IN_TITLE.BoolValue )
                Text += "  " + VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();

            contentPanel.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            contentPanel.ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;

            toolboxImage.BackColor = Color.Transparent;

            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            doubleBufferedPanel1.BackgroundImage = ImageManagerBase<Image, ImageManagerFactory>.GetImage("jaldalix\\about_image");
            evritraLogo.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("jaldalix\\about_evritra_logo");
            tvtLogo.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("jaldalix\\zalneria_technologies");
            copyrightLabel.Text = MeldanixLocalization.GetString("Enumeration.copyright");
            // The chained assignment makes both labels share one SmartFont instance.
            copyrightLabel.SmartFont = productVersionLabel.SmartFont = new SmartFont(SmartFontSize.Small_3);
            copyrightTextLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);

            versionLabel.SmartFont = new SmartFont(SmartFontSize.Header_1);
            titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_3, SmartFontStyle.Bold);

            titleLabel.Text = MeldanixLocalization.GetString("title");
            string copyright = MeldanixLocalization.GetString("AboutPage.minorText"); ;
            copyrightTextLabel.Text =  copyright;
            productVersionLabel.Text = VersionUtility.GetMajorMinorBuildIDRevision();
            versionLabel.Text = VersionUtility.GetMajorVersionNumberOnly();
            toolboxImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("evritra_logo");
            this.copyrightTextLabel.AutoSizeVertical = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the size of Bounds is kept. X is reset to 0, and the top 15 pixels are dropped.
            // With the 320x420 designer size this gives (0,15,320,405).
            Rectangle rec = Bounds;

            rec.Y = 15;
            rec.X = 0;
            rec.Height -= 15;


            GraphicsPath path = GraphicsUtility.RoundACorner(rec, 25, GraphicsUtility.CurveType.TopLeft);

            GraphicsPath circlePath = new GraphicsPath();
            // The toolbox image at (225,1), 50x50, reaches above y=15. Unioning its circle keeps
            // that part of the window visible.
            circlePath.AddEllipse(toolboxImage.Bounds);


            Region region = new Region(path);
            region.Union(circlePath);

            // The region is rebuilt on each paint so the shape follows the current size.
            this.Region = region;
            // The grey path at radius 23 starts 2 pixels inside the edge. The content-colored path
            // at radius 22 starts 1 pixel further in. This leaves a band of form background and
            // then a 1-pixel grey ring.
            rec.Inflate(-2, -2);
            path = GraphicsUtility.RoundACorner(rec, 23, GraphicsUtility.CurveType.TopLeft);
            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(216, 216, 216)), path);
            rec.Inflate(-1, -1);
            path = GraphicsUtility.RoundACorner(rec, 22, GraphicsUtility.CurveType.TopLeft);
            e.Graphics.FillPath(new SolidBrush(contentPanel.BackColor), path);



            // Runs after the custom drawing, so any Paint handlers draw on top of it.
            base.OnPaint(e);
        }

        private void contentPanel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void JaldalixLiteAboutDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter and Escape close the dialog; other keys are ignored.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
    }
}
