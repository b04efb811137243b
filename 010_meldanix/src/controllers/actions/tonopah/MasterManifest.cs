/*
 * Keeps a signed master list of typed manifests in step with a server copy, then hands each valid
 * manifest to the event for its type. MasterManifestData holds the list plus the raw XML whose
 * signature is checked. MasterManifest loads the persisted copy from disk, downloads and parses a
 * fresh one, and compares uuid and version to decide which manifests to download. It then saves
 * the result and notifies subscribers. Download and LoadPersistedManifest both begin by reading
 * the persisted file into m_persistedManifestData, which every later step reads and replaces.
 */
using meldanix.interfaces;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Cache;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.tonopah;
using tonopahclient;

namespace meldanix.controllers.actions.tonopah
{
    public class MasterManifestData
    {
        public MasterManifestData()
        {
        }

        public string m_uuid = "";
        public string m_version = "";
        public string m_hash = "";
        /// <summary>
        /// The exact downloaded XML. It is persisted so the signature can be checked again each
        /// time the file is loaded.
        /// </summary>
        public string m_RawData = "";
        public string m_xmlPublicKey = "";
        public List<Manifest> m_manifests = new List<Manifest>();

        /// <summary>
        /// Resets every field except m_xmlPublicKey.
        /// </summary>
        public void Clear()
        {
            m_uuid = "";
            m_version = "";
            m_hash = "";
            m_manifests.Clear();
            m_RawData = "";
        }

        /// <summary>
        /// Marks every new manifest dirty, then clears the flag on each one whose uuid and version
        /// both match an old entry. Example: old {A v1, B v1} and new {A v1, B v2, C v1} leave B
        /// and C dirty and A clean.
        /// </summary>
        internal void MarkDirtyManifests(MasterManifestData newMaster)
        {
            newMaster.MakeDirty(true);

            foreach (Manifest oldManifest in m_manifests)
            {
                foreach (Manifest newManifest in newMaster.m_manifests)
                {
                    if ((newManifest.m_data.uuid == oldManifest.m_data.uuid) &&
                        (newManifest.m_data.version == oldManifest.m_data.version))
                    {
                        newManifest.m_data.isDirty = false;
                    }
                }
            }

            // From here the persisted object holds the new list, so manifests absent from the new
            // master leave the list without their files being deleted.
            m_manifests = newMaster.m_manifests;
        }

        internal void ChangeUUID(MasterManifestData newMaster)
        {
            m_uuid = newMaster.m_uuid;
            m_version = newMaster.m_version;
            m_hash = newMaster.m_hash;
        }

        internal void UpdateRawData(MasterManifestData newMaster)
        {
            m_RawData = newMaster.m_RawData;
        }

        /// <summary>
        /// isDirty tells LoadAllManifests to download a manifest instead of reading its record from
        /// disk.
        /// </summary>
        internal void MakeDirty(bool doit)
        {
            foreach (Manifest manifest in m_manifests)
            {
                manifest.m_data.isDirty = doit;
            }
        }
    }

    class MasterManifest
    {
        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(MasterManifest));
        /// <summary>
        /// Current master state. It is null until a valid file is loaded or a first download is
        /// accepted, and Download returns it.
        /// </summary>
        private MasterManifestData m_persistedManifestData = null;
        private TonopahClient m_tonopah = new TonopahClient(TonopahConstants.Get.dbPath);

        public MasterManifest()
        {
        }

        /// <summary>
        /// Returns null when a downloaded master fails its signature check, or when nothing valid
        /// is on disk and no new master is accepted. Network and parse errors are only logged, and
        /// the persisted copy is then used.
        /// </summary>
        public MasterManifestData Download()
        {
            MasterManifestData newMaster = null;

            // Load persisted manifest (from disk). This is important for when the UI starts 
            // so we pick up anything sent during the last session.
            //
            m_persistedManifestData = LoadMasterManifestFileData(TonopahConstants.Get.MakeManifestFilePath(TonopahConstants.Get.masterXMLName));
            // A file that fails its signature check is dropped so it cannot reach subscribers. The
            // download below may still supply a replacement.
            if (m_persistedManifestData != null && !ValidateMasterManifestXML(m_persistedManifestData))
            {
                LOG.Error("Validation of the master manifest failed");
                m_persistedManifestData = null;
            }

            // Attempt to Download manifest
            string url = CreateDynamicMasterURL();
            HttpWebResponse response = null;
            try
            {
                WebRequest webRequest = WebRequest.Create(url);
                // Reload bypasses any cached copy so version changes are seen. The 60000 ms
                // timeout bounds the wait.
                webRequest.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.Reload);
                webRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
                webRequest.Timeout = 60000; // add 60 second timeout
                response = webRequest.GetResponse() as HttpWebResponse;
                string downloadedXml = "";

                // check for a response and that the mime type is an xml type
                if ((response != null) && (VerifyMimeType(response.ContentType)))
                {
                    downloadedXml = CompressionHelper.DecompressWebResponse(response);
                }

                // if we have downloaded anything, then extract it and see if it has changed and 
                // what manifests we need to download / redownload
                if (!String.IsNullOrEmpty(downloadedXml))
                {
                    newMaster = ExtractXMLIntoMasterManifestData(downloadedXml);
                    // The raw text is attached before validation because the signature check reads
                    // m_RawData.
                    newMaster.m_RawData = downloadedXml;

                    if (!ValidateMasterManifestXML(newMaster))
                    {
                        LOG.Error("Validation of the master manifest failed");
                        // This early return skips UpdateAllManifestSubscribers; the finally block
                        // still closes the response.
                        return null;
                    }

                    bool versionsHaveChanged = UpdateVersions(newMaster);

                    // Manifests are fetched and the master saved only when something changed. An
                    // unchanged master keeps the state already loaded from disk.
                    if (versionsHaveChanged == true)
                    {
                        LoadAllManifests();

                        SaveMasterManifestToFile(TonopahConstants.Get.MakeManifestFilePath(TonopahConstants.Get.masterXMLName));
                    }
                }
            }
            catch (Exception e)
            {
                LOG.Warn(e.Message);
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }

            // Runs whether or not the download succeeded, so subscribers receive the persisted
            // manifests even when the request fails.
            UpdateAllManifestSubscribers();

            return m_persistedManifestData;
        }

        /// <summary>
        /// Performs the same disk load and check as Download, without any network access.
        /// </summary>
        public MasterManifestData LoadPersistedManifest()
        {
            // Load persisted manifest (from disk). This is important for when the UI starts 
            // so we pick up anything sent during the last session.
            //
            m_persistedManifestData = LoadMasterManifestFileData(TonopahConstants.Get.MakeManifestFilePath(TonopahConstants.Get.masterXMLName));
            if (m_persistedManifestData != null && !ValidateMasterManifestXML(m_persistedManifestData))
            {
                LOG.Error("Validation of the master manifest failed");
                m_persistedManifestData = null;
                return null;
            }

            // Update the event subscribers. The UI just started from a Payload update, so the UI needs
            // to be notified of the result.
            UpdateAllManifestSubscribers();
            return m_persistedManifestData;
        }

        private bool ValidateMasterManifestXML(MasterManifestData persistedManifestData)
        {
            return CodeSigningHelper.Get.ValidateSignatureFromMasterManifest(persistedManifestData.m_uuid, persistedManifestData.m_RawData);
        }

        /// <summary>
        /// Checks the saved body file rather than the record, so a manifest whose body was never
        /// written fails here.
        /// </summary>
        private bool ValidateManifestXml(Manifest m)
        {
            return File.Exists(m.m_data.theDownloadedManifest)
                && CodeSigningHelper.Get.ValidateSignatureFromManifest(m.m_data.uuid, File.ReadAllText(m.m_data.theDownloadedManifest));
        }

        // This will kick-off the execution of the various actions
        //
        private void UpdateAllManifestSubscribers()
        {
            // With no persisted master or an empty list, only the offer event is called, with the
            // default scriptlet manifest. Otherwise each manifest's type is compared with every
            // type string. Type "link" goes through the UBT panel event with the Link category,
            // and an unknown type matches none.
            if (m_persistedManifestData != null && m_persistedManifestData.m_manifests.Count > 0)
            {
                foreach (Manifest m in m_persistedManifestData.m_manifests)
                {
                    if (!ValidateManifestXml(m))
                    {
                        LOG.Error("Failed to validate the manifest.");
                        // Deleting the record means a later LoadAllManifests cannot read it from
                        // disk and downloads it again.
                        m.DeleteLocalFile();
                        continue;
                    }

                    meldanix.controllers.tonopah.TonopahController tonopahController = MainController.Instance.TonopahController;

                    if (m.m_data.type == "critical")
                    {
                        tonopahController.CriticalUpdateEvent.CallNewManifestAvailable(Category.Message,
                                                                               m.m_data.theDownloadedManifest);
                    }

                    if (m.m_data.type == "offer")
                    {
                        // Offer manifests are sent together with the default scriptlet manifest
                        // path.
                        tonopahController.OfferEvent.CallNewManifestAvailable(Category.Offer,
                                                                              m.m_data.theDownloadedManifest,
                                                                              @"scriptlets\defaults\manifest.xml");
                    }

                    if (m.m_data.type == "popup")
                    {
                        tonopahController.PopupEvent.CallNewManifestAvailable(Category.PopupOffer,
                                                                              m.m_data.theDownloadedManifest);
                    }

                    if (m.m_data.type == "banner")
                    {
                        tonopahController.LeaderboardEvent.CallNewManifestAvailable(Category.Leaderboard,
                                                                                    m.m_data.theDownloadedManifest);
                    }

                    if (m.m_data.type == "button")
                    {
                        tonopahController.ButtonOfferEvent.CallNewManifestAvailable(
                            Category.ButtonOffer, m.m_data.theDownloadedManifest);
                    }

                    if (m.m_data.type == "ai")
                    {
                        tonopahController.AIBannerEvent.CallNewManifestAvailable(Category.AIBanner,
                                                                                 m.m_data.theDownloadedManifest);
                    }

                    if (m.m_data.type == "ubt")
                    {
                        tonopahController.UBTPanelEvent.CallNewManifestAvailable(Category.UBTPanel,
                                                                                 m.m_data.theDownloadedManifest);
                    }

                    if (m.m_data.type == "link")
                    {
                        tonopahController.UBTPanelEvent.CallNewManifestAvailable(Category.Link,
                                                                                 m.m_data.theDownloadedManifest);
                    }
                }
            }
            else
            {
                meldanix.controllers.tonopah.TonopahController tonopahController = MainController.Instance.TonopahController;

                tonopahController.OfferEvent.CallNewManifestAvailable(Category.Offer,
                                                                      @"scriptlets\defaults\manifest.xml");
            }
        }

        /// <summary>
        /// Dirty manifests are downloaded, and clean ones restore their record from disk. Each one
        /// that fails either way gets one more download, and a second failure removes it from the
        /// list. Failures are gathered first because removing from m_manifests inside the first
        /// foreach would throw InvalidOperationException.
        /// </summary>
        private void LoadAllManifests()
        {
            List<Manifest> loadFail = new List<Manifest>();

            foreach (Manifest man in m_persistedManifestData.m_manifests)
            {
                //If the manifest is dirty, it has to be redownloaded.
                if (man.m_data.isDirty)
                {
                    // The flag is cleared before downloading so the record saved by Download, and
                    // later the master file, store it as clean.
                    man.m_data.isDirty = false;
                    if (!man.Download())
                    {
                        loadFail.Add(man);
                    }
                }
                else if (!man.LoadManifestDataFromFile())
                {
                    loadFail.Add(man);
                }
            }

            foreach (Manifest fail in loadFail)
            {
                if (!fail.Download())
                {
                    m_persistedManifestData.m_manifests.Remove(fail);
                }
            }
        }

        /// <summary>
        /// When there is no persisted master or the master uuid differs, the new master is adopted
        /// whole and every manifest is marked dirty, so all of them are downloaded. A matching uuid
        /// is passed on to SmartCompareAndExchange.
        /// </summary>
        private bool UpdateVersions(MasterManifestData newMaster)
        {
            bool versionsChanged = false;
            if (newMaster == null)
            {
                return false;
            }

            if (m_persistedManifestData == null && newMaster == null)
            {
                LOG.Error("Persisted Mastermanifest and New MasterManifest are null on UpdateVersions");
                return false;
            }

            if (m_persistedManifestData == null || (m_persistedManifestData.m_uuid != newMaster.m_uuid))
            {
                m_persistedManifestData = newMaster;
                m_persistedManifestData.MakeDirty(true);
                return true;
            }

            //Compare current with the new one.
            versionsChanged = SmartCompareAndExchange(m_persistedManifestData,
                                                             newMaster);
            return versionsChanged;
        }

        /// <summary>
        /// Only reached with equal uuids, so changed depends solely on whether the version strings
        /// differ. Example: persisted "3" and new "4" swap in the new manifest list with dirty
        /// flags and replace m_RawData. Equal versions return false and change nothing.
        /// </summary>
        private bool SmartCompareAndExchange(MasterManifestData persistedManifestData,
                                                    MasterManifestData newMaster)
        {
            bool changed = true;

            if (persistedManifestData.m_uuid == newMaster.m_uuid)
            {
                if (persistedManifestData.m_version != newMaster.m_version)
                {
                    persistedManifestData.MarkDirtyManifests(newMaster);
                }
                else
                {
                    changed = false;
                }
            }

            if (changed)
            {
                persistedManifestData.UpdateRawData(newMaster);
            }

            return changed;
        }

        /// <summary>
        /// Reads the base URL from the client setting "tonopah.master.manifest.url", then passes
        /// the listed parameter names to DataUploadManager.AppendDataToUrl.
        /// </summary>
        private string CreateDynamicMasterURL()
        {
            string url;

            MeldanixStringReference masterManifestUrl = new MeldanixStringReference();
            m_tonopah.getSetting("tonopah.master.manifest.url",
                                                masterManifestUrl);
            url = masterManifestUrl.toString();
            url = DataUploadManager.AppendDataToUrl(url,
                                                          new List<string>
                                                              {
                                                                  "country",
                                                                  "lang",
                                                                  "id",
                                                                  "bdid",
                                                                  "os",
                                                                  "product",
                                                                  "bkgrnd"
                                                              });
            return url;
        }

        /// <summary>
        /// Returns null only for empty input. A parse error or missing attribute is logged, and the
        /// partly filled object is returned; Download still attaches the raw text and runs the
        /// signature check on it.
        /// </summary>
        private MasterManifestData ExtractXMLIntoMasterManifestData(string s)
        {
            MasterManifestData d = null;

            if (String.IsNullOrEmpty(s))
            {
                return d;
            }

            try
            {
                d = new MasterManifestData();
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(s);

                // Only the first master element is read.
                XmlNode masterNode = xmlDocument.GetElementsByTagName("master")[0];
                d.m_uuid = masterNode.Attributes["uuid"].Value;
                d.m_version = masterNode.Attributes["version"].Value;
                d.m_hash = masterNode.Attributes["hash"].Value;

                // The "*" namespace argument matches manifest elements in any namespace, in
                // document order.
                XmlNodeList manifestNodeList = xmlDocument.GetElementsByTagName("manifest", "*");

                foreach (XmlNode node in manifestNodeList)
                {
                    string uuid = node.Attributes["uuid"].Value;
                    string version = node.Attributes["version"].Value;
                    string type = node.Attributes["type"].Value;
                    string url = node.Attributes["url"].Value;

                    Manifest manifest = new Manifest(uuid, type, version, url);

                    // add to master manifest
                    d.m_manifests.Add(manifest);
                }
            }
            catch (Exception e)
            {
                LOG.Error(e.Message + "; " + e.StackTrace);
            }

            return d;
        }

        /// <summary>
        /// Same exact, case-sensitive match as in Manifest.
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

        // save the dynamic data to a disk file
        private void SaveMasterManifestToFile(string fullFilePathName)
        {
            try
            {
                // The extra types let XmlSerializer handle the nested Manifest list and the
                // ManifestData records. FileShare.None blocks other openers during the write.
                XmlSerializer serializer = new XmlSerializer(typeof(MasterManifestData), 
                    new Type[]{typeof(List<Manifest>), typeof(ManifestData)});
                using (Stream output = new FileStream(fullFilePathName, FileMode.Create, FileAccess.Write,
                                                      FileShare.None))
                {
                    serializer.Serialize(output, m_persistedManifestData);
                }
            }
            catch (Exception e)
            {
                LOG.Error(e.Message);
            }
        }

        // load the dynamic data from a disk file
        private MasterManifestData LoadMasterManifestFileData(string fullPathFileName)
        {
            MasterManifestData persisentData = null;
            try
            {
                if (!File.Exists(fullPathFileName))
                {
                    return persisentData;
                }

                XmlSerializer serializer = new XmlSerializer(typeof(MasterManifestData), 
                    new Type[]{typeof(List<Manifest>), typeof(ManifestData)});

                using (Stream reader = new FileStream(fullPathFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    persisentData = (MasterManifestData) serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                LOG.Error(e.Message);
                return null;
            }

            return persisentData;
        }
    }
}
