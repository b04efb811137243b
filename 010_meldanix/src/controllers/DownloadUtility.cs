using System;
using System.IO;
using System.Net;
using System.Text;
using meldanix.interfaces;

namespace meldanix.controllers
{
    /// <summary>
    /// Downloads a URL as text, as bytes or through a caller's parser. A failure is handed to the
    /// caller's error handler (when one is given) and gives null; a timeout of 0 keeps the
    /// default, and retries are extra attempts after a failure.
    /// </summary>
    public class DownloadUtility
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DownloadUtility));

        public string DownloadText(string url, Action<Exception> onError)
        {
            return DownloadText(url, onError, true);
        }

        public string DownloadText(string url, Action<Exception> onError, bool useProxy)
        {
            return DownloadText(url, onError, useProxy, 0, 0);
        }

        public string DownloadText(string url, Action<Exception> onError, bool useProxy, int timeout, int retries)
        {
            return Download(url, ReadText, onError, useProxy, timeout, retries);
        }

        public byte[] DownloadByteArray(string url, Action<Exception> onError, bool useProxy, int timeout, int retries)
        {
            return Download(url, ReadBytes, onError, useProxy, timeout, retries);
        }

        public T Download<T>(string url, Func<HttpWebResponse, T> parser, Action<Exception> onError, bool useProxy)
        {
            return Download(url, parser, onError, useProxy, 0, 0);
        }

        public T Download<T>(string url, Func<HttpWebResponse, T> parser, Action<Exception> onError, bool useProxy, int timeout, int retries)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Proxy = useProxy ? WebRequest.DefaultWebProxy : null;
                    if (timeout > 0)
                    {
                        request.Timeout = timeout;
                    }
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        return parser(response);
                    }
                }
                catch (Exception e)
                {
                    LOG.Warn("Download of " + url + " failed: " + e.Message);
                    if (attempt < retries)
                    {
                        continue;
                    }
                    if (onError != null)
                    {
                        onError(e);
                    }
                    return default(T);
                }
            }
        }

        private static string ReadText(HttpWebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static byte[] ReadBytes(HttpWebResponse response)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
