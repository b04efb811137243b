/*
 * Reports size and free space of the drive holding the Windows system directory, found by matching
 * its letter among DriveInfo.GetDrives(). When no match is found, the text methods return a
 * localized "please wait" label or "0", and PercentFreeSpace returns 100. PrettifyBytes formats
 * byte counts for display.
 */
using Microsoft.Win32;
using PelviMex.SystemInformation;
using System;
using System.Collections.Generic;
using System.IO;

namespace PelviMex.Utilities.SystemInformation
{
	public sealed class SystemDrive
	{
        /// <summary>
        /// Compares against names like "C:\", so a null result means no drive with the system
        /// letter was listed.
        /// </summary>
        public static DriveInfo GetInfo()
        {
            string sysDrive = DriveLetter() + ":\\";
            DriveInfo[] driveList = DriveInfo.GetDrives();

            foreach (var drive in driveList)
            {
                if (drive.Name == sysDrive)
                    return drive;
            }

            return null;
        }

        public static string MaxCapacity()
        {
            var info = GetInfo();

            if (info != null)
            {
                return PrettifyBytes(info.TotalSize);
            }

            return Core.Instance.Localization.
                       GetAlternateString("scriptlets", "HardDriveStatus.label.PleaseWait");
        }

        public static string FreeSpace()
        {
            var info = GetInfo();

            if (info != null)
            {
                return PrettifyBytes(info.TotalFreeSpace);
            }

            return "0";
        }

        public static string DriveLetter()
        {
            // First character of the system directory path, such as "C" for "C:\Windows\system32".
            return Environment.SystemDirectory.Substring(0, 1);
        }

        public static string UsedSpace()
        {
            var info = GetInfo();

            if (info != null)
            {
                // For example, 250 GB free of 1000 GB gives 100 × (1 − 0.25) = 75.
                double d = 100 * (1.0 - (double)info.TotalFreeSpace / (double)info.TotalSize);

                // Rounded down, so 62.7 shows as "62%".
                return Math.Floor(d) + "%";
            }

            return Core.Instance.Localization.
                       GetAlternateString("scriptlets", "HardDriveStatus.label.PleaseWait");
        }

        public static double PercentFreeSpace()
        {
            var info = GetInfo();

            if (info != null)
            {
                return 100.0 * (double)info.TotalFreeSpace / (double)info.TotalSize;
            }

            return 100;
        }

        public static bool ActiveProtectionInstalled()
        {
            // True when the registry key exists; the key is closed immediately because only its
            // presence matters.
            RegistryKey rki = Registry.LocalMachine.OpenSubKey("Software\\IBM\\Tpshocks"); 

            if (rki != null)
            {
                rki.Close();
                return true;    
            }

            return false;
        }

        /// <summary>
        /// Divides by 1024 while the value is at least 1000, so it stays below four digits. For
        /// example, 1500 bytes gives 1500/1024 = 1.46484375, rounded to "1.46 kB", and 999 stays
        /// "999 B".
        /// </summary>
        public static string PrettifyBytes(long bytes)
        {
            List<string> siLabels = new List<string> 
                                        { 
                                            "B", 
                                            "kB", 
                                            "MB", 
                                            "GB", 
                                            "TB", 
                                            "PB", 
                                            "EB", 
                                            "ZB", 
                                            "YB" 
                                        };

            int siIndex = 0;
            decimal value = bytes;

            while (value >= 1000)
            {
                value /= 1024;

                siIndex++;
            }

            // Rounds to two decimals with the default to-even rounding for midpoints.
            decimal rounded = Math.Round(value * 100) / 100;

            return rounded + " " + siLabels[siIndex];
        }
	}
}
