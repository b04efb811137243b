/*
 * Fetches one signed XML manifest over HTTP and keeps two files per uuid: the raw body under a
 * name prefixed with "manifest-", and a serialized ManifestData record under the bare uuid name.
 * Download checks the body's signature before writing either file, and the record stores the
 * body's path in theDownloadedManifest. LoadManifestDataFromFile restores the record from disk.
 * DeleteLocalFile removes the record only and leaves the body file in place.
 */
using meldanix.interfaces;
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.tonopah;

namespace meldanix.controllers.actions.tonopah
{
    public class Manifest
    {
        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(Manifest));

        /// <summary>
        /// Public so that XmlSerializer writes it when the owning master manifest is persisted.
        /// LoadManifestDataFromFile replaces the whole object.
        /// </summary>
        public ManifestData m_data = new ManifestData();

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild Manifest objects from the
        /// saved master file.
        /// </summary>
        public Manifest()
        {
        }

        public Manifest(string uuid, string type, string version, string url)
        {
            m_data.uuid = uuid;
            m_data.type = type;
            m_data.version = version;
            m_data.url = url;
        }


        /// <summary>
        /// Returns false for a missing or non-XML response, an empty body, a failed signature
        /// check, or any thrown exception, which is logged as a warning. The response is closed in
        /// every case. The body is saved before the record because SaveManifestDataToFile records
        /// the body's path.
        /// </summary>
        public bool Download()
        {
            HttpWebResponse response = null;

            try
            {
                WebRequest webRequest = WebRequest.Create(m_data.url);
                webRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
                response = webRequest.GetResponse() as HttpWebResponse;
                string downloadedXml = "";

                // check for a response and that the mime type is an xml type
                if ((response != null) && (VerifyMimeType(response.ContentType)))
                {
                    downloadedXml = CompressionHelper.DecompressWebResponse(response);
                }

                if (String.IsNullOrEmpty(downloadedXml))
                {
                    return false;
                }

                if (!CodeSigningHelper.Get.ValidateSignatureFromManifest(m_data.uuid, downloadedXml))
                {
                    LOG.Error("Failed to verify the downloaded manifest.");
                    return false;
                }

                SaveManifest(downloadedXml);

                // Failures in this step are only logged, so Download can still return true without
                // an updated record.
                SaveManifestDataToFile();

                return true;
            }
            catch (Exception e)
            {
                LOG.Warn(e.Message);
                return false;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Path of the body file. It differs from the record path used by the other methods, which
        /// has no prefix.
        /// </summary>
        public string ManifestFileName()
        {
            return TonopahConstants.Get.MakeManifestFilePath("manifest-" + m_data.uuid);
        }

        public void SaveManifest(string s)
        {
            string fileName = ManifestFileName();
            // UTF-8 keeps every character of the body intact, and the stored body is
            // what later signature checks read back.
            byte[] bytes = Encoding.UTF8.GetBytes(s);

            // FileMode.Create truncates any earlier body saved for the same uuid.
            using (Stream output = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Write))
            {
                output.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Returns false when the record file is absent or cannot be deserialized. On success, all
        /// of m_data comes from disk, including isDirty and theDownloadedManifest.
        /// </summary>
        internal bool LoadManifestDataFromFile()
        {
            string fileName = TonopahConstants.Get.MakeManifestFilePath(m_data.uuid);

            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }

                XmlSerializer serializer = new XmlSerializer(typeof(ManifestData));

                using (Stream reader = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    m_data = (ManifestData) serializer.Deserialize(reader);
                }

            }
            catch (Exception e)
            {
                LOG.Error(e.Message);
                return false;
            }

            return true;
        }

        internal void SaveManifestDataToFile()
        {
            string fileName = TonopahConstants.Get.MakeManifestFilePath(m_data.uuid);
            // The body path is set before serializing so the saved record points to the file that
            // SaveManifest wrote.
            m_data.theDownloadedManifest = ManifestFileName();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ManifestData));

                using (Stream output = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    serializer.Serialize(output, m_data);
                }
            }
            catch (Exception e)
            {
                LOG.Error(e.Message);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match. "text/xml", or "application/xml;charset=utf-8" without the
        /// space, is rejected, and Download then sees an empty body.
        /// </summary>
        private bool VerifyMimeType(string p)
        {
            if ((p == "application/xml") ||
                (p == "application/xml; charset=utf-8"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes only the record file named by the bare uuid.
        /// </summary>
        internal void DeleteLocalFile()
        {
            string fileName = TonopahConstants.Get.MakeManifestFilePath(m_data.uuid);

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }
    }
}
