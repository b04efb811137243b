using System;
using System.Runtime.InteropServices;

namespace BitsInterop
{
    /// <summary>
    /// BITS job priorities (BG_JOB_PRIORITY); the numbers are the native ones.
    /// </summary>
    public enum BitsJobPriority
    {
        Foreground = 0,
        High = 1,
        Normal = 2,
        Low = 3
    }

    /// <summary>
    /// BITS notification flags (BG_NOTIFY_*).
    /// </summary>
    [Flags]
    public enum BgNotifyFlags
    {
        JobTransferred = 1,
        JobError = 2,
        Disable = 4,
        JobModification = 8
    }

    /// <summary>
    /// BG_JOB_TIMES: creation, modification and transfer completion times of a job.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct BgJobTimes
    {
        public System.Runtime.InteropServices.ComTypes.FILETIME CreationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ModificationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME TransferCompletionTime;
    }

    /// <summary>
    /// BG_FILE_INFO: the remote and local name of one file of a job.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct BgFileInfo
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string RemoteName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LocalName;
    }
}

namespace PelviMex.Internet
{
    /// <summary>
    /// BG_JOB_PROGRESS: bytes and files of a background download, total and transferred.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BackgroundDownloaderJobProgress
    {
        public ulong BytesTotal;
        public ulong BytesTransferred;
        public uint FilesTotal;
        public uint FilesTransferred;
    }

    /// <summary>
    /// Told when a background download ends.
    /// </summary>
    public interface IBackgroundDownloaderCallback
    {
        void OnDownloadComplete();

        void OnDownloadError();
    }
}

namespace BitsInterop
{
    /// <summary>
    /// The BITS service's manager as created with new (coclass BackgroundCopyManager).
    /// </summary>
    [ComImport]
    [Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C")]
    [CoClass(typeof(BackgroundCopyManagerClass))]
    internal interface BackgroundCopyManager : IBackgroundCopyManager
    {
    }

    [ComImport]
    [Guid("4991D34B-80A1-4291-83B6-3328366B9097")]
    internal class BackgroundCopyManagerClass
    {
    }
}
