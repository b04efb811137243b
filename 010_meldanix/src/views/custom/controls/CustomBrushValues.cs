using System.Drawing;

namespace meldanix.views.custom.controls {
    /// <summary>
    /// LinearGradientBrush can only have a color array with a length equal
    /// to about 400 which although this may seem large for a 200 pixel wide
    /// panel.  So a simpler approach is to use a clr array that fits this
    /// criteria and handle the distribution of the colors in the array
    /// manually either by using pixels or with percentages.
    /// </summary>
    public class CustomBrushValues {
        public int AngleRotation;
        public CustomBrushColors[] list;
    }

    /// <summary>
    /// CustomBrushColors includes the color information as well as the distribution
    /// info in either pixels (integers) or percentages.  To compute the percentages
    /// the class needs the panel width/height and the angle of rotation of the gradient.
    /// </summary>
    public class CustomBrushColors {
        /// <summary>
        /// The color in a gradient list
        /// </summary>
        public Color c;

        /// <summary>
        /// The number of pixels where the gradient should start.
        /// </summary>
        public int pixels;

        /// <summary>
        /// If this is true then you do not need to calculate since you want to directly set the
        /// percentage; if false then you want to calculate based on the panel dimensions.
        /// </summary>
        public bool bDontCalculatePercent;

        public float calculatePercentFromPixel;

        /// <summary>
        /// You can either pass in a percentage right away or you can specify the pixel or color inidices
        /// of certain colors if you want to compute it based on the position of a certain color.
        /// This routine will determine if you need to compute the percent if your particular scenario
        /// doesn't fall into one of the categories then you know your going to specify the percentage.
        /// </summary>
        internal float CalculatePercent(Rectangle rect, int rotationAngle) {
            float pct = 0;

            float wh = 0; // width or height
            float px = (float)pixels;
            // An empty rectangle falls back to the preset percentage, which avoids dividing by
            // zero.
            if (bDontCalculatePercent || rect.Height == 0 || rect.Width == 0) {
                pct = calculatePercentFromPixel;
            }
            else if (rotationAngle == 0 || rotationAngle == 180) {
                wh = rect.Width;
                pct = px / wh;
            }
            else if (rotationAngle == 90 || rotationAngle == 270) {
                wh = rect.Height;
                pct = px / wh;
            }

            return pct;
        }
    }
}
