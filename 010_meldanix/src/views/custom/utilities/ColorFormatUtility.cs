/*
 * Turns a color into a lowercase HTML hex code, dropping alpha: R 255, G 128, B 0 gives #ff8000.
 */
using System.Drawing;

namespace meldanix.views.custom.utilities
{
    public class ColorFormatUtility
    {
        public static string ColorToHtmlHexCode(Color c)
        {
            //from http://msdn.microsoft.com/en-us/library/system.string.format.aspx
            return string.Format("#{0:x2}{1:x2}{2:x2}", c.R, c.G, c.B);
        }
    }
}
