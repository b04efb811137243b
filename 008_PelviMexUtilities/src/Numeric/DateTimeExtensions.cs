using System;

namespace PelviMex.Utilities.Numeric
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Whole seconds from the Unix epoch to the time, taken in UTC.
        /// </summary>
        public static long ToUnixTimestamp(this DateTime dateTime)
        {
            return DateTimeUtility.ToUnixTimestamp(dateTime);
        }
    }
}
