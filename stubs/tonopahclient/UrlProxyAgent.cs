// Stand-in for the native library "tonopahclient"'s content lookup (not this program's code):
// DownloadManager fetches text over HTTP; UrlProxyAgent asks the proxy URL (from settings) for the
// signed map of content ids to URLs (<proxy><match uuid="..." url="..."/><default url="..."/></proxy>),
// checks its signature and answers the URL of an id, filling {name} in it from the property provider;
// lastResult gives the numeric code of the last lookup.
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using meldanix;

namespace tonopahclient
{
    public class ICustomPropertyProvider
    {
        public virtual void getProperty(string key, MeldanixStringReference value)
        {
        }
    }

    public class DownloadManager
    {
        private class TimedWebClient : WebClient
        {
            public int Timeout;

            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest request = base.GetWebRequest(address);
                request.Timeout = Timeout;
                return request;
            }
        }

        /// <summary>The text at url, or "" when it cannot be had within timeout milliseconds.</summary>
        public string downloadToString(string url, uint timeout)
        {
            try
            {
                using (TimedWebClient client = new TimedWebClient { Timeout = (int)timeout })
                {
                    return client.DownloadString(url);
                }
            }
            catch (Exception e) when (e is WebException || e is ArgumentException || e is NotSupportedException)
            {
                return "";
            }
        }
    }

    public class UrlProxyAgent
    {
        private const int Success = 1, DownloadError = 2, NoContent = 3, CryptographyError = 4;
        private const int XmlError = 1005, SchemaError = 1006, NoMatchNoDefault = 1007, DefaultMatch = 1008;
        private readonly string proxyUrl;
        private readonly ICustomPropertyProvider properties;
        private int result;
        private string errors = "";

        public UrlProxyAgent(string proxyUrl, ICustomPropertyProvider properties)
        {
            this.proxyUrl = proxyUrl;
            this.properties = properties;
        }

        public int lastResult()
        {
            return result;
        }

        public string getErrors()
        {
            return errors;
        }

        private string Fail(int code, string error)
        {
            result = code;
            errors = error;
            return null;
        }

        public string UuidToUrl(CryptographicValidationUtility crypto, string uuid)
        {
            errors = "";
            if (string.IsNullOrEmpty(proxyUrl))
            {
                return Fail(DownloadError, "No proxy url.");
            }
            string xml;
            try
            {
                using (WebClient client = new WebClient())
                {
                    xml = client.DownloadString(proxyUrl + (proxyUrl.Contains("?") ? "&" : "?") + "uuid=" + Uri.EscapeDataString(uuid ?? ""));
                }
            }
            catch (Exception e) when (e is WebException || e is ArgumentException || e is NotSupportedException)
            {
                return Fail(DownloadError, e.Message);
            }
            if (string.IsNullOrEmpty(xml))
            {
                return Fail(NoContent, "The proxy answered nothing.");
            }
            if (!crypto.VerifyXmlSignature(xml))
            {
                return Fail(CryptographyError, crypto.getErrors());
            }
            XElement root;
            try
            {
                root = XElement.Parse(xml);
            }
            catch (XmlException e)
            {
                return Fail(XmlError, e.Message);
            }
            if (root.Name.LocalName != "proxy")
            {
                return Fail(SchemaError, "The proxy answer is no <proxy> document.");
            }
            string url = root.Elements("match").Where(m => (string)m.Attribute("uuid") == uuid).Select(m => (string)m.Attribute("url")).FirstOrDefault();
            result = Success;
            if (url == null)
            {
                url = root.Elements("default").Select(m => (string)m.Attribute("url")).FirstOrDefault();
                if (url == null)
                {
                    return Fail(NoMatchNoDefault, "No url for " + uuid + ".");
                }
                result = DefaultMatch;
            }
            return Regex.Replace(url, @"\{(\w+)\}", m =>
            {
                MeldanixStringReference value = new MeldanixStringReference();
                properties.getProperty(m.Groups[1].Value, value);
                return Uri.EscapeDataString(value.toString());
            });
        }
    }
}
