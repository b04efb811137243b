using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace meldanix.apps.diskutilityapp.PieChart
{
    /// <summary>
    /// Draws the visible slices as a pie, each sized by its share of the visible total, shows a
    /// slice's tooltip under the pointer and reports a clicked slice to the parent.
    /// </summary>
    public class PieChartControl : Control
    {
        private const float shadowOffset = 4f;

        private readonly IPieChartParent parent;
        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<ISliceData> slices = new List<ISliceData>();
        private readonly List<float> startAngles = new List<float>();
        private readonly List<float> sweepAngles = new List<float>();
        private RectangleF pieRectangle;
        private ISliceData highlightedSlice;

        public PieChartControl(IPieChartParent parent)
        {
            this.parent = parent;
            ShadowStyle = ShadowStyle.GradualShadow;
            EdgeColorType = EdgeColorType.DarkerThanSurface;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public ShadowStyle ShadowStyle { get; set; }

        public EdgeColorType EdgeColorType { get; set; }

        /// <summary>
        /// Replaces the slices; those not Visible or of no value are left out.
        /// </summary>
        public void SetSlices(IEnumerable<ISliceData> data)
        {
            slices.Clear();
            startAngles.Clear();
            sweepAngles.Clear();

            long total = 0;
            foreach (ISliceData slice in data)
            {
                if (slice.Visible && slice.Value > 0)
                {
                    slices.Add(slice);
                    total += slice.Value;
                }
            }

            float angle = -90f;
            foreach (ISliceData slice in slices)
            {
                float sweep = (float)(360.0 * slice.Value / total);
                startAngles.Add(angle);
                sweepAngles.Add(sweep);
                angle += sweep;
            }

            highlightedSlice = null;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The pie is the largest square that fits with its shadow inside the client area.
            float side = Math.Min(ClientSize.Width, ClientSize.Height) - 2 * shadowOffset;
            if (side <= 0 || slices.Count == 0)
            {
                return;
            }
            pieRectangle = new RectangleF(shadowOffset, shadowOffset, side, side);
            RectangleF bounds = pieRectangle;
            GraphicsUtil.IncludePoint(ref bounds, new PointF(pieRectangle.Right + shadowOffset, pieRectangle.Bottom + shadowOffset));
            pieRectangle.Offset((ClientSize.Width - bounds.Width) / 2 - bounds.X, (ClientSize.Height - bounds.Height) / 2 - bounds.Y);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            DrawShadow(g);

            for (int i = 0; i < slices.Count; i++)
            {
                Color surface = ToDrawingColor(slices[i].Color);
                if (slices[i] == highlightedSlice)
                {
                    surface = ColorUtil.CreateColorWithCorrectedLightness(surface, ColorUtil.BrightnessEnhancementFactor1);
                }

                using (Brush brush = new SolidBrush(surface))
                {
                    g.FillPie(brush, pieRectangle.X, pieRectangle.Y, pieRectangle.Width, pieRectangle.Height, startAngles[i], sweepAngles[i]);
                }

                if (EdgeColorType != EdgeColorType.NoEdge)
                {
                    using (Pen pen = new Pen(GetEdgeColor(surface)))
                    {
                        g.DrawPie(pen, pieRectangle.X, pieRectangle.Y, pieRectangle.Width, pieRectangle.Height, startAngles[i], sweepAngles[i]);
                    }
                }
            }
        }

        private void DrawShadow(Graphics g)
        {
            if (ShadowStyle == ShadowStyle.NoShadow)
            {
                return;
            }

            RectangleF shadow = pieRectangle;
            shadow.Offset(shadowOffset, shadowOffset);

            if (ShadowStyle == ShadowStyle.UniformShadow)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(96, Color.Black)))
                {
                    g.FillEllipse(brush, shadow);
                }
                return;
            }

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(shadow);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = Color.FromArgb(128, Color.Black);
                    brush.SurroundColors = new Color[] { Color.FromArgb(0, Color.Black) };
                    g.FillPath(brush, path);
                }
            }
        }

        private Color GetEdgeColor(Color surface)
        {
            bool light = surface.GetBrightness() > 0.5f;
            switch (EdgeColorType)
            {
                case EdgeColorType.SystemColor:
                    return SystemColors.WindowText;
                case EdgeColorType.SurfaceColor:
                    return surface;
                case EdgeColorType.DarkerThanSurface:
                    return ColorUtil.CreateColorWithCorrectedLightness(surface, -ColorUtil.BrightnessEnhancementFactor1);
                case EdgeColorType.DarkerDarkerThanSurface:
                    return ColorUtil.CreateColorWithCorrectedLightness(surface, -ColorUtil.BrightnessEnhancementFactor2);
                case EdgeColorType.LighterThanSurface:
                    return ColorUtil.CreateColorWithCorrectedLightness(surface, ColorUtil.BrightnessEnhancementFactor1);
                case EdgeColorType.LighterLighterThanSurface:
                    return ColorUtil.CreateColorWithCorrectedLightness(surface, ColorUtil.BrightnessEnhancementFactor2);
                case EdgeColorType.Contrast:
                    return ColorUtil.CreateColorWithCorrectedLightness(surface, light ? -ColorUtil.BrightnessEnhancementFactor1 : ColorUtil.BrightnessEnhancementFactor1);
                case EdgeColorType.EnhancedContrast:
                    return ColorUtil.CreateColorWithCorrectedLightness(surface, light ? -ColorUtil.BrightnessEnhancementFactor2 : ColorUtil.BrightnessEnhancementFactor2);
                default:
                    return light ? Color.Black : Color.White;
            }
        }

        private static Color ToDrawingColor(PelviMex.View.Color color)
        {
            return Color.FromArgb(color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// The slice under the point, or null outside the pie.
        /// </summary>
        private ISliceData SliceAt(Point point)
        {
            if (pieRectangle.Width <= 0)
            {
                return null;
            }

            float rx = pieRectangle.Width / 2, ry = pieRectangle.Height / 2;
            double dx = (point.X - (pieRectangle.X + rx)) / rx;
            double dy = (point.Y - (pieRectangle.Y + ry)) / ry;
            if (dx * dx + dy * dy > 1)
            {
                return null;
            }

            // Angles run clockwise from the x axis, as GDI+ draws them; the first slice starts at
            // -90 (twelve o'clock).
            double angle = Math.Atan2(dy, dx) * 180 / Math.PI;
            if (angle < -90)
            {
                angle += 360;
            }

            for (int i = 0; i < slices.Count; i++)
            {
                if (angle >= startAngles[i] && angle < startAngles[i] + sweepAngles[i])
                {
                    return slices[i];
                }
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            ISliceData slice = SliceAt(e.Location);
            if (slice != highlightedSlice)
            {
                highlightedSlice = slice;
                toolTip.SetToolTip(this, slice != null ? slice.Tooltip : "");
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            highlightedSlice = null;
            toolTip.SetToolTip(this, "");
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            ISliceData slice = SliceAt(e.Location);
            if (slice != null && parent.CheckCategory(slice.Name))
            {
                parent.UpdateListView(slice.Name);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
