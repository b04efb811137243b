using meldanix.helpers.Utilities;
using meldanix.views.custom.utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace meldanix.views.custom.controls {

    /// <summary>
    /// CurvedContainerPanel.cs
    /// A highly customizable curvy panel control.
    /// Create your own panels with rounded edges.
    /// Also, you have the option to make rectangular corners.
    /// </summary>
    public class CurvedContainerPanel : DoubleBufferedPanel {

        public enum BRUSH_TYPE {

            CUSTOM_BRUSH,

            GRADIENT_BRUSH,

            DEFAULT
        }

        ///////////////////////////////////////////////////////////

        #region Class Data Members

        private BRUSH_TYPE m_eBrushType = BRUSH_TYPE.DEFAULT;

        GraphicsUtility.CurveType m_eCurves;

        private int m_radius = 8;

        private int m_gradientAngle;

        [DefaultValue(typeof(Color), "Blue")]
        [Category("Appearance")]
        [Description("The gradient start background color of the panel.")]
        private Color m_colorBackgroundGradientStart = Color.Blue;

        [DefaultValue(typeof(Color), "White")]
        [Category("Appearance")]
        [Description("The gradient end background color of the panel.")]
        private Color m_colorBackgroundGradientEnd = Color.White;

        private Color m_borderColor = Color.Black;

        private int m_borderWidth = 1;

        private Color m_backgroundColor = Color.Transparent;

        private Pen m_borderPen;

        private CustomBrushValues m_customBrushValues;

        #endregion Class Data Members

        #region Public Properties

        [DefaultValue(typeof(BRUSH_TYPE), "Default")]
        [Category("Appearance")]
        [Description("Select the type of brush you want to use.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BRUSH_TYPE BrushType {
            get {
                return m_eBrushType;
            }
            set {
                m_eBrushType = value;
            }
        }

        /// <summary>
        /// Determines which corners of the Curved
        /// panel will have the arc effect either
        /// top left, top right, bottom right, bottom left
        /// or All all corners.
        /// </summary>
        [Category("Appearance")]
        [Description("Determines which corners have 90 degree angles or arcs.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GraphicsUtility.CurveType Curve {
            get {
                return m_eCurves;
            }
            set {
                m_eCurves = value;
            }
        }

        /// <summary>
        /// Radius of arc you wish to make eg:
        /// Radius can be 1-30, the greater the
        /// radius the rounder the curves.
        /// </summary>
        [DefaultValue(typeof(int), "8")]
        [Category("Appearance")]
        [Description("The radius arc of the curve panel.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Radius {
            get {
                return m_radius;
            }
            set {
                m_radius = value;
            }
        }

        /// <summary>
        /// Determines angle of the gradient.
        /// </summary>
        [DefaultValue(typeof(int), "0")]
        [Category("Appearance")]
        [Description("Determines angle of the gradient in degrees, x-axis = 0.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int GradientAngle {
            get {
                return m_gradientAngle;
            }
            set {
                m_gradientAngle = value;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color GradientBackgroundColorStart {
            get {
                return m_colorBackgroundGradientStart;
            }
            set {
                m_colorBackgroundGradientStart = value;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color GradientBackgroundColorEnd {
            get {
                return m_colorBackgroundGradientEnd;
            }
            set {
                m_colorBackgroundGradientEnd = value;
            }
        }

        /// <summary>
        /// The border color of the panel
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [Category("Appearance")]
        [Description("The border color of the panel.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BorderColor {
            get {
                return m_borderColor;
            }
            set {
                m_borderColor = value;

                // update
                m_borderPen = new Pen(m_borderColor, m_borderWidth);
            }
        }

        /// <summary>
        /// The border width
        /// </summary>
        [DefaultValue(typeof(int), "1")]
        [Category("Appearance")]
        [Description("The border width of the curve panel.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int BorderWidth {
            get {
                return m_borderWidth;
            }
            set {
                m_borderWidth = value;

                // update
                m_borderPen = new Pen(m_borderColor, m_borderWidth);
            }
        }

        /// <summary>
        /// The background color of the panel
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        [Category("Appearance")]
        [Description("The background color of the curve panel.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackgroundColor {
            get {
                return m_backgroundColor;
            }
            set {
                m_backgroundColor = value;
            }
        }

        #endregion Public Properties

        #region Constructors

        public CurvedContainerPanel(IContainer container)
            : base(container) {
            m_borderPen = new Pen(m_borderColor, m_borderWidth);
            m_eCurves = GraphicsUtility.CurveType.All;
        }

        #endregion Constructors

        #region Domain Methods

        private void InitializeComponent() {
            SuspendLayout();

            // now set the background color of the container to be
            // transparent
            this.BackColor = Color.Transparent;

            ResumeLayout(false);
        }

        /// <summary>
        /// Paint order is fill, then border, then base painting, so child drawing from the base
        /// class lands on top of the rounded shape. High contrast overrides every brush type with
        /// the system control colour.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            Brush b = null;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias; // anti-alias the curve

            // this offsets the entire graphics path for the border
            // making sure that everything is displayed appropriately
            // so the border doesn't get cut off by the container
            Rectangle rect = ClientRectangle;
            // The path is shrunk by the border width on every side so a wide pen stroke is not
            // clipped at the control edge. For example, a 200x100 client area with a 2 pixel
            // border gives a 196x96 path starting at (2,2).
            rect.Inflate(-m_borderWidth, -m_borderWidth);
            if (rect.Width <= 0 || rect.Height <= 0) {
                base.OnPaint(e);
                return;
            }
            GraphicsPath path = RoundRectanglePath(rect);
            if (HighContrastManager.IsHighContrast) {
                b = new SolidBrush(System.Drawing.SystemColors.Control);
            }
            else if (m_eBrushType == BRUSH_TYPE.CUSTOM_BRUSH) {
                b = MakeCustomBrush(rect);
            }
            else if (m_eBrushType == BRUSH_TYPE.GRADIENT_BRUSH) {
                b = new LinearGradientBrush(
                            rect,
                            GradientBackgroundColorStart,
                            GradientBackgroundColorEnd,
                            GradientAngle);
            }
            else if (m_eBrushType == BRUSH_TYPE.DEFAULT) {
                b = new SolidBrush(m_backgroundColor);
            }

            // If the brush type were none of the listed values, b would stay null here.
            g.FillPath(b, path);
            // A zero border width skips the outline, but the fill still uses the inset rectangle.
            if (BorderWidth > 0) {
                g.DrawPath(m_borderPen, path);
            }
            base.OnPaint(e);
        } // end OnPaint

        private LinearGradientBrush MakeCustomBrush(Rectangle rect) {
            LinearGradientBrush b = null;

            // Both colours are placeholders, because InterpolationColors below replaces them. The
            // final true makes the angle scale with the rectangle's shape.
            b = new LinearGradientBrush(rect, Color.Black, Color.Black, m_customBrushValues.AngleRotation, true);

            // Set the position of each Color in the Colors Array from 0.0 - 1.0
            // use either actual pixellengths by distributing the items from
            // 0 to the width of the panel or percentages which also want to
            // go from 0-1
            float pos = 0.0f;
            // This reads CustomBrush.list directly, so CUSTOM_BRUSH needs CustomBrush and its list
            // to be set before the first paint.
            int len = m_customBrushValues.list.Length;
            Color c;
            ColorBlend blend = new ColorBlend();
            blend.Positions = new float[len];
            blend.Colors = new Color[len];
            for (int i = 0; i < len; i++) {
                // because these are in the order they will appear you can add them
                // serially
                pos = m_customBrushValues.list[i].CalculatePercent(rect, m_customBrushValues.AngleRotation);
                // The first stop is forced to 0 and the last to 1, because a ColorBlend must span
                // the whole gradient. The computed positions of the end entries are ignored. With
                // a single entry, the last assignment wins and its position becomes 1.
                if (i == 0) {
                    pos = 0;
                }
                if (i == len - 1) {
                    pos = 1.0F;
                }
                c = m_customBrushValues.list[i].c;
                blend.Positions[i] = pos;
                blend.Colors[i] = c;
            }
            b.InterpolationColors = blend;

            return b;
        } // end MakeCustomBrush

        // because we want to make this panel capable of having
        // a number of different corner settings we need a routine
        //that creates the outline
        private GraphicsPath RoundRectanglePath(Rectangle rect) {
            // The outline is traced clockwise from the top edge: top, right, bottom, left. Each
            // corner is either an arc of diameter 2*Radius or a square corner made of two straight
            // lines, so the figure stays continuous.
            GraphicsPath path = new GraphicsPath();

            int rmax = Radius;
            int rmax2 = Radius * 2;
            int x = rect.Left;
            int y = rect.Top;
            // urw and lrw are the straight-edge lengths left after two radii. For example, a width
            // of 196 with radius 8 gives urw = 180. If Radius is more than half the width or
            // height, these go negative and the arcs overlap.
            int urw = rect.Width - rmax - rmax;
            int lrw = rect.Height - rmax - rmax;

            path.StartFigure();

            if ((Curve & GraphicsUtility.CurveType.TopRight) == GraphicsUtility.CurveType.TopRight) {
                path.AddLine(x + rmax, y, x + rmax + urw, y); // top line
                // The arc box starts at x+urw and is 2*Radius wide, so its right edge lands at
                // x+width. The arc sweeps from 270° (top) through 90° to the right side.
                path.AddArc(x + urw, y, rmax2, rmax2, 270, 90); // arc
            }
            else {
                path.AddLine(x + rmax, y, x + rmax + urw + rmax, y); // top line
                path.AddLine(x + rmax + urw + rmax, y, x + rmax + urw + rmax, y + rmax); // right line
            }

            if ((Curve & GraphicsUtility.CurveType.BottomRight) == GraphicsUtility.CurveType.BottomRight) {
                path.AddLine(x + rmax + urw + rmax, y + rmax, x + rmax + urw + rmax, y + rmax + lrw); // right line
                path.AddArc(x + urw, y + lrw, rmax2, rmax2, 0, 90); // arc
            }
            else {
                path.AddLine(x + rmax + urw + rmax, y + rmax, x + rmax + urw + rmax, y + rmax + lrw + rmax); //right line
                path.AddLine(x + rmax + urw + rmax, y + rmax + lrw + rmax, x + rmax + urw, y + rmax + lrw + rmax); // bottom line
            }

            if ((Curve & GraphicsUtility.CurveType.BottomLeft) == GraphicsUtility.CurveType.BottomLeft) {
                path.AddLine(x + rmax + urw, y + rmax + lrw + rmax, x + rmax, y + rmax + lrw + rmax); // bottom line
                path.AddArc(x, y + lrw, rmax2, rmax2, 90, 90); // arc
            }
            else {
                path.AddLine(x + rmax + urw, y + rmax + lrw + rmax, x, y + rmax + lrw + rmax); // bottom line
                path.AddLine(x, y + rmax + lrw + rmax, x, y + rmax + lrw); // left line
            }

            if ((Curve & GraphicsUtility.CurveType.TopLeft) == GraphicsUtility.CurveType.TopLeft) {
                path.AddLine(x, y + rmax + lrw, x, y + rmax); // left line
                path.AddArc(x, y, rmax2, rmax2, 180, 90); // Arc
            }
            else {
                path.AddLine(x, y + rmax + lrw, x, y); // left line
                path.AddLine(x, y, x + rmax, y); // top line
            }
            path.CloseFigure();

            return path;
        } // end RoundRectanglePath

        #endregion Domain Methods

        public CustomBrushValues CustomBrush {
            get {
                return m_customBrushValues;
            }
            set {
                m_customBrushValues = value;
            }
        }

        /// <summary>
        /// These values are not powers of two (3 = 1|2 and All is 18), so they cannot be combined
        /// as flags.
        /// </summary>
        public enum BorderType {
            Top = 1,
            Right = 2,
            Left = 3,
            Bottom = 8,
            All = 18
        }
    } // end class CurvedContainerPanel
} // end namespace
