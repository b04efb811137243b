using PelviMex;
using PelviMex.Internet;

namespace meldanix.models.properties
{
    /// <summary>
    /// The user's choice to let the program download its content from the internet.
    /// </summary>
    public static class InternetAccess
    {
        public static bool IsAllowed
        {
            get { return Core.Instance.Internet.Access.DownloadLevelAllowed == InternetAccessDownloadLevel.PelviMexContent; }
            set
            {
                Core.Instance.Internet.Access.SetOptInToDownloads(value ? InternetAccessDownloadLevel.PelviMexContent : InternetAccessDownloadLevel.None, AccessChangeSource.UserNormal);
            }
        }
    }
}
