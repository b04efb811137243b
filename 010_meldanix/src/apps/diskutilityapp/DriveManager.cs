using System;
using System.IO;
using meldanix.interfaces;

namespace meldanix.apps.diskutilityapp
{
    /// <summary>
    /// Reports the drives the disk utility can scan: the ready fixed, removable and RAM drives
    /// present at Initialize, then those the RemovableDriveWatcher sees inserted or removed. The
    /// watcher's events arrive on the WMI thread.
    /// </summary>
    public class DriveManager : IDisposable
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DriveManager));
        private RemovableDriveWatcher watcher;

        public event DriveInfoDelegate DriveAdded;
        public event DriveInfoDelegate DriveRemoved;

        public void Initialize()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (IsScannable(drive) && drive.IsReady && DriveAdded != null)
                {
                    DriveAdded(drive);
                }
            }

            if (watcher == null)
            {
                watcher = new RemovableDriveWatcher();
                watcher.DeviceInserted += watcher_DeviceInserted;
                watcher.DeviceRemoved += watcher_DeviceRemoved;
                watcher.Start(1);
            }
        }

        private static bool IsScannable(DriveInfo drive)
        {
            return drive.DriveType == DriveType.Fixed || drive.DriveType == DriveType.Removable || drive.DriveType == DriveType.Ram;
        }

        private void watcher_DeviceInserted(object sender, Win32_DriveInsertEventArgs e)
        {
            try
            {
                DriveInfo drive = new DriveInfo(e.DriveName);
                if (drive.IsReady && DriveAdded != null)
                {
                    DriveAdded(drive);
                }
            }
            catch (Exception ex)
            {
                LOG.Debug("Drive " + e.DriveName + " threw an exception on access: " + ex);
            }
        }

        private void watcher_DeviceRemoved(object sender, Win32_DriveInsertEventArgs e)
        {
            if (DriveRemoved != null)
            {
                DriveRemoved(new DriveInfo(e.DriveName));
            }
        }

        public void Dispose()
        {
            if (watcher != null)
            {
                watcher.DeviceInserted -= watcher_DeviceInserted;
                watcher.DeviceRemoved -= watcher_DeviceRemoved;
                watcher.Dispose();
                watcher = null;
            }
        }
    }
}
