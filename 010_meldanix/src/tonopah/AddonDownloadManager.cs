/*
 * Keeps a local folder of downloaded add-on assemblies in step with a remote master manifest and a
 * separate proxy manifest. Start runs Init once, then queues two thread-pool jobs:
 * DownloadSmartProxy replaces and loads a proxy-<uuid>.dll, while DownloadMaster walks every child
 * manifest's payloads, then downloads, hash-checks, unzips, certificate-checks and loads each new
 * assembly. A third job, triggered by a GUI goal, loads the dlls already on disk unless the master
 * has already been processed. Init fills m_currentAddOns with the dlls found on disk, and each
 * payload seen in a manifest is removed from it. DownloadMaster then persists whatever is left as
 * a delete list for the next Init, or deletes it at once. The two download jobs share m_stopLock
 * and their running flags, so the one that finishes last calls Stop.
 */
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.IO;
using System.Web;

using PelviMex;
using PelviMex.Loader;

using asapi;

using Ionic.Zip;

using Meldanix.DataStore;

using tonopahclient;

using meldanix.controllers;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.models.sysinfo;
using meldanix.controllers.actions.tonopah;
using meldanix.helpers.externalinterfaces;


namespace meldanix.tonopah
{
    /// <summary>
    /// One instance owns the Downloads and Images\Downloads folders; its flags are per instance,
    /// while the four lock objects are static and shared by every instance.
    /// </summary>
    public class AddonDownloadManager
    {
        /// <summary>
        /// Used both as an element name (GetElementsByTagName, SelectNodes) and as an attribute
        /// name on manifest and payload elements.
        /// </summary>
        private const string URL_ATTRIBUTE = "url";
        private const string UUID_ATTRIBUTE = "uuid";

        /// <summary>
        /// Data store key for a pipe-separated list of dll file names waiting to be deleted;
        /// DownloadMaster writes it and the next Init consumes and removes it.
        /// </summary>
        private const string DELETE_LIST_KEY = "AddonDownloadManager.DeleteAddOns";

        private AppStateDataStore m_dataStore;
        /// <summary>
        /// Holds downloaded zips, per-uuid extraction folders, the final &lt;uuid&gt;.dll files,
        /// proxy-&lt;uuid&gt;.dll and moved .p5p files; Init removes every subfolder and zip here
        /// on startup.
        /// </summary>
        private string m_addOnPath = Application.StartupPath + @"\Downloads";

        /// <summary>
        /// m_running is changed only under m_runningLock; the proxy and payload flags are set by
        /// Start and cleared by the two jobs under m_stopLock.
        /// </summary>
        private bool m_running;
        private bool m_initialized;
        private bool m_proxyRunning;
        private bool m_payloadsRunning;

        /// <summary>
        /// Set by DownloadMaster once the master XML has been downloaded; LoadCurrentAddOnsCallback
        /// then skips loading the cached add-ons. Start resets it.
        /// </summary>
        private bool m_processedMaster;

        /// <summary>
        /// Set to true by any missing attribute, rejected URL or failed XML download; in this class
        /// it is only ever assigned true. Once set, DownloadMaster reloads the cached add-ons and
        /// does not write a delete list.
        /// </summary>
        private bool m_xmlProblemDetected;

        /// <summary>
        /// True once LoadCurrentAddOns has run; ProcessPayloads and DownloadMaster use it to choose
        /// between loading cached dlls one by one, persisting leftovers, or deleting them.
        /// </summary>
        private bool m_currentAddOnsLoaded;

        /// <summary>
        /// An empty m_masterUrl makes DownloadMaster resolve the master URL from the document at
        /// m_masterProxyUrl instead.
        /// </summary>
        private string m_masterUrl;
        private string m_masterProxyUrl;

        /// <summary>
        /// m_dumbProxyURL is a prefix to which GetRealUrlFromProxyUrl appends "&lt;uuid&gt;.xml";
        /// m_smartProxyURL is the full address of the proxy manifest that DownloadSmartProxy reads.
        /// </summary>
        private string m_dumbProxyURL;
        private string m_smartProxyURL;

        /// <summary>
        /// Payload image folders named "&lt;uuid&gt;-*" are copied here; DeleteAddOn removes the
        /// folders whose names start with the dll name minus ".dll".
        /// </summary>
        private string m_imagePath = Application.StartupPath + @"\Images\Downloads";

        //all current dlls no longer located on the master manifast but were at least once located there
        private List<string> m_currentAddOns = new List<string>();

        //currently loaded dll and/or p5p
        private string m_currentSmartProxy;

        /// <summary>
        /// Host labels of the master URL (or of the proxy URL when the master URL is empty), in
        /// reverse order, so [0] is the last label. For example, "a.b.c" becomes ["c","b","a"].
        /// ProcessPayloads requires every payload host to match [0] and [1].
        /// </summary>
        private String[] m_masterUrlHostParts = new String[0];

        /// <summary>
        /// Created in Init; it supplies the URL settings and performs the per-dll certificate check
        /// in DownloadZipFile.
        /// </summary>
        private TonopahClient m_tonopah;

        /// <summary>
        /// Subscribers to AddOnDownloadManagerEvent; additions and removals lock on this instance.
        /// </summary>
        private EventHandler<AddOnDownloadManagerEventArgs> m_handler;

        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(AddonDownloadManager));

        //sync object to keep shutdown from happening until both threads complete
        private static object m_stopLock = new object();
        /// <summary>
        /// Guards m_currentSmartProxy and the loading of the proxy assembly, so the
        /// replace-and-load steps in DownloadSmartProxy and LoadCurrentSmartProxy do not
        /// interleave.
        /// </summary>
        private static object m_proxyLock = new object();
        /// <summary>
        /// Serializes Start and Stop, and the shutdown check in DownloadZipFile, which decides
        /// whether a failure is rethrown as InvalidOperationException.
        /// </summary>
        private static object m_runningLock = new object();
        /// <summary>
        /// Lets Init run only once, even when Start and LoadCurrentSmartProxy call it from
        /// different threads.
        /// </summary>
        private static object m_initializationLock = new object();

        /// <summary>
        /// Raised with true when Start begins a run and with false when Stop ends it.
        /// </summary>
        public event EventHandler<AddOnDownloadManagerEventArgs> AddOnDownloadManagerEvent
        {
            add
            {
                lock (this)
                {
                    m_handler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_handler -= value;
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously on the thread that calls Start or Stop, while that thread
        /// holds m_runningLock. Monitor locks are re-entrant, so a handler on that same thread can
        /// call Start or Stop again.
        /// </summary>
        protected void OnDownloadStatusChange(AddOnDownloadManagerEventArgs args)
        {
            if (m_handler != null)
            {
                m_handler(this, args);
            }
        }  

        /// <summary>
        /// Runs at most once per instance. It reads the four URLs from the client settings, derives
        /// m_masterUrlHostParts, replays any persisted delete list, then cleans the Downloads
        /// folder and rebuilds m_currentSmartProxy and m_currentAddOns from the files left there.
        /// An AuthenticationFailed thrown while reading settings is swallowed, but the folder work
        /// still runs and m_initialized still becomes true, so the settings are not read again.
        /// </summary>
        private void Init() {
            lock (m_initializationLock) {
                if (m_initialized) return;
                try {
                    // getSetting fills the passed string reference, and toString reads the value
                    // back out of it.
                    m_tonopah = new TonopahClient(TonopahConstants.Get.dbPath);
                    MeldanixStringReference masterProxyStrRef = new MeldanixStringReference();
                    m_tonopah.getSetting("tonopah.master.manifest.proxy.url", masterProxyStrRef);
                    m_masterProxyUrl = masterProxyStrRef.toString();
                    m_masterProxyUrl = DataUploadManager.
                        AppendDataToUrl(m_masterProxyUrl, new List<string>() { "time" });
                    LOG.Debug("Master Proxy URL = " + m_masterProxyUrl);

                    MeldanixStringReference masterUrlStrRef = new MeldanixStringReference();
                    m_tonopah.getSetting("tonopah.master.manifest.url", masterUrlStrRef);
                    m_masterUrl = masterUrlStrRef.toString();
                
                    // The directly configured master URL is preferred for the host check; if both
                    // URLs are empty, the array stays empty. new Uri throws on a relative or
                    // malformed value, and that exception is not caught by this method's catch
                    // clause.
                    if (m_masterUrl.Length > 0) {
                        Uri masterUrlObj = new Uri(m_masterUrl);
                        String masterUrlHost = masterUrlObj.Host;
                        m_masterUrlHostParts = masterUrlHost.Split('.');
                    }
                    else if (m_masterProxyUrl.Length > 0) {
                        Uri masterProxyUrlObj = new Uri(m_masterProxyUrl);
                        String masterProxyUrlHost = masterProxyUrlObj.Host;
                        m_masterUrlHostParts = masterProxyUrlHost.Split('.');
                    }
                    //to check against the beginning of the hosts, we need it reversed
                    Array.Reverse(m_masterUrlHostParts);

                    // The long key list is applied only to a configured master URL; a master URL
                    // derived from the proxy in DownloadMaster gets only "time".
                    if (m_masterUrl.Length > 0) {
                        //{country} and {lang} and {os} substitions are forbidden to prevent O/S mismatch
                        m_masterUrl = DataUploadManager.AppendDataToUrl(m_masterUrl,
                                                                        new List<string>() { "version", "country", "lang", 
                                                                        "id", "bdid", "os", "product", "bkgrnd", "time" });
                        LOG.Debug("Master URL = " + m_masterUrl);
                    }
                    //this has to occur after the attempted connection to the smart proxy
                    //or else the pregenerated proxy won't work without an internet connection

                    MeldanixStringReference smartProxyUrlStrRef = new MeldanixStringReference();
                    m_tonopah.getSetting("tonopah.smart.proxy.url", smartProxyUrlStrRef);
                    m_smartProxyURL = smartProxyUrlStrRef.toString();
                    m_smartProxyURL = DataUploadManager.AppendDataToUrl(m_smartProxyURL, new List<string>() { "time" });
                    LOG.Debug("Smart proxy URL = " + m_smartProxyURL);

                    MeldanixStringReference dumbProxyUrlStrRef = new MeldanixStringReference();
                    m_tonopah.getSetting("tonopah.dumb.proxy.url", dumbProxyUrlStrRef);
                    m_dumbProxyURL = dumbProxyUrlStrRef.toString();

                    m_dataStore = new AppStateDataStore();

                    try {
                        //take care of any leftover delete list data
                        if (m_dataStore.contains(DELETE_LIST_KEY)) {
                            String deleteListData = m_dataStore.data(DELETE_LIST_KEY);
                            String[] deleteList = deleteListData.Split('|');
                            foreach (String addOn in deleteList) {
                                DeleteAddOn(addOn);
                            }
                            m_dataStore.remove(DELETE_LIST_KEY);
                        }
                    }
                    catch (Exception ex) {
                        LOG.Warn("Unable to process list of AddOns needing delete from datastore: " + ex.Message);
                    }
                }
                catch (AuthenticationFailed) {
                    //warning is already logged
                    //nothing else can be done
                }

                // Created before the Downloads scan so that later image copies and DeleteAddOn
                // lookups have a target folder.
                if (!Directory.Exists(m_imagePath)) {
                    Directory.CreateDirectory(m_imagePath);
                }

                // Subfolders here are extraction folders named by uuid, left over from a run that
                // ended early; zips are partial downloads. Only dlls are recorded, and .p5p and
                // other files stay in place.
                if (Directory.Exists(m_addOnPath)) {
                    //clean up any existing downloaded directories, should not be needed I suppose
                    //but if the application was killed prematurely, we need to strip any partial results
                    string[] addOnDirs = Directory.GetDirectories(m_addOnPath);
                    // Each failed removal is logged and the scan moves on to the next folder.
                    foreach (String addOnDir in addOnDirs) {
                        try {
                            RemoveDirectoryTree(new DirectoryInfo(addOnDir));
                        }
                        catch (Exception ex) {
                            LOG.Error("Failed to delete " + addOnDir + ": " + ex);
                        }
                    }

                    //compile 
                    string[] addOnFiles = Directory.GetFiles(m_addOnPath);
                    // The suffix tests are case-sensitive. A name beginning "proxy-" becomes the
                    // current proxy, and if several exist, the last one enumerated wins.
                    foreach (String addOnFile in addOnFiles) {
                        try {
                            String addOnFileName = Path.GetFileName(addOnFile);
                            if (addOnFileName.EndsWith("zip")) {
                                //might be downloads that were stopped in non-graceful ways
                                File.Delete(addOnFile);
                            }
                            else if (addOnFileName.EndsWith("dll")) {
                                if (addOnFileName.StartsWith("proxy-")) {
                                    m_currentSmartProxy = addOnFileName;
                                }
                                else {
                                    // Entries have the form "<uuid>.dll", which matches the
                                    // payloadUuid + ".dll" lookups in ProcessPayloads.
                                    m_currentAddOns.Add(addOnFileName);
                                }
                            }                            
                        }
                        catch (Exception ex) {
                            LOG.Error("Failed to delete " + addOnFile + ": " + ex);
                        }
                    }
                }
                
                // Set even after an AuthenticationFailed, so later calls return at once with
                // whatever fields were filled.
                m_initialized = true;
            }
        }

        /// <summary>
        /// Does nothing when MainController.Instance.UseScriptlets1 is set. Under m_runningLock it
        /// refuses to start when already running, when internet access is disallowed, or when the
        /// master proxy URL is empty. Otherwise it resets the run flags, raises the started event
        /// and queues three pool jobs: the proxy download, the cached-add-on load (once the GUI
        /// frame goal completes) and the master download. The jobs run with no guaranteed order
        /// among them.
        /// </summary>
        public void Start()
        {
            if (MainController.Instance.UseScriptlets1)
            {
                return;
            }
            //if this is restarted be sure to clear out the cancel flag
            Downloader.CancelDownload = false;

            lock (m_runningLock)
            {
                if (m_running)
                {
                    LOG.Warn("Already started");
                    return;
                }
                if (!InternetAccess.IsAllowed)
                {
                    LOG.Info("Internet access disabled");
                    return;
                }
                Init();
                // Only the proxy URL is required, because DownloadMaster falls back to it whenever
                // m_masterUrl is empty.
                if (String.IsNullOrEmpty(m_masterProxyUrl))
                {
                    LOG.Error("'tonopah.master.manifest.proxy.url' is not set.  Cannot proceed.");
                    return;
                }

                // Both job flags must be true before either job is queued; otherwise the first job
                // to finish could see the other as done and stop the run early.
                m_running = true;
                m_proxyRunning = true;
                m_payloadsRunning = true;
                //start this again every time start is called
                m_processedMaster = false;
                m_currentAddOnsLoaded = false;

                // Raised while m_runningLock is held.
                OnDownloadStatusChange(new AddOnDownloadManagerEventArgs(true));

                //kick off processing of the smart proxy and download of AddOns
                ThreadPool.QueueUserWorkItem(new WaitCallback(DowloadProxyCallback), this);

                // The GUI goal is looked up by its string id; cached add-ons are loaded only after
                // it completes.
                IGoal gFrameRenderedAMomentAgo =
                    MainController.Instance.Core.Goals.FindById(
                        new StringToIProcessUniqueIdentification(
                            "PelviMex.GUIFrameRenderedAMomentAgo"));
                        
                //the graphical thread will finish as soon as the browser is loaded
                bool isAlreadyComplete = gFrameRenderedAMomentAgo.IfNotCompleteSubscribe(
                    new GoalEventHandler(
                        LoadCurrentAddOnsGoalHandler), null);
                // The returned flag reports that the goal is already complete, in which case no
                // subscription is made and the handler is called here directly. Either way the
                // handler only queues LoadCurrentAddOnsCallback.
                if(isAlreadyComplete)
                    LoadCurrentAddOnsGoalHandler(gFrameRenderedAMomentAgo);

                // Queued last, still inside the lock; it may run before, during or after the
                // cached-add-on job.
                ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadMasterCallBack), this);                
            }
        }

        /// <summary>
        /// Sets the cancel flag, clears m_running and raises the stopped event, but does not wait
        /// for the jobs. They notice m_running in the loops of ProcessManifests and
        /// ProcessPayloads, and DownloadZipFile turns a failure after Stop into
        /// InvalidOperationException. When the last job finishes it calls Stop again, and that call
        /// returns early.
        /// </summary>
        public void Stop()
        {
            lock (m_runningLock)
            {
                if (!m_running)
                {
                    return;
                }
                LOG.Debug("Stopping.");
                //set the cancel flag that we will query as we process down in the threads
                Downloader.CancelDownload = true;
                m_running = false;

                OnDownloadStatusChange(new AddOnDownloadManagerEventArgs(false));
            }
        }

        /// <summary>
        /// Starts the add-on download, first stopping one in progress when restart is set; with
        /// wait set it returns once the download has finished.
        /// </summary>
        public void Download(bool restart, bool wait)
        {
            if (restart)
            {
                Stop();
            }
            Start();
            // Polls m_running every 100 ms without taking a lock. If Start declined to run
            // (already running, no internet access, missing URL), m_running can already be false
            // and the method returns at once. Otherwise it returns when the last download job
            // calls Stop.
            while (wait && m_running)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Equivalent to Stop: it only signals cancellation and does not wait for the pool jobs to
        /// end.
        /// </summary>
        public void AbortDownloadThread()
        {
            Stop();
        }

        /// <summary>
        /// The folder downloaded add-ons and their content are kept in.
        /// </summary>
        public string GetContentDirectory()
        {
            // The value comes from Application.StartupPath, fixed when the instance is created.
            return m_addOnPath;
        }

        /// <summary>
        /// Called by the goal or directly from Start. It only queues work, so the caller returns
        /// immediately and the assemblies load on a pool thread.
        /// </summary>
        private void LoadCurrentAddOnsGoalHandler(IGoal goal)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(LoadCurrentAddOnsCallback), this);
        }

        /// <summary>
        /// The m_processedMaster check is made without a lock, so master processing can begin right
        /// after it. The two sides then coordinate through the m_currentAddOns lock and
        /// m_currentAddOnsLoaded.
        /// </summary>
        private void LoadCurrentAddOnsCallback(object state)
        {
            AddonDownloadManager manager = (AddonDownloadManager)state;
            if (m_processedMaster)
            {
                //if we already processed the master manifest, we dont need to load the cached AddOns
                return;
            }

            LOG.Debug("UI displaying. Loading all current AddOns.");
            manager.LoadCurrentAddOns();            
        }

        /// <summary>
        /// Passes every dll still in m_currentAddOns to the loader in one call; these are the names
        /// found on disk that ProcessPayloads has not yet removed. It holds the m_currentAddOns
        /// lock for the whole call, so it cannot interleave with ProcessPayloads' list updates.
        /// TrimExcess only reduces the list's capacity.
        /// </summary>
        private void LoadCurrentAddOns()
        {
            lock (m_currentAddOns)
            {
                //add all cached AddOns that were not processed to m_currentAddOns so they
                //can be deleted
                m_currentAddOns.TrimExcess();
                //load all current addons (that were not updated) and make sure they are of the correct API version
                try
                {
                    MainController.Instance.AssemblyAndAddonLoader.BeginLoadingAddonsFromNewAssemblies(AssemblyLocation.Downloaded, m_currentAddOns);                   
                }
                catch (Exception ex)
                {
                    LOG.Error("Unable to load current assemblies.", ex);
                }
                // Set even when the loader threw. ProcessPayloads then stops loading cached
                // payloads one by one, and DownloadMaster persists leftovers instead of deleting
                // them.
                m_currentAddOnsLoaded = true;
            }            
        }

        /// <summary>
        /// Depth-first delete that also accepts a single FileInfo, as DownloadSmartProxy uses it
        /// for the old proxy file. Each entry's attributes are reset to Normal so read-only entries
        /// can be deleted, and children are deleted before their folder so the folder is empty when
        /// Delete runs. Exceptions propagate to the caller.
        /// </summary>
        private void RemoveDirectoryTree(FileSystemInfo info)
        {
            //clear the attributes in case it is read-only
            info.Attributes = FileAttributes.Normal;
            var dir = info as DirectoryInfo;
            if (null != dir)
            {
                foreach(FileSystemInfo child in dir.GetFileSystemInfos())
                    RemoveDirectoryTree(child);
            }            

            info.Delete();
        }

        /// <summary>
        /// Copies files with overwrite, then recurses into subfolders. Destination files missing
        /// from the source are left alone, so ProcessPayloads removes an existing destination
        /// folder first.
        /// </summary>
        private void CopyDirectoryTree(DirectoryInfo source, string destDirectory)
        {
            DirectoryInfo destinationDir = new DirectoryInfo(destDirectory);
            if(!destinationDir.Exists)
                destinationDir.Create();

            //copy files from head of dir
            foreach (FileInfo fi in source.GetFiles())
                fi.CopyTo(Path.Combine(destinationDir.FullName, fi.Name), true);
           
            //copy child directories by recursion  
            foreach (DirectoryInfo di in source.GetDirectories())
                CopyDirectoryTree(di, Path.Combine(destinationDir.FullName, di.Name));
        }

        /// <summary>
        /// Clears m_proxyRunning and tests m_payloadsRunning inside m_stopLock, as
        /// DownloadMasterCallBack does the reverse. When both jobs finish normally, only the second
        /// to finish sees the other flag false and calls Stop.
        /// </summary>
        private void DowloadProxyCallback(object state)
        {
            AddonDownloadManager manager = (AddonDownloadManager)state;            
            manager.DownloadSmartProxy();
            lock (m_stopLock)
            {
                m_proxyRunning = false;
                if (!m_payloadsRunning)
                {
                    manager.Stop();
                }
            }
        }

        /// <summary>
        /// Mirror of DowloadProxyCallback: the job that completes second, in either order, ends the
        /// run through Stop.
        /// </summary>
        private void DownloadMasterCallBack(object state)
        {
            AddonDownloadManager manager = (AddonDownloadManager)state;
            manager.DownloadMaster();
            lock (m_stopLock)
            {
                m_payloadsRunning = false;
                if (!m_proxyRunning)
                {
                    manager.Stop();
                }
            }
        }

        /// <summary>
        /// Reads the proxy manifest: the first &lt;proxy&gt; element, the first &lt;url&gt;
        /// element, its uuid and hash attributes, and its text as the zip URL. Any missing piece is
        /// logged and the method loads the proxy already on disk instead. If the uuid gives the
        /// same file name as the current proxy, nothing is downloaded. Otherwise the zip is
        /// fetched, validated and unpacked into Downloads\&lt;uuid&gt;, the proxy dll is moved up
        /// and the old one replaced.
        /// </summary>
        private void DownloadSmartProxy()
        {
            XmlDocument document = null;
            try {
                // A NoInternetConnectionException leaves document null, which takes the fallback
                // path below.
                document = Downloader.DownloadXmlFile(m_smartProxyURL, "proxy");
            }
            catch (NoInternetConnectionException) {
                //can only happen first time through when m_masterUrl is not set
                //we don't do anything else here, just continue     
                //in later releases this might be handled differently
            }
            if (document == null)
            {
                LOG.Error("Proxy manifest XML corrupt.  Cannot continue.");
                LoadCurrentSmartProxy();
                return;
            }
            // GetElementsByTagName searches the whole document, and the XmlNodeList indexer
            // returns null when the list is empty, which the null test relies on.
            XmlNode proxyNode = (document.GetElementsByTagName("proxy"))[0];
            if (proxyNode == null)
            {
                LOG.Error("'proxy' node not found.");
                LoadCurrentSmartProxy();
                return;
            }
            // The first <url> anywhere in the document is used, not necessarily one inside
            // <proxy>.
            XmlNode urlNode = (document.GetElementsByTagName(URL_ATTRIBUTE))[0];
            if (urlNode == null)
            {
                LOG.Error("'url' node not found in proxy manifest.");
                LoadCurrentSmartProxy();
                return;
            }
            XmlAttribute uuidAttribute = urlNode.Attributes[UUID_ATTRIBUTE];
            if (uuidAttribute == null)
            {
                LOG.Error("'uuid' attribute not found in proxy manifest.");
                LoadCurrentSmartProxy();
                return;
            }
            String uuid = uuidAttribute.Value;
            XmlAttribute hashAttribute = urlNode.Attributes["hash"];
            if (hashAttribute == null)
            {
                LOG.Error("'hash' attribute not found for proxy manifest: " + uuid);
                LoadCurrentSmartProxy();
                return;
            }
            String hash = hashAttribute.Value;

            // For example, uuid "abc" gives "proxy-abc.dll", the same form Init records from the
            // Downloads folder.
            string proxyName = "proxy-" + uuid + ".dll";
            lock (m_proxyLock)
            {
                //if the proxy manifest UUID has not changed, then don't download again
                if (m_currentSmartProxy == proxyName)
                {
                    LoadCurrentSmartProxy();
                    return;
                }
            }

            bool saveSuccess = false;
            try
            {
                String url = urlNode.InnerText.Trim();
                // DownloadZipFile rejects a uuid that is not a single folder name; otherwise it
                // extracts into Downloads\<uuid>.
                saveSuccess = DownloadZipFile(url, hash, uuid);                
            }
            catch(InvalidOperationException)
            {
                LOG.Info("Shutdown has been triggered. Stopping.");
                return;
            }
            if (saveSuccess)
            {
                //Replace existing smart proxy now so its available immediately for this session
                try
                {
                    //do a simple replace on the existing proxy
                    lock (m_proxyLock)
                    {
                        // The old proxy file is deleted before the move. The zip has to contain
                        // proxy-<uuid>.dll at its top level, because the file is moved from
                        // Downloads\<uuid>\proxy-<uuid>.dll to Downloads\proxy-<uuid>.dll.
                        if (m_currentSmartProxy != null)
                        {
                            RemoveDirectoryTree(new FileInfo(m_addOnPath + @"\" + m_currentSmartProxy));
                        }
                        String proxyDirPath = m_addOnPath + @"\" + uuid;
                        String proxyFilePath = proxyDirPath + @"\" + proxyName;
                        String proxyDestFilePath = m_addOnPath + @"\" + proxyName;
                        File.Move(proxyFilePath, proxyDestFilePath);
                        // After the move, the extraction folder is removed together with anything
                        // else the zip contained.
                        RemoveDirectoryTree(new DirectoryInfo(proxyDirPath));
                        m_currentSmartProxy = proxyName;
                    }
                }
                catch (Exception)
                {
                    LOG.Error("Replacing proxy failed.");
                }                
            }
            // Reached both after a successful replacement and after a failed download; it loads
            // whichever name m_currentSmartProxy holds at this point.
            LoadCurrentSmartProxy();
        }

        /// <summary>
        /// Public and calls Init itself, so it also works before Start. A null or empty proxy name
        /// is ignored by LoadSingleAssembly.
        /// </summary>
        public void LoadCurrentSmartProxy()
        {
            Init();
            lock (m_proxyLock)
            {
                LoadSingleAssembly(m_currentSmartProxy);
            }
        }

        /// <summary>
        /// Returns the single &lt;url&gt; child of the first &lt;match&gt; element whose locale and
        /// sysinfo conditions all hold, or null. For example, a match with &lt;locale
        /// type="language" value="EN"/&gt; and one sysinfo condition succeeds only when the locale
        /// language is "EN" and the sysinfo value is equal too.
        /// </summary>
        private XmlNode GetMatchingUrl(XmlNodeList list)
        {
            LOG.Debug("Looking for matches in list of " + list.Count + " possibilities");
            foreach (XmlNode node in list)
            {
                XmlNodeList localeList = node.SelectNodes("locale");
                XmlNodeList sysinfoList = node.SelectNodes("sysinfo");
                // A <match> with neither locale nor sysinfo children never matches;
                // ProcessProxyDoc's default url covers that case.
                if (localeList.Count != 0 || sysinfoList.Count != 0)
                {
                    bool match = true;
                    foreach (XmlNode localeNode in localeList)
                    {
                        XmlAttribute localeType = localeNode.Attributes["type"];
                        if (localeType == null)
                        {
                            LOG.Error("'type' attribute not found in dumb proxy XML match/locale tag.");
                            match = false;
                            break;
                        }
                        string type = localeType.Value;
                        XmlAttribute valueType = localeNode.Attributes["value"];
                        if (valueType == null)
                        {
                            LOG.Error("'value' attribute not found in dumb proxy XML match/locale tag.");
                            match = false;
                            break;
                        }
                        string value = valueType.Value;

                        //now compare
                        match = false;
                        AsapiLocale locale = asapicsharp.locale();
                        switch (type)
                        {
                            case "language":
                                if (value == locale.language())
                                {
                                    match = true;
                                }
                                break;
                            case "variant":
                                if (value == locale.variant())
                                {
                                    match = true;
                                }
                                break;
                            case "customer":
                                if (value == locale.customer())
                                {
                                    match = true;
                                }
                                break;
                            // "region" and "country" both compare against the OSCountryCode system
                            // property.
                            case "region": //region is deprecated in favor of country and will disappear
                            case "country":
                                if (value == MainController.Instance.Core.SystemInformation.GetProperty("OSCountryCode"))
                                {
                                    match = true;
                                }
                                break;
                        }
                        if (!match)
                        {
                            break;
                        }
                    }
                    // Sysinfo conditions are only evaluated when every locale condition held.
                    if (match)
                    {
                        foreach (XmlNode sysinfoNode in sysinfoList)
                        {
                            XmlAttribute capabilityAttr = sysinfoNode.Attributes["capability"];
                            if (capabilityAttr == null)
                            {
                                LOG.Error("'capability' attribute not found in dumb proxy XML match/sysinfo tag.");
                                match = false;
                                break;
                            }
                            string capability = capabilityAttr.Value;

                            XmlAttribute propertyAttr = sysinfoNode.Attributes["property"];
                            if (propertyAttr == null)
                            {
                                LOG.Error("'property' attribute not found in dumb proxy XML match/sysinfo tag.");
                                match = false;
                                break;
                            }
                            string property = propertyAttr.Value;

                            XmlAttribute valueAttr = sysinfoNode.Attributes["value"];
                            if (valueAttr == null)
                            {
                                LOG.Error("'value' attribute not found in dumb proxy XML match/sysinfo tag.");
                                match = false;
                                break;
                            }
                            string value = valueAttr.Value;

                            String foundValue = "";
                            // The capability is compared case-insensitively. "custom" reads the
                            // same computed OSCode and OSLLanguageCode values used in
                            // PerformUrlSubstitutions, and any other property name comes straight
                            // from SystemInformation.
                            if (capability.ToLower() == "custom")
                            {
                                //custom capability means we are looking "up" at business logic
                                //grab values that may require business logic
                                if (property == "OSCode")
                                {                                    
                                    foundValue = GetOsCode();
                                }
                                else if (property == "OSLLanguageCode")
                                {
                                    foundValue = GetOslLanguageCode();
                                }
                                else
                                {
                                    foundValue = MainController.Instance.Core.SystemInformation.GetProperty(property);
                                }
                            }
                            else
                            {
                                try
                                {
                                    // If the property is not available, foundValue stays "", so a
                                    // condition with value="" matches. If the device returns null,
                                    // foundValue becomes null, which never equals a value
                                    // attribute.
                                    foundValue = PropertyUtility.GetFirstDeviceProperty(capability, property)?.ToString();
                                }
                                catch (PropertyNotAvailableException) {}
                            }

                            // String != is an ordinal, case-sensitive comparison, so "en" does not
                            // match "EN".
                            if (foundValue != value)
                            {
                                match = false;
                                break;
                            }
                        }

                        if (match)
                        {
                            XmlNodeList urlNodeList = node.SelectNodes(URL_ATTRIBUTE);
                            // A satisfied <match> with zero or several <url> children is passed
                            // over, and the loop goes on to later <match> elements.
                            if (urlNodeList.Count == 1)
                            {
                                return urlNodeList[0];
                            }
                        }                   
                    }
                }
            }
            return null;
        }

        //the returned value is the completed url
        //or null if substitution failed
        private string PerformUrlSubstitutions(XmlNodeList list, string url)
        {
            LOG.Debug("Processing " + list.Count + " substitutions for " + url);
            foreach (XmlNode subNode in list)
            {
                XmlAttribute keyAttribute = subNode.Attributes["key"];
                if (keyAttribute == null)
                {
                    LOG.Error("'key' attribute not found in dumb proxy XML substitute tag.");
                    continue;
                }
                string key = keyAttribute.Value;

                bool required = false;
                XmlAttribute requiredAttribute = subNode.Attributes["required"];
                // Only "true" in any letter case makes a key required; any other value, or no
                // attribute at all, leaves it optional.
                if (requiredAttribute != null && requiredAttribute.Value.ToLower() == "true")
                {
                    required = true;
                }

                int substringBegin = -1;
                int substringEnd = -1;
                XmlAttribute substringAttribute = subNode.Attributes["substring"];
                if (substringAttribute != null)
                {
                    string substring = substringAttribute.Value;
                    try
                    {
                        // "1,2" gives begin 1 and length 2, and "3" gives begin 3 only. Since
                        // begin is assigned before the second parse, "1,x" keeps begin 1 and
                        // leaves end at -1.
                        string[] strVals = substring.Split(',');
                        if (strVals.Length > 0)
                        {
                            substringBegin = int.Parse(strVals[0]);
                        }
                        if (strVals.Length > 1)
                        {
                            substringEnd = int.Parse(strVals[1]);
                        }
                    }
                    catch (Exception e)
                    {
                        LOG.Error("Unable to parse 'substring' version from string " +
                                             substring + ": " + e.Message);
                        //continue on
                    }
                }

                //if there should be text after the result
                string append = "";
                XmlAttribute appendAttribute = subNode.Attributes["append"];
                if (appendAttribute != null)
                {
                    append = appendAttribute.Value;
                }

                //if there should be text before the result
                string prepend = "";
                XmlAttribute prependAttribute = subNode.Attributes["prepend"];
                if (prependAttribute != null)
                {
                    prepend = prependAttribute.Value;
                }

                // Only the first child chooses the source; a substitute whose first child is
                // neither sysinfo nor locale leaves its placeholder in place.
                XmlNode substituteNode = subNode.FirstChild;
                if (substituteNode != null)
                {
                    if (substituteNode.Name == "sysinfo")
                    {
                        XmlAttribute capabilityAttr = substituteNode.Attributes["capability"];
                        if (capabilityAttr == null)
                        {
                            LOG.Error("'capability' attribute not found in dumb proxy XML substitute/sysinfo tag.");
                            continue;
                        }
                        string capability = capabilityAttr.Value;

                        XmlAttribute propertyAttr = substituteNode.Attributes["property"];
                        if (propertyAttr == null)
                        {
                            LOG.Error("'property' attribute not found in dumb proxy XML substitute/sysinfo tag.");
                            continue;
                        }
                        string property = propertyAttr.Value;
                        try
                        {
                            String val = "";
                            // Same lookup as in GetMatchingUrl, so matching and substitution see
                            // identical OSCode and OSLLanguageCode values.
                            if (capability.ToLower() == "custom")
                            {
                                //custom capability means we are looking "up" at business logic
                                //grab values that may require business logic
                                if (property == "OSCode")
                                {
                                    //needed to add OSCode and OSLLanguageCode as properties because the matching
                                    //section already needed to return the same values for matching.  
                                    //This section is merely the same lookup repeated for the substitution here
                                    val = GetOsCode();
                                }
                                else if (property == "OSLLanguageCode")
                                {
                                    val = GetOslLanguageCode();
                                }
                                else
                                {
                                    val = MainController.Instance.Core.SystemInformation.GetProperty(property);
                                }
                            }
                            else
                            {
                                try
                                {
                                    // An unavailable device property is caught here and leaves val
                                    // as "".
                                    val = PropertyUtility.GetFirstDeviceProperty(capability, property)?.ToString();
                                }
                                catch (PropertyNotAvailableException) {}
                            }

                            // An empty value aborts the whole URL only for a required key. An
                            // optional empty value still replaces the placeholder with prepend +
                            // append, so prepend "p" gives "p".
                            if (required && val.Length == 0)
                            {
                                LOG.Error("Could not populate required key: " + key);
                                return null;
                            }

                            if (substringBegin > -1)
                            {
                                try
                                {
                                    if (substringEnd > -1)
                                    {
                                        // The second number is passed to Substring as its count.
                                        // With val "ENU", substring "0,2" gives "EN" and "1" gives
                                        // "NU". An out-of-range cut throws; it is caught below and
                                        // leaves val unchanged for an optional key.
                                        val = val.Substring(substringBegin, substringEnd);
                                    }
                                    else
                                    {
                                        val = val.Substring(substringBegin);
                                    }
                                }
                                catch (Exception e)
                                {
                                    LOG.Error("Unable to perform substring on " + val
                                                                         + ": " + e.Message);
                                    if (required)
                                    {
                                        LOG.Error("Could not populate required key: " + key);
                                        return null;
                                    }
                                }
                            }

                            val = prepend + val + append;

                            //ampersands in the property values will break the
                            //proxy url parsing, cus it uses & to chain parameters

                            //key=value&key=value&key=value&key=value&version=4.9.0.24

                            //yet not url encoding would break other things, suppose
                            val = HttpUtility.UrlEncode(val);
                            // UrlEncode turns "a&b" into "a%26b" and a space into "+", and Replace
                            // rewrites every occurrence of "{key}".
                            url = url.Replace("{" + key + "}", val);
                        }
                        catch (PropertyNotAvailableException)
                        {
                            LOG.Error(capability + ":" + property + " not yet enumerated.");

                            if (required)
                            {
                                LOG.Error("Could not populate required key: " + key);
                                return null;
                            }
                            else
                            {
                                // For an optional key, the placeholder is removed entirely,
                                // without prepend or append.
                                url = url.Replace("{" + key + "}", "");
                            }
                        }
                    }
                    else if (substituteNode.Name == "locale")
                    {
                        // The locale branch has no exception handler. An unrecognized type leaves
                        // val "", which fails a required key and otherwise becomes prepend +
                        // append.
                        XmlAttribute typeAttr = substituteNode.Attributes["type"];
                        if (typeAttr == null)
                        {
                            LOG.Error("'type' attribute not found in dumb proxy XML substitute/loacle tag.");
                            continue;
                        }
                        string type = typeAttr.Value;

                        string val = "";
                        AsapiLocale locale = asapicsharp.locale();
                        switch (type)
                        {
                            case "language":
                                val = locale.language();
                                break;
                            case "variant":
                                val = locale.variant();
                                break;
                            case "customer":
                                val = locale.customer();
                                break;
                            case "region": //region is deprecated in favor of country and will disappear
                            case "country":
                                val = MainController.Instance.Core.SystemInformation.GetProperty("OSCountryCode");
                                break;
                        }
                        if (required && val.Length == 0)
                        {
                            LOG.Error("Could not populate required key: " + key);
                            return null;
                        }

                        // Same cutting rules as the sysinfo branch.
                        if (substringBegin > -1)
                        {
                            try
                            {
                                if (substringEnd > -1)
                                {
                                    val = val.Substring(substringBegin, substringEnd);
                                }
                                else
                                {
                                    val = val.Substring(substringBegin);
                                }
                            }
                            catch (Exception e)
                            {
                                LOG.Error("Unable to perform substring on " + val
                                                                     + ": " + e.Message);
                                if (required)
                                {
                                    LOG.Error("Could not populate required key: " + key);
                                    return null;
                                }
                            }
                        }
                        val = prepend + val + append;
                        val = HttpUtility.UrlEncode(val);
                        url = url.Replace("{" + key + "}", val);                   
                    }
                }
            }
            // A placeholder that no substitute handled stays in the result as the literal text
            // "{key}".
            return url;
        }

        /// <summary>
        /// Compares the running OS major version with a fixed set and returns the code listed for
        /// it; both Server 2003 variants share one code, and any other version returns "". Used by
        /// both matching and substitution so the two always agree.
        /// </summary>
        private static string GetOsCode()
        {
            OperatingSystem os = OperatingSystem.getCurrentOperatingSystem();
            os.toString();
            OperatingSystemMajorVersion osMajorVersion = os.getMajor();
            osMajorVersion.toString();
            osMajorVersion.value();
            if (osMajorVersion.operatorEquals(
                OperatingSystemMajorVersion.WIN_7()))
            {
                return "WIN7WS";
            }
            else if (osMajorVersion.operatorEquals(
                OperatingSystemMajorVersion.WIN_VISTA()))
            {
                return "WLH";
            }
            else if (osMajorVersion.operatorEquals(
                OperatingSystemMajorVersion.WIN_SERVER_2003()))
            {
                return "WIN2K3";
            }
            else if (osMajorVersion.operatorEquals(
                OperatingSystemMajorVersion.WIN_SERVER_2003_R2()))
            {
                return "WIN2K3";
            }
            else if (osMajorVersion.operatorEquals(
                OperatingSystemMajorVersion.WIN_XP()))
            {
                return "WW1";
            }
            return "";
        }

        /// <summary>
        /// Translates the OSLanguageCode property through a fixed table. ZH and EN also depend on
        /// OSCountryCode: ZH with TW, HK or MO gives "CT" and any other ZH gives "CS"; EN with UK
        /// gives "UK" and any other EN gives "EN". A code not in the table, such as "FR", is
        /// returned unchanged.
        /// </summary>
        private static string GetOslLanguageCode()
        {
            string lcid = MainController.Instance.Core.SystemInformation.GetProperty("OSLanguageCode");

            //attempt to translate Windows language code to PowerPack language code
            string osCountryCode;

            switch (lcid)
            {
                case "NL":
                    return "DU";
                case "DE":
                    return "GE";
                case "JA":
                    return "JP";
                case "NB":
                    return "NO";
                case "PT":
                    return "BP";
                case "ES":
                    return "SP";
                case "SV":
                    return "SE";
                case "KR":
                    return "KO";
                case "ZH":
                    osCountryCode = MainController.Instance.Core.SystemInformation.GetProperty("OSCountryCode");
                    switch (osCountryCode)
                    {
                        case "TW":
                        case "HK":
                        case "MO":
                            return "CT";
                    }
                    return "CS";
                case "EN":
                    osCountryCode = MainController.Instance.Core.SystemInformation.GetProperty("OSCountryCode");
                    switch (osCountryCode)
                    {
                        case "UK":
                            return "UK";
                    }
                    return "EN";

            }
            return lcid;
        }

        //this gets the real URL for a proxy to download a dll
        public string GetRealUrlFromProxyUrl(string uuid) {
            LOG.Debug("Getting real URL for " + uuid);
            string dumbProxyUrlStr = m_dumbProxyURL + uuid + ".xml";
            
            LOG.Debug("Url to use for proxy:" + dumbProxyUrlStr);

            XmlDocument document =
                Downloader.DownloadXmlFile(dumbProxyUrlStr, "proxy", uuid);
            if (document == null) {
                LOG.Error("Dumb proxy XML corrupt.  Cannot continue.");
                return null;
            }
            return ProcessProxyDoc(dumbProxyUrlStr, document);
        }

        /// <summary>
        /// Requires the first &lt;proxy&gt; element to carry version 3, 3.1 or 3.2, to have
        /// &lt;description&gt; as its very first child, and to have a default &lt;url&gt; right
        /// after it. A matching &lt;match&gt; url wins; otherwise the default url is used. Returns
        /// null when neither gives a usable address.
        /// </summary>
        private string ProcessProxyDoc(string url, XmlDocument doc) {
            XmlNode proxyNode = (doc.GetElementsByTagName("proxy"))[0];
            if (proxyNode == null) {
                LOG.Error("Failed to find root node in: " + url);
                return null;
            }

            XmlAttribute versionAttribute = proxyNode.Attributes["version"];
            if (versionAttribute == null) {
                LOG.Error("'version' attribute not found in dumb proxy XML.");
                return null;
            }
            String version = versionAttribute.Value;
            // Exact string comparison, so "3.0" or "3.10" is rejected.
            if (version != "3" && version != "3.1" && version != "3.2") {
                LOG.Error("Dumb proxy version is not 3, 3.1, or 3.2.  Cannot continue.");
                return null;
            }

            XmlNode descNode = proxyNode.FirstChild;
            if (descNode == null || descNode.Name != "description") {
                LOG.Error("Failed to find 'description' node in dumb proxy");
                return null;
            }
            String description = descNode.InnerText;
            LOG.Debug("Processing '" + description + "' proxy");

            XmlNode urlNode = descNode.NextSibling;
            if (urlNode == null || urlNode.Name != URL_ATTRIBUTE) {
                LOG.Error("Failed to find 'url' node in dumb proxy");
                return null;
            }

            XmlNodeList matchList = proxyNode.SelectNodes("match");
            XmlNode matchingUrlNode = GetMatchingUrl(matchList);
            if (matchingUrlNode != null)
            {
                LOG.Debug("Found matching URL node");
                // A matched url with a value attribute goes through substitution; without one, its
                // untrimmed inner text is used. A null result, from a failed required key or empty
                // text, falls through to the default url.
                String matchingUrl = null;
                XmlAttribute valueAttribute = matchingUrlNode.Attributes["value"];
                if (valueAttribute != null)
                {
                    matchingUrl = valueAttribute.Value;
                    XmlNodeList subList = matchingUrlNode.SelectNodes("substitute");
                    matchingUrl = PerformUrlSubstitutions(subList, matchingUrl);
                }
                else {
                    matchingUrl = matchingUrlNode.InnerText;
                    if (matchingUrl.Length == 0) {
                        matchingUrl = null;
                    }
                }
                
                if (matchingUrl != null)
                {
                    return matchingUrl;
                }
            }
            String defaultUrl = null;
            // The default url follows the same two forms. A value attribute's substitution result
            // is returned even when it is null, while inner text is trimmed and an empty result
            // gives null.
            if (urlNode != null && urlNode.Name == URL_ATTRIBUTE)
            {
                LOG.Debug("Found default URL node");
                XmlAttribute valueAttribute = urlNode.Attributes["value"];
                if (valueAttribute != null)
                {
                    defaultUrl = valueAttribute.Value;
                    XmlNodeList subList = urlNode.SelectNodes("substitute");
                    defaultUrl = PerformUrlSubstitutions(subList, defaultUrl);
                    return defaultUrl;
                }
                else
                {
                    //URL values can be provided first in the <value> attribute substitution.  And then this text between opening/closing tags
                    defaultUrl = urlNode.InnerText.Trim();
                    //"" value if there is no tag data (in case of permissions errors)
                    if(defaultUrl.Length == 0)
                        return null;
                    //substitution has been completed upstream already
                    return defaultUrl;
                }                
            }
            return null;
        }

        /// <summary>
        /// Null or empty names are ignored. Others are wrapped in a one-element list for the
        /// Downloaded location, and loader exceptions are caught and logged here, so callers' own
        /// try blocks do not see them.
        /// </summary>
        private void LoadSingleAssembly(string assembly)
        {
            if (assembly != null && assembly.Length > 0)
            {
                List<String> candidateAddOns = new List<string>();
                candidateAddOns.Add(assembly);
                candidateAddOns.TrimExcess();

                try
                {
                    MainController.Instance.AssemblyAndAddonLoader.BeginLoadingAddonsFromNewAssemblies(AssemblyLocation.Downloaded, candidateAddOns);
                    LOG.Info("Loaded " + assembly);
                }
                catch(Exception e)
                {
                    LOG.Error("Unable to load assembly '" + assembly + "': ",
                                            e);
                }
            }
        }

        /// <summary>
        /// Resolves the master URL, through the master proxy document when m_masterUrl is empty,
        /// and downloads the master XML. It marks the master processed, walks every
        /// &lt;manifest&gt; element, then reconciles the leftover names in m_currentAddOns under
        /// its lock. A failed download returns early, with no reconciliation; the cached add-ons
        /// are still loaded by the goal-driven job.
        /// </summary>
        private void DownloadMaster() {
            String url = m_masterUrl;
            // m_masterUrl is "" when the setting was empty, which selects the proxy route.
            if (url.Length == 0)
            {
                XmlDocument document = null;
                try
                {
                    document = Downloader.DownloadXmlFile(m_masterProxyUrl, "proxy");
                }
                catch (NoInternetConnectionException) {
                    //can only happen first time through when m_masterUrl is not set
                    //we don't do anything else here, just continue
                    //in later releases this might be handled differently
                }
                if (document == null) {
                    LOG.Error("Master manifest proxy XML corrupt.  Cannot continue.");
                    // Returning here leaves m_currentAddOns and the stored delete list untouched.
                    m_xmlProblemDetected = true;
                    return;
                }
                url = ProcessProxyDoc(m_masterProxyUrl, document);
                url = DataUploadManager.AppendDataToUrl(url, new List<string>() { "time" });
                LOG.Debug("Master URL from proxy: " + url);                
            }

            XmlDocument doc = null;
            try
            {
                doc = Downloader.DownloadXmlFile(url, "master");
            }
            catch (NoInternetConnectionException) {
                //can only happen first time through when m_masterUrl is not set
                //we don't do anything else here, just continue
                //in later releases this might be handled differently
            }
            if (doc == null) {
                LOG.Error("Master manifest XML corrupt.  Cannot continue.");
                m_xmlProblemDetected = true;
                return;
            }
            
            //start this again every time we process the master.xml file
            m_processedMaster = true;

            // m_processedMaster is set before the manifests are walked, so a cache-loading job
            // that starts after that point returns without loading. Every <manifest> element
            // anywhere in the document is processed.
            XmlNodeList rootList = doc.GetElementsByTagName("manifest");
            ProcessManifests(rootList);
            
            string deleteListData;
            lock (m_currentAddOns) {
                // LoadCurrentAddOns locks m_currentAddOns again on this thread, which Monitor
                // allows because the lock is re-entrant. Everything still on the list is loaded,
                // including names no payload mentioned.
                if (m_xmlProblemDetected) {
                    //if there is a problem parsing the downloaded XML, then we need to
                    //treat it like no internet connection, and load all of the cached AddOns
                    LoadCurrentAddOns();
                }

                // After a Stop, neither a delete list is written nor any add-on deleted.
                if (!m_running) return; //if we are in the middle of loading current
                                        //AddOns, don't process these AddOns to be deleted
                
                if (m_currentAddOnsLoaded)
                {
                   
                    //if the current AddOns were only loaded from the cache and we failed to
                    //download the state of the servers, then dont set this
                    if (m_xmlProblemDetected == false)
                    {                    
                        //previous session died unexpectedly, the delete group was never processed
                        if (m_dataStore.contains(DELETE_LIST_KEY)) {
                            //this will be updated at the end
                            m_dataStore.remove(DELETE_LIST_KEY);
                        }

                        //any remaining dlls on the list should be deleted, so cache this list
                        //since this operation might fail.  The block in Init above will catch
                        //this if it is not removed

                        //cache as file paths separated by | characters
                        deleteListData = "";
                        // For example, ["a.dll","b.dll"] builds "a.dll|b.dll|", and the trailing
                        // bar is then cut to give "a.dll|b.dll". An empty list gives "", so
                        // nothing is written and the old key stays removed.
                        foreach (String addOn in m_currentAddOns)
                        {
                            deleteListData += addOn + "|";
                        }
                        //remove extra |
                        if (deleteListData.EndsWith("|"))
                        {
                            deleteListData = deleteListData.Remove(deleteListData.LastIndexOf('|'));
                        }
                        if (deleteListData.Length > 0)
                        {
                            m_dataStore.insert(DELETE_LIST_KEY, deleteListData);
                        }

                    }
                }
                else
                {  
                    //if there was no internet connection, then delete all current AddOns so they
                    //don't get reloaded the next time, and don't bother to set it in the data store
                    foreach (String addOn in m_currentAddOns)
                    {
                        // Reached when the cached list was never loaded in this run, which
                        // includes a master processed before the cache-loading job ran. Leftovers
                        // are deleted now and the list cleared.
                        DeleteAddOn(addOn);
                    }
                    m_currentAddOns.Clear();
                }
            }
        }

        /// <summary>
        /// For "abc.dll" it deletes Downloads\abc.dll, every folder in the image path whose name
        /// starts with "abc", and every Downloads\abc*.p5p file. File.Delete does not throw for a
        /// missing file. Any other exception skips the remaining steps and is only logged.
        /// </summary>
        private void DeleteAddOn(String dll)
        {
            try
            {
                File.Delete(m_addOnPath + @"\" + dll);
               
                //remove image dirs
                String folderPrefix = dll.Replace(".dll", "");
                String[] imageDirs = Directory.GetDirectories(m_imagePath, folderPrefix + @"*");

                foreach (String dir in imageDirs)
                {
                    RemoveDirectoryTree(new DirectoryInfo(dir));
                }

                //remove p5p files
                String[] p5pFiles = Directory.GetFiles(m_addOnPath, folderPrefix + @"*.p5p");

                foreach (String p5pFile in p5pFiles)
                {
                    File.Delete(p5pFile);
                }
            }
            catch (Exception e)
            {
                //nothing really to do here as scriptlets and AddOns not on the master
                //manifest simply won't get loaded
                LOG.Warn("Unable to delete a current AddOn: " + e.Message);
            }            
        }

        /// <summary>
        /// Each &lt;manifest&gt; needs uuid, type and url attributes. Missing ones, and a manifest
        /// that cannot be downloaded, set m_xmlProblemDetected and skip to the next manifest.
        /// m_running is checked before each manifest, so a Stop ends the walk.
        /// </summary>
        private void ProcessManifests(XmlNodeList list)
        {
            foreach (XmlNode manifestNode in list)
            {
                if (!m_running) return;

                XmlAttribute uuidAttribute = manifestNode.Attributes[UUID_ATTRIBUTE];
                if (uuidAttribute == null)
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("'uuid' attribute not found in manifest.");
                    continue;
                }
                String manifestUuid = uuidAttribute.Value;

                XmlAttribute typeAttribute = manifestNode.Attributes["type"];
                if (typeAttribute == null)
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("'type' attribute not found for: " + manifestUuid);
                    continue;
                }
                String manifestType = typeAttribute.Value;
                LOG.Debug(manifestType + " message(s) to download");
                
                XmlAttribute urlAttribute = manifestNode.Attributes[URL_ATTRIBUTE];
                if (urlAttribute == null)
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("'url' attribute not found for: " + manifestUuid);
                    continue;
                }
                String manifestUrl = urlAttribute.Value;

                manifestUrl = DataUploadManager.AppendDataToUrl(manifestUrl, new List<string>() { "time" });

                XmlDocument manifestDocument = null;
                try
                {
                    manifestDocument = Downloader.DownloadXmlFile(manifestUrl, "manifest", manifestUuid);
                }
                catch (NoInternetConnectionException) {}
                if (manifestDocument == null)
                {
                    LOG.Error("Manifest XML corrupt.  Skipping: " + manifestUrl);
                    m_xmlProblemDetected = true;
                    continue;
                }

                XmlNodeList payloadList = manifestDocument.GetElementsByTagName("payload");
                // Exactly 1000 payloads are accepted and 1001 are rejected; rejecting skips the
                // whole manifest.
                if (payloadList.Count > 1000)
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("More than 1000 payloads in '" + manifestType + "' manifest.  Skipping: " + manifestUrl);
                    continue;
                }
                
                ProcessPayloads(payloadList);
            }            
        }

        /// <summary>
        /// For each payload it takes the URL from a url attribute or the element text, and checks
        /// the host and the uuid, hash and api attributes. Incompatible payloads are skipped, and
        /// their cached dll is deleted. Dlls already on disk are kept and struck off the leftover
        /// list. New ones are downloaded, their images and .p5p files placed, the dll moved to
        /// Downloads\&lt;uuid&gt;.dll and loaded.
        /// </summary>
        private void ProcessPayloads(XmlNodeList list)
        {
            foreach (XmlNode node in list)
            {
                if (!m_running) return;

                string payloadUrl = "";
                XmlAttribute urlAttribute = node.Attributes[URL_ATTRIBUTE];
                if (urlAttribute == null)
                {
                    //this is the least attribute-based format, just a raw URL in the payloads element
                    payloadUrl = node.InnerText.Trim();
                }
                else
                {
                    payloadUrl = urlAttribute.Value;
                }

                //now we know this is not bad URL
                Uri uriObj;
                // Only absolute URLs pass; a relative value such as "x/y.zip" marks a problem and
                // skips the payload.
                if (!Uri.TryCreate(payloadUrl, UriKind.Absolute, out uriObj))
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("URL " + payloadUrl + " not valid.  Skipping: " + payloadUrl);
                    continue;
                }
                String host = uriObj.Host;
                String[] hostParts = host.Split('.');
                //to check against the end of the host, we need it reversed
                Array.Reverse(hostParts);
                //check the payload url against the manifest url
                if (hostParts.Length < 2 || hostParts[0] != m_masterUrlHostParts[0] || hostParts[1] != m_masterUrlHostParts[1])
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("URL " + payloadUrl + " not valid.  Skipping: " + payloadUrl);
                    continue;
                }
                
                XmlAttribute uuidAttribute = node.Attributes[UUID_ATTRIBUTE];
                if (uuidAttribute == null)
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("'uuid' attribute not found for payload");
                    continue;
                }
                String payloadUuid = uuidAttribute.Value;

                XmlAttribute hashAttribute = node.Attributes["hash"];
                if (hashAttribute == null)
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("'hash' attribute not found for payload: " + payloadUuid);
                    continue;
                }
                String payloadHash = hashAttribute.Value;

                //see if this file is cached, and if so, if it is issued for the master
                //manifest

                //API version
                int major = 0;
                // "2.5" gives major 2 and minor 5, while "2" or "2.5.1" leaves both at 0. Since
                // major is assigned before minor is parsed, "2.x" ends as 2.0 after the parse
                // error is logged.
                int minor = 0;
                XmlAttribute apiAttribute = node.Attributes["api"];
                if (apiAttribute == null)
                {
                    m_xmlProblemDetected = true;
                    LOG.Error("'api' attribute not found for payload: " + payloadUuid);
                    continue;
                }
                else
                {
                    String version = apiAttribute.Value;
                    if (version != null)
                    {
                        LOG.Debug("api version = " + version);
                        try
                        {
                            string[] vals = version.Split('.');
                            if (vals.Length == 2)
                            {
                                major = int.Parse(vals[0]);
                                minor = int.Parse(vals[1]);
                            }
                        }
                        catch (Exception e)
                        {
                            LOG.Error("Unable to parse 'api' version from string " +
                                                 version + ": " + e.Message);
                            //continue on
                        }
                    }
                }

                //we check this after processing the payloadUuid so it will still be removed from the cached
                //list of AddOns that will be deleted.  We would stil want to uninstall bad AddOns
                if(!MainController.Instance.Core.IsCompatiableWithVersion(major, minor))
                {
                    // An incompatible payload whose dll is cached is struck off the leftover list
                    // and deleted now, rather than left for the delete-list step.
                    LOG.Warn(payloadUuid
                                   + " is not compatible with the current API, skipping.");
                    lock (m_currentAddOns)
                    {
                        if (m_currentAddOns.Contains(payloadUuid + ".dll"))
                        {
                            m_currentAddOns.Remove(payloadUuid + ".dll");
                            DeleteAddOn(payloadUuid + ".dll");
                        }
                    }
                    continue;
                }

                lock (m_currentAddOns)
                {
                    // A cached dll named by a payload is kept. It is loaded here only when
                    // LoadCurrentAddOns has not already loaded the whole list, and is then removed
                    // from the list so it is never treated as a leftover.
                    if (m_currentAddOns.Contains(payloadUuid + ".dll"))
                    {
                        //This AddOn has already been downloaded and is issued against this manifest
                        if(!m_currentAddOnsLoaded)
                        {
                            LOG.Debug(payloadUuid + " assembly already present, loading from disk.");
                            //The application might have set a flag before shutting down so we load the current version
                            //anyway so it streams new logs.
                            try
                            {
                                LoadSingleAssembly(payloadUuid + ".dll");
                            }
                            catch (Exception e)
                            {
                                LOG.Error("Failed to load assembly: " + e.Message);
                            }
                        }
                        m_currentAddOns.Remove(payloadUuid + ".dll");
                        continue;
                    }
                }

                //download payload and get success back
                bool saveSuccess = false;
                try
                {
                    // Only a shutdown surfaces as InvalidOperationException; every other failure
                    // comes back as false.
                    saveSuccess = DownloadZipFile(payloadUrl, payloadHash, payloadUuid);
                }
                catch (InvalidOperationException)
                {
                    //just stop, we can't continue
                    LOG.Info("Shutdown has been triggered. Stopping.");
                    return;
                }

                if (saveSuccess)
                {
                    //extract images
                    String addOn = payloadUuid + ".dll";
                    String downloadPath = m_addOnPath + @"\" + payloadUuid;
                    String imagesDownloadPath = downloadPath + @"\Images";                    
                    
                    // Copies Downloads\<uuid>\Images\<uuid>-* folders into the image path, first
                    // replacing any same-named folder. For example, "abc-1" becomes
                    // Images\Downloads\abc-1. Each folder's failure is logged and the next one
                    // tried.
                    if (Directory.Exists(imagesDownloadPath))
                    {
                        //copy folders to image dir
                        string[] downloadedImageDirs = Directory.GetDirectories(imagesDownloadPath, payloadUuid + "-*");

                        foreach (String downloadedImageDir in downloadedImageDirs)
                        {
                            LOG.Debug("Found image dir " + downloadedImageDir + " for " + payloadUuid);
                            try
                            {
                                DirectoryInfo diFrom = new DirectoryInfo(downloadedImageDir);
                                String destPath = m_imagePath + @"\" + diFrom.Name;
                                if (Directory.Exists(destPath))
                                {
                                    RemoveDirectoryTree(new DirectoryInfo(destPath));
                                }
                                CopyDirectoryTree(new DirectoryInfo(downloadedImageDir), destPath);
                                
                            }
                            catch (Exception e)
                            {
                                LOG.Error("Failed to copy images for " + payloadUuid + ": " + e.Message);
                            }
                        }
                    }

                    //move p5p files to proper place
                    bool moveSuccess = true;
                    // Top-level "<uuid>-*.p5p" files move into Downloads. File.Move throws if the
                    // destination exists, and the first failure skips the rest of this payload,
                    // leaving its extraction folder for the next Init to remove.
                    string[] p5pFiles = Directory.GetFiles(downloadPath, payloadUuid + "-*.p5p");

                    foreach (String p5pFile in p5pFiles)
                    {
                        LOG.Debug("Found p5p '" + p5pFile + "' for " + payloadUuid);
                        try
                        {
                            FileInfo diFrom = new FileInfo(p5pFile);
                            String destPath = m_addOnPath + @"\" + diFrom.Name;
                            File.Move(p5pFile, destPath);
                        }
                        catch (Exception e)
                        {
                            LOG.Error("Failed to copy p5p file for " + payloadUuid + ": " + e.Message);
                            moveSuccess = false;
                            break;
                        }
                    }
                    if (!moveSuccess)
                    {
                        continue;
                    }
                    //move the assembly to the proper location
                    bool assemblyExists = File.Exists(downloadPath + @"\" + addOn);
                    bool assemblyAlreadyLoaded = File.Exists(downloadPath + ".dll");

                    if (assemblyExists || assemblyAlreadyLoaded)
                    {
                        if (!assemblyAlreadyLoaded)
                        {
                            //don't move the new file if it will replace the old one
                            String assemblyDestPath = downloadPath + ".dll";
                            try
                            {
                                // The folder is removed only after a successful move; a failed
                                // move skips loading this payload.
                                File.Move(downloadPath + @"\" + addOn, assemblyDestPath);
                                RemoveDirectoryTree(new DirectoryInfo(downloadPath));
                            }
                            catch (Exception e)
                            {
                                //should be very rare
                                LOG.Error("Failed to move file: " + e.Message);
                                continue;
                            }
                        }
                        try
                        {
                            // Runs both for a freshly moved dll and for one already in place.
                            LoadSingleAssembly(addOn);
                        }
                        catch (Exception e)
                        {
                            LOG.Error("Failed to load assembly: " + e.Message);
                        }
                    }
                }
                //else we just skip, the logging is done downstream
            }
        }

        //everywhere that calls this has a try/catch block to handle
        private bool DownloadZipFile(String url, String hash, String uuid)
        {
            bool success = false;
            // Keeps Downloads\<uuid> exactly one level inside Downloads, because the same name is
            // later deleted recursively.
            if (!IsSingleFolderName(uuid))
            {
                LOG.Error("Invalid uuid '" + uuid + "' for " + url);
                return false;
            }
            LOG.Debug("Downloading " + url);
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                LOG.Error("URL " + url + " not valid.  Skipping: " + uuid);
                return false;
            }
            // The zip name is the last segment of the URL path, so ".../p/abc.zip" is written as
            // Downloads\abc.zip.
            String zipFile = m_addOnPath + @"\" + Path.GetFileName(uri.LocalPath);
            String filePath = m_addOnPath + @"\" + uuid;
            
            try{
                byte[] bytes = Downloader.DownloadZipFile(url);

                if (bytes == null)
                {
                    LOG.Error(url + "returned a null byte array");
                    return false;
                }

                //try to validate the hash, either there was none, or it's bad
                if (!CodeSigningHelper.Get.ValidateFileHash(bytes, hash))
                {
                    // On a hash mismatch, the uuid and url are reported through DataRedistributor
                    // before the result is set to false.
                    MainController.Instance.Core.DataRedistributor.SubmitData("ValidationFailed, message" + uuid + ":" + url);
                    LOG.Error("Signature validation failed.");
                    success = false;
                }
                else
                {
                    //technically 2 downloaders exist in this class, but we only expect multiple
                    //threads during the proxy processing and that thread DOES not use the
                    //download path.  We are safe here from the downloader either deleting the
                    //dll if it had issues or it not existing at all.

                    //the protection is in how it tries to load the dll since the OS will lock
                    //the file.
                    Directory.CreateDirectory(filePath);
                    File.WriteAllBytes(zipFile, bytes);

                    //read zipfile
                    using (ZipFile zip = ZipFile.Read(zipFile))
                    {
                        zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                        // Existing files in the extraction folder are overwritten instead of
                        // making the extraction fail.
                        zip.ExtractAll(filePath);
                    }
                    //remove zipfile
                    File.Delete(zipFile);
                
                    success = true;
                }
            }
            catch (Exception e) {
                LOG.Error("Download and/or saving of " + uuid + " failed: " + e.Message);

                //throw this exception while holding the downloader lock since the global shutdown
                //routine requires that lock
                lock (m_runningLock)
                {
                    // While still running, the exception is only logged and the method continues
                    // with success false, which removes the folder below. After a Stop it is
                    // rethrown before that cleanup, and the folder is left for Init to remove.
                    if (!m_running)
                    {
                        throw new InvalidOperationException("Shutdown was triggered.", e);
                    }
                }
            }

            if (success) {
                //do the cert checks
                //contains checks to see that there are dlls present at all                
                bool fileFound = false;

                // Directory.GetFiles is not recursive, so only dlls at the top of the extracted
                // folder are checked and counted; the first failed check ends the loop.
                String[] dllPaths = Directory.GetFiles(filePath);
                foreach (String dllPath in dllPaths)
                {
                    if (dllPath.EndsWith("dll"))
                    {
                        fileFound = true;
                        if (!m_tonopah.check(dllPath))
                        {
                            LOG.Error("The assembly failed the certificate check: " + dllPath);
                            success = false;
                            break;
                        }
                    }
                }
                if (!fileFound)
                {
                    success = false;
                    LOG.Error("No assemblies found in " + uuid);
                }
            }

            // Cleanup failures are logged and the result stays false.
            if (!success)
            {
                //delete dir
                try
                {
                    if (Directory.Exists(filePath))
                    {
                        RemoveDirectoryTree(new DirectoryInfo(filePath));
                    }
                }
                catch (Exception ex)
                {
                    LOG.Error("Unable to delete " + filePath + ": " + ex.Message);
                    //not the end of the world
                }
            }
            return success;
        }

        //a uuid names exactly one entry directly inside the Downloads folder
        private static bool IsSingleFolderName(String name)
        {
            // "abc" passes. "", "." and ".." fail. Separators and other characters invalid in a
            // file name fail the IndexOfAny test, and the last test also rejects any name
            // Path.GetFileName would shorten.
            if (String.IsNullOrEmpty(name) || name == "." || name == "..")
                return false;
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;
            return name == Path.GetFileName(name);
        }

        #region Nested type: AddOnDownloadManagerEventArgs

        /// <summary>
        /// Carries true when Start begins a run and false when Stop ends it.
        /// </summary>
        public class AddOnDownloadManagerEventArgs : EventArgs
        {
            public AddOnDownloadManagerEventArgs(bool downloading)
            {
                m_downloading = downloading;
            }

            private bool m_downloading;

            /// <summary>
            /// Returns the value given to the constructor; it never changes afterwards.
            /// </summary>
            public bool isDownloading()
            {
                return m_downloading;
            }
        }

        #endregion
    }
}
