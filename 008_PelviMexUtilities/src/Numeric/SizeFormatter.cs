using System;
using System.Globalization;

namespace PelviMex.Utilities.Numeric
{
    public static class SizeFormatter
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB", "PB" };

        /// <summary>
        /// A byte count in the largest unit that keeps it at least 1, with the given number of
        /// decimals, for example 1536 with 1 decimal gives "1.5 KB".
        /// </summary>
        public static string SizeToString(double size, int decimals)
        {
            var unit = 0;
            while (Math.Abs(size) >= 1024 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return Math.Round(size, unit == 0 ? 0 : decimals).ToString("N" + (unit == 0 ? 0 : decimals), CultureInfo.CurrentCulture) + " " + Units[unit];
        }
    }
}
