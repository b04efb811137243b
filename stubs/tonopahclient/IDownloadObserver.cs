// Stand-in for the native library "tonopahclient"'s download observer director (not this program's
// code): TonopahClient.downloadFile reports its progress to handleProgress; a non-zero answer stops
// the download.
using System;
using System.Runtime.InteropServices;

namespace tonopahclient
{
    public class IDownloadObserver
    {
        private readonly IntPtr handle;

        public IDownloadObserver()
        {
            handle = meldanix.SwigHandles.New(this);
        }

        ~IDownloadObserver()
        {
            meldanix.SwigHandles.Delete(handle);
        }

        internal static HandleRef getCPtr(IDownloadObserver obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : new HandleRef(obj, obj.handle);
        }

        public virtual int handleProgress(double totalBytes, double downloadedBytes)
        {
            return 0;
        }
    }
}
