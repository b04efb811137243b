// Stand-in for the native library "libDiskScanner" (not this program's code): scans the folders of a
// drive on a background thread. Observers receive first the drive's record (key 0: the files at its
// root and its folders), then one record per top-level folder with the tree under it (keys 1..n),
// then the end marker (key -1); progress observers receive "DIR:" + each folder scanned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace libDiskScanner
{
    public class FileTime
    {
        public int m_year;
        public int m_month;
        public int m_day;
        public int m_hour;
        public int m_minute;

        internal FileTime(DateTime t)
        {
            m_year = t.Year;
            m_month = t.Month;
            m_day = t.Day;
            m_hour = t.Hour;
            m_minute = t.Minute;
        }
    }

    public class FileAttribute
    {
        private readonly string name;
        public long m_fileSize;
        public FileTime m_ftLastAccess;

        internal FileAttribute(FileInfo file)
        {
            name = file.Name;
            m_fileSize = file.Length;
            m_ftLastAccess = new FileTime(file.LastAccessTime);
        }

        public string GetFileName()
        {
            return name;
        }
    }

    public class FileAttributeArray
    {
        internal readonly List<FileAttribute> Items = new List<FileAttribute>();

        public long Length()
        {
            return Items.Count;
        }

        public FileAttribute GetAt(uint i)
        {
            return Items[(int)i];
        }
    }

    public class FolderArray
    {
        internal readonly List<FolderData> Items = new List<FolderData>();

        public long Length()
        {
            return Items.Count;
        }

        public FolderData GetAt(uint i)
        {
            return Items[(int)i];
        }
    }

    public class FolderData
    {
        private readonly string name;
        public long m_totalFileSizeUnderMe;
        public long m_totalFileCountUnderMe;
        /// <summary>Reported as twice the folders under this one plus one, as the scanner always counted.</summary>
        public long m_totalDirectoriesUnderMe = 1;
        public FileAttributeArray m_fileArray = new FileAttributeArray();
        public FolderArray m_folderArray = new FolderArray();

        internal FolderData(string name)
        {
            this.name = name;
        }

        public string GetDirectoryName()
        {
            return name;
        }
    }

    public class DiskScannerObserverData : IDisposable
    {
        private readonly string driveLetter;
        private bool memOwn;
        public int m_key;
        public long m_FileCount;
        public long m_FileSize;
        public FolderData m_Directory;
        public FileAttributeArray m_DriveFileArray = new FileAttributeArray();

        internal DiskScannerObserverData(string driveLetter, int key, FolderData directory)
        {
            this.driveLetter = driveLetter;
            m_key = key;
            m_Directory = directory;
        }

        public string GetDriveLetter()
        {
            return driveLetter;
        }

        public void setMemOwn(bool own)
        {
            memOwn = own;
        }

        /// <summary>Releases the scanned tree when this record owns it.</summary>
        public void Dispose()
        {
            if (memOwn)
            {
                m_Directory = null;
                m_DriveFileArray = null;
            }
        }
    }

    public class ProgressObserverData
    {
        private readonly string update;

        internal ProgressObserverData(string update)
        {
            this.update = update;
        }

        public string GetUpdate()
        {
            return update;
        }
    }

    public class NamedDiskScannerObserver
    {
        public virtual void ReceiveData(DiskScannerObserverData data)
        {
        }
    }

    public class NamedProgresssObserver
    {
        public virtual void ReceiveData(ProgressObserverData data)
        {
        }
    }

    public class DiskScanner
    {
        private readonly List<NamedDiskScannerObserver> observers = new List<NamedDiskScannerObserver>();
        private readonly List<NamedProgresssObserver> progressObservers = new List<NamedProgresssObserver>();
        private Thread scan;
        private bool scanIsCache;
        private volatile bool stop;

        public void Add(NamedDiskScannerObserver observer)
        {
            observers.Add(observer);
        }

        public void AddProgress(NamedProgresssObserver observer)
        {
            progressObservers.Add(observer);
        }

        /// <summary>Starts scanning the drive (such as "C:"), after stopping a scan still running.</summary>
        public void ScanDrive(string driveLetter, bool cacheOnly)
        {
            Stop();
            stop = false;
            scanIsCache = cacheOnly;
            scan = new Thread(() => Scan(driveLetter)) { IsBackground = true, Name = "DiskScanner " + driveLetter };
            scan.Start();
        }

        public void Stop()
        {
            Thread running = scan;
            if (running != null)
            {
                stop = true;
                running.Join();
                scan = null;
            }
        }

        public void StopCaching()
        {
            if (scanIsCache)
            {
                Stop();
            }
        }

        private void Send(DiskScannerObserverData data)
        {
            observers.ForEach(o => o.ReceiveData(data));
        }

        private void Scan(string driveLetter)
        {
            DirectoryInfo root = new DirectoryInfo(driveLetter + Path.DirectorySeparatorChar);
            if (root.Exists)
            {
                FolderData top = new FolderData(driveLetter);
                DiskScannerObserverData drive = new DiskScannerObserverData(driveLetter, 0, top);
                drive.m_DriveFileArray.Items.AddRange(Files(root));
                drive.m_FileCount = drive.m_DriveFileArray.Items.Count;
                drive.m_FileSize = drive.m_DriveFileArray.Items.Sum(f => f.m_fileSize);
                DirectoryInfo[] folders = Folders(root);
                top.m_folderArray.Items.AddRange(folders.Select(f => new FolderData(f.Name)));
                Send(drive);
                for (int i = 0; i < folders.Length && !stop; i++)
                {
                    FolderData folder = Tree(folders[i]);
                    if (!stop)
                    {
                        Send(new DiskScannerObserverData(driveLetter, i + 1, folder));
                    }
                }
            }
            if (!stop)
            {
                Send(new DiskScannerObserverData(driveLetter, -1, null));
            }
        }

        private FolderData Tree(DirectoryInfo directory)
        {
            progressObservers.ForEach(o => o.ReceiveData(new ProgressObserverData("DIR:" + directory.FullName)));
            FolderData folder = new FolderData(directory.Name);
            folder.m_fileArray.Items.AddRange(Files(directory));
            folder.m_totalFileCountUnderMe = folder.m_fileArray.Items.Count;
            folder.m_totalFileSizeUnderMe = folder.m_fileArray.Items.Sum(f => f.m_fileSize);
            foreach (DirectoryInfo sub in Folders(directory))
            {
                if (stop)
                {
                    break;
                }
                FolderData child = Tree(sub);
                folder.m_folderArray.Items.Add(child);
                folder.m_totalFileCountUnderMe += child.m_totalFileCountUnderMe;
                folder.m_totalFileSizeUnderMe += child.m_totalFileSizeUnderMe;
                folder.m_totalDirectoriesUnderMe += child.m_totalDirectoriesUnderMe + 1;
            }
            return folder;
        }

        private static FileAttribute[] Files(DirectoryInfo directory)
        {
            try
            {
                return directory.GetFiles().Select(f => new FileAttribute(f)).ToArray();
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                return new FileAttribute[0];
            }
        }

        /// <summary>The folders of a directory, without links to other places.</summary>
        private static DirectoryInfo[] Folders(DirectoryInfo directory)
        {
            try
            {
                return directory.GetDirectories().Where(d => (d.Attributes & FileAttributes.ReparsePoint) == 0).ToArray();
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                return new DirectoryInfo[0];
            }
        }
    }
}
