/*
 * Starts a background loop that keeps the master manifest current, and exposes a set of event hubs
 * that route manifest and payload notifications to subscribers. TonopahController.Start registers
 * the results writer for message updates. Only if internet access is allowed at that moment, it
 * also queues a ManifestPoller on the thread pool; the poller's Poll never returns normally, so it
 * holds that pool thread for the life of the process. TonopahEventHandler loads downloaded
 * category content through the scriptlet loader and remembers the last manifest path, so late
 * subscribers are told about it at once. It also keeps one payload-status observer per guid.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Win32;
using tonopahclient;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.external;
using meldanix.models.properties;
using meldanix.helpers.Utilities;
using Utilities = meldanix.helpers.Utilities;
using meldanix.controllers.actions.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.externalinterfaces.tonopah;
using meldanix.models.messages;
using meldanix.models.alerts;

namespace meldanix.controllers.tonopah
{
    /// <summary>
    /// Creates the local manifest store and, while internet access is allowed, downloads the master
    /// manifest once per poll interval, otherwise loads the copy already persisted.
    /// </summary>
    class ManifestPoller
    {
        public ManifestPoller()
        {
            // Creating the database directory first means the client built below is handed an
            // existing path, on the first run as well.
            if (!Directory.Exists(TonopahConstants.Get.dbPath))
            {
                Directory.CreateDirectory(TonopahConstants.Get.dbPath);
            }
            m_tc = new TonopahClient(TonopahConstants.Get.dbPath);
        }

        public void Poll()
        {
            // The setting is in seconds: a value of 3600 gives a TimeSpan of one hour between
            // iterations. It is read once, so a later change applies only to a newly created
            // poller.
            int interval = AppSetting.TONOPAH_SERVER_POLL_INTERVAL.IntValue;

            TimeSpan timeSpan = new TimeSpan(0, 0, interval); 

            // The loop has no exit condition, so Poll does not return normally.
            while (true)
            {
                // A fresh MasterManifest is built on each pass, so this object carries nothing
                // over from one poll to the next.
                MasterManifest mm = new MasterManifest();
                // Internet access is checked again on every pass; when it has been withdrawn since
                // Start, the persisted copy is loaded instead of downloading.
                if (InternetAccess.IsAllowed)
                {    
                    MasterManifestData data = mm.Download();
                    // A null result from Download is taken as a failure and one more attempt is
                    // made at once; the second attempt's result is not checked, and the loop goes
                    // on to sleep either way.
                    if (data == null)
                    {
                        //fail, try again
                        mm.Download();
                    }                    
                }
                else
                {                
                    mm.LoadPersistedManifest();                
                }

                Thread.Sleep(timeSpan);
            }
        }

        private void TestFunction()
        {            
            LOG.Debug("ManifestPoller::Poll count = " + pollCount.ToString());
            pollCount++;
        }

        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ManifestPoller));
        private TonopahClient m_tc;
        private int pollCount;
    } //  ManifestPoller

    public class TonopahController
    {
        /// <summary>
        /// Creating the writer here already subscribes it to alert changes; message tracking begins
        /// only when Start calls RegisterForUpdates.
        /// </summary>
        public TonopahController()
        {
            this.resultsWriter = new Utilities.TonopahResultsWriter();
        }

        public void Start()
        {
            // Recording that Start has run lets ReloadData repeat it later, and makes ReloadData
            // do nothing before the first start.
            started = true;
            resultsWriter.RegisterForUpdates();

            // If network access is allowed, kick off new thread (using the thread pool since we know it is available)
            // to periodically look for updates
            if (InternetAccess.IsAllowed)
            {
                // The poller travels as the work item's state object and is cast back in
                // PollServerCallback.
                ManifestPoller mp = new ManifestPoller();
                wc = new WaitCallback(PollServerCallback);
                ThreadPool.QueueUserWorkItem(wc, mp);
            }            
        }

        public void ReloadData()
        {            
            if (started)
            {
                // Start runs again in full: the writer re-registers for updates and, when internet
                // access is allowed, a further ManifestPoller is queued on the pool.
                Start(); //this will reload the save content from the device
            }
        }

        public void WriteResults()
        {
            // The summary is written with tooltips allowed, then the scanning flag is cleared
            // under the same registry key.
            resultsWriter.Write(true);
            Utilities.TonopahResultsWriter.WriteScanning(false);
        }       

        private void PollServerCallback(Object state)
        {
            ManifestPoller mp = (ManifestPoller)state;
            mp.Poll();
        }

        private WaitCallback wc;
        
        private Utilities.TonopahResultsWriter resultsWriter;

        /// <summary>
        /// Field initializers run in declaration order, so this is the first TonopahEventHandler a
        /// controller builds, and the one the handler constructor stores when no handler is stored
        /// yet.
        /// </summary>
        private TonopahEventHandler criticalUpdateEvent_ = new TonopahEventHandler();
        public TonopahEventHandler CriticalUpdateEvent { get { return criticalUpdateEvent_; } }

        private TonopahEventHandler offerEvent_ = new TonopahEventHandler();
        public TonopahEventHandler OfferEvent { get { return offerEvent_; } }

        private TonopahEventHandler popupEvent_ = new TonopahEventHandler();
        public TonopahEventHandler PopupEvent { get { return popupEvent_; } }

        private TonopahEventHandler leaderboardEvent_ = new TonopahEventHandler();
        public TonopahEventHandler LeaderboardEvent { get { return leaderboardEvent_; } }

        private TonopahEventHandler buttonOfferEvent_ = new TonopahEventHandler();
        public TonopahEventHandler ButtonOfferEvent { get { return buttonOfferEvent_; } }

        private TonopahEventHandler aiBannerEvent_ = new TonopahEventHandler();
        public TonopahEventHandler AIBannerEvent { get { return aiBannerEvent_; } }

        private TonopahEventHandler ubtPanelEvent_ = new TonopahEventHandler();
        public TonopahEventHandler UBTPanelEvent { get { return ubtPanelEvent_; } }

        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(TonopahController));

        private bool started;
    }

    public class TonopahEventHandler : EventHandlerInterface
    {        
        public TonopahEventHandler() 
        {
            // Only a handler created while the storage holds none is stored; any handler created
            // after that leaves the stored one in place.
            if (TonopahEventHandlerStorage.Get == null)
            {
                TonopahEventHandlerStorage.Set(this);
            }
        }
                
        public delegate void DownloadCompleteDelegate(string filePath);

        event DownloadCompleteDelegate NewManifestAvailable;

        public void RegisterNewManifestAvailable(DownloadCompleteDelegate func)
        {
            // The last manifest path is copied under mutex_, and the new callback is invoked after
            // the lock is released, so a slow callback does not hold up other threads that need
            // mutex_.
            string lastManifestDownloaded = null;            
            lock (mutex_)
            {
                if (lastManifestDownloaded_ != null)
                {
                    lastManifestDownloaded = lastManifestDownloaded_;
                }
            }
            if (lastManifestDownloaded != null)
                func(lastManifestDownloaded);
            // Because the subscription follows the replay, the new callback gets the stored path
            // once now and later paths through the event.
            NewManifestAvailable += func;
        }

        public void UnregisterNewManifestAvailable(DownloadCompleteDelegate func)
        {
            NewManifestAvailable -= func;
        }

        public void CallNewManifestAvailable(Category cat, string fileLocation)
        {
            lock (mutex_)
            {
                // mutex_ is held while the load is requested. The callback records the path as the
                // latest before raising NewManifestAvailable, so a later
                // RegisterNewManifestAvailable replays it.
                MainController.Instance.ScriptletLoader.
                    LoadCategoryFromDownloadedContent(cat, fileLocation, (list) =>
                        {
                            lastManifestDownloaded_ = fileLocation;
                            if (NewManifestAvailable != null)
                            {
                                NewManifestAvailable(fileLocation);
                            }
                            return null;
                        });                
            }            
        }

        public void CallNewManifestAvailable(Category cat, string fileLocation, string defaultManifest)
        {                        
            lock (mutex_)
            {
                MainController.Instance.ScriptletLoader.
                    LoadCategoryFromDownloadedContent(cat, fileLocation, (list) =>
                        {
                            lastManifestDownloaded_ = fileLocation;
                            // An empty loaded category after the first load is taken as a failure,
                            // and the category is loaded again from defaultManifest. Subscribers
                            // are then given the default path, and lastManifestDownloaded_ is
                            // overwritten with it.
                            if (MainController.Instance.ScriptletLoader.GetLoadedCategory(cat).Count == 0)
                            { 
                                //First attempt to load the content failed, try loading the from the default manifest.
                                MainController.Instance.ScriptletLoader.
                                    LoadCategoryFromDownloadedContent(cat, defaultManifest, (list2) =>
                                    {
                                        lastManifestDownloaded_ = defaultManifest;
                                        if (NewManifestAvailable != null)
                                        {
                                            NewManifestAvailable(defaultManifest);
                                        }
                                        return null;
                                    });
                            }
                            else if (NewManifestAvailable != null)
                            {
                                NewManifestAvailable(fileLocation);
                            }
                            return null;
                        });                
            }
        }

        public void RegisterPayloadDownloadStatusUpdate(string guid, PayloadStatusUpdateDelegate onUpdate)
        {
            lock(registeredObservers_)
            {
                // Each guid holds a single observer: registering again for the same guid replaces
                // the previous delegate instead of adding a second one.
                if (registeredObservers_.ContainsKey(guid))
                {
                    registeredObservers_.Remove(guid); //user can't register twice
                }
                registeredObservers_.Add(guid, onUpdate);
            }
        }

        public void UnregisterPayloadDownloadStatusUpdate(string id)
        {
            // Unregistering an id that was never registered does nothing.
            lock (registeredObservers_)
            {
                if (registeredObservers_.ContainsKey(id))
                {
                    registeredObservers_.Remove(id);
                }
            }
        }

        public void CallPayloadDownloadStatusUpdate(Payload payload)
        {
            // The delegate is looked up under the lock but called after it is released, so other
            // threads can register or unregister while an observer runs. A payload whose guid has
            // no observer is ignored.
            PayloadStatusUpdateDelegate del = null;
            string guid=payload.guid();
            lock (registeredObservers_)
            {
                if (registeredObservers_.ContainsKey(guid))
                {                    
                    del = registeredObservers_[guid];                                     
                }
            }
            if (del != null)
            {
                del(payload);
            }
        }

        /// <summary>
        /// The latest manifest path given to subscribers. It stays null until the first load
        /// callback runs, and while it is null RegisterNewManifestAvailable replays nothing.
        /// </summary>
        private string lastManifestDownloaded_;

        private Dictionary<string, PayloadStatusUpdateDelegate> registeredObservers_ = new Dictionary<string, PayloadStatusUpdateDelegate>();

        /// <summary>
        /// Guards lastManifestDownloaded_ and the load requests; the observer dictionary is locked
        /// on itself instead.
        /// </summary>
        private object mutex_ = new object();   
    }
}
