using System.Drawing;

namespace meldanix.models.DriveSpaceData
{
    /// <summary>
    /// Colour arithmetic for the disk usage views.
    /// </summary>
    public static class ColorConvertor
    {
        /// <summary>
        /// The colour with its saturation scaled by factor (0 gives grey, 1 leaves it as it is),
        /// keeping its hue and brightness.
        /// </summary>
        public static Color ModifySaturation(Color color, double factor)
        {
            double hue = color.GetHue();
            double saturation = color.GetSaturation() * factor;
            double lightness = color.GetBrightness();
            double c = (1 - System.Math.Abs(2 * lightness - 1)) * saturation;
            double x = c * (1 - System.Math.Abs(hue / 60 % 2 - 1));
            double m = lightness - c / 2;
            double r = 0, g = 0, b = 0;
            if (hue < 60) { r = c; g = x; }
            else if (hue < 120) { r = x; g = c; }
            else if (hue < 180) { g = c; b = x; }
            else if (hue < 240) { g = x; b = c; }
            else if (hue < 300) { r = x; b = c; }
            else { r = c; b = x; }
            return Color.FromArgb(color.A, (int)System.Math.Round((r + m) * 255), (int)System.Math.Round((g + m) * 255), (int)System.Math.Round((b + m) * 255));
        }
    }
}
