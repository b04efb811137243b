/*
 * Reports antivirus state from the first "VirusScanner" device properties. A scanner counts as
 * installed when it has a non-empty display name, and the other two checks need the exact text
 * "true".
 */
using System;
using PelviMex.SystemInformation;
using Microsoft.Win32;

namespace PelviMex.Utilities.SystemInformation.OperatingSystem
{
	public sealed class Antivirus
	{
		public static bool IsInstalled()
		{
			string status = Core.Instance.SystemInformation.Devices.GetFirstProperty("VirusScanner", "DisplayName", false);

			return !string.IsNullOrEmpty(status);
		}

		public static bool IsScanningAllowed()
		{
			string status = Core.Instance.SystemInformation.Devices.GetFirstProperty("VirusScanner", "OnAccessScanningEnabled", false);

			// Any other value, including "True" or a missing property, counts as not allowed.
			return status == "true";
		}

		public static bool IsUpToDate()
		{
            string isUpdated = Core.Instance.SystemInformation.Devices.GetFirstProperty("VirusScanner", "ProgramUpToDate", false);

			return isUpdated == "true";
		}
	}
}
