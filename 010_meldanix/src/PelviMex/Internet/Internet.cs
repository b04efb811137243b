namespace PelviMex.Internet
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Web;

    using PelviMex.Actions;

    using meldanix.controllers;
    using meldanix.interfaces;

    using appupdatercommon.utilities;

    using log4net;

    using UuidToUrlResult = meldanix.controllers.TonopahController.UuidToUrlResult;

    /// <summary>
    /// Web access class.  Handles details of going out on the web
    /// </summary>
    class Internet : IInternet
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(Internet));

        // The prefix tag used to indicate that a download item is a proxy encoded URL
        private const string ProxyTag = "proxy://";

        /// <summary>
        /// Access and BackgroundDownloader are created once here; their setters are private and
        /// nothing else in the class reassigns them.
        /// </summary>
        public Internet()
        {
            this.Access = new Access();

            this.BackgroundDownloader = new BitsDownloader();
        }

        /// <summary>
        /// Returns null both when no add-on is loaded under the UUID and when the add-on yields no
        /// IUrlProxy; only the second case is logged.
        /// </summary>
        private static IUrlProxy GetSmartProxy(string smartProxyUuid)
        {
            var smartProxyProviderProvider = MainController.Instance.Core.AddOnLoader
                .GetLoadedAddOnById(new StringToIProcessUniqueIdentification(smartProxyUuid));

            if (smartProxyProviderProvider == null)
            {
                return null;
            }

            var proxyProvider = smartProxyProviderProvider.ProvideType<IUrlProxy>();
            if (proxyProvider == null)
            {
                Log.Error("Type provider found for proxy uuid, but it did not provide IUrlProxy; proxy uuid: " + smartProxyUuid);
            }

            return proxyProvider;
        }

        public static string ProxyUuidFromUrl(string mayBeAProxyUrl)
        {
            mayBeAProxyUrl = mayBeAProxyUrl.Trim();

            if (!mayBeAProxyUrl.StartsWith(ProxyTag))
            {
                return "";
            }

            return mayBeAProxyUrl.Substring(ProxyTag.Length, mayBeAProxyUrl.Length - ProxyTag.Length);
        }

        public string GetExecutableUrl(string mayBeAProxyUrl)
        {
            return GetExecutableUrl(mayBeAProxyUrl, null);
        }

        public string GetExecutableUrl(string mayBeAProxyUrl, Hashtable uiSubstitutions)
        {
            UrlResult result;
            return GetExecutableUrl(mayBeAProxyUrl, uiSubstitutions, out result);
        }

        public string GetExecutableUrl(string mayBeAProxyUrl, Hashtable uiSubstitutions, out UrlResult result)
        {
            // Null input and shutdown return null, while resolution failures further down return
            // an empty string; result carries the reason in each case.
            if (mayBeAProxyUrl == null)
            {
                Log.Debug("mayBeAProxyUrl must not be null");
                result = UrlResult.OtherError;
                return null;
            }

            mayBeAProxyUrl = mayBeAProxyUrl.Trim();

            if (!mayBeAProxyUrl.StartsWith(ProxyTag))
            {
                // Not a proxy URL, just return
                result = UrlResult.Success;
                return mayBeAProxyUrl;
            }

            string url = null;

            // Resolution is refused once exit has started, and this is reported as a network
            // error.
            if (MainController.Instance.ExitInitiated)
            {
                Log.Warn("Cannot resolve proxy URLs when the application is shutting down.  Returning null.");
                result = UrlResult.NetworkError;
                return null;
            }

            // If Tonopah is not yet initialized, wait a moment before requesting smart proxy info
            if (MainController.Instance.Tonopah == null)
            {
                Log.Debug("Tonopah Controller not initialized yet, waiting 1 second...");
                // Waits one second and does not check again. If Tonopah is still null, the
                // smart-proxy path can still succeed; otherwise the Tonopah branch below logs an
                // error and the result becomes NoContent.
                Thread.Sleep(1000);
            }

            // Check for smart proxy
            var proxyUuid = ProxyUuidFromUrl(mayBeAProxyUrl);
            // Errors from the smart proxy are only logged, so resolution falls through to Tonopah.
            try
            {
                var smartProxy = GetSmartProxy(proxyUuid);
                if (smartProxy != null)
                {
                    url = smartProxy.Url;
                }
            }
            catch (Exception x)
            {
                Log.Debug("An error occurred obtaining the smart proxy " + proxyUuid + ": " + x);
            }

            // Tonopah is asked only when the smart proxy gave no URL.
            if (string.IsNullOrEmpty(url))
            {
                UuidToUrlResultData resultData = null;
                try
                {
                    if (MainController.Instance.Tonopah != null)
                    {
                        resultData = MainController.Instance.Tonopah.UuidToUrl(proxyUuid);
                        url = resultData.url;
                    }
                    else
                    {
                        Log.Error("TonopahController has not yet been initialized!");
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex.ToString());
                    // A UuidToUrl call that throws is recorded as NoContent, which the check below
                    // reports as OtherError rather than reaching the later NoContent result.
                    resultData = new UuidToUrlResultData(null, UuidToUrlResult.NoContent, null);
                }

                if (string.IsNullOrEmpty(url))
                {
                    if (resultData != null)
                    {
                        // Cryptography, XML, schema and no-content failures mean the proxy
                        // response was unusable and map to OtherError, and a download error maps
                        // to NetworkError; any other result with an empty URL falls through to the
                        // NoContent return below.
                        if (resultData.result == UuidToUrlResult.CryptographyError ||
                            resultData.result == UuidToUrlResult.XmlError ||
                            resultData.result == UuidToUrlResult.NoContent ||
                            resultData.result == UuidToUrlResult.SchemaError)
                        {
                            result = UrlResult.OtherError;
                            Log.Error("PROXY FAILURE - Proxy validation failed: " + resultData.errors);
                            Log.Error("PROXY FAILURE -   Proxy used: " + mayBeAProxyUrl);
                            Log.Error("PROXY FAILURE -   Invalid content: " + resultData.result);
                            return "";
                        }

                        if (resultData.result == UuidToUrlResult.DownloadError)
                        {
                            Log.Error("PROXY FAILURE - Proxy download failed: " + resultData.errors);
                            Log.Error("PROXY FAILURE -   Proxy used: " + mayBeAProxyUrl);
                            // Network offline error
                            result = UrlResult.NetworkError;
                            return "";
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(url))
            {
                result = UrlResult.NoContent;
                Log.Error("PROXY FAILURE - Proxy download failed: No content was returned");
                Log.Error("PROXY FAILURE -   Proxy used: " + mayBeAProxyUrl);
                return "";
            }

            if (uiSubstitutions != null)
            {
                // Each "{key}" placeholder is replaced by the URL-encoded value, so key lang with
                // value "en us" turns "{lang}" into "en+us". Encoding also turns braces inside
                // values into %7b and %7d, so a value cannot create a placeholder for another key.
                foreach (DictionaryEntry entry in uiSubstitutions)
                {
                    string value = entry.Value.ToString();
                    value = HttpUtility.UrlEncode(value);
                    url = url.Replace("{" + entry.Key + "}", value);
                }
            }

            result = UrlResult.Success;

            // Placeholders with no matching key stay in the URL as literal braces.
            return url.Trim();
        }

        public string DownloadText(string url)
        {
            // The overloads without a timeout pass 0 for it; exceptions go to OnException for
            // logging, and what comes back on failure is up to DownloadUtility.
            return MainController.Instance.DownloadUtility.DownloadText(url, e => OnException(url, e), true, 0, 0);
        }

        public string DownloadText(string url, int timeout)
        {
            return MainController.Instance.DownloadUtility.DownloadText(url, e => OnException(url, e), true, timeout, 0);
        }

        public byte[] DownloadByteArray(string url)
        {
            return MainController.Instance.DownloadUtility.DownloadByteArray(url, e => OnException(url, e), true, 0, 0);
        }

        public byte[] DownloadByteArray(string url, int timeout)
        {
            return MainController.Instance.DownloadUtility.DownloadByteArray(url, e => OnException(url, e), true, timeout, 0);
        }

        private static void OnException(string url, Exception e)
        {
            Log.Error($"An error occurred when attempting to download from {url} {e}");
        }

        public IAccess Access { get; private set; }

        public IBackgroundDownloader BackgroundDownloader { get; private set; }

        public bool ValidateXml(string xml)
        {
            // Signature checking is handed to Tonopah; a document without a valid signature is
            // logged and rejected.
            var success = TonopahController.Instance.VerifyXmlSignature(xml);
            if (!success)
            {
                Log.Error("XML from file does not contain a valid signature");
                return false;
            }
            return true;
        }

        /// <summary>
        /// It also checks if xml have a root tag if no it sends false.
        /// </summary>
        public bool ValidateTargeting(string xml)
        {
            // A null XmlResolver stops LoadXml from fetching external DTDs or entities; malformed
            // XML makes LoadXml throw, and that exception is not caught here.
            var xmldoc = new System.Xml.XmlDocument { XmlResolver = null };
            xmldoc.LoadXml(xml);
            // Only a targeting element directly under a root element named Root is accepted; its
            // outer XML, tags included, is what Tonopah evaluates.
            var targeting = xmldoc.SelectSingleNode("/Root/targeting");
            if (targeting == null)
            {
                Log.Error("No targeting element found");
                return false;
            }
            var success = MainController.Instance.Tonopah.PerformPretargeting(targeting.OuterXml);
            Log.Debug("DriverScan XML Targeting for this system has returned " + success);
            return success;
        }
    }
}
