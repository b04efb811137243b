using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// A box with rounded top, bottom or all corners: the content goes into CurvedPanel, which is
    /// filled with a plain colour or a gradient into it, optionally with a gloss on its upper half.
    /// </summary>
    public class CurvedContainer : DoubleBufferedPanel
    {
        public enum CurvedContainerType { FULL, TOP_CURVED, BOTTOM_CURVED }

        private readonly CurvedContainerPanel curvedPanel = new CurvedContainerPanel(new Container());
        private CurvedContainerType containerType = CurvedContainerType.FULL;
        private Color nonGradientColor = Color.Transparent;
        private bool addColorGradient = true;

        public CurvedContainer()
        {
            curvedPanel.AutoSize = true;
            curvedPanel.Dock = DockStyle.Fill;
            curvedPanel.BackColor = Color.Transparent;
            curvedPanel.GradientBackgroundColorStart = Color.White;
            curvedPanel.Paint += curvedPanel_Paint;
            curvedPanel.Click += delegate { OnClick(System.EventArgs.Empty); };
            Controls.Add(curvedPanel);
            UpdateBrush();
        }

        public CurvedContainerPanel CurvedPanel
        {
            get { return curvedPanel; }
        }

        public CurvedContainerType ContainerType
        {
            get { return containerType; }
            set
            {
                containerType = value;
                curvedPanel.Curve = value == CurvedContainerType.TOP_CURVED ? GraphicsUtility.CurveType.Top
                    : value == CurvedContainerType.BOTTOM_CURVED ? GraphicsUtility.CurveType.Bottom
                    : GraphicsUtility.CurveType.All;
            }
        }

        /// <summary>
        /// The fill colour, and the end colour of the gradient when AddColorGradient is set.
        /// </summary>
        public Color NonGradientColor
        {
            get { return nonGradientColor; }
            set
            {
                nonGradientColor = value;
                UpdateBrush();
            }
        }

        public bool AddColorGradient
        {
            get { return addColorGradient; }
            set
            {
                addColorGradient = value;
                UpdateBrush();
            }
        }

        public bool AddGloss { get; set; }

        public Color BorderColor
        {
            get { return curvedPanel.BorderColor; }
            set { curvedPanel.BorderColor = value; }
        }

        private void UpdateBrush()
        {
            curvedPanel.BackgroundColor = nonGradientColor;
            curvedPanel.GradientBackgroundColorEnd = nonGradientColor;
            curvedPanel.GradientAngle = 90;
            curvedPanel.BrushType = addColorGradient ? CurvedContainerPanel.BRUSH_TYPE.GRADIENT_BRUSH : CurvedContainerPanel.BRUSH_TYPE.DEFAULT;
            curvedPanel.Invalidate();
        }

        private void curvedPanel_Paint(object sender, PaintEventArgs e)
        {
            if (AddGloss && curvedPanel.Width > 0 && curvedPanel.Height > 1)
            {
                var upper = new Rectangle(0, 0, curvedPanel.Width, curvedPanel.Height / 2);
                using (var brush = new LinearGradientBrush(upper, Color.FromArgb(90, Color.White), Color.FromArgb(10, Color.White), 90F))
                {
                    e.Graphics.FillPath(brush, GraphicsUtility.RoundACorner(upper, curvedPanel.Radius, curvedPanel.Curve & GraphicsUtility.CurveType.Top));
                }
            }
        }
    }
}
