/*
 * Reads local backup settings from the registry. Each value is tried first under the native
 * SOFTWARE key and then under the Wow6432Node mirror that 32-bit software uses on 64-bit Windows.
 * UsedSpace relies on NumberAllowedBackups to know how many numbered backup subkeys to add up.
 */
using System;
using Microsoft.Win32;
using System.Management;


using meldanix.models.properties;
using meldanix.controllers;


namespace meldanix.apps.diskutilityapp
{
    class BackupInformation
    {
        private static int NumberAllowedBackups
        {
            get
            {
                // The ?? fallback fires only when the first lookup returns null, which happens
                // when the key or the value is absent.
                Object value = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\Rescue and Recovery\Settings\Backup", "MaxNumberIncrementals", null)
                    ?? Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Evritra\Rescue and Recovery\Settings\Backup", "MaxNumberIncrementals", null);
                if (null != value)
                {
                    // The cast requires a REG_DWORD value; any other stored type throws
                    // InvalidCastException.
                    return (int)value;
                }
                return 3;
            }
        }

        /// <summary>
        /// Access to determine the amount in bytes that the backup requires.
        /// </summary>
        internal static long UsedSpace
        {
            get
            {
                long usedSpace = 0;
                // The bound is inclusive, so the default of 3 reads subkeys 0 through 3. For
                // example, sizes of 100 and 250 give 350 MB, returned as 367001600 bytes.
                for (int i = 0; i <= NumberAllowedBackups; ++i)
                {
                    Object value = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\Rescue and Recovery\Backups\Local\" + i, "SizeInMB", null)
                        ?? Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Evritra\Rescue and Recovery\Backups\Local\" + i, "SizeInMB", null);
                    if (null != value)
                    {
                        usedSpace += (int)value;
                    }
                }
                return usedSpace * 1024 * 1024; // megabytes to bytes
            }
        }

        /// <summary>
        /// Access to determine the folder that the backup is in.
        /// </summary>
        internal static string BackupFolder
        {
            get
            {
                string backupFolder = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\Rescue and Recovery", "Local Backup Folder", null);
                // Here an empty string also triggers the fallback; the result is null when neither
                // key holds the value.
                if (string.IsNullOrEmpty(backupFolder))
                {
                    backupFolder = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Evritra\Rescue and Recovery", "Local Backup Folder", null);
                }
                return backupFolder;
            }
        }
    }
}
