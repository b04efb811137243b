/*
 * Lightens or darkens a color while keeping its alpha: a positive factor moves each RGB channel
 * toward 255 by that fraction of the remaining distance, and a negative factor scales each channel
 * down. A zero factor returns the input unchanged. Channels stay within 0–255 only for factors
 * between -1 and 1.
 */
namespace System.Drawing.PieChart
{
	public struct ColorUtil
	{
		public static Color CreateColorWithCorrectedLightness(Color color, float correctionFactor)
		{
			if (correctionFactor == 0f)
			{
				return color;
			}
			float red = (float)color.R;
			float green = (float)color.G;
			float blue = (float)color.B;
			if (correctionFactor < 0f)
			{
				// A factor of -0.3 becomes a multiplier of 0.7, so a channel of 200 drops to 140.
				correctionFactor = 1f + correctionFactor;
				red *= correctionFactor;
				green *= correctionFactor;
				blue *= correctionFactor;
			}
			else
			{
				// Example: factor 0.5 on red 100 gives (255 - 100) * 0.5 + 100 = 177.5, which the
				// int cast below truncates to 177.
				red = (255f - red) * correctionFactor + red;
				green = (255f - green) * correctionFactor + green;
				blue = (255f - blue) * correctionFactor + blue;
			}
			return Color.FromArgb((int)color.A, (int)red, (int)green, (int)blue);
		}

		public static readonly float BrightnessEnhancementFactor1 = 0.3f;

		public static readonly float BrightnessEnhancementFactor2 = 0.5f;
	}
}
