/*
 * Reports System Restore state from the "SystemRestorePoints" device properties, using MinValue as
 * the marker for an unknown last restore point.
 */
using System;

namespace PelviMex.Utilities.SystemInformation.OperatingSystem
{
	public sealed class SystemRestore
	{
		public static bool IsEnabled()
		{
            string enabledString = Core.Instance.SystemInformation.Devices.GetFirstProperty("SystemRestorePoints", "SystemRestorePoints_SystemRestoreEnabled", false);

			// Only the exact text "true" counts as enabled.
			return enabledString == "true";
		}

		public static DateTime LastDate()
		{
            string lastRestorePoint = Core.Instance.SystemInformation.Devices.GetFirstProperty("SystemRestorePoints", "SystemRestorePoints_LastRestorePointTime", false);
			DateTime restorePoint;

			if (DateTime.TryParse(lastRestorePoint, out restorePoint))
			{
				return restorePoint;
			}
			
			return DateTime.MinValue;
		}

		public static string LastDateString()
		{
            DateTime restorePoint = LastDate();

            // A missing or unparseable date shows a localized "unavailable" message instead of
            // year 1.
            if (restorePoint == DateTime.MinValue)
            {
                return Core.Instance.Localization.
                        GetAlternateString("scriptlets", "MicrosoftSystemRestore.error.dateunavail");
            }

            // "G" is the general short-date plus long-time pattern of the current culture.
            return restorePoint.ToString("G");
		}
	}
}
