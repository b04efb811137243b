using System;
using System.Globalization;
using meldanix.models.properties;

namespace meldanix.models.scriptlet
{
    /// <summary>
    /// Helpers of the custom properties: strings, settings and values written as JavaScript.
    /// </summary>
    public static class UtilityFunctions
    {
        public static string GetLocalizedString(string key)
        {
            return MeldanixLocalization.GetString(key);
        }

        public static string GetCuiSettingString(string key)
        {
            return MeldanixLocalization.GetAlternateSetting("cui", key);
        }

        public static string IsoDateString(DateTime date)
        {
            return date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string ToJavaScriptString(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text as a quoted JavaScript string literal.
        /// </summary>
        public static string EvalableJavaScriptString(string text)
        {
            return "'" + (text ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n") + "'";
        }
    }
}
