using System;
using System.Text;

namespace meldanix.models.datetime {
    /// <summary>
    /// This class offers utility operations to convert between system and asapi date-time values.
    /// </summary>
    public class DateTimeUtility {
        public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The smallest date, in UTC; it stands for "no date".
        /// </summary>
        public static DateTime GetMinUtcDateTime() {
            return DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
        }

        public static bool IsMinDateTime(DateTime dateTime) {
            return dateTime.Ticks == DateTime.MinValue.Ticks;
        }

        /// <summary>
        /// Whole seconds from the Unix epoch to the time, taken in UTC.
        /// </summary>
        public static long ToUnixTimestamp(DateTime dateTime) {
            return (long)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        public static long CurrentUnixTimestampSeconds() {
            return ToUnixTimestamp(DateTime.UtcNow);
        }

        /// <summary>
        /// Returns a system date and time value based on the value of the given asapi date-time.
        /// </summary>
        /// <param name="asapiDateTime">The asapi date-time value</param>
        /// <returns>A system date and time</returns>
        public static DateTime ToSystemDateTime(asapi.DateTime asapiDateTime) {
            // asapi dates count seconds from the Unix epoch in UTC, and the result is converted to
            // local time.
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            unixStart = unixStart.AddSeconds(asapiDateTime.getUnixTimeStamp());
            return unixStart.ToLocalTime();
        }

        /// <summary>
        /// Given a Unix time in seconds, returns a local System.DateTime.
        /// </summary>
        public static DateTime ToSystemDateTime(long unixTimeStamp) {
            return UnixEpoch.AddSeconds(unixTimeStamp).ToLocalTime();
        }

        /// <summary>
        /// Given a Unix time in seconds, returns a local System.DateTime.
        /// </summary>
        public static DateTime ToSystemDateTimeFromUnixTime(uint seconds) {
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            unixStart = unixStart.AddSeconds(seconds);
            return unixStart.ToLocalTime();
        }

        /// <summary>
        /// Returns a system date value based on the value of the given apapi date-time.
        /// </summary>
        /// <param name="asapiDateTime">The asapi date-time value</param>
        /// <returns>A system date in short format from the given asapi date-time.</returns>
        public static string ToSystemDate(asapi.DateTime asapiDateTime) {
            return ToSystemDateTime(asapiDateTime).ToShortDateString();
        }

        /// <summary>
        /// Returns a asapi date-time based on the value of the given system date-time.
        /// </summary>
        /// <param name="systemDateTime">The system date-time value</param>
        /// <returns>A asapi date-time with the base value from the given system date-time.</returns>
        public static asapi.DateTime ToAsapiDateTime(System.DateTime systemDateTime) {
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            systemDateTime = systemDateTime.ToUniversalTime();
            // Whole seconds since the epoch; sub-second parts are dropped, and the int cast
            // overflows for dates after early 2038.
            int timeStamp = (int)((systemDateTime.Ticks / 10000000L) - (unixStart.Ticks / 10000000L));
            return new asapi.DateTime(timeStamp);
        }

        /// <summary>
        /// Given DateTime returns format of yyyy-MM-dd
        /// </summary>
        public static String ConvertToIsoDateString(System.DateTime date) {
            StringBuilder builder = new StringBuilder();
            builder.Append(date.Year.ToString());
            builder.Append("-");
            // Zero-pads the month and day so, for example, 5 March 2024 gives "2024-03-05".
            if (date.Month < 10) {
                builder.Append("0");
            }
            builder.Append(date.Month.ToString());
            builder.Append("-");
            if (date.Day < 10) {
                builder.Append("0");
            }
            builder.Append(date.Day.ToString());
            return builder.ToString();
        }

        /// <summary>
        /// Unlike ToSystemDateTime this returns UTC and does not convert to local time.
        /// </summary>
        public static System.DateTime ConvertToSystemTime(asapi.DateTime time) {
            System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            dt = dt.AddSeconds(time.getUnixTimeStamp());
            return dt;
        }

        /// <summary>
        /// Convert from GMT to Local time. TimeZone.CurrentTimeZone should successfully handle the offset for 
        /// daylight savings time. 
        /// </summary>
        /// <param name="gmt">Time value in GMT</param>
        /// <returns>System.DateTime of Local value corresponding to the specified time in GMT</returns>
        public static System.DateTime ConvertGmtToLocalTime(asapi.DateTime gmt) {

            System.DateTime systemDateTime = DateTimeUtility.ConvertToSystemTime(gmt);
            System.TimeZone currentTZ = System.TimeZone.CurrentTimeZone;
            return currentTZ.ToLocalTime(systemDateTime);
        }
    }
}
