/*
 * Sorts the files from a drive scan into size categories. The constructor creates one CategoryData
 * per category definition, keeps the special categories in fields, and maps every other category's
 * extensions. StartScanning resets the results, reads the recycle bin through the Shell,
 * subscribes to the shared DiskScannerManager and starts it. Each OnScanDataReceived message goes
 * to ParseDriveInfo: key -1 ends the scan, key 0 records the root folder, and any other key adds a
 * directory subtree to the root totals and its files to categories, then raises ScanProgress.
 * folderData is locked wherever it is written or read here.
 */
using meldanix.models.properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PelviMex;
using PelviMex.DataStore;
using meldanix.controllers;
using meldanix.models.DriveSpaceData;
using meldanix.interfaces;
using System.ComponentModel;
using libDiskScanner;
using Shell32;
using System.Runtime.InteropServices;
using System.Reflection;

namespace meldanix.apps.diskutilityapp
{
    public class DriveInfoCategorizer : IDisposable
    {
        /// <summary>
        /// One entry per category definition, in the order given; this includes the special
        /// categories.
        /// </summary>
        public readonly List<CategoryData> categoryData = new List<CategoryData>();
        /// <summary>
        /// Maps a full folder path to its subtree totals. The root is keyed with a trailing
        /// backslash; subdirectories are keyed without one.
        /// </summary>
        public readonly Dictionary<string, DirectoryDetail> folderData = new Dictionary<string, DirectoryDetail>();
        /// <summary>
        /// Maps an extension to its category. Only non-special categories are mapped here, and a
        /// later category with the same extension overwrites an earlier one.
        /// </summary>
        private readonly Dictionary<string, CategoryData> extensionMap = new Dictionary<string, CategoryData>();
        /// <summary>
        /// Maps a recycle bin item's path to its Shell display name, for items on this drive only.
        /// </summary>
        private readonly Dictionary<string, string> RecycleBinContents = new Dictionary<string, string>();
        /// <summary>
        /// Folders that hold recycle bin items on any drive; GetCategory matches files against them
        /// by path prefix.
        /// </summary>
        private readonly List<string> RecycleBinFolders = new List<string>();
        public readonly DriveInfo Drive;

        private CategoryData programsCategory;
        private CategoryData windowsCategory;
        private CategoryData otherCategory;
        private CategoryData unscannedCategory;
        private CategoryData freeSpaceCategory;
        private CategoryData recyclerCategory;
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DriveInfoCategorizer));
        /// <summary>
        /// These two paths are matched by substring in GetCategory.
        /// </summary>
        private static readonly string ProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        private static readonly string Windows = Environment.GetEnvironmentVariable("SystemRoot");

        /// <summary>
        /// True from SignalScanStart to SignalScanEnd; only during this time is this instance
        /// subscribed to scan data.
        /// </summary>
        public bool ProcessingScanData { get; private set; }

        public event ExecuteOperationDelegate ScanStarted;
        public event ExecuteOperationDelegate ScanStopped;
        public event EventHandler ScanProgress;
     
        public DriveInfoCategorizer(IEnumerable<ICategoryInfo> categories, DriveInfo drive)
        {
            this.Drive = drive;
            
            InitCategories(drive, categories);
        }

        /// <summary>
        /// Creates new category data. 
        /// </summary>
        private void InitCategories(DriveInfo drive, IEnumerable<ICategoryInfo> categories)
        {
            // Categories are matched by Name. A repeated special name replaces the field, but both
            // entries are still added to categoryData.
            foreach (var category in categories)
            {
                CategoryData data = new CategoryData(category, drive);
                switch (category.Name)
                {
                    case "Programs":
                        programsCategory = data;
                        break;
                    case "Windows":
                        windowsCategory = data;
                        break;
                    case "Other":
                        otherCategory = data;
                        break;
                    case "Recycle Bin":
                        recyclerCategory = data;
                        break;
                    case "Free space":
                        // Drive properties can throw, for example on a drive that is not ready;
                        // the value then falls back to 0 and the error is logged.
                        try
                        {
                            data.Value = drive.TotalFreeSpace;
                        }
                        catch (Exception e)
                        {
                            data.Value = 0;
                            LOG.Debug("Drive " + drive.Name + " threw an exception on access: " + e);
                        }
                        freeSpaceCategory = data;
                        break;
                    case "Unscanned":
                        try
                        {
                            // Before any scan, all used space counts as unscanned: 500 GB total
                            // with 200 GB free gives 300 GB.
                            data.Value = drive.TotalSize - drive.TotalFreeSpace;
                        }
                        catch (Exception e)
                        {
                            data.Value = 0;
                            LOG.Debug("Drive " + drive.Name + " threw an exception on access: " + e);
                        }
                        
                        unscannedCategory = data;
                        break;

                    default:

                        // Only non-special categories reach this case, so special categories never
                        // claim files by extension.
                        foreach(string ext in data.Extensions)
                        {
                            extensionMap[ext] = data;
                        }

                        break;
                }

                categoryData.Add(data);
            }
        }

        /// <summary>
        /// Send signal that all category sizes have been update.  The UI will need
        /// This to update the informations
        /// </summary>
        public void ReportState()
        {
            if (ScanProgress != null) ScanProgress(this, EventArgs.Empty);
        }

        public void StopScanning()
        {
            if (ProcessingScanData && MainController.Instance.DiskScannerManager.IsScanningInternal)
            {
                MainController.Instance.DiskScannerManager.Stop();
            }

            // The manager is stopped only if this instance is processing. The end signal and
            // unsubscribe happen only if this instance is processing.
            if (ProcessingScanData) SignalScanEnd();
        }

        private void SignalScanEnd()
        {
            ProcessingScanData = false;
            MainController.Instance.DiskScannerRunning = false;
            MainController.Instance.DiskScannerManager.OnScanDataReceived -= DiskScannerManager_OnScanDataReceived;

            if (ScanStopped != null) ScanStopped();
        }

        /// <summary>
        /// Works as a toggle. If the manager is already scanning, it calls StopScanning and
        /// returns; when that scan belongs to another instance, StopScanning does nothing because
        /// ProcessingScanData is false there.
        /// </summary>
        public void StartScanning()
        {
            //If we are already scanning, we are finished
            if (MainController.Instance.DiskScannerManager.IsScanningInternal)
            {
                StopScanning();
                return;
            }

            folderData.Clear();

            categoryData.ForEach((cat) => cat.ResetCategory());

            try
            {
                // If the drive throws here, the values reset by ResetCategory are kept.
                freeSpaceCategory.Value = Drive.TotalFreeSpace;
                unscannedCategory.Value = Drive.TotalSize - Drive.TotalFreeSpace;
            }
            catch (Exception e)
            {
                LOG.Debug("Drive " + Drive.Name + " threw an exception on access: " + e);
            }

            // Must run before the scan starts, because GetCategory checks these lists for every
            // file.
            FindRecycleBinFiles();

            // Subscribing before Start ensures no early message is missed.
            SignalScanStart();

            //Kick off the scan
            MainController.Instance.DiskScannerManager.Start(Drive.Name.Substring(0,2), DiskScannerManager.ScanType.ObserverScanning);
        }
        
        private void FindRecycleBinFiles()
        {
            RecycleBinContents.Clear();
            RecycleBinFolders.Clear();
            // Uses late-bound Shell COM to open the recycle bin namespace; every COM object
            // obtained is released explicitly afterwards.
            Type type = Type.GetTypeFromProgID("Shell.Application");

            object obj = Activator.CreateInstance(type);
            Folder folder = (Folder)type.InvokeMember("Namespace", BindingFlags.InvokeMethod, null, obj, new object[] { ShellSpecialFolderConstants.ssfBITBUCKET });

            FolderItems items = folder.Items();

            foreach(FolderItem2 item in items)
            {
                string itemPath = item.Path;

                // Keeps the path up to the last backslash, so "D:\Bin\Sub\file.txt" gives
                // "D:\Bin\Sub".
                string itemFolder = itemPath.Substring(0, itemPath.LastIndexOf("\\"));

                if(!RecycleBinFolders.Contains(itemFolder))
                {
                    RecycleBinFolders.Add(itemFolder);
                    LOG.Debug("Adding recycle bin folder to list - " + itemFolder);
                }

                
                // Only items whose path starts with this drive's name, such as "C:\", are recorded
                // with a display name.
                if(item.Path.StartsWith(Drive.Name))
                {
                    RecycleBinContents.Add(itemPath, item.Name);
                    LOG.Debug("Adding recycled file to list - " + itemPath);
                }

                Marshal.ReleaseComObject(item);
            }

            Marshal.ReleaseComObject(items);
            Marshal.ReleaseComObject(folder);
            Marshal.ReleaseComObject(obj);
        }
        private void SignalScanStart()
        {
            ProcessingScanData = true;
            MainController.Instance.DiskScannerManager.OnScanDataReceived += DiskScannerManager_OnScanDataReceived;
            MainController.Instance.DiskScannerRunning = true;

            if (ScanStarted != null) ScanStarted();
        }

        void DiskScannerManager_OnScanDataReceived()
        {
            // Each message is parsed, then its memory is handed back through DeleteMemory; a null
            // message is ignored.
            DiskScannerObserverData retData = MainController.Instance.DiskScannerManager.ObserverData;

            if (retData != null)
            {
                ParseDriveInfo(retData);
                MainController.Instance.DiskScannerManager.DeleteMemory(retData);
            }
        }

        private void ParseDriveInfo(DiskScannerObserverData data)
        {
            if (data.m_key == -1)
            {
                //Great.  Done.  Disable all that stuff
                SignalScanEnd();

                return;
            }

            // Key 0 carries the top-level directory and must arrive before any subdirectory
            // message, because those messages add into the root entry it creates.
            if (data.m_key == 0)
            {
                // Top level directory information
                ProcessTopDirectory(data);

                // Update the unscanned
                try
                {
                    // Unscanned space is total minus free minus the scanned root size: 500 total,
                    // 200 free and 120 scanned gives 180.
                    unscannedCategory.Value = Drive.TotalSize - Drive.TotalFreeSpace - 
                        GetRootFolderData().Size;
                }
                catch (Exception e)
                {
                    LOG.Debug("Drive " + Drive.Name + " threw an exception on access: " + e);
                }
                    
                ReportState();
                return;
            }


            // second time through, the information is for the root directory
            lock (folderData)
            {
                try
                {
                    // If the root entry is not present yet, the lookup throws; the error is logged
                    // and this subtree's totals are not added to the root.
                    DirectoryDetail detail = folderData[Drive.RootDirectory.FullName];
                    detail.Size = (detail.Size + data.m_Directory.m_totalFileSizeUnderMe);
                    detail.FileCount = (detail.FileCount + (int)(data.m_Directory.m_totalFileCountUnderMe));
                    detail.DirectoryCount = (detail.DirectoryCount + GetRealDirectoryCount(data.m_Directory.m_totalDirectoriesUnderMe));            
                }
                catch (Exception e)
                {
                    LOG.Info("Swallowed exception: " + e);
                }
            }

            //Update directory counts
           

            ProcessDirectoryFiles(data.m_Directory, data.GetDriveLetter());

            //Update the unscanned
            try
            {
                unscannedCategory.Value = Drive.TotalSize - Drive.TotalFreeSpace 
                    - GetRootFolderData().Size;
            }
            catch (Exception e)
            {
                LOG.Debug("Drive " + Drive.Name + " threw an exception on access: " + e);
            }
            
            ReportState();
        }

        private void ProcessTopDirectory(DiskScannerObserverData data)
        {
            DirectoryDetail detail = new DirectoryDetail();
            // The root's directory count is the number of folders directly under it; subtree
            // totals are added later, one message at a time.
            detail.FileCount += ((int)data.m_FileCount);
            detail.DirectoryCount += ((int)data.m_Directory.m_folderArray.Length());
            detail.Size += (long)(data.m_FileSize);

            ProcessDirectory(data.m_DriveFileArray, data.GetDriveLetter() + "\\");
            lock (folderData)
            {
                folderData.Add(data.GetDriveLetter() + "\\", detail);
            }
        }

        /// <summary>
        /// Converts the scanner's reported count using (n − 1) / 2 with integer division: 7 gives
        /// 3, 2 gives 0, and 0 or less gives 0.
        /// </summary>
        private static int GetRealDirectoryCount(long reportedDirectories)
        {
            if (reportedDirectories <= 0) return 0;

            return (int)((reportedDirectories - 1) / 2); 
        }

        /// <summary>
        /// Works recursively. Each folder's key is parent + "\" + name, and its files are prefixed
        /// with that key plus "\". Only subfolders holding more than 1024 bytes are recursed into;
        /// smaller ones get no folderData entry and their files are not categorized, though their
        /// sizes still count in their ancestors' totals.
        /// </summary>
        private void ProcessDirectoryFiles(FolderData directory, string parent)
        {
            DirectoryDetail detail = new DirectoryDetail();

            string fullName = parent + "\\" + directory.GetDirectoryName();

            detail.DirectoryCount = GetRealDirectoryCount(directory.m_totalDirectoriesUnderMe);
            detail.FileCount = (int)(directory.m_totalFileCountUnderMe);
            detail.Size = directory.m_totalFileSizeUnderMe;

            ProcessDirectory(directory.m_fileArray, fullName + "\\");

            lock (folderData)
            {
                folderData.Add(fullName, detail);
            }

            //Scan subdirectories
            for (long i = 0; i < directory.m_folderArray.Length(); i++)
            {
                if (directory.m_folderArray.GetAt((uint)i).m_totalFileSizeUnderMe > 1024)
                    ProcessDirectoryFiles(directory.m_folderArray.GetAt((uint)i), fullName);
            }
        }

        private void ProcessDirectory(FileAttributeArray directory, string fullName)
        {   
            for (long i = 0; i < directory.Length(); i++)
            {
                FileAttribute file = directory.GetAt((uint)i);

                // Each file keeps its full path, size and last-access time; a file whose category
                // comes back null is skipped.
                FileData current = new FileData(fullName + file.GetFileName(), (long)file.m_fileSize, file.m_ftLastAccess);

                CategoryData categoryData = GetCategory(current);

                if (categoryData != null)
                {
                    categoryData.AddFile(current);
                }
            }

        }

        /// <summary>
        /// The checks run in a fixed order: exact recycle bin item (this also sets the display
        /// name), then any recycle bin folder prefix, then a Program Files substring, then a
        /// Windows substring, then extension, and finally Other. A picture under Program Files
        /// therefore counts as Programs.
        /// </summary>
        private CategoryData GetCategory(FileData file)
        {

            if (RecycleBinContents.ContainsKey(file.Directory + "\\" + file.Name))
            {
                file.DisplayName = RecycleBinContents[file.Directory + "\\" + file.Name];
                return recyclerCategory;
            }

            foreach (string dir in RecycleBinFolders)
            {
                if (file.Directory.StartsWith(dir))
                {
                    return recyclerCategory;
                }
            }

            if (file.Directory.Contains(ProgramFiles)) return programsCategory;
            if (file.Directory.Contains(Windows)) return windowsCategory;

            if (extensionMap.ContainsKey(file.Extension))
            {
                return extensionMap[file.Extension];
            }
            else return otherCategory;
        }

        /// <summary>
        /// Returns null until the top-level message has been processed or after the data has been
        /// cleared.
        /// </summary>
        public DirectoryDetail GetRootFolderData()
        {
            lock (folderData)
            {
                // Root never has a trailing slash
                return folderData.ContainsKey(Drive.RootDirectory.FullName) ? folderData[Drive.RootDirectory.FullName] : null;
            }
        }

        /// <summary>
        /// Only empties the collections.
        /// </summary>
        public void Dispose()
        {
            categoryData.Clear();
            folderData.Clear();
            extensionMap.Clear();
            
        }

        /// <summary>
        /// Rebuilds the extension map and refreshes each CategoryData whose NameKey equals the
        /// definition's Name. Unlike InitCategories, Free space and Recycle Bin extensions are
        /// mapped here. The new map only affects files categorized after this call.
        /// </summary>
        public void ApplySettings(List<ICategoryInfo> categories)
        {
            extensionMap.Clear();

            foreach (var category in categories)
            {
                //Match ICategoryInfo to our CategoryData
                foreach (var data in categoryData)
                {
                    if (data.NameKey == category.Name)
                    {
                        data.ApplySettings(category);
                        if (data != windowsCategory  && data != programsCategory && data != otherCategory && data != unscannedCategory)
                        {
                            foreach (string ext in category.Extensions)
                            {
                                extensionMap[ext] = data;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discards all categories and folder totals, so results are empty until the next scan; the
        /// recycle bin lists are kept.
        /// </summary>
        public void ApplyCategoryChanges(List<ICategoryInfo> categories)
        {
            categoryData.Clear();
            folderData.Clear();
            extensionMap.Clear();

            //Re-init categories
            InitCategories(Drive, categories);
        }
    }
}
