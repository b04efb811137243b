/*
 * Converts between System.DateTime and asapi.DateTime by counting whole seconds from
 * DateTimeUtility.UnixEpoch after shifting the input to UTC. The reverse direction passes
 * getUnixTimeStamp() to DateTimeUtility.ToSystemDateTime.
 */
using System;
using PelviMex.Utilities.Numeric;

namespace meldanix.models.datetime {
    public static class AsapiDateTimeUtility {

        public static asapi.DateTime ToAsapiDateTime(this DateTime systemDateTime) {
            systemDateTime = systemDateTime.ToUniversalTime();
            var libDateTime = systemDateTime.Ticks / TimeSpan.TicksPerSecond;
            var adjustedDateTime = libDateTime - (DateTimeUtility.UnixEpoch.Ticks / TimeSpan.TicksPerSecond);
            return new asapi.DateTime(adjustedDateTime);
        }

        public static long ToUnixTimestamp(DateTime dateTime)
        {
            DateTime unixUTCTime = dateTime.ToUniversalTime();
            // The cast truncates toward zero, so 90.7 seconds past the epoch gives 90.
            return (long)( unixUTCTime - DateTimeUtility.UnixEpoch ).TotalSeconds;
        }

        public static DateTime ToSystemDateTime(this asapi.DateTime timestamp) {
            return DateTimeUtility.ToSystemDateTime(timestamp.getUnixTimeStamp());
        }
    }
}
