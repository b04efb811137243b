/*
 * Reads Windows Backup settings from the "WindowsBackup" device properties and turns them into
 * dates, day counts and localization keys for the backup location. Missing, unparseable or
 * irrelevant dates come back as DateTime.MinValue, which IsBackupScheduled and DaysSinceLastBackup
 * treat as "none". On Windows XP, parsed dates are converted to local time.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace PelviMex.Utilities.SystemInformation.OperatingSystem
{
	public class BackupAndRecovery
	{
        private static ILog LOG = Core.Instance.GetLogger(typeof(BackupAndRecovery));

		public static bool IsWindowsBackupConfigured()
		{
			return !string.IsNullOrEmpty(Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsBackup", "WindowsBackupLocation", false));
		}

		/// <summary>
		/// Returns MinValue when there is no date, when it cannot be parsed, or when it falls on or
		/// before today, so only future dates count as scheduled.
		/// </summary>
		public static DateTime NextBackupDate()
		{
            string nextDate = Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsBackup", "NextWindowsBackupTime", false);

			LOG.Debug("Next windows backup date: " + nextDate);

			if (string.IsNullOrEmpty(nextDate))
				return DateTime.MinValue;

            DateTime dt;

            // Thanks, XP
			if (DateTime.TryParse(nextDate, out dt))
			{
				if (dt <= DateTime.Today)
				{
					return DateTime.MinValue;
				}

                if (Core.Instance.SystemInformation.OS.IsWindowsXP)
                {
                    dt = dt.ToLocalTime();
                }

				return dt;
			}

			return DateTime.MinValue;
		}

		public static DateTime LastBackupDate()
		{
            string date = Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsBackup", "LastWindowsBackupTime", false);
			
			LOG.Debug("Last windows backup date: " + date);

			// Trimmed so that a padded "0" or a blank value is also treated as never backed up.
			date = date.Trim();

			// System has *never* been backed up with windows
			if (string.IsNullOrEmpty(date) || date == "0")
			{
				return DateTime.MinValue;
			}

            DateTime dt;

			// Try the typical format... XP doesn't actually have a local time 99% of the time.
			if (DateTime.TryParse(date, out dt))
			{
                if (Core.Instance.SystemInformation.OS.IsWindowsXP)
                {
                    dt = dt.ToLocalTime();
                }

				return dt;
			}

			return DateTime.MinValue;
		}

		/// <summary>
		/// Treats data as milliseconds counted from 1 January 1601: a default DateTime is year 1,
		/// and adding 1600 years reaches 1601. For example "86400000" gives 2 January 1601 before
		/// the local-time conversion.
		/// </summary>
		public static bool DateFromMS(string data, out DateTime date)
		{
			Double seconds;

			if (Double.TryParse(data, out seconds))
			{
				DateTime d = new DateTime();
				date = d.AddYears(1600).AddMilliseconds(seconds).ToLocalTime();
				
				return true;
			}

			date = DateTime.MinValue;

			return false;
		}

		/// <summary>
		/// Returns a localization key, not display text. Only the first character of the location
		/// is used as a drive letter, and the local, network, removable and fixed checks run in
		/// that order.
		/// </summary>
		public static string BackupLocation()
		{
            string driveName = Core.Instance.SystemInformation.Devices.GetFirstProperty("WindowsBackup", "WindowsBackupLocation", false);

			LOG.Debug("Windows backup location: " + driveName);

			if (!string.IsNullOrEmpty(driveName))
			{
				try
				{
					var drive = new DriveInfo(driveName.Substring(0, 1));
                   
					if (drive.IsReady)
					{
						//if it's on our install drive
                        if (string.Equals(SystemDrive.DriveLetter(), drive.Name.Substring(0, 1), StringComparison.OrdinalIgnoreCase))
                        {
                            LOG.Debug("Backup location is the local drive.");

                            return "ZalneRiaRescueRecovery.BackupLocation.localhdd";
                        }
						//if it's a network drive
						if (drive.DriveType == DriveType.Network)
						{
							LOG.Debug("Backup location is a network drive.");

							return "ZalneRiaRescueRecovery.BackupLocation.network";
						}

						//if it's removable or optical (dvd/cd)
						if (drive.DriveType == DriveType.Removable ||
							drive.DriveType == DriveType.Ram ||
							drive.DriveType == DriveType.CDRom)
						{
							LOG.Debug("Backup location is a removable drive.");

							return "ZalneRiaRescueRecovery.BackupLocation.usbhdd";
						}

                        if (drive.DriveType == DriveType.Fixed)
						{
							LOG.Debug("Backup location is a secondary drive.");

							return "ZalneRiaRescueRecovery.BackupLocation.2ndhdd";
						}
					}
				}
				catch (DriveNotFoundException)
				{
					// ignore fails here and just return 'unavailable'
				}
				catch (ArgumentException)
				{
					// a location that does not start with a drive letter is also 'unavailable'
				}
			}

			LOG.Debug("Backup location was not recognized.");

			// Reached when the location is empty, the drive is not ready, its type matches none of
			// the checks, or a drive exception was caught.
			return "ZalneRiaRescueRecovery.Error.Unavailable";
		}

		public static bool IsBackupScheduled()
		{
			return NextBackupDate() > DateTime.MinValue;
		}

		/// <summary>
		/// Whole days since the last backup, rounded down (TimeSpan.Days), or null when no backup
		/// date is known.
		/// </summary>
		public static int? DaysSinceLastBackup()
		{
            DateTime lastBackup = LastBackupDate();

			if (lastBackup == DateTime.MinValue)
			{
				return null;
			}

			return DateTime.Now.Subtract(lastBackup).Days;
		}
	}
}
