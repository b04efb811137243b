using System;
using System.Globalization;

namespace PelviMex.Utilities.Numeric
{
    /// <summary>
    /// Parses dates stored as text, either in the US format the program writes or in the user's.
    /// </summary>
    public static class DateTimeParser
    {
        private static readonly CultureInfo USCulture = new CultureInfo("en-US");

        public static bool TryParseDateWithUSCulture(string value, out DateTime result)
        {
            return DateTime.TryParse(value, USCulture, DateTimeStyles.None, out result);
        }

        public static bool TryParseDateWithLocalCulture(string value, out DateTime result)
        {
            return DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out result);
        }
    }
}
