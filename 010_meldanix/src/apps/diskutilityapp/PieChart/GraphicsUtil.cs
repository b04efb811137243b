/*
 * Grows a RectangleF in place, through its ref parameter, just enough to cover a given point, each
 * axis handled on its own.
 */
namespace meldanix.apps.diskutilityapp.PieChart
{
    using System.Drawing;
    
    public struct GraphicsUtil
    {
        public static void IncludePoint(ref RectangleF rect, PointF pointToInclude)
        {
            IncludePointX(ref rect, pointToInclude.X);
            IncludePointY(ref rect, pointToInclude.Y);

        }

        public static void IncludePointX(ref RectangleF rect, float xToInclude)
        {
            // A point left of the rectangle moves the left edge out while Right stays put, so
            // Width is set before X changes Right. For example, X 10 and Width 5 (Right 15) with x
            // 4 give Width 11 and X 4.
            if (xToInclude < rect.X)
            {
                rect.Width = rect.Right - xToInclude;
                rect.X = xToInclude;
            }
            else if (xToInclude > rect.Right)
            {
                rect.Width = xToInclude - rect.X;
            }
                 
        }
        public static void IncludePointY(ref RectangleF rect, float yToInclude)
        {
            if (yToInclude < rect.Y)
            {
                rect.Height = rect.Bottom - yToInclude;
                rect.Y = yToInclude;
            }
            else if (yToInclude > rect.Bottom)
            {
                rect.Height = yToInclude - rect.Y;
            }
        }

    }
}
