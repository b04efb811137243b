using System.Collections;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using PelviMex.Actions;
using meldanix.controllers;
using meldanix.interfaces;
using appupdatercommon.utilities;
using log4net;
using UuidToUrlResult = meldanix.controllers.TonopahController.UuidToUrlResult;

namespace PelviMex.Internet
{
    /// <summary>
    /// Internet access for the add-ons: proxy urls, downloads, access levels.
    /// </summary>
    public interface IInternet
    {
        string GetExecutableUrl(string mayBeAProxyUrl);
        string GetExecutableUrl(string mayBeAProxyUrl, Hashtable uiSubstitutions);
        string GetExecutableUrl(string mayBeAProxyUrl, Hashtable uiSubstitutions, out UrlResult result);
        string DownloadText(string url);
        string DownloadText(string url, int timeout);
        IAccess Access { get; }
        IBackgroundDownloader BackgroundDownloader { get; }
        bool ValidateXml(string xml);
        bool ValidateTargeting(string xml);
    }
}
