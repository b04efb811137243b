using System.Collections.Generic;
using meldanix.helpers.Utilities;
using meldanix.tonopah.tracking;

namespace meldanix.models.scriptlet.actions
{
    /// <summary>
    /// Sends tracking data: the query values are those UrlAppender knows, the requests go out
    /// through the WebRequestManager.
    /// </summary>
    public static class DataUploadManager
    {
        public static string AppendDataToUrl(string url, List<string> getVariables)
        {
            return UrlAppender.AppendDataToUrl(url, getVariables);
        }

        public static void SendData(string url)
        {
            WebRequestManager.Instance.SendData(url);
        }
    }
}
