/*
 * Declares the Windows Background Intelligent Transfer Service COM types for managed use: enums
 * whose numbers match the native constants, and IUnknown-based interfaces that the runtime binds
 * by Guid. Work starts at IBackgroundCopyManager, which creates, reopens or enumerates jobs. A job
 * takes files and settings and hands out file enumerators, error objects and progress. A managed
 * callback set on the job is called back on transfer, error or modification. No method uses
 * PreserveSig, so a failing HRESULT arrives as an exception and success codes are discarded.
 */
using System;
using System.Runtime.InteropServices;
using PelviMex.Internet;

namespace BitsInterop
{
    /// <summary>
    /// Values pass straight through as the native context code, so each number must stay as it is;
    /// GetError on the error object returns one of them.
    /// </summary>
    public enum BitsErrorContext
    {
        None = 0,
        Unknown = 1,
        QueueManager = 2,
        QueueManagerNotification = 3,
        LocalFile = 4,
        RemoteFile = 5,
        GeneralTransport = 6
    }

    public enum BitsJobProxyUsage
    {
        Preconfigured = 0,
        NoProxy = 1,
        ProxyOverride = 2
    }

    /// <summary>
    /// The job state numbers match the native ones and arrive through GetState, so renumbering or
    /// reordering would misreport states; for example, 6 must stay Transferred.
    /// </summary>
    public enum BitsJobState
    {
        Queued = 0,
        Connecting = 1,
        Transferring = 2,
        Suspended = 3,
        Error = 4,
        TransientError = 5,
        Transferred = 6,
        Acknowledged = 7,
        Canceled = 8
    }

    public enum BitsJobType
    {
        Download = 0,
        Upload = 1,
        UploadReply = 2
    }

    /// <summary>
    /// Managed code implements this interface and hands it to SetNotifyInterface, and the service
    /// then calls these three methods, so their order and signatures must match the native
    /// interface exactly.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22")]
    internal interface IBackgroundCopyCallback
    {
        void JobTransferred([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob);

        void JobError([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob,
            [MarshalAs(UnmanagedType.Interface)] IBackgroundCopyError pError);

        void JobModification([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob, int dwReserved);
    }

    [ComImport]
    [Guid("19C613A0-FCB8-4F28-81AE-897C3D078F81")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyError
    {
        /// <summary>
        /// The code is marshaled as an HRESULT, which the manager's GetErrorDescription can turn
        /// into text.
        /// </summary>
        void GetError(out BitsErrorContext pContext, [MarshalAs(UnmanagedType.Error)] out int pCode);

        void GetFile([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyFile pVal);

        /// <summary>
        /// languageId selects the language of the returned text; the marshaler copies each out
        /// string into a managed string and frees the native buffer.
        /// </summary>
        void GetErrorDescription(uint languageId, [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);

        void GetErrorContextDescription(uint languageId, [MarshalAs(UnmanagedType.LPWStr)] out string pContextDescription);

        void GetProtocol([MarshalAs(UnmanagedType.LPWStr)] out string pProtocol);
    }

    [ComImport]
    [Guid("01B7BD23-FB88-4A77-8490-5891D3E4653A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyFile
    {
        void GetRemoteName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void GetLocalName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void GetProgress(out BackgroundDownloaderJobProgress pVal);
    }

    /// <summary>
    /// With InterfaceIsIUnknown the methods bind by slot position, so members must stay in this
    /// exact order; inserting or moving one would call the wrong native method.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("37668D37-507E-4160-9316-26306D150B12")]
    internal interface IBackgroundCopyJob
    {
        /// <summary>
        /// cFileCount tells the native side how many entries to read from pFileSet, so it must not
        /// exceed the array length; for example, a 3-element array is passed with 3.
        /// </summary>
        void AddFileSet(uint cFileCount, [MarshalAs(UnmanagedType.LPArray)] BgFileInfo[] pFileSet);

        void AddFile([MarshalAs(UnmanagedType.LPWStr)] string remoteUrl, [MarshalAs(UnmanagedType.LPWStr)] string localName);

        void EnumFiles([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles pEnum);

        void Suspend();

        void Resume();

        void Cancel();

        void Complete();

        void GetId(out Guid pVal);

        void GetType(out BitsJobType pVal);

        void GetProgress(out BackgroundDownloaderJobProgress pVal);

        void GetTimes(out BgJobTimes pVal);

        void GetState(out BitsJobState pVal);

        void GetError([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyError ppError);

        void GetOwner([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDisplayName([MarshalAs(UnmanagedType.LPWStr)] string val);

        void GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string val);

        void GetDescription([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetPriority(BitsJobPriority val);

        void GetPriority(out BitsJobPriority pVal);

        void SetNotifyFlags(BgNotifyFlags val);

        void GetNotifyFlags(out BgNotifyFlags pVal);

        /// <summary>
        /// Passing a managed IBackgroundCopyCallback lets the service call into this process for
        /// the events selected through SetNotifyFlags.
        /// </summary>
        void SetNotifyInterface([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyCallback val);

        void GetNotifyInterface([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyCallback pVal);

        void SetMinimumRetryDelay(uint seconds);

        void GetMinimumRetryDelay(out uint seconds);

        void SetNoProgressTimeout(uint seconds);

        void GetNoProgressTimeout(out uint seconds);

        void GetErrorCount(out uint errors);

        void SetProxySettings(BitsJobProxyUsage proxyUsage, [MarshalAs(UnmanagedType.LPWStr)] string proxyList,
            [MarshalAs(UnmanagedType.LPWStr)] string proxyBypassList);

        void GetProxySettings(out BitsJobProxyUsage pProxyUsage, [MarshalAs(UnmanagedType.LPWStr)] out string pProxyList,
            [MarshalAs(UnmanagedType.LPWStr)] out string pProxyBypassList);

        void TakeOwnership();
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C")]
    internal interface IBackgroundCopyManager
    {
        /// <summary>
        /// CreateJob returns both the new job's Guid and its interface, and that Guid can later go
        /// to GetJob to reopen the same job.
        /// </summary>
        void CreateJob([MarshalAs(UnmanagedType.LPWStr)] string displayName, BitsJobType type, out Guid pJobId,
            [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);

        /// <summary>
        /// jobId is passed by ref because the native signature takes a pointer to the Guid.
        /// </summary>
        void GetJob(ref Guid jobId, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);

        void EnumJobs(uint dwFlags, [MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyJobs ppenum);

        void GetErrorDescription([MarshalAs(UnmanagedType.Error)] int hResult, uint languageId,
            [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CA51E165-C365-424C-8D41-24AAA4FF3C40")]
    internal interface IEnumBackgroundCopyFiles
    {
        /// <summary>
        /// Only one output slot is marshaled, so request one element per call; at the end the call
        /// returns a success code that does not throw, and pceltFetched comes back as 0.
        /// </summary>
        void Next(uint celt, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyFile rgelt, out uint pceltFetched);

        void Skip(uint celt);

        void Reset();

        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles ppenum);

        void GetCount(out uint puCount);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1AF4F612-3B71-466F-8F58-7B6F73AC57AD")]
    internal interface IEnumBackgroundCopyJobs
    {
        void Next(uint celt, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob rgelt, out uint pceltFetched);

        void Skip(uint celt);

        void Reset();

        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyJobs ppenum);

        void GetCount(out uint puCount);
    }
}
