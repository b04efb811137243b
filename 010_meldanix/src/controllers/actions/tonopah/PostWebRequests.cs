/*
 * Static HTTP helpers for uploading data and fetching text. Post sends the bytes, compressed when
 * requested, as an application/xml POST body. PostFile writes the compressed bytes to a file in
 * the upload folder and sends it with WebClient.UploadFile. Get downloads a body only when the
 * content type is on a fixed list and the status is 200. Results come back through ref parameters,
 * which stay untouched on any path that fails or returns early. Post and PostFile report
 * exceptions in a message box and the log, while Get only logs and writes the message into
 * description.
 */
using System;
using System.Web;
using System.Windows;
using System.Net;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Text;

using appupdatercommon.utilities;

using meldanix.controllers.tonopah;
using meldanix.interfaces;
using meldanix.controllers;

namespace meldanix.controllers.actions.tonopah
{
    class PostWebRequests
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(PostWebRequests));

        public static void Post(byte[] xml, string url, ref string statusDescription, ref string response, bool useCompression)
        {
            StreamReader readStream = null;
            Stream dataStream = null;
            WebResponse webResponse = null;
            try
            {
                // ContentLength below must be the length of these possibly compressed bytes, not
                // the length of the input.
                byte[] configurationData = CompressionHelper.CompressStream(xml, useCompression);

                // Create the request
                WebRequest request = WebRequest.Create(url);
                request.Method = "POST";
                // The current Windows user's credentials are offered if the server asks for
                // authentication.
                request.Credentials = CredentialCache.DefaultCredentials;
                request.ContentLength = configurationData.Length;
                request.ContentType = "application/xml";

                Stream requestStream = request.GetRequestStream();
                // Write the data to the request stream.
                requestStream.Write(configurationData, 0, configurationData.Length);
                // Closing the request stream completes the body before GetResponse sends the
                // request.
                requestStream.Close();

                // if exceptions ever occur while the web response is up, let's make sure we still close the response out.
                webResponse = request.GetResponse();
                // Display the status.
                statusDescription = ((HttpWebResponse)webResponse).StatusDescription;
                
                // Get the stream containing content returned by the server.
                dataStream = webResponse.GetResponseStream();
                // Open the stream using a StreamReader for easy access.
                readStream = new StreamReader(dataStream);
                // Read the content.
                response = readStream.ReadToEnd();
            }
            catch (Exception e)
            {
                // A failed cast on a non-HTTP response also ends up in this handler.
                MainController.Instance.ViewController.ShowMessageBox(e.Message);
                LOG.Warn(e.Message + " (" + url + ")");
            }
            finally
            {
                // Readers and streams are closed in reverse order of opening, each one only if it
                // was created.
                if (null != readStream)
                {
                    readStream.Close();
                }
                if (null != dataStream)
                {
                    dataStream.Close();
                }
                if (null != webResponse)
                {
                    webResponse.Close();
                }
            }
        }
        public static void PostFile(string xml, string url, ref string statusDescription, ref string response, bool useCompression)
        {
            try
            {
                byte[] configurationData = CompressionHelper.CompressStream(xml, useCompression);
                
                // Create the link
                WebClient client = new WebClient();
                // Create the credentials
                NetworkCredential networkCreds = new NetworkCredential("anonymous", "");
                
                // The server receives anonymous credentials with an empty password, not the
                // Windows user's credentials as in Post.
                client.Credentials = networkCreds;

                string tempPath = MainController.Instance.Tonopah.GetPath(TonopahPaths.Upload);
               
                if (!Directory.Exists(tempPath))  {
                    Directory.CreateDirectory(tempPath);
                }
                // Because the name is fixed, every call writes the same file, and FileMode.Create
                // truncates any copy left by an earlier call.
                string configPath = tempPath + @"\temp.gz";
                using (FileStream fs = new FileStream(configPath, FileMode.Create))
                {
                    fs.Write(configurationData, 0, configurationData.Length);
                }
                {
                                // Upload the file to the URI.
                                byte[] responseFile = client.UploadFile(url, configPath);
                                response = Encoding.UTF8.GetString(responseFile, 0, responseFile.Length);
                                // The file is removed only after UploadFile returns; if the upload
                                // throws, the file stays until the next call overwrites it.
                                if (File.Exists(configPath))
                        {
                            File.Delete(configPath);
                        }
                }
            }
            catch (Exception e)
            {
                MainController.Instance.ViewController.ShowMessageBox(e.Message);
                LOG.Error(e.Message);
            }
        }
        internal static void Get(string url, ref String description, ref String webresponse)
        {
            HttpWebResponse resp = null;
            StreamReader reader = null;
            Stream dataStream = null;
            try
            {
                // Create the request
                WebRequest request = WebRequest.Create(url);
                // The as cast yields null for non-HTTP responses, which are logged and dropped.
                resp = request.GetResponse() as HttpWebResponse;
                if (null == resp)
                {
                    LOG.Warn("PostWebRequests: No response was recieved from url(" + url + ")");
                    return;
                }
                if( VerifyMimeType( resp.ContentType) == false)
                {
                    LOG.Warn("PostWebRequests: Mime(" + resp.ContentType + ") rejected from url(" + url + ")");
                    return;
                }
                HttpStatusCode responseCode = resp.StatusCode;
                // Any status other than 200 returns with no log entry and no output.
                if (HttpStatusCode.OK != responseCode)
                {
                    return;
                }
                // Get the stream containing content returned by the server.
                dataStream = resp.GetResponseStream();
                // The decompressing stream replaces dataStream, so closing it later also closes
                // the response stream it wraps.
                if (resp.ContentEncoding.ToLowerInvariant().Contains("gzip"))
                {
                    dataStream = new System.IO.Compression.GZipStream(dataStream, CompressionMode.Decompress);
                }
                else if (resp.ContentEncoding.ToLowerInvariant().Contains("deflate"))
                {
                    dataStream = new System.IO.Compression.DeflateStream(dataStream, CompressionMode.Decompress);
                }
                // Open the stream using a StreamReader for easy access.
                reader = new StreamReader(dataStream, Encoding.Default);
                // Read the content.
                webresponse = reader.ReadToEnd();
                // These explicit closes repeat those in finally, and Close may safely be called
                // again on these types.
                reader.Close();
                dataStream.Close();
                resp.Close();
                // An empty body has already been stored in webresponse; this branch only adds a
                // warning.
                if (string.IsNullOrEmpty(webresponse))
                {
                    LOG.Warn("PostWebRequests: Nothing returned from url(" + url + ")");
                    return;
                }
            }
            catch (Exception e)
            {
                description = e.Message;
                LOG.Warn(e.Message);
            }
            finally
            {
                if (null != resp)
                {
                    resp.Close();
                }
                if (null != reader)
                {
                    reader.Close();
                }
                if (null != dataStream)
                {
                    dataStream.Close();
                }
            }
        }

        private static bool VerifyMimeType(string p)
        {
            // Matching is exact and case-sensitive: application/xml; charset=utf-8 passes, but
            // application/xml; charset=UTF-8 is rejected.
            if( p == "application/xml" ||
                p == "application/xml; charset=utf-8" ||
                p == "text/html; charset=utf-8" ||
                p == "text/xml" ||
                p == "binary/octet-stream" )
            {
                return true;
            }
            return false;
        }
    }
}
