/*
 * Scales a color's RGB channels toward black or white by a signed factor and keeps its alpha.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace meldanix.apps.diskutilityapp.PieChart
{
    public struct ColorUtil
    {  
        public static readonly float BrightnessEnhancementFactor1 = 0.3f;
        public static readonly float BrightnessEnhancementFactor2 = 0.5f;

        public static Color CreateColorWithCorrectedLightness(Color color, float correctionFactor)
        {
            float red = (float)color.R;
            float green = (float)color.G;
            float blue = (float)color.B;

            if (correctionFactor == 0)
            {
                return color;
            }

            // Negative factors darken: -0.3 becomes 0.7, so red 200 turns into 140.
            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                // Positive factors move each channel toward 255: red 100 at 0.5 gives 177.5, which
                // is truncated to 177 below.
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            // Factors outside -1..1 push channels beyond 0..255, and Color.FromArgb then throws.
            return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }

    }//~struct ColorUtil    
}
