/*
 * Keeps one DriveInfoCategorizer per drive name and tracks the active one. The UI stores three
 * scan handlers through RegisterForScanUpdates, and ChangeActiveDrive moves them onto the active
 * categorizer, so only that categorizer reports to the UI. A category change rebuilds every cached
 * categorizer and rescans the active one; a visual change reapplies settings and reports state.
 * When the active drive is removed during its scan, the scan stops and a warning is shown.
 * RegisterForScanUpdates must come before ChangeActiveDrive or Scan, or no handlers get attached.
 */
using meldanix.models.DriveSpaceData;
using meldanix.models.properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using PelviMex;
using meldanix.controllers;
using meldanix.interfaces;

namespace meldanix.apps.diskutilityapp
{
    public class DriveInfoProvider : IDisposable
    {
        /// <summary>
        /// Keyed by DriveInfo.Name, such as "C:\"; categorizers stay here after another drive
        /// becomes active.
        /// </summary>
        Dictionary<string, DriveInfoCategorizer> DriveInfoCache = new Dictionary<string, DriveInfoCategorizer>();
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DriveInfoProvider));
        /// <summary>
        /// The active categorizer, or null before the first ChangeActiveDrive.
        /// </summary>
        private DriveInfoCategorizer DriveInfo = null;
        private DriveManager DriveManager;
        private ExecuteOperationDelegate ScanStartDelegate;
        private EventHandler ScanProgressDelegate;
        private ExecuteOperationDelegate ScanStopDelegate;

        public DriveInfoProvider()
        {
            DriveManager = new DriveManager();
            // Attached before any UI removal handler, so it is called first.
            DriveManager.DriveRemoved += new DriveInfoDelegate(DriveManager_ActiveDriveRemoved);

            MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.RegisterForCategoryChange(ApplyCategorySettings);
            MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.RegisterForVisualChange(ApplyVisualChanges);
        }

        public void RegisterForDriveUpdates(DriveInfoDelegate addDriveHandler, DriveInfoDelegate removeDriveHandler)
        {
            DriveManager.DriveAdded += addDriveHandler;
            DriveManager.DriveRemoved += removeDriveHandler;
           
            // The handlers are attached before DriveManager.Initialize runs. Calling this twice
            // subscribes them twice, and each is then invoked twice.
            DriveManager.Initialize();
        }

        public void UnregisterForDriveUpdates(DriveInfoDelegate addDriveHandler, DriveInfoDelegate removeDriveHandler)
        {
            DriveManager.DriveAdded -= addDriveHandler;
            DriveManager.DriveRemoved -= removeDriveHandler;
        }

        /// <summary>
        /// Does nothing without an active drive. Only the active drive
        /// is rescanned; other cached drives keep their rebuilt, empty categories.
        /// </summary>
        private void ApplyCategorySettings()
        {
            if (DriveInfo == null) return;

            // The scan stops before the rebuild and restarts after it, so the new results come
            // from the new categories.
            DriveInfo.StopScanning();

            foreach (var scanner in DriveInfoCache.Values)
            {
                scanner.ApplyCategoryChanges(MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.Categories);
            }

            DriveInfo.StartScanning();
        }

        private void ApplyVisualChanges()
        {
            foreach (var scanner in DriveInfoCache.Values)
            {
                scanner.ApplySettings(MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.Categories);
            }

            // ReportState raises ScanProgress so the UI redraws with the new settings.
            if (DriveInfo != null)
                DriveInfo.ReportState();
        }

        private void DriveManager_ActiveDriveRemoved(DriveInfo drive)
        {
            // Reacts only when the removed drive is the active one and it is still being scanned.
            if (DriveInfo != null && DriveInfo.ProcessingScanData && DriveInfo.Drive.Name == drive.Name)
            {
                DriveInfo.StopScanning();
                string volume = "";
                try
                {
                    // The label read can throw on a removed drive; the message then uses an empty
                    // label.
                    volume = drive.VolumeLabel;
                }
                catch(Exception e)
                {
                    LOG.Debug("Drive " + drive.Name + " threw an exception on access: " + e);
                    
                }


                MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("drivespace.device.remove",
                    new Params("sharename", drive.Name, "driveletter", volume)), MeldanixLocalization.GetString("drivespace.device.remove.info"),
                    PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxLook.WARNING, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            }
        }

        public void ChangeActiveDrive(DriveInfo drive)
        {
            // A null drive is ignored. Otherwise there are three cases: no active drive yet, a
            // different drive (taken from the cache or newly created), or the same drive. A
            // previously active categorizer keeps any running scan but loses the UI handlers.
            if (drive == null) return;

            try
            {
                if (DriveInfo == null)
                {
                    DriveInfo = new DriveInfoCategorizer(MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.Categories, drive);
                    DriveInfoCache[drive.Name] = DriveInfo;
                }
                else if (DriveInfo.Drive.Name != drive.Name)
                {
                    //Remove the ActiveDrive changed scanner methodsb
                    DriveInfo.ScanStarted -= ScanStartDelegate;
                    DriveInfo.ScanProgress -= ScanProgressDelegate;
                    DriveInfo.ScanStopped -= ScanStopDelegate;

                    if (DriveInfoCache.ContainsKey(drive.Name))
                    {
                        DriveInfo = DriveInfoCache[drive.Name];
                    }
                    else 
                    {
                        DriveInfo = new DriveInfoCategorizer(MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.Categories, drive);
                        DriveInfoCache[drive.Name] = DriveInfo;
                    }
                }

                // Detaching before attaching keeps each handler attached only once, even when the
                // same drive is chosen again; removing a handler that isn't attached does nothing.
                DriveInfo.ScanStarted -= ScanStartDelegate;
                DriveInfo.ScanProgress -= ScanProgressDelegate;
                DriveInfo.ScanStopped -= ScanStopDelegate;

                DriveInfo.ScanStarted += ScanStartDelegate;
                DriveInfo.ScanProgress += ScanProgressDelegate;
                DriveInfo.ScanStopped += ScanStopDelegate;

                DriveInfo.ReportState();
            }
            catch (IOException e)
            {
                // Any IOException raised in the block is logged, and a "drive not valid" message
                // is shown.
                LOG.Info("Swallowed exception: " + e);
                MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("drivespace.drive.notvalid"),
                    MeldanixLocalization.GetString("drivespace.drive.notvalid.info"),
                    PelviMex.View.MELDANIXMessageBoxOption.OK, PelviMex.View.MELDANIXMessageBoxLook.WARNING, PelviMex.View.MELDANIXMessageBoxType.CONFIRM);
            }
        }

        /// <summary>
        /// Gets free space on the currently active drive.
        /// </summary>
        /// <returns>Bytes of free space on the drive, zero if no drive is active</returns>
        public long DriveFreeSpace()
        {
            if (DriveInfo != null)                
            {
                try
                {
                    // If the drive throws, the call falls through and returns 0.
                    return DriveInfo.Drive.TotalFreeSpace;
                }
                catch(Exception e)
                {
                    LOG.Debug("Drive " + DriveInfo.Drive.Name + " threw an exception on access: " + e);
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the total drive size on the currently active drive since
        /// we have too report the unscanned space.  If no drive is active, return zero.
        /// </summary>
        /// <returns>Total bytes of drive, zero if no drive is active</returns>
        public long DriveTotalSize()
        {
            if (DriveInfo == null) return 0;

            try
            {
                // If we have a root directory, we are at a later stage
                // of the scan, and this information is more accurate than
                // the Drive object's
                if (GetDriveRootDirectory() != null)
                {
                    // Once scanning has begun, the size is the larger of the reported total and
                    // scanned plus free: 500 versus 320 + 200 gives 520.
                    return Math.Max(DriveInfo.Drive.TotalSize, GetDriveRootDirectory().Size + DriveInfo.Drive.TotalFreeSpace);
                }

                return DriveInfo.Drive.TotalSize;
            }
            catch(Exception e)
            {
                LOG.Debug("Drive " + DriveInfo.Drive.Name + " threw an exception on access: " + e);
            }
            return 0;
        }

        /// <summary>
        /// Null when no drive is active or the root folder has not been scanned yet.
        /// </summary>
        public DirectoryDetail GetDriveRootDirectory()
        {
          if (DriveInfo != null)
              return DriveInfo.GetRootFolderData();
         return null;
        }

        /// <summary>
        /// The handlers are only stored here; they are attached at the next ChangeActiveDrive or
        /// Scan.
        /// </summary>
        public void RegisterForScanUpdates(ExecuteOperationDelegate scanStart, EventHandler scanProgress, ExecuteOperationDelegate scanStop)
        {
            ScanStartDelegate = scanStart;
            ScanProgressDelegate = scanProgress;
            ScanStopDelegate = scanStop;
        }

        /// <summary>
        /// StartScanning toggles, so calling this while the drive's own scan is running stops it
        /// instead; while another drive's scan is running it does nothing.
        /// </summary>
        public void Scan(DriveInfo drive)
        {
            InitDriveScanner(drive);
            if (DriveInfo != null)
                DriveInfo.StartScanning();
        }

        private void InitDriveScanner(DriveInfo drive)
        {
            ChangeActiveDrive(drive);
        }

        /// <summary>
        /// True only while the active categorizer holds its own scan.
        /// </summary>
        public bool IsScanning
        {
            get { return DriveInfo != null && DriveInfo.ProcessingScanData; }
        }

        public void Dispose()
        {
            MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.UnregisterForCategoryChange(ApplyCategorySettings);
            MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.UnregisterForVisualChange(ApplyVisualChanges);

            // The active categorizer is also in the cache, so it is disposed again in the loop
            // below.
            if (DriveInfo != null)
            {
                DriveInfo.ScanStarted -= ScanStartDelegate;
                DriveInfo.ScanProgress -= ScanProgressDelegate;
                DriveInfo.ScanStopped -= ScanStopDelegate;

                DriveInfo.StopScanning();
                DriveInfo.Dispose();
                DriveInfo = null;
            }

            ScanStopDelegate = null;
            ScanStartDelegate = null;
            ScanProgressDelegate = null;

            foreach(DriveInfoCategorizer cat in DriveInfoCache.Values)
            {
                cat.Dispose();
            }

            DriveInfoCache.Clear();
            DriveInfoCache = null;

            // A new delegate over the same target and method equals the one that was added, so
            // this removes it.
            DriveManager.DriveRemoved -= new DriveInfoDelegate(DriveManager_ActiveDriveRemoved);

            DriveManager.Dispose();
            DriveManager = null;
        }
    }
}
