using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace meldanix.views.custom.utilities
{
    /// <summary>
    /// Shared drawing helpers for rounded shapes, scaled images and value mapping.
    /// </summary>
    public class GraphicsUtility
    {
        /// <summary>
        /// Convenience function to round the corners of a rectangle.
        /// </summary>
        /// <param name="rect">the rectangle to convert.</param>
        /// <param name="r">corner radius value.</param>
        /// <param name="eCurve">what type of rounded corners will it have.</param>
        /// <returns></returns>
        public static GraphicsPath RoundACorner(Rectangle rect, int r, CurveType eCurve)
        {
            // d is the arc's bounding-box size. dW and dH are the straight-edge lengths left after
            // two radii are taken from each side. Example: a 100x40 rectangle with r=10 gives
            // dW=80 and dH=20. When r is more than half a side, dW or dH goes negative.
            int d = r * 2;
            int dX = rect.Left;
            int dY = rect.Top;
            int dW = rect.Width - r - r;
            int dH = rect.Height - r - r;

            GraphicsPath gp = new GraphicsPath();
            // The path is traced clockwise from the top-left after the radius. Each corner is
            // either an arc or two straight lines meeting at the square corner, so the figure
            // stays continuous.
            gp.StartFigure();
            // Top Edge
            if ((CurveType.TopRight & eCurve) == CurveType.TopRight)
            {
                gp.AddLine(dX + r, dY, dX + r + dW, dY);
                // Arc angles use GDI+ degrees, clockwise from the positive x-axis. 270..360 is the
                // top-right quarter, and so on round the corners.
                gp.AddArc(dX + dW, dY, d, d, 270, 90);
            }
            else
            {
                gp.AddLine(dX + r, dY, dX + r + dW + r, dY);
                gp.AddLine(dX + r + dW + r, dY, dX + r + dW + r, dY + r);
            }
            // Right Edge
            if ((CurveType.BottomRight & eCurve) == CurveType.BottomRight)
            {
                gp.AddLine(dX + r + dW + r, dY + r, dX + r + dW + r, dY + r + dH);
                gp.AddArc(dX + dW, dY + dH, d, d, 0, 90);
            }
            else
            {
                gp.AddLine(dX + r + dW + r, dY + r, dX + r + dW + r, dY + r + dH + r);
                gp.AddLine(dX + r + dW + r, dY + r + dH + r, dX + r + dW, dY + r + dH + r);
            }
            // Bottom Edge
            if ((CurveType.BottomLeft & eCurve) == CurveType.BottomLeft)
            {
                gp.AddLine(dX + r + dW, dY + r + dH + r, dX + r, dY + r + dH + r);
                gp.AddArc(dX, dY + dH, d, d, 90, 90);
            }
            else
            {
                gp.AddLine(dX + r + dW, dY + r + dH + r, dX, dY + r + dH + r);
                gp.AddLine(dX, dY + r + dH + r, dX, dY + r + dH);
            }
            // Left Edge
            if ((CurveType.TopLeft & eCurve) == CurveType.TopLeft)
            {
                gp.AddLine(dX, dY + r + dH, dX, dY + r);
                gp.AddArc(dX, dY, d, d, 180, 90);
            }
            else
            {
                gp.AddLine(dX, dY + r + dH, dX, dY);
                gp.AddLine(dX, dY, dX + r, dY);
            }
            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// Flags enum, so corners combine with OR. The composite values are unions of the four
        /// single bits.
        /// </summary>
        [Flags]
        public enum CurveType
        {
            /// <summary>
            /// No rounded corners.
            /// </summary>
            None = 0,
            /// <summary>
            /// Top left rounded corner.
            /// </summary>
            TopLeft = 1 << 0,
            /// <summary>
            /// Top right rounded corner.
            /// </summary>
            TopRight = 1 << 1,
            /// <summary>
            /// Bottom left rounded corner.
            /// </summary>
            BottomLeft = 1 << 2,
            /// <summary>
            /// Bottom right rounded corner.
            /// </summary>
            BottomRight = 1 << 3,
            /// <summary>
            /// Top rounded corners.
            /// </summary>
            Top = TopLeft | TopRight,
            /// <summary>
            /// Bottom rounded corners.
            /// </summary>
            Bottom = BottomLeft | BottomRight,
            /// <summary>
            /// Right rounded corners.
            /// </summary>
            Right = TopRight | BottomRight,
            /// <summary>
            /// Left rounded corners.
            /// </summary>
            Left = TopLeft | BottomLeft,
            /// <summary>
            /// All four corners.
            /// </summary>
            All = TopLeft | TopRight | BottomLeft | BottomRight
        }

        /// <summary>
		/// Draw the image scaled to the specified size into a new bitmap.
		/// </summary>
		/// <param name="image"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <returns></returns>
		public static Image ResizeImage(Image image, int width, int height)
		{
			// The caller owns the returned bitmap and must dispose it. The source image is not
			// changed. Width and height must be positive or Bitmap throws.
			var destImage = new Bitmap(width, height);

			using (var graphics = Graphics.FromImage(destImage))
			{
				graphics.DrawImage(image, 0, 0, width, height);
			}

			return destImage;
		}

        /// <summary>
        /// Resize rectangle so it fits best in the client rectangle.
        /// It will preserve the scale.
        /// </summary>
        /// <param name="clientRectangle">Clinet rectangle.</param>
        /// <param name="initialSize">Size that we want to resize.</param>
        /// <returns></returns>
        public static Rectangle ZoomRectangle(Rectangle clientRectangle, Size initialSize)
        {
            Rectangle result = new Rectangle();

            // The smaller axis ratio keeps the aspect ratio while fitting. Example: a 400x300
            // client with a 200x100 size gives scale min(2,3)=2, so the result is 400x200 centred
            // at y=50. A zero initial dimension divides to infinity.
            float scale = Math.Min(
                (float)clientRectangle.Width / (float)initialSize.Width,
                (float)clientRectangle.Height / (float)initialSize.Height);

            // Casting truncates, so the result may be up to one pixel short of the client.
            result.Width = (int)(initialSize.Width * scale);
            result.Height = (int)(initialSize.Height * scale);
            result.X = (clientRectangle.Width - result.Width) / 2 + clientRectangle.X;
            result.Y = (clientRectangle.Height - result.Height) / 2 + clientRectangle.Y;

            return result;
        }

        /// <summary>
        /// Helper method that will help us with mapping x value from 
        /// one scale to another. See code for example.
        /// </summary>
        /// <param name="x">Value that we want to map.</param>
        /// <param name="m1">Minimum of the first scale.</param>
        /// <param name="x1">Maximum of the first scale.</param>
        /// <param name="m2">Minimum of the second scale.</param>
        /// <param name="x2">Maximum of the second scale.</param>
        /// <returns></returns>
        public static double Map(double x, double m1, double x1, double m2, double x2)
        {
            // Linear mapping. Example: Map(5, 0, 10, 100, 200) = 150. Values outside the first
            // range map outside the second, and equal m1 and x1 divide by zero.
            return (x - m1) / (x1 - m1) * (x2 - m2) + m2;
        }

        /// <summary>
        /// Constrain x between min and max value.
        /// </summary>
        /// <param name="x">Value that we need to constrain.</param>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <returns></returns>
        public static double Constrain(double x, double min, double max)
        {
            // If min is greater than max, min wins.
            return Math.Max(min, Math.Min(x, max));
        }
    }
}
