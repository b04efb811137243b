using System.Collections.Generic;
using System.Net;

namespace meldanix.controllers.actions.utility
{
    /// <summary>
    /// The installer downloads still running in the background; the shutdown sequence stops them
    /// before the engine is closed.
    /// </summary>
    public static class DownloadInstallerAction
    {
        private static readonly List<WebClient> downloads = new List<WebClient>();

        public static void StopBackgroundWork()
        {
            lock (downloads)
            {
                foreach (WebClient download in downloads)
                {
                    download.CancelAsync();
                }
                downloads.Clear();
            }
        }
    }
}
