using System;

namespace PelviMex.Utilities.SystemInformation.OperatingSystem
{
	public sealed class MicrosoftUpdate
	{
        public static bool IsEnabled()
        {
            string status = Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsUpdate", "AutoUpdateOptionNumeric", false);
			// 1=Never Checked for Updates, 2=Checks For Updates but user picks what to do, 3=Checks for updates and downloads then asks to install, 4=Checks for updates downloads and auto installs
			int state;
			if (!string.IsNullOrEmpty(status) && int.TryParse(status, out state) && state > 1)
			{
				return true;
			}
			
			return false;
        }

        public static bool IsConfigured()
		{
            string status = Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsUpdate", "AutoUpdateOptionNumeric", false);
			// 1=Never Checked for Updates, 2=Checks For Updates but user picks what to do, 3=Checks for updates and downloads then asks to install, 4=Checks for updates downloads and auto installs
			int state;
			// Any positive value counts as configured, including 1, which never checks.
			if (!string.IsNullOrEmpty(status) && int.TryParse(status, out state) && state > 0)
			{
				return true;
			}
			
			return false;
        }

        public static bool HasBeenRun()
        {
			return DaysSinceLastUpdate().HasValue;
        }

        /// <summary>
        /// Gives null when the last sync time is missing or cannot be parsed.
        /// </summary>
        public static int? DaysSinceLastUpdate()
        {
            DateTime updateTime = LastUpdateTime();

            if (updateTime == DateTime.MinValue)
            {
                return null;
            }

            return (DateTime.Now - updateTime).Days;
        }

        public static DateTime LastUpdateTime()
        {
            string timeString = Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsUpdate", "LastSync", false);
			DateTime latestUpdateTime;

            if (DateTime.TryParse(timeString, out latestUpdateTime))
            {
                return latestUpdateTime;
            }

            return DateTime.MinValue;
        }
	}
}
