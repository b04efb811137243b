using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;

using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.interfaces;

namespace meldanix.helpers.Utilities
{
    public class GetWebPage
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(GetWebPage));

        // Default timeout so it doesn't hang in case of no connectivity.
        private static int defaultTimeout = 15000;
        /// <summary>
        /// Throws on any network error or an unknown encoding name; unlike Post, nothing is caught
        /// here.
        /// </summary>
        public static string Get(string url)
        {
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            req.Timeout = defaultTimeout;
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            return ReadResponse(req);
        }

        /// <summary>
        /// Reads the whole response body, decoded with the response's charset.
        /// </summary>
        private static string ReadResponse(HttpWebRequest req)
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            using (Stream stream = resp.GetResponseStream())
            {
                // A missing charset falls back to UTF-8 for decoding.
                string enc = resp.ContentType != null && resp.ContentType.IndexOf("charset", StringComparison.OrdinalIgnoreCase) >= 0 && resp.CharacterSet != null ? resp.CharacterSet.Trim() : "";
                if (enc.Length == 0)
                {
                    enc = "utf-8";
                }
                using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(enc)))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Never throws: any failure is logged and null is returned, so callers can tell it from a
        /// real reply.
        /// </summary>
        public static string Post(string url, string data)
        {            
            try
            {
                ASCIIEncoding encoding = new ASCIIEncoding();
                // ASCII encoding turns any non-ASCII character in the data into '?'.
                byte[] postBits = encoding.GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
                req.Timeout = defaultTimeout;
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = postBits.Length;
                Stream post = req.GetRequestStream();
                post.Write(postBits, 0, postBits.Length);
                post.Close();

                return ReadResponse(req);
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
                return null;
            }
        }

        /// <summary>
        /// Builds "k1=v1&amp;k2=v2" in dictionary order without URL-encoding keys or values; a
        /// value holding '&amp;' or '=' would split into extra fields.
        /// </summary>
        public static string Post(string url, Dictionary<string, string> postData)
        {
            // Attach input data
            StringBuilder sb = new StringBuilder();
            foreach (string key in postData.Keys)
            {

                // Add separator.
                if (sb.Length > 0)
                {
                    sb.Append("&");
                }

                // Add the current answer.
                sb.Append(key);
                sb.Append("=");
                sb.Append(postData[key] == null ? "n/a" : postData[key]);
            }

            // Kick off the POST.
            return Post(url, sb.ToString());
        }
    }
}
