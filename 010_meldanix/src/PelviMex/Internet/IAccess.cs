using System;
using meldanix.interfaces;

namespace PelviMex.Internet
{
    /// <summary>
    /// What the user allows the program to download and upload.
    /// </summary>
    public interface IAccess
    {
        InternetAccessDownloadLevel DownloadLevelAllowed { get; set; }
        InternetAccessUploadLevel UploadLevelAllowed { get; set; }
        void SetOptInToDownloads(InternetAccessDownloadLevel level, AccessChangeSource reason);
        void SetOptInToUploads(InternetAccessUploadLevel level, AccessChangeSource reason);
        bool IsConnected { get; }
        void SubscribeConnectionChecking(PelviMex.ExecuteOperationDelegate onChange);
        void UnsubscribeConnectionChecking(PelviMex.ExecuteOperationDelegate onChange);
        bool? DownloadMarketingContent { get; set; }
        bool? DownloadSupportContent { get; set; }
        bool? UploadSerialNumber { get; set; }
        event PelviMex.ExecuteOperationDelegate DownloadLevelChanged;
        event PelviMex.ExecuteOperationDelegate UploadLevelChanged;
        void IsAllowedChanged();
        void RegisterSupportDownloadEnabledObserver(PelviMex.ExecuteOperationDelegate onChange);
        void RegisterIsAllowedObserver(PelviMex.ExecuteOperationDelegate onChange);
        void RegisterMarketingDownloadEnabledObserver(PelviMex.ExecuteOperationDelegate onChange);
        bool? UploadMarketingContent { get; set; }
    }
}
