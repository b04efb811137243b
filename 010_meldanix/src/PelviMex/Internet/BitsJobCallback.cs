/*
 * Adapts the application's IBackgroundDownloaderCallback to the BITS IBackgroundCopyCallback COM
 * interface. A finished transfer calls OnDownloadComplete. An error is logged with its context,
 * code and description and then reported through OnDownloadError. Job modifications are only
 * logged.
 */
using BitsInterop;
using meldanix.interfaces;

namespace PelviMex.Internet
{
    internal class BitsJobCallback : IBackgroundCopyCallback
    {
        private readonly IBackgroundDownloaderCallback imp;

        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(BitsJobCallback));

        public BitsJobCallback(IBackgroundDownloaderCallback imp)
        {
            this.imp = imp;
        }

        public void JobTransferred(IBackgroundCopyJob pJob)
        {
            Log.Debug("The BITS download has completed.");
            imp.OnDownloadComplete();
        }

        public void JobError(IBackgroundCopyJob job, IBackgroundCopyError error)
        {
            // BITS may pass no error object; the wrapped callback is told about the error in both
            // branches.
            if (error != null)
            {
                int errorCode;
                BitsErrorContext errorContext;
                error.GetError(out errorContext, out errorCode);
                string errorDescription;
                error.GetErrorDescription(0, out errorDescription);
                Log.Error($"An error occurred during the download: {errorContext}, {errorCode}, {errorDescription ?? "null"}");
            }
            else
            {
                Log.Error("An unknown error occurred during the download.");
            }
            imp.OnDownloadError();
        }

        public void JobModification(IBackgroundCopyJob pJob, int dwReserved)
        {
            Log.Debug("A job modification occurred.");
        }
    }
}
