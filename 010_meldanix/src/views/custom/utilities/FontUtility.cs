/*
 * Defines choices of font family, size and style.
 */
using System.Drawing;

namespace meldanix.views.custom.utilities {
    public enum SmartFontFamily { Normal = 0, Title, Impact };
    public enum SmartFontSize { Header_1 = 0, Header_2 = 1, Header_3, Header_4, Normal, Small_1, Small_2, Small_3 };
    /// <summary>
    /// Each value is a distinct bit, so styles combine with OR; for example, Bold | Italic gives 3.
    /// </summary>
    public enum SmartFontStyle { Regular = 0, Bold = 1, Italic = 2, Strikeout = 4, Underline = 8 }; // From System.Drawing.FontStyle
}
