using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace meldanix.views.pages.home
{
    /// <summary>
    /// Scans one drive on a background thread, summing the file count and size per file
    /// extension. OnScanStopped is raised on the thread that started
    /// the scan once the scan ends or is stopped.
    /// </summary>
    public class DriveStatistics
    {
        public class DirectoryDetail
        {
            public long treefilesize;
            public long treefilecount;
        }

        public delegate void ScanStoppedHandler();
        public event ScanStoppedHandler OnScanStopped;

        public DriveInfo Driveinfo { get; private set; }
        public Dictionary<string, long> TreefilecountByExtensionCategory { get; private set; }
        public Dictionary<string, long> TreefilesizeByExtensionCategory { get; private set; }

        private volatile bool stopRequested;
        private readonly object locker = new object();

        public DriveStatistics(DriveInfo driveInfo)
        {
            Driveinfo = driveInfo;
            TreefilecountByExtensionCategory = new Dictionary<string, long>();
            TreefilesizeByExtensionCategory = new Dictionary<string, long>();
        }

        public void StartScan()
        {
            SynchronizationContext starter = SynchronizationContext.Current;
            Thread scanThread = new Thread(() =>
            {
                Scan(Driveinfo.RootDirectory);
                if (OnScanStopped != null)
                {
                    if (starter != null)
                    {
                        starter.Post(state => { if (OnScanStopped != null) OnScanStopped(); }, null);
                    }
                    else
                    {
                        OnScanStopped();
                    }
                }
            });
            scanThread.IsBackground = true;
            scanThread.Start();
        }

        public void StopScan()
        {
            stopRequested = true;
        }

        /// <summary>
        /// Directories that cannot be read count as empty.
        /// </summary>
        private DirectoryDetail Scan(DirectoryInfo directory)
        {
            DirectoryDetail detail = new DirectoryDetail();
            try
            {
                foreach (FileInfo file in directory.GetFiles())
                {
                    if (stopRequested)
                    {
                        return detail;
                    }
                    string extension = file.Extension.ToLower();
                    lock (locker)
                    {
                        long count;
                        long size;
                        TreefilecountByExtensionCategory.TryGetValue(extension, out count);
                        TreefilesizeByExtensionCategory.TryGetValue(extension, out size);
                        TreefilecountByExtensionCategory[extension] = count + 1;
                        TreefilesizeByExtensionCategory[extension] = size + file.Length;
                        detail.treefilecount++;
                        detail.treefilesize += file.Length;
                    }
                }
                foreach (DirectoryInfo subdirectory in directory.GetDirectories())
                {
                    if (stopRequested)
                    {
                        return detail;
                    }
                    DirectoryDetail subdetail = Scan(subdirectory);
                    lock (locker)
                    {
                        detail.treefilecount += subdetail.treefilecount;
                        detail.treefilesize += subdetail.treefilesize;
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
            return detail;
        }
    }
}
