/*
 * Builds display strings and numbers about the machine's hardware from the core's device-property
 * store. Most members read the first value of one capability property through
 * GetFirstDeviceProperty. HardDrive and NetworkCard instead walk every device of a capability with
 * an accumulator callback, and the callback fills a local that the method returns after
 * Accumulate. Memory and HardDrive also insert localized labels from the "scriptlets" strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PelviMex.SystemInformation;
using PelviMex.Utilities.SystemInformation;


namespace PelviMex.Utilities.SystemInformation
{
    public sealed class DeviceDetails
    {
        public static string OperatingSystem()
        {
            return GetFirstDeviceProperty("Software", "OSName");
        }

        public static string CPU()
        {
            return GetFirstDeviceProperty("CPU", "Name");
        }

        public static string Memory()
		{
            // Combines total memory with a localized label whose "{dimmCount}" placeholder is
            // filled with the number of empty memory slots.
            string memory = GetFirstDeviceProperty("Memory", "TotalPhysicalMemory");

            // calculate dimm count
            int dimmCount = 0;
            // An unparseable or missing count leaves 0, because TryParse writes 0 on failure.
            int.TryParse(GetFirstDeviceProperty("System", "DIMMCount"), out dimmCount);

            int fCount = 0;
            int.TryParse(GetFirstDeviceProperty("System", "DIMMFCount"), out fCount);

            // DIMMCount minus DIMMFCount; for example 4 and 2 give 2 empty slots.
            int totalNumberOfEmptySlots = dimmCount - fCount;

            string s = Core.Instance.Localization.GetAlternateString("scriptlets", "SystemInformation.memory.text");

            return memory + " - " + s.Replace("{dimmCount}", totalNumberOfEmptySlots.ToString());
		}

		public static double MemorySizeInGB()
		{
			string total = PelviMex.Core.Instance.SystemInformation.Devices.GetFirstProperty("System", "TotalMemory", false);
			// Only the whole-number part is captured, and the fraction is matched and dropped:
			// "7.9 GB" yields 7, "512 MB" yields 0.5 and "2 TB" yields 2048.
			var regex = new Regex(@"(?<number>\d+)((.|,)\d+)? (?<suffix>TB|GB|MB)");

			var match = regex.Match(total);

			if (match.Success)
			{
				// The group holds only digits, so Parse does not fail here.
				double number = double.Parse(match.Groups["number"].Value);
				string suffix = match.Groups["suffix"].Value;

				if (suffix == "GB")
					return number;

				if (suffix == "MB")
				{
                    return number / 1024.0;
				}

				if (suffix == "TB")
				{
					return number * 1024.0;
				}
			}

			// No match, or a total in another unit, gives 0.
			return 0.0;
		}

        public static string HardDrive()
        {
			// Captured by the callback below and filled while Accumulate walks the partitions.
			var builder = new StringBuilder();

            DeviceAccumulatorCallback
                hdAccumulator = delegate(IProperties properties)
                {
                    if (properties.GetStringValue("IsSystemVolume") == "true")
                    {
                        // Cleared for each system volume, so if several partitions report as
                        // system volumes the last one visited wins.
                        builder.Clear();
                        builder.Append("(" + properties.GetStringValue("DriveLetter") + ":) - ");
                        builder.Append(Core.Instance.Localization.
                                 GetAlternateString("scriptlets",
                                                    "HardDriveStatus.label.capacity") + ": ");
                        // A missing capacity or free-space value is written as "0".
                        builder.Append(properties.ContainsProperty("VolumeCapacity") ?
                                       properties.GetStringValue("VolumeCapacity") : "0");
                        builder.Append(", " + Core.Instance.Localization.
                                 GetAlternateString("scriptlets",
                                                    "HardDriveStatus.label.space") + ": ");
                        builder.Append(properties.ContainsProperty("VolumeFreeSpace") ?
                                       properties.GetStringValue("VolumeFreeSpace") : "0");
                    }
                };

            Core.Instance.SystemInformation.Devices.Accumulate(
                "DrivePartition",
                new List<string> { "DriveLetter" },
                hdAccumulator,
                new List<string> { "VolumeCapacity", "VolumeFreeSpace", "IsSystemVolume"});

            return builder.ToString();
        }

        public static string NetworkCard()
        {
            string str = "";

            DeviceAccumulatorCallback 
                networkAccumulator = delegate(IProperties properties)
                {
                    // Only the first card with a non-empty MAC address is kept, because str stops
                    // being empty once set.
                    if (!string.IsNullOrEmpty(properties.GetStringValue("MacAddress")) 
                        && string.IsNullOrEmpty(str))
                    {
                        str = properties.GetStringValue("{DeviceName}");
                    }
                };

            Core.Instance.SystemInformation.Devices.Accumulate(
                "NetworkCard",
                new List<string> { "{DeviceName}" },
                networkAccumulator,
                new List<string> { "MacAddress" });

            // Empty when no card reports a MAC address.
            return str;
        }

        public static string VideoCard()
        {
            return GetFirstDeviceProperty("VideoCard", "{DeviceName}");
        }

        public static string SoundCard()
        {
            return GetFirstDeviceProperty("SoundCard", "{DeviceName}");
        }

        public static string DefaultPrinter()
        {
            return GetFirstDeviceProperty("DefaultPrinter", "{DeviceName}");
        }

        private static string GetFirstDeviceProperty(string capability, string property)
        {
            return PelviMex.Core.Instance.SystemInformation.Devices.GetFirstProperty(capability, property, false);
        }

        /// <summary>
        /// True when the chassis type contains "desktop" in any letter case.
        /// </summary>
        public static bool IsDesktop
        {
            get
            {
                string chassisType = PelviMex.Core.Instance.SystemInformation.Devices.GetFirstProperty("Chassis", "ChassisType", false);

                return chassisType.ToLower().Contains("desktop");
            }
        }
    }
}
