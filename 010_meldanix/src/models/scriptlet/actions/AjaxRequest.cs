using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using meldanix.interfaces;
using meldanix.models.scriptlet.external;

namespace meldanix.models.scriptlet.actions
{
    /// <summary>
    /// An HTTP GET run in the background, answering through one of its two delegates. A cached
    /// request also keeps the response in a file of the Ajax cache directory.
    /// </summary>
    public class AjaxRequest
    {
        public delegate void AjaxResponseDelegate(string response, HttpStatusCode status);

        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(AjaxRequest));
        private readonly string url_;
        private readonly bool cacheResponse_;
        private AjaxResponseDelegate onSuccess_;
        private AjaxResponseDelegate onFailure_;

        public AjaxRequest(string url, bool cacheResponse)
        {
            url_ = url;
            cacheResponse_ = cacheResponse;
        }

        public AjaxRequest(string url, AjaxResponseDelegate onSuccess, AjaxResponseDelegate onFailure, bool cacheResponse)
            : this(url, cacheResponse)
        {
            SetResponses(onSuccess, onFailure);
        }

        /// <summary>
        /// The file holding the response of a cached request once it has succeeded.
        /// </summary>
        public string ResponseCacheLocation { get; private set; }

        public void SetResponses(AjaxResponseDelegate onSuccess, AjaxResponseDelegate onFailure)
        {
            onSuccess_ = onSuccess;
            onFailure_ = onFailure;
        }

        public void Run()
        {
            ThreadPool.QueueUserWorkItem(delegate { Request(); });
        }

        private void Request()
        {
            string response = "";
            HttpStatusCode status = 0;
            try
            {
                using (HttpWebResponse webResponse = (HttpWebResponse)WebRequest.Create(url_).GetResponse())
                using (MemoryStream content = new MemoryStream())
                {
                    webResponse.GetResponseStream().CopyTo(content);
                    status = webResponse.StatusCode;
                    byte[] bytes = content.ToArray();
                    response = Encoding.UTF8.GetString(bytes);
                    if (cacheResponse_)
                    {
                        string file = Path.Combine(TonopahConstantsStorage.Get.AjaxCacheDirectory, CacheName());
                        File.WriteAllBytes(file, bytes);
                        ResponseCacheLocation = file;
                    }
                }
            }
            catch (Exception e)
            {
                WebException webException = e as WebException;
                if (webException != null && webException.Response is HttpWebResponse)
                {
                    status = ((HttpWebResponse)webException.Response).StatusCode;
                }
                LOG.Error("Request for " + url_ + " failed: " + e.Message);
                if (onFailure_ != null)
                {
                    onFailure_(response, status);
                }
                return;
            }
            if (onSuccess_ != null)
            {
                onSuccess_(response, status);
            }
        }

        private string CacheName()
        {
            using (SHA1 sha = SHA1.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(url_))).Replace("-", "");
            }
        }
    }
}
