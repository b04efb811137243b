namespace PelviMex.Internet
{
    using BitsInterop;

    /// <summary>
    /// Downloads files in the background.
    /// </summary>
    public interface IBackgroundDownloader
    {
        bool IsEnabled { get; }
        string StartDownload(string url, string outFile, IBackgroundDownloaderCallback callback);
        string StartDownload(string url, string outFile, IBackgroundDownloaderCallback callback, bool highPriority);
        bool Cancel(string guid);
        bool Complete(string guid);
        BackgroundDownloaderJobProgress? GetDownloadProgress(string guid);
        void AddCallback(string guid, IBackgroundDownloaderCallback callback);
        bool SetJobPriority(string jobGuid, BitsJobPriority priority);
        BitsJobPriority? GetJobPriority(string jobGuid);
    }
}
