/*
 * Supplies the folder paths under the profile directory that the Tonopah client uses, a
 * per-profile GUID, and signing public keys, all through one lazily created shared instance.
 * `Initialize` creates that instance, registers it with `TonopahConstantsStorage`, creates the
 * working folders, and writes a new GUID file only when none exists. The key properties read a key
 * URL from the client database, fetch the key over the web, cache the current key to disk, and
 * fall back to that cached file when the fetch yields nothing.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using PelviMex;
using meldanix.models.properties;
using tonopahclient;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.external;  // for TonopahConstantsStorage
using meldanix.tonopah;

namespace meldanix.controllers.actions.tonopah
{
    class TonopahConstants : TonopahConstantsInterface
    {
        /// <summary>
        /// These initializers read the profile path setting once, when the instance is built,
        /// whereas `ProfileDirectory` reads it again on every access.
        /// </summary>
        public string dbPath = InProfile(@"Tonopah\db");
        private string manifestPath = InProfile(@"Tonopah\manifest");
        public string payloadsPath = InProfile(@"Tonopah\manifest\payloads");
        public string uploadPath = InProfile(@"Tonopah\upload");
        public string cachedPublicKeyFile = InProfile(@"Tonopah\manifest\key.pub");
        private string guidFile = InProfile(@"Tonopah\guid.txt");

        /// <summary>
        /// An empty value means no key is held yet, so each property access retries the fetch until
        /// a non-empty key is obtained.
        /// </summary>
        private string m_xmlRSAPublicKey = "";
        private string m_xmlPreviousRSAPublicKey = "";

        public string masterXMLName = "master";

        private string ajaxCache_ = InProfile(@"Tonopah\httpcache");
        private static TonopahConstants this_;

        /// <summary>
        /// A folder or file of the profile folder, joined with the platform's separator: Mono maps
        /// '\' when it opens a file, not in Directory.Exists or CreateDirectory.
        /// </summary>
        private static string InProfile(string path)
        {
            return (RegistrySetting.PROFILER_PROFILEPATH.StringValue + path).Replace('\\', Path.DirectorySeparatorChar);
        }

        public string AjaxCacheDirectory
        {
            get
            {
                return ajaxCache_;
            }
        }
        public string ProfileDirectory
        {
            get { return RegistrySetting.PROFILER_PROFILEPATH.StringValue; }
        }
        public static TonopahConstants Get
        {
            get
            {
                // The first access builds and registers the instance; later accesses return that
                // same instance until `Initialize` is called again.
                if (this_ == null)
                    Initialize();

                return this_;
            }
        }
        /// <summary>
        /// Each call replaces the shared instance and registers it again. Folder creation is
        /// skipped for folders that already exist, and the GUID file is written only when missing,
        /// so `UserID` stays the same across runs.
        /// </summary>
        public static void Initialize()
        {
            this_ = new TonopahConstants();
            TonopahConstantsStorage.Set(this_);

            if (false == Directory.Exists(Get.dbPath))
                Directory.CreateDirectory(Get.dbPath);

            if (false == Directory.Exists(Get.manifestPath))
                Directory.CreateDirectory(Get.manifestPath);

            if (false == Directory.Exists(Get.payloadsPath))
                Directory.CreateDirectory(Get.payloadsPath);

            if (false == Directory.Exists(Get.uploadPath))
                Directory.CreateDirectory(Get.uploadPath);

            if (false == Directory.Exists(Get.AjaxCacheDirectory))
                Directory.CreateDirectory(Get.AjaxCacheDirectory);

            if (false == File.Exists(Get.guidFile))
            {
                using (StreamWriter sw = File.CreateText(Get.guidFile))
                    sw.WriteLine(Guid.NewGuid().ToString());
            }
        }
        public string RSAPublicKey
        {
            get
            {
                // Locking on the instance makes concurrent readers wait for a single fetch instead
                // of each starting their own.
                lock (this)
                {
                    if (String.IsNullOrEmpty(m_xmlRSAPublicKey))
                        m_xmlRSAPublicKey = GetPublicKey(false);
                    return m_xmlRSAPublicKey;
                }
            }
        }
        public string PreviousRSAPublicKey
        {
            get
            {
                lock (this)
                {
                    if (String.IsNullOrEmpty(m_xmlPreviousRSAPublicKey))
                        m_xmlPreviousRSAPublicKey = GetPublicKey(true);
                    return m_xmlPreviousRSAPublicKey;
                }
            }
        }
        /// <summary>
        /// Reads the setting "tonopah.signing.key.url.value", or
        /// "tonopah.signing.previous.key.url.value" for the previous key. Only the current key is
        /// written to the cache file, but both lookups fall back to that file. The result is ""
        /// when neither the fetch nor the file yields a key.
        /// </summary>
        private string GetPublicKey(bool previousVersion)
        {
            TonopahClient client = new TonopahClient(Get.dbPath);
            MeldanixStringReference keyUrl = new MeldanixStringReference();
            client.getSetting("tonopah.signing" 
                                + (previousVersion ? ".previous" : "")
                                + ".key.url.value", keyUrl);

            string keyText = keyUrl.toString();
            if (!String.IsNullOrEmpty(keyText))
            {
                string l_headers = "", l_body = "";
                PostWebRequests.Get(keyText, ref l_headers, ref l_body);
                if (!String.IsNullOrEmpty(l_body))
                {
                    if (!previousVersion)
                        File.WriteAllText(cachedPublicKeyFile, l_body);
                    return ParsePublicKey(l_body);
                }
            }

            // Try to fall back to cached key.
            if (File.Exists(cachedPublicKeyFile))
            {
                return ParsePublicKey(File.ReadAllText(cachedPublicKeyFile));
            }

            return "";
        }
        private string ParsePublicKey(string key)
        {
            // A leading XML declaration is stripped first. A PEM public key is then converted to
            // XML by the signing helper, and anything else is returned unchanged.
            Regex re = new Regex(@"\<\?xml.+\?\>");
            key = re.Replace(key, "");

            if (key.StartsWith("-----BEGIN PUBLIC KEY-----"))
                return CodeSigningHelper.Get.OpenSslKeyToXml(key);

            return key;
        }

        public string WarrantyURL
        {
            get
            {
                if (String.IsNullOrEmpty(AppSetting.TONOPAH_WARRANTY.StringValue))
                    return "";

                // The user ID is appended directly to the configured text with no separator, and
                // an empty setting gives "".
                return AppSetting.TONOPAH_WARRANTY.StringValue + UserID;
            }
        }

        public string UserID
        {
            get
            {
                string retVal;
                // The file is read on every access and trimmed of the line break that `Initialize`
                // wrote after the GUID.
                using (StreamReader sr = File.OpenText(Get.guidFile))
                    retVal = sr.ReadToEnd().Trim();
                return retVal;
            }
        }
        public string MakeManifestFilePath(string fileName)
        {
            // For example, "master" gives the manifest folder plus a separator plus "master.xml",
            // while a null or empty name gives the manifest folder itself.
            if (String.IsNullOrEmpty(fileName))
                return manifestPath;

            return manifestPath + Path.DirectorySeparatorChar + fileName + ".xml";
        }
        public tonopahclient.Payload FindPayload(string guid)
        {
            TonopahClient tonCli = new TonopahClient(dbPath);
            tonopahclient.PayloadList pll = tonCli.getAllPayloads();
            tonopahclient.Payload pl = null;

            // Returns the first payload whose GUID compares equal, case-sensitively, or null when
            // none does.
            for (uint uiI = 0; uiI < pll.size(); uiI++)
            {
                pl = pll.get(uiI);
                if (string.Compare(guid, pl.guid()) == 0)
                    return pl;
            }
            return null;
        }
    }
}
