/*
 * Fetches remote resources over HTTP: raw bytes for zip packages, and signed XML manifests. Both
 * methods bypass the HTTP cache, request gzip or deflate encoding, and share a static request
 * counter that periodically recycles the connection. The XML path accepts only XML content types
 * and parses without an external resolver. It then finds the named root element and its uuid, and
 * returns the document only after CodeSigningHelper validates the downloaded text.
 */
using System;
using System.IO;
using System.Net;
using System.Web.Management;
using System.Xml;
using meldanix.helpers.externalinterfaces;
using System.Diagnostics;
using meldanix.controllers.tonopah;
using System.Xml.XPath;

namespace meldanix.tonopah
{
    class Downloader
    {
        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(Downloader));
        /// <summary>
        /// Shared by both download methods; once the count passes 50 requests, the connection lease
        /// is reset and the count restarts.
        /// </summary>
        static uint requestCount = 0;
        /// <summary>
        /// Checked between 256-byte reads in DownloadZipFile; when it is set, the download stops
        /// and null is returned.
        /// </summary>
        public static bool CancelDownload = false;

        /// <summary>
        /// Exact string comparison, so "text/xml; charset=utf-8" and "application/xml;
        /// charset=UTF-8" are rejected.
        /// </summary>
        private static bool VerifyXmlMimeType(string p)
        {
            return (p == "application/xml" || p == "application/xml; charset=utf-8" || p == "text/xml");
        }

        public static byte[] DownloadZipFile(string url)
    {
        if (string.IsNullOrEmpty(url))
            return null;

        Stream ostream = null;
        HttpWebResponse httpResponse = null;
        byte[] bFile = null;
        int cnt = 0;
        int bufferSize = 256;
		
        try 
        {
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
            // Reload forces a fresh fetch from the server instead of a cached copy, and
            // AutomaticDecompression undoes the encoding requested in the header.
            httpRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.Reload);
            httpRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
            httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            httpResponse = httpRequest.GetResponse() as HttpWebResponse;
            ostream = httpResponse.GetResponseStream();

            // prepare temp storage    
            using (MemoryStream zipData = new MemoryStream())
            using ( BinaryReader br = new BinaryReader(ostream) )
            {
                // download and append to zip file
			    byte[] b = new byte[bufferSize];
                cnt = br.Read(b, 0, bufferSize);
                bool cancelled = false;

                // Copies until Read returns 0 at end of stream; the cancel flag is checked before
                // each chunk is written.
                while (cnt > 0)
                {
                    if(CancelDownload) {
                        cancelled = true;
                        break;
                    }
                    zipData.Write(b, 0, cnt);
                    cnt = br.Read(b, 0, bufferSize);
                }

                bFile = cancelled ? null : zipData.ToArray();
            }

            requestCount++;
            if (requestCount > 50) {
                // A lease timeout of zero makes the service point close the connection after the
                // current request, so the next request opens a new one.
                httpRequest.ServicePoint.ConnectionLeaseTimeout = 0;
                requestCount = 0;
            }
		}
		catch(Exception ex) {
			// Errors are logged, not thrown; bFile keeps its value, which is null unless the whole
			// body had already been read.
			LOG.Error(ex.Message + ex.StackTrace);
		}
		finally {
            if ( httpResponse != null)
            {
				httpResponse.Close();
            }
			if (ostream != null) ostream.Close();
    	}
        
       
        return bFile;
    }

        // This code depends on the fact that there are only 2 implementations of any manifest we use at the moment
        // .net and this one.  If we add any new implementations, it's important to test that signing will work. The right
        // fix would probably be to expose 'xml with like semantics' from this class rather than the current approach
        // The reason is that signing manifests is really sensitive to exact changes to xml manifests and signing a .net doc and 
        // parsing using this implementation see's different results on line breaks for example.  Trailing white space also seems to be stripped by xml doc
        public static XmlDocument DownloadXmlFile(string url, string root, params string[] extras)
        {
            if (string.IsNullOrEmpty(url)) {
                return null;
            }

            string xmlFile = "";

            Stream ostream = null;
            HttpWebResponse httpResponse = null;

            try
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                httpRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.Reload);
                httpRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
                // Unlike the zip download, this request has a 60-second timeout and relies on
                // CompressionHelper to decode the body.
                httpRequest.Timeout = 60000;

                httpResponse = httpRequest.GetResponse() as HttpWebResponse;
                LOG.Debug("content type = " + httpResponse.ContentType);
                // With any other content type xmlFile stays empty, so the later LoadXml fails into
                // the parse error path and null is returned.
                if (httpResponse != null && VerifyXmlMimeType(httpResponse.ContentType))
                {
                    xmlFile = CompressionHelper.DecompressWebResponse(httpResponse);
                }
                LOG.Debug("Downloaded: " + xmlFile);

                requestCount++;
                if (requestCount > 50)
                {
                    httpRequest.ServicePoint.ConnectionLeaseTimeout = 0;
                    requestCount = 0;
                }
            }
            catch (Exception ex)
            {
                LOG.Warn("Internet connection may be down: " + ex.Message);
                // Any request failure, including a timeout or an HTTP error status, is rethrown as
                // NoInternetConnectionException.
                throw new NoInternetConnectionException(ex.Message);
            }
            finally
            {
                if (httpResponse != null)
                    httpResponse.Close();

                if (ostream != null)
                    ostream.Close();
            }

            string uuid = "";

            XmlDocument xDoc = new XmlDocument();
            // With no resolver, loading does not fetch DTDs or external entities named in the
            // downloaded text.
            xDoc.XmlResolver = null;

            try
            {
                xDoc.LoadXml(xmlFile);
				// Uses the first element with the root tag name in document order, which need not
				// be the document element.
				var node = xDoc.GetElementsByTagName(root)[0];
				if(node == null)
				{
					LOG.Error("Failed to find root node '" + root + "' in: " + xmlFile);
					return null;
				}
                // An explicit uuid in extras overrides the uuid attribute; with neither, uuid
                // stays empty.
                if (extras.Length > 0)
                {
                    uuid = extras[0];
                }
                else
                {
                    var attrib = node.Attributes["uuid"];
                    if (attrib != null)
                    {
                        uuid = attrib.Value;
                    }
                }

                XmlAttribute hashAttrib = node.Attributes["hash"];
                if (hashAttrib != null)
                {
                    string payloadHash = hashAttrib.Value;
                }
            }
            catch(Exception ex) {
                LOG.Error("Unable to parse string as an XML doc: " + ex.Message);
                LOG.Error("Failed to parse: " + xmlFile);
                return null;
            }

            // The raw downloaded text, not the parsed document, is validated, together with the
            // uuid and the root name.
            if ( !CodeSigningHelper.Get.ValidateSignature(uuid, xmlFile, root) )
            {
                meldanix.controllers.MainController.Instance.Core.DataRedistributor.SubmitData("ValidationFailed,root manifest:" + uuid + ":" + url);
                LOG.Error("Validation of the " + root + " manifest failed. (" + url + ")");
                return null;
            }
            else
            {
                return xDoc;
            }
        }
    }
}
