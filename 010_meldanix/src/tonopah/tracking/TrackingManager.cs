/*
 * Turns application events (settings, launches, installs, crashes, triggers, UI clicks and views,
 * diagnostics) into small XML records and caches them through tonopahclient's upload manager. A
 * later push packs the cached records into packets and uploads them, or only packs them when the
 * upload level is restricted. The constructor builds the client under the static ConcurrentLock
 * and subscribes to system-information, download-level, scheduled-task and data-collation events.
 * It then stores the start-up records and can queue a push that waits for the BIOS-info and
 * enumeration events. Init flags are guarded by _syncRoot, while trigger and BSOD history lives in
 * the upload manager's managed state. Most writes go through StoreRecord, which takes the lock
 * unless the caller already holds it and passes useAccessLock false.
 */
using appupdatercommon.CoreLanguage.Data;
using PelviMex;
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.Internet;
using PelviMex.SystemInformation;
using PelviMex.Utilities.SystemInformation;
using PelviMex.Utilities.Tracking;
using PelviMex.View;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml;
using meldanix.controllers;
using meldanix.controllers.actions.tracking;
using meldanix.controllers.actions.utility;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.bsod;
using meldanix.models.initialization;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.version;
using PelviMex.Data;
using PelviMex.Utilities.Numeric;
using PelviMex.Utilities.Ui;
using static appupdatercommon.utilities.Registry;
using PelviMex.Utilities;

namespace meldanix.tonopah.tracking
{
    /// <summary>
    /// One instance owns one tonopahclient manager on the upload folder. The static lock below is
    /// shared by every instance, so two instances still serialize their access to upload state.
    /// </summary>
    public sealed class TrackingManager
    {
        /// <summary>
        /// Monitor for the one-shot init flags (_initBiosInfo, _initEnumeration,
        /// _initStoreInitialRecords, _hasSetSession) and for forwarding to the display window. It
        /// is separate from ConcurrentLock, so code already inside a DoConcurrently callback can
        /// take it. Monitor locks are re-entrant, so a nested take on the same thread does not
        /// block.
        /// </summary>
        private readonly object _syncRoot = new object();

        #region Concurrent Lock

        /// <summary>
        /// Every call into the tonopahclient manager goes through DoConcurrently or DoSynchronously
        /// on this lock. Per the catch blocks below, a nested DoConcurrently throws, so code
        /// already inside one uses the useAccessLock=false or "Imp" variants. SignalShutdown
        /// freezes it for all instances.
        /// </summary>
        private static readonly ConcurrentLock ConcurrentLock = new ConcurrentLock();
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(TrackingManager));

        #endregion Concurrent Lock

        #region User Setting Names

        /// <summary>
        /// Managed-state category under which PushNextLaunchKey holds the GUID of the instance that
        /// asked for a push on the next launch.
        /// </summary>
        private const string UploadTriggerCategoryKey = "TrackingManagerUploadTrigger";
        /// <summary>
        /// Managed-state category for add-on and driver-install trigger history. Each value is
        /// keyed by the trigger id and holds "True" or "False", as written by bool.ToString.
        /// </summary>
        private const string AddOnTriggerCategoryKey = "AddOnTrigger";
        /// <summary>
        /// Data-store key for the comma-separated list of engine versions, newest first, maintained
        /// by AddPreviousVersion and read by GetPreviousVersions.
        /// </summary>
        private const string PreviousVersionsKey = "TrackingManager.PreviousVersions";
        /// <summary>
        /// Managed-state category for reported BSODs. It is keyed by the id built in ReportBSOD,
        /// which also encodes the occurrence times.
        /// </summary>
        private const string BSODTriggerCategoryKey = "BSODTrigger";

        #endregion User Setting Names

        #region Previous Data Keys

        /// <summary>
        /// Data-store keys that the CachedGlobalInfo setter writes after each packetize and the
        /// getter reads back. The next push can then tag records already cached with the global
        /// info of the run that cached them.
        /// </summary>
        private const string PreviousSystemIdKey = "TrackingManager.PreviousSystemId";
        private const string PreviousBdid = "TrackingManager.PreviousBdid";

        private const string PreviousT1Serial = "TrackingManager.PreviousT1Serial";
        private const string PreviousT2Serial = "TrackingManager.PreviousT2Serial";
        private const string PreviousT1Prod = "TrackingManager.PreviousT1Prod";
        private const string PreviousT0Ver = "TrackingManager.PreviousT0Ver";

        private const string PreviousOS = "TrackingManager.PreviousOS";
        private const string PreviousOSName = "TrackingManager.PreviousOSName";
        private const string PreviousVariant = "TrackingManager.PreviousVariant";
        private const string PreviousCustomer = "TrackingManager.PreviousCustomer";

        private const string PreviousPpid = "TrackingManager.PreviousPpid";
        /// <summary>
        /// Unlike the other keys, this one has no "TrackingManager." prefix. CurrentGlobalInfo also
        /// reads it directly for the torritix customer, so the setter writes back to the same value
        /// it was read from.
        /// </summary>
        private const string WarrantyEndDate = "AwrEndDateString";
        private const string PreviousT208SysID = "TrackingManager.PreviousT208SysID";

        #endregion Previous Data Keys

        #region Immutable Properties

        /// <summary>
        /// Created inside DoConcurrently in the constructor. It stays null when tracking is
        /// disabled, because the constructor returns before creating it.
        /// </summary>
        private tonopahclient.TrackingManager manager;
        private tonopahclient.IUploadAssistant assistant;
        /// <summary>
        /// Created only when the immediate-window setting is on. ReportRecordToWindow checks it for
        /// null before use.
        /// </summary>
        private readonly TrackingManagerImmediateWindow _displayWindow;
        private readonly bool _showDisplayWindow;
        /// <summary>
        /// When false, OnBiosInfoCacheChanged sets _eventBiosInfo at once, so pushes do not wait
        /// for the SystemInformationGathered goal.
        /// </summary>
        private readonly bool _waitForSysinfoCompleted;

        /// <summary>
        /// Static manual-reset event. WaitForInitialization waits on it together with
        /// _eventBiosInfo, so setting it releases every pending initialization wait in every
        /// instance.
        /// </summary>
        public static readonly ManualResetEvent EventApplicationExiting = new ManualResetEvent(false);
        /// <summary>
        /// Set by OnBiosInfoCacheChanged, either at once or after BiosInfoCache is refreshed. It is
        /// manual-reset, so it stays set and later waits return immediately.
        /// </summary>
        private readonly EventWaitHandle _eventBiosInfo = new EventWaitHandle(false, EventResetMode.ManualReset);
        /// <summary>
        /// Set once by OnEnumerationComplete. ConditionallyPushWhenInitialized waits on it with no
        /// timeout.
        /// </summary>
        private readonly EventWaitHandle _eventEnumeration = new EventWaitHandle(false, EventResetMode.ManualReset);
        /// <summary>
        /// Set at the end of every PushWorker run, whether the upload worked or not. Being
        /// manual-reset, it stays set after the first push finishes.
        /// </summary>
        public readonly EventWaitHandle EventUploadFinished = new EventWaitHandle(false, EventResetMode.ManualReset);

        #endregion Immutable Properties

        #region Dynamic Properties

        // Mutable properties
        private string instanceGuid;
        /// <summary>
        /// One-shot guard for StoreFirstTimeUserSettingRecords. It is set before the session wait,
        /// so a second call returns at once even if the first call timed out.
        /// </summary>
        private bool _hasStoredFirstTimeSettings;
        /// <summary>
        /// Becomes true once a session is created or reused. StoreFirstTimeUserSettingRecords polls
        /// it through the backoff helper.
        /// </summary>
        private bool _hasSetSession;
        private bool _initBiosInfo;
        private bool _initEnumeration;
        private bool _initStoreInitialRecords;
        /// <summary>
        /// Toggled only by ImmediateWindowUseOnly_FreezePush. While it is true, PushWorker sleeps
        /// in one-second steps before taking the lock.
        /// </summary>
        private bool _freezePush;

        #endregion Dynamic Properties

        #region NextLaunch

        /// <summary>
        /// Managed-state key, under UploadTriggerCategoryKey, whose value is either a GUID
        /// (InstanceGuid) or "" for no request.
        /// </summary>
        private const string PushNextLaunchKey = "PushOnNextLaunch";
        /// <summary>
        /// once this is true it stays true for the life of the application
        /// </summary>
        private bool wasNextLaunchSet;
        /// <summary>
        /// Guards instanceGuid and wasNextLaunchSet. It is separate from _syncRoot, so the
        /// next-launch checks never contend with the init flags.
        /// </summary>
        private readonly object nextLaunchSync = new object();

        #endregion NextLaunch

        #region Packet Global Info

        /// <summary>
        /// Global info used to tag records that are already cached. The CachedGlobalInfo getter
        /// builds it lazily from data-store values saved by an earlier push.
        /// </summary>
        private tonopahclient.UploadGlobalInfo _cachedGlobalInfo;
        /// <summary>
        /// Global info built once from live system data. After each push it replaces the cached
        /// info, so the next push tags records with this run's values.
        /// </summary>
        private tonopahclient.UploadGlobalInfo _currentGlobalInfo;

        #endregion Packet Global Info

        /// <summary>
        /// Last-known setting values. StoreUserSettingRecordOnDemand compares these with the live
        /// settings and uses them as the "previous" attribute when a change is recorded.
        /// </summary>
        private TrackingUserSettingData _userSettingsData;
        /// <summary>
        /// Guards construction and replacement of _cachedGlobalInfo and the data-store writes that
        /// persist it.
        /// </summary>
        private readonly object _syncCachedGlobalInfo = new object();

        #region Static Methods

        /// <summary>
        /// ConcurrentLock is static, so freezing it here affects every TrackingManager instance at
        /// once.
        /// </summary>
        public static void SignalShutdown()
        {
            ConcurrentLock.FreezeConcurrentAccess(true);
        }

        #endregion Static Methods

        #region Constructors

        /// <summary>
        /// THIS CONSTRUCTOR DOES NOT ACQUIRE THE GLOBAL LOCK, SO IT IS SAFE TO CREATE THIS OBJECT
        /// WHILE THE GLOBAL LOCK IS ALREADY HELD.
        /// </summary>
        /// <param name="waitForSysinfoCompleted">If false the BIOS info event is set without waiting for the
        /// system information to be gathered</param>
        public TrackingManager(bool pushIfConditionsMet, bool waitForSysinfoCompleted)
        {
            // When tracking is disabled, nothing below runs. There are no event subscriptions,
            // manager stays null, and none of the wait handles is ever set by this instance.
            if (!AppSetting.TONOPAH_TRACKINGMANAGER_ENABLE.BoolValue)
                return;

            _waitForSysinfoCompleted = waitForSysinfoCompleted;

            // Get / create the upload folder
            _showDisplayWindow = AppSetting.TONOPAH_TRACKINGMANAGER_WINDOW_ENABLE.BoolValue;
            // The upload path comes from the Tonopah controller. CreateDirectory is a no-op when
            // the folder already exists.
            string folder = MainController.Instance.Tonopah.GetPath(TonopahPaths.Upload);
            Directory.CreateDirectory(folder);

            // Runs before the tonopahclient manager is constructed on the same folder, so any
            // database files it deletes are gone before the client is created.
            DeleteExistingDbIfFlagExists(folder);

            // The client, its QA-mode assistant and their wiring are created in one locked step.
            // Other callers never see a manager whose assistant is not yet set.
            ConcurrentLock.DoConcurrently(() =>
            {
                manager = new tonopahclient.TrackingManager(folder);
                assistant = new UploadManagerAssistant(manager.isQaMode());
                manager.uploadManager().setAssistant(assistant);
            });

            if (_showDisplayWindow)
            {
                _displayWindow = new TrackingManagerImmediateWindow(this);
                // The window must be shown on the UI thread. From a worker thread the Show call is
                // queued to MainController; otherwise it runs inline.
                if (MainController.Instance.InvokeRequired)
                    MainController.Instance.QueueAsynchronousProcess(() => _displayWindow.Show());
                else
                    _displayWindow.Show();
            }

            // The call's result decides whether OnEnumerationComplete runs now. When it returns
            // false, the subscribed lambda runs it once the goal completes.
            // OnEnumerationComplete's own flag keeps it from acting twice.
            if (GoalBase<SystemInformationGathered>.Instance.IfNotCompleteSubscribe(goal => OnEnumerationComplete()))
                OnEnumerationComplete();

            // Takes the baseline setting snapshot before any records are stored. The first-time
            // setting records and the later change checks both compare against it.
            InitializeSettings();

            // With pushIfConditionsMet, start-up records are stored on a pool thread so the
            // constructor does not block. Otherwise they are stored before the constructor
            // returns.
            if (pushIfConditionsMet)
                System.Threading.ThreadPool.QueueUserWorkItem(o => StoreInitialRecords());
            else
                StoreInitialRecords();

            // A download-level change runs StoreInitialRecordsImp again. Because
            // _initStoreInitialRecords is already set by then, only the session path runs.
            MainController.Instance.Core.Internet.Access.DownloadLevelChanged += StoreInitialRecordsImp;
            // The registration is keyed by this type's full name, with
            // TrackMonthlyScanEnabledChanged as the callback.
            MainController.Instance.Core.DataStore.Settings.ScheduledTask.RegisterForEnabledChange(GetType().ToString(), TrackMonthlyScanEnabledChanged);
            // Main record path. Other components submit data to DataRedistributor, and
            // OnDataCollated turns each collated item into a record.
            MainController.Instance.Core.DataRedistributor.DataCollated += OnDataCollated;

            // A second pool work item that blocks until BIOS info and enumeration are ready, then
            // queues the first push.
            if (pushIfConditionsMet)
                System.Threading.ThreadPool.QueueUserWorkItem(ConditionallyPushWhenInitialized);
        }

        private void InitializeSettings()
        {
            // Nullable settings fall back to false through GetValueOrDefault, so an unset value is
            // snapshotted as false.
            var settings = MainController.Instance.Core.DataStore.Settings;
            var access = MainController.Instance.Core.Internet.Access;

            UserSettingsData.TrackUsageData = settings.TrackUsageData.GetValueOrDefault();
            UserSettingsData.DownloadMarketingContent = access.DownloadMarketingContent.GetValueOrDefault();
            UserSettingsData.UploadData = access.UploadLevelAllowed;
            UserSettingsData.DownloadSupportContent = access.DownloadSupportContent.GetValueOrDefault();
            UserSettingsData.DownloadContent = access.DownloadLevelAllowed;
            // Toolbar visibility is queried live from ToolbarHelper, not read from a stored
            // setting.
            UserSettingsData.ToolbarEnabled = ToolbarHelper.IsToolbarVisible();

            var task = settings.ScheduledTask;
            // Monthly scan counts as enabled only when the scheduled task exists and is enabled. A
            // missing task snapshots as false.
            var enabled = task != null && task.Enabled;
            UserSettingsData.MonthlyScanEnabled = enabled;
        }

        private void TrackMonthlyScanEnabledChanged()
        {
            var settings = MainController.Instance.Core.DataStore.Settings;
            var task = settings.ScheduledTask;
            var enabled = task != null && task.Enabled;
            // Does not store a record directly. The submitted data comes back through DataCollated
            // to StoreUserSettingRecordOnDemand("MonthlyScanEnabled"), which compares the snapshot
            // with the live task state and records only a real change.
            MainController.Instance.Core.DataRedistributor.SubmitData(new UserSettingData("MonthlyScanEnabled", enabled, UserSettingsData.MonthlyScanEnabled));
        }

        private static void DeleteExistingDbIfFlagExists(string folder)
        {
            // The data-store flag must be exactly "true". Any other value, including a missing
            // one, leaves the database in place.
            if (MainController.Instance.Core.DataStore.GetValue("DeleteUploadManagerDb") == "true")
            {
                LOG.Debug("Attempting to heal a corrupt uploadmanager.db");

                const string file = "UploadManager.db";
                // Deletes both the database and its "-journal" companion, so the next client start
                // does not find a journal left over from the deleted database.
                DeleteIfExists(folder + "\\" + file);
                DeleteIfExists(folder + "\\" + file + "-journal");
                // The flag is reset even if a deletion failed, because DeleteIfExists logs
                // failures instead of throwing. One request triggers exactly one attempt.
                MainController.Instance.Core.DataStore.WriteValue("DeleteUploadManagerDb", "false");
            }
        }

        private static void DeleteIfExists(string file)
        {
            LOG.Debug("Attempting to delete " + file);

            // Errors are logged and not rethrown, so a locked or protected file never stops the
            // constructor.
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                else
                {
                    LOG.Debug("File did not exist.");
                }
            }
            catch (Exception ex)
            {
                LOG.Error(String.Format("Failed to delete {0}", file) + ": " + ex);
            }
        }

        #endregion Constructors

        #region Initialization

        /// <summary>
        /// Acquires the global lock
        /// </summary>
        private void StoreInitialRecords()
        {
            // only necessary for first push since that is the only place that 
            // the uploadglobalinfo is cached.
            StoreInitialRecordsImp();

            // Passing false starts BIOS-info tracking without blocking this thread. The push path
            // waits for the event separately.
            InitializeNonCachingFunctionality(false);
        }

        /// <returns>True if not timed out, false if EventApplicationExiting was set</returns>
        private bool WaitForInitialization()
        {
            // Fast path once the goal-driven BIOS refresh has run. The event is then known to be
            // set.
            if (_initBiosInfo)
                return true;

            LOG.Debug("WaitForInitialization start");
            LOG.Debug("Wait for BiosInfo");

            // Blocks with no timeout until either BIOS info is ready or the application is
            // exiting.
            WaitHandle.WaitAny(new WaitHandle[] { _eventBiosInfo, EventApplicationExiting });

            // A zero-timeout check of the exit event without blocking. If both events are set,
            // exit wins and the method returns false.
            var wasSet = EventApplicationExiting.WaitOne(0);

            LOG.Debug("WaitForInitialization done");
            LOG.Debug("Application is stopping?  " + wasSet);

            return !wasSet;
        }

        private void ConditionallyPushWhenInitialized(object o)
        {
            try
            {
                //  DO NOT aquire the global lock, this breaks the MELDANIX UI.
                //  Otherwise while waiting for threaded initialization to finish no other threads can proceed.  Because they are all waiting (most likely) for the global lock to acquire a lock of their own.
                //  This thread waits for another thread to finish, because BIOSInfo, for example, could take 30s to acquire.
                //  A user does not exhibit this lock up, because we manually interrupt the thread when the application requests exit.
                if (!WaitForInitialization())
                    return;

                // Enumeration is awaited only after BIOS info. If the application exits first, the
                // return above skips this unbounded wait.
                LOG.Debug("Wait for enumeration");
                _eventEnumeration.WaitOne();
                LOG.Debug("Done waiting for enumeration");

                // True queues PushWorker on yet another pool thread, so this work item ends right
                // away.
                Push(true);
            }
            catch (Exception ex)
            {
                // Caught here because this runs as a pool work item, where an unhandled exception
                // would end the process.
                LOG.Error("PushWhenInitialized: " + ex);
            }
        }

        /// <param name="waitForCompletion">if true, wait until the initialization is complete, this indicates that it is alright to call 
        /// Push, false will not wait and may cause STA threading violations</param>
        private bool InitializeNonCachingFunctionality(bool waitForCompletion)
        {
            try
            {
                LOG.Debug("InitializeNonCachingFunctionality(" + waitForCompletion + ")");
                // Runs first so the BIOS-info event is guaranteed to be set eventually, either
                // immediately or through the goal subscription, before any wait below.
                OnBiosInfoCacheChanged();

                // With waitForCompletion false it returns true without waiting. With true it
                // returns the WaitForInitialization result, which is false when exit was
                // signalled.
                return !waitForCompletion || WaitForInitialization();
            }
            catch (Exception ex)
            {
                // A false result makes PushNow and the forced immediate-window push skip pushing
                // altogether.
                LOG.Error("Initialize exception: " + ex);
                return false;
            }
        }

        private void OnBiosInfoCacheChanged()
        {
            if (_initBiosInfo)
                return;

            // This early signal leaves _initBiosInfo false, so the goal-driven refresh below still
            // runs and sets the flag later.
            if (!_waitForSysinfoCompleted)
            {
                LOG.Debug("Setting BIOS info event because _waitForSysinfoCompleted was false");
                _eventBiosInfo.Set();
            }

            // by this point we are assured of performing an enumeration

            if (GoalBase<SystemInformationGathered>.Instance.IfNotCompleteSubscribe(goal => OnBiosInfoCacheChanged()))
            {
                // BiosInfoCache is refreshed before the flag and event are set. CurrentGlobalInfo
                // reads its BIOS fields from this cache.
                BiosInfoCache.Instance.Update();

                lock (_syncRoot)
                {
                    // Setting the flag under _syncRoot and then signalling makes later
                    // WaitForInitialization calls take the fast path.
                    _initBiosInfo = true;
                    LOG.Debug("Setting BIOS info event because SystemInformationGathered goal has completed.");
                    _eventBiosInfo.Set();
                }
            }
        }

        private void OnEnumerationComplete()
        {
            // Unlocked fast check; the lock below re-checks so that concurrent callers cannot both
            // register the observer.
            if (_initEnumeration)
                return;

            lock (_syncRoot)
            {
                if (_initEnumeration)
                    return;

                _initEnumeration = true;
                _eventEnumeration.Set();

                // Registered once per instance, because _initEnumeration is set under the same
                // lock. After this, each script-finished notification leads to OnScriptFinished.
                ScriptFinishedObserver.AddObserver((sender) => OnScriptFinished());
            }
        }

        private void OnScriptFinished()
        {
            // Registers the observer again before pushing, then queues a push on a pool thread
            // after each finished script.
            ScriptFinishedObserver.AddObserver((sender) => OnScriptFinished());
            Push(true);
        }

        #endregion Initialization
        #region Generic Record Processing

        /// <summary>
        /// The torritix customization caches even when uploading is restricted, to be packed now
        /// and uploaded later.
        /// </summary>
        private static bool AllowedToCache()
        {
            // The torritix customization caches records even when uploads are restricted, so they
            // can be packed now and uploaded later. Other customizations cache only when upload is
            // allowed.
            return MainController.Instance.CustomizationManager.IsTorritix || AllowedToUpload();
        }

        private static bool AllowedToUpload()
        {
            var access = MainController.Instance.Core.Internet.Access.UploadLevelAllowed;
            // Only the two mandatory-only levels count as restricted. For example, AllowMandatory
            // gives false, while any other level gives true.
            return access != InternetAccessUploadLevel.AllowMandatory && access != InternetAccessUploadLevel.MergedAllowMandatory;
        }

        public void RecordGlobalException(Exception exception)
        {
            // Uses "GlobalException" as the subtype, so the record carries the Global type and
            // that fixed subtype.
            RecordGlobalException("GlobalException", exception);
        }

        public void RecordGlobalException(string subtype, Exception exception)
        {
            try
            {
                // The record type is the enum member's name, for example "Global". The subtype and
                // the exception details are left to ExceptionTrack.
                ExceptionTrack track = new ExceptionTrack(ExceptionRecordType.Global.ToString(), subtype, exception);
                StoreRecord(track.ToXml("exception").ToString());
            }
            catch
            {
                // ignore exceptions, don't want exceptions inside the exception handler
            }
        }

        public void RecordTrackingManagerException(string subtype, Exception exception)
        {
            try
            {
                // Same as the global variant, but typed "TrackingManager". Internal failures of
                // this class, such as OnDataCollated and Push, are recorded this way.
                ExceptionTrack track = new ExceptionTrack(ExceptionRecordType.TrackingManager.ToString(), subtype, exception);
                StoreRecord(track.ToXml("exception").ToString());
            }
            catch
            {
                // ignore exceptions, don't want exceptions inside the exception handler
            }
        }

        public void StoreUninstallInfo()
        {
            // Stored with the lock taken, so it must not be called from inside a DoConcurrently
            // callback.
            StoreRecord(CreateUninstallRecord());
        }

        /// <summary>
        /// Its names become the "type" text of exception records through ToString.
        /// </summary>
        private enum ExceptionRecordType
        {
            Unknown,
            Global,
            TrackingManager
        }

        private void OnDataCollated(IEnumerable<TimeStampedData> timeStampedDatas)
        {
            // Blocks until BIOS info is ready or exit is signalled, so collated data is not turned
            // into records before initialization has progressed.
            WaitForInitialization();

            try
            {
                foreach (var timeStampedData in timeStampedDatas)
                {
                    // The payload of the time-stamped item. Its runtime interface picks the record
                    // builder below.
                    var key = timeStampedData.Data;
                    if (key == null)
                        continue;

                    // The branches are tested in order and only the first match runs, so an object
                    // that implements several of these interfaces is handled by the earliest
                    // branch. A builder that returns null or "" leads to nothing being cached,
                    // because StoreRecordImp drops empty XML.
                    if (key is IAction)
                        StoreRecord(timeStampedData.TimeStamp, CreateActionRecord((IAction)key));
                    else if (key is ITriggerInfo)
                        ReportAddOnTriggering(timeStampedData.TimeStamp, key as ITriggerInfo);
                    else if (key is ITrackingData)
                        StoreRecord(timeStampedData.TimeStamp, CreateInfoRecord(key as ITrackingData));
                    else if (key is IRawTrackingData)
                        StoreRecord(timeStampedData.TimeStamp, (key as IRawTrackingData).XmlData);
                    else if (key is IMonthlyScanData)
                    {
                        // For IUserSettingData further down, only the Key is used. The current
                        // value is re-read from live settings, and the payload's own values are
                        // ignored.
                        var record = new MonthlyScanTrack((key as IMonthlyScanData).Value);
                        StoreRecord(timeStampedData.TimeStamp, record.ToXml("monthlyscan").ToString());
                    }
                    else if (key is IUserSettingData)
                        StoreUserSettingRecordOnDemand((key as IUserSettingData).Key);
                    else if (key is IViewTrackingData)
                        StoreRecord(timeStampedData.TimeStamp, CreateUIElementRecord("view", (key as IViewTrackingData).Element));
                    else if (key is IClickTrackingData)
                        StoreRecord(timeStampedData.TimeStamp, CreateUIElementRecord("click", (key as IClickTrackingData).Element));
                    else if (key is IWarrantyData)
                        StoreRecord(timeStampedData.TimeStamp, CreateWarrantyRecord(key as IWarrantyData));
                    else if (key is ISoftwareDiagRunData)
                        StoreRecord(timeStampedData.TimeStamp, CreateSoftwareDiagRunRecord(key as ISoftwareDiagRunData));
                    else if (key is IFixSessionData)
                        StoreRecord(timeStampedData.TimeStamp, CreateFixSessionRecord(key as IFixSessionData));
                    else if (key is IDriverInstallTrackingData)
                        ReportDriverInstallRecord(timeStampedData.TimeStamp, key as IDriverInstallTrackingData);
                    else if (key is IBsod)
                        ReportBSOD(timeStampedData.TimeStamp, key as IBsod);
                    else if (key is SelfDispatchMetadata)
                        StoreRecord(timeStampedData.TimeStamp, CreateSelfDispatchXmlRecord(key as SelfDispatchMetadata));
                    else if (key is SelfDispatchTriggerData)
                        StoreRecord(timeStampedData.TimeStamp, CreateSelfDispatchTriggerRecord(key as SelfDispatchTriggerData));
                    else if (key is SelfDispatchRequestData)
                        StoreRecord(timeStampedData.TimeStamp, CreateSelfDispatchRequestRecord(key as SelfDispatchRequestData));
                }
            }
            catch (Exception ex)
            {
                // One failing item ends processing of the rest of the batch. The failure itself is
                // stored as a TrackingManager exception record.
                LOG.Error("OnDataCollated exception: " + ex);
                RecordTrackingManagerException("OnDataCollated", ex);
            }
        }

        #endregion Generic Record Processing

        #region Specific Record Processing

        private void ReportBSOD(DateTime timeStamp, IBsod iBsod)
        {
            // A null BSOD is ignored, so the DataRedistributor path never faults on it.
            if (iBsod == null)
                return;

            // Unix timestamps of all occurrences are concatenated with no separator. For example,
            // occurrences at 1000 and 2000 give "10002000".
            var occTimes = "";
            foreach (var occ in iBsod.Occurences)
            {
                occTimes += occ.Timestamp.ToUnixTimestamp();
            }

            // A BSOD with no occurrences produces no id suffix, so nothing is recorded.
            if (occTimes.Length == 0)
                return;

            // Id cannot contain a space.
            string bsodID = (BsodUtility.GetBsodId(iBsod).Replace(" ", "")) + occTimes;

            // The id joins the spaceless BSOD id with the occurrence string. A new occurrence
            // therefore changes the id and is reported again, while a repeat with the same
            // occurrences is not.
            try
            {
                ConcurrentLock.DoConcurrently(() =>
                {
                    // A stored "True" maps to True and "False" maps to False. A missing or
                    // unparseable value maps to None.
                    var old = bool.TryParse(manager.uploadManager().getManagedStateValue(BSODTriggerCategoryKey, bsodID), out var previous) ?
                        previous ? AddOnTriggerHistory.True : AddOnTriggerHistory.False :
                        AddOnTriggerHistory.None;

                    // Only an already-reported id is skipped; a None or False history goes on to
                    // record.
                    if (old == AddOnTriggerHistory.True)
                        return;

                    // The history is marked before the record is stored. useAccessLock is false
                    // because this callback already holds ConcurrentLock.
                    manager.uploadManager().setManagedStateValue(BSODTriggerCategoryKey, bsodID, true.ToString());
                    StoreRecord(timeStamp, CreateBSODRecord(iBsod), false);
                });
            }
            catch (Exception ex)
            {
                //Unless this is called while inside another DoConcurrently, it should not happen.
                LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + ex);
            }
        }

        private string CreateBSODRecord(IBsod iBsod)
        {
            // CreateRecord wraps the attributes in a "bsod" root element. It returns "" if writing
            // throws.
            return CreateRecord("bsod", (w) => BSODRecord(iBsod, w));
        }

        private static void BSODRecord(IBsod iBsod, XmlWriter w)
        {
            // The key is passed through NameUtility.GetValidName. The other fields are written as
            // they are, and nulls become "".
            string bsodKey = NameUtility.GetValidName(BsodUtility.GetBsodId(iBsod));
            w.WriteAttributeString("bsodkey", bsodKey ?? "");
            LOG.Debug(string.Format("bsodkey: {0}", bsodKey));
            w.WriteAttributeString("bugcheck", iBsod.BugCheck ?? "");
            LOG.Debug(string.Format("bugcheck: {0}", iBsod.BugCheck));
            w.WriteAttributeString("driver", iBsod.Driver ?? "");
            LOG.Debug(string.Format("driver: {0}", iBsod.Driver));

            IEnumerable<IBsodOccurrence> BsodOccurences = iBsod.Occurences;
            // The occurrences are copied into a list once, so Count and indexing work on a stable
            // snapshot and the source is not enumerated again.
            List<IBsodOccurrence> AllBsods = new List<IBsodOccurrence>();
            foreach (IBsodOccurrence Occrnc in BsodOccurences)
            {
                AllBsods.Add(Occrnc);
            }
            LOG.Debug(string.Format("BSODOccurences.Count: {0}", AllBsods.Count));
            if (AllBsods.Count > 0)
            {
                // Driver and device attributes come from the first occurrence only, and the other
                // occurrences contribute only report ids and timestamps. With no occurrences,
                // these attributes are left out entirely.
                w.WriteAttributeString("driverversion", AllBsods[0].DriverVersion ?? "");
                LOG.Debug(string.Format("driverversion: {0}", AllBsods[0].DriverVersion));
                w.WriteAttributeString("bugcheckparameters", AllBsods[0].BugCheckParameters ?? "");
                LOG.Debug(string.Format("bugcheckparameters: {0}", AllBsods[0].BugCheckParameters));
                w.WriteAttributeString("device", AllBsods[0].Device ?? "");
                LOG.Debug(string.Format("device: {0}", AllBsods[0].Device));
                w.WriteAttributeString("manufacturer", AllBsods[0].DriverManufacturer ?? "");
                LOG.Debug(string.Format("manufacturer: {0}", AllBsods[0].DriverManufacturer));
            }

            // The bsodoccurrences wrapper is always written, and it stays empty when there are no
            // occurrences.
            w.WriteStartElement("bsodoccurrences");
            if (AllBsods.Count > 0)
            {
                foreach (IBsodOccurrence occm in AllBsods)
                {
                    w.WriteStartElement("bsodoccurrence");
                    w.WriteAttributeString("reportid", occm.ReportId ?? "");
                    LOG.Debug(string.Format("reportid: {0}", occm.ReportId));
                    w.WriteAttributeString("timestamp", occm.Timestamp.ToUnixTimestamp().ToString());
                    LOG.Debug(string.Format("timestamp: {0}", occm.Timestamp.ToUnixTimestamp()));
                    w.WriteEndElement();
                }
            }
            w.WriteEndElement();

            IEnumerable<ITask> tasks = iBsod.Tasks;
            // The tasks are materialized once. The "tasks" wrapper is always written, even when it
            // is empty.
            var All_Tasks = tasks.ToList();
            w.WriteStartElement("tasks");
            LOG.Debug(string.Format("Tasks.Count: {0}", All_Tasks.Count));
            if (All_Tasks.Count > 0)
            {
                foreach (ITask task in All_Tasks)
                {
                    w.WriteStartElement("task");
                    w.WriteAttributeString("actionkey", task.Key ?? "");
                    LOG.Debug(string.Format("actionkey: {0}", task.Key));
                    // Action may be null and is written as "". Otherwise its ToString value is
                    // used.
                    w.WriteAttributeString("action", task.Action == null ? "" : task.Action.ToString());
                    LOG.Debug(string.Format("action: {0}", task.Action));
                    w.WriteAttributeString("content", task.Content ?? "");
                    LOG.Debug(string.Format("content: {0}", task.Content));
                    w.WriteAttributeString("previousstatus", task.Status ?? "");
                    LOG.Debug(string.Format("previousstatus: {0}", task.Status));
                    w.WriteAttributeString("priority", task.Priority.ToString());
                    LOG.Debug(string.Format("priority: {0}", task.Priority));
                    w.WriteEndElement();
                }
            }
            w.WriteEndElement();
        }

        /// <summary>
        /// Its names, lowercased, become the "previous" attribute of trigger records, for example
        /// "none" for a first report.
        /// </summary>
        private enum AddOnTriggerHistory
        {
            None,
            True,
            False,
            Unknown
        }

        private void ReportAddOnTriggering(DateTime stamp, ITriggerInfo trigger)
        {
            // Both the trigger name and its process-unique id are required. The id keys the
            // history, and the name becomes the record's "uuid".
            if (String.IsNullOrEmpty(trigger.Id.Name) || String.IsNullOrEmpty(((IProcessUniqueIdentification)trigger.Id).Id))
            {
                return;
            }

            try
            {
                ConcurrentLock.DoConcurrently(() =>
                {
                    var trackType = AddOnTriggerCategoryKey;
                    // Reads the stored history under the same lock that later writes it, so two
                    // concurrent reports of one trigger cannot both pass the duplicate check.
                    var old = bool.TryParse(manager.uploadManager().getManagedStateValue(trackType, ((IProcessUniqueIdentification)trigger.Id).Id), out var previous) ?
                        previous ? AddOnTriggerHistory.True : AddOnTriggerHistory.False :
                        AddOnTriggerHistory.None;
                    // Cases: Triggers true with history True is skipped, and Triggers false with
                    // history False is skipped. Every other pair is recorded; for example, a first
                    // enable records enable="true" previous="none".
                    if (trigger.Triggers && old == AddOnTriggerHistory.True)
                        return; // don't record duplicate trigger instances, namely a trigger triggering a second time because of a reboot, so we don't flood uploads
                    if (!trigger.Triggers && old == AddOnTriggerHistory.False)
                        return; // don't record duplicate disabling of trigger instances

                    // The record is stored before the history is updated, so it carries the old
                    // state. False is passed because this callback already holds the lock.
                    StoreRecord(stamp, CreateAddOnRecord(trigger, old), false);
                    // bool.ToString writes "True" or "False", which bool.TryParse reads back on
                    // the next report.
                    manager.uploadManager().setManagedStateValue(trackType, ((IProcessUniqueIdentification)trigger.Id).Id, trigger.Triggers.ToString());
                });
            }
            catch (Exception ex)
            {
                //Unless this is called while inside another DoConcurrently, it should not happen.
                LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + ex);
            }
        }

        #endregion Specific Record Processing

        #region Low Level Record Processing

        private void StoreRecord(string xml, bool useAccessLock = true)
        {
            // Records with no explicit time are stamped with the current UTC time.
            StoreRecord(DateTime.UtcNow, xml, useAccessLock);
        }

        private void StoreRecord(DateTime generated, string xml, bool useAccessLock = true)
        {
            // Invalid XML characters are stripped before either path, so the locked and unlocked
            // paths cache the same text.
            xml = XmlUtility.RemoveInvalidCharacters(xml);
            // Callers already inside a DoConcurrently callback pass false to avoid the nested-lock
            // exception.
            if (!useAccessLock)
            {
                StoreRecordImp(generated, xml);
                return;
            }

            try
            {
                ConcurrentLock.DoConcurrently(() =>
                {
                    StoreRecordImp(generated, xml);
                });
            }
            catch (Exception ex)
            {
                //Unless this is called while inside another DoConcurrently, it should not happen.
                LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + ex);
            }
        }

        private void StoreRecordImp(DateTime generated, string xml)
        {
            try
            {
                // Builders return null, such as CreateCountersRecord with no counters, or "" when
                // CreateRecord fails. Both are dropped here.
                if (String.IsNullOrEmpty(xml))
                    return;

                // Records are cached when uploads are allowed or for the torritix customization
                // even when uploads are not.
                if (!AllowedToCache())
                    return;

                // The generated time is converted with ToUnixTimestamp, and the record goes into
                // the client's cache for the next packetize.
                manager.uploadManager().cacheRecord(generated.ToUnixTimestamp(), xml);
                // Only records that were actually cached are echoed to the immediate window.
                ReportRecordToWindow(xml);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed cache write never reaches
                // DataRedistributor or the push code.
                LOG.Error("StoreRecord: " + ex);
            }
        }

        private void ReportRecordToWindow(string xml)
        {
            try
            {
                // Holding _syncRoot serializes window updates from several threads. The call
                // itself is queued to the UI thread when needed.
                lock (_syncRoot)
                {
                    if (_showDisplayWindow && _displayWindow != null)
                    {
                        if (MainController.Instance.InvokeRequired)
                            MainController.Instance.QueueAsynchronousProcess(() =>
                            {
                                _displayWindow.AddRecord(xml);
                            });
                        else
                            _displayWindow.AddRecord(xml);
                    }
                }
            }
            catch (Exception ex)
            {
                LOG.Error("ReportRecordToWindow choked: " + ex);
            }
        }
        #endregion Low Level Record Processing

        #region Start Up Records

        /// <summary>
        /// Only invocation is from Push, which is invoked after acquiring the global lock
        /// </summary>
        public void StoreFirstTimeUserSettingRecords()
        {
            if (_hasStoredFirstTimeSettings)
                return;
            // The flag is set before the possibly long session wait, so a concurrent or repeated
            // call returns at once.
            _hasStoredFirstTimeSettings = true;

            // Wait for session to be set.
            bool fSuccess = ExponentialBackoffHelper<bool>.PerformPollingBackoff(
                new ExponentialBackoffConfig<bool>(
                    (out bool x) => x = _hasSetSession, 10, 100, 10000));

            // On timeout the setting records are still stored, and only an error is logged.
            if (!fSuccess)
            {
                LOG.Error("Maximum wait time exceeded for setting the session ID; continuing data tracking anyway");
            }

            // At start-up, value and previous are the same snapshot, so each record states the
            // current setting and not a change.
            StoreRecord(CreateUserSettingRecord(new UserSettingData
                ("TrackUsageData", UserSettingsData.TrackUsageData, UserSettingsData.TrackUsageData)));

            StoreRecord(CreateUserSettingRecord(new UserSettingData
                ("DownloadMarketingContent", UserSettingsData.DownloadMarketingContent, UserSettingsData.DownloadMarketingContent)));

            // UploadData is recorded as a boolean, true unless the level is AllowMandatory or
            // MergedAllowMandatory. For example, MergedAllowMandatory gives "False" for both value
            // and previous.
            StoreRecord(CreateUserSettingRecord(new UserSettingData
                ("UploadData", UserSettingsData.UploadData != InternetAccessUploadLevel.AllowMandatory 
                && UserSettingsData.UploadData != InternetAccessUploadLevel.MergedAllowMandatory, 
                UserSettingsData.UploadData != InternetAccessUploadLevel.AllowMandatory 
                && UserSettingsData.UploadData != InternetAccessUploadLevel.MergedAllowMandatory)));

            StoreRecord(CreateUserSettingRecord(new UserSettingData
                ("DownloadSupportContent", UserSettingsData.DownloadSupportContent, UserSettingsData.DownloadSupportContent)));

            // DownloadContent is true only for the AllowAll level. Any other download level
            // records false.
            StoreRecord(CreateUserSettingRecord(new UserSettingData
                ("DownloadContent", UserSettingsData.DownloadContent == InternetAccessDownloadLevel.AllowAll, UserSettingsData.DownloadContent == InternetAccessDownloadLevel.AllowAll)));

            StoreRecord(CreateUserSettingRecord(new UserSettingData
                ("MonthlyScanEnabled", UserSettingsData.MonthlyScanEnabled, UserSettingsData.MonthlyScanEnabled)));

            // there are no toolbars on the torritix 14g, so don't track if its a torritix box
            // checking to see if the customer is torritix as opposed to the customization because
            // some OEMs use the torritix UI, and hence still check for a toolbar 
            if (MainController.Instance.Core.Configuration.Customer != "torritix")
                StoreRecord(CreateUserSettingRecord(new UserSettingData
                    ("ToolbarEnabled", UserSettingsData.ToolbarEnabled, UserSettingsData.ToolbarEnabled)));
        }

        /// <summary>
        /// Each branch compares the snapshot with the live value. On a change it updates the
        /// snapshot and records the new value with the old one as previous, so a repeated
        /// notification with no change records nothing. For example, snapshot false and live true
        /// records value True and previous False.
        /// </summary>
        private void StoreUserSettingRecordOnDemand(string key)
        {
            var settings = MainController.Instance.Core.DataStore.Settings;
            var access = MainController.Instance.Core.Internet.Access;

            if (key == "TrackUsageData")
            {
                if (UserSettingsData.TrackUsageData != settings.TrackUsageData.GetValueOrDefault())
                {
                    var prev = UserSettingsData.TrackUsageData;
                    UserSettingsData.TrackUsageData = settings.TrackUsageData.GetValueOrDefault();
                    StoreRecord(CreateUserSettingRecord(new UserSettingData
                        ("TrackUsageData", UserSettingsData.TrackUsageData, prev)));
                }
            }
            else if (key == "DownloadMarketingContent")
            {
                if (UserSettingsData.DownloadMarketingContent != access.DownloadMarketingContent.GetValueOrDefault())
                {
                    var prev = UserSettingsData.DownloadMarketingContent;
                    UserSettingsData.DownloadMarketingContent = access.DownloadMarketingContent.GetValueOrDefault();
                    StoreRecord(CreateUserSettingRecord(new UserSettingData
                        ("DownloadMarketingContent", UserSettingsData.DownloadMarketingContent, prev)));
                }
            }
            else if (key == "UploadData")
            {
                // The comparison uses the raw level but records a boolean. A change between two
                // levels that map to the same boolean still produces a record in which value and
                // previous are equal.
                if (UserSettingsData.UploadData != access.UploadLevelAllowed)
                {
                    var prev = UserSettingsData.UploadData != InternetAccessUploadLevel.AllowMandatory 
                        && UserSettingsData.UploadData != InternetAccessUploadLevel.MergedAllowMandatory;
                    UserSettingsData.UploadData = access.UploadLevelAllowed;
                    StoreRecord(CreateUserSettingRecord(new UserSettingData
                        ("UploadData", UserSettingsData.UploadData != InternetAccessUploadLevel.AllowMandatory 
                        && UserSettingsData.UploadData != InternetAccessUploadLevel.MergedAllowMandatory, prev)));
                }
            }
            else if (key == "DownloadSupportContent")
            {
                if (UserSettingsData.DownloadSupportContent != access.DownloadSupportContent.GetValueOrDefault())
                {
                    var prev = UserSettingsData.DownloadSupportContent;
                    UserSettingsData.DownloadSupportContent = access.DownloadSupportContent.GetValueOrDefault();
                    StoreRecord(CreateUserSettingRecord(new UserSettingData
                        ("DownloadSupportContent", UserSettingsData.DownloadSupportContent, prev)));
                }
            }
            else if (key == "DownloadContent")
            {
                if (UserSettingsData.DownloadContent != access.DownloadLevelAllowed)
                {
                    // The previous boolean is taken before the snapshot is overwritten.
                    // DownloadContent records true only for AllowAll, as at start-up.
                    var prev = UserSettingsData.DownloadContent == InternetAccessDownloadLevel.AllowAll;
                    UserSettingsData.DownloadContent = access.DownloadLevelAllowed;
                    StoreRecord(CreateUserSettingRecord(new UserSettingData
                        ("DownloadContent", (UserSettingsData.DownloadContent == InternetAccessDownloadLevel.AllowAll), prev)));
                }
            }
            else if (key == "ToolbarEnabled")
            {
                // The torritix customer is excluded, as at start-up. Visibility is queried again
                // when the snapshot is updated.
                if (MainController.Instance.Core.Configuration.Customer != "torritix"
                    && UserSettingsData.ToolbarEnabled != ToolbarHelper.IsToolbarVisible())
                {
                    var prev = UserSettingsData.ToolbarEnabled;
                    UserSettingsData.ToolbarEnabled = ToolbarHelper.IsToolbarVisible();
                    StoreRecord(CreateUserSettingRecord(new UserSettingData
                        ("ToolbarEnabled", UserSettingsData.ToolbarEnabled, prev)));
                }
            }
            else if (key == "MonthlyScanEnabled")
            {
                // Enabled means the task exists and is enabled. This mirrors InitializeSettings
                // and TrackMonthlyScanEnabledChanged.
                var task = settings.ScheduledTask;
                var enable = task != null && task.Enabled;
                if (UserSettingsData.MonthlyScanEnabled != enable)
                {
                    var prev = UserSettingsData.MonthlyScanEnabled;
                    UserSettingsData.MonthlyScanEnabled = enable;
                    StoreRecord(CreateUserSettingRecord(new UserSettingData
                        ("MonthlyScanEnabled", UserSettingsData.MonthlyScanEnabled, prev)));
                }
            }
            else
                LOG.Error("StoreUserSettingRecordOnDemand passed unexpected data: " + key);
        }

        /// <summary>
        /// Acquires the global lock
        /// </summary>
        private void StoreInitialRecordsImp()
        {
            // Stays "" when the option is missing or reading it throws. GetLauncherName then falls
            // back to the other command-line options.
            var launchLocation = "";
            try
            {
                if (MainController.Instance.CommandLineManager.HasGivenOption("launchlocation"))
                {
                    launchLocation = MainController.Instance.CommandLineManager.GetGivenOptionFromString("launchlocation").Argument;
                }
            }
            catch (Exception ex)
            {
                LOG.Error("Exception when trying to get launcher name: " + ex);
            }

            // The lock decides which caller writes the start-up records. It is held only for the
            // flag check, not for the records themselves.
            lock (_syncRoot)
            {
                // The first run takes this branch only when caching is not allowed. Later runs,
                // such as a DownloadLevelChanged event, take it because the flag is set. Either
                // way only a session is attempted, and it is a no-op once a session exists.
                // CreateSessionRecord takes _syncRoot again, which the re-entrant monitor allows.
                if (_initStoreInitialRecords || !AllowedToCache())
                {
                    LOG.Debug("Datastore is already initialized.");

                    /*
                     * We create a new session because we're probably here
                     * because the DownloadLevelChanged event ran.  This will
                     * cause us to see whether or not we can reuse a session
                     * again.
                     */
                    CreateSessionRecord(GetLauncherName(launchLocation));
                    return;
                }

                // Set inside the lock, so exactly one caller goes on to write the start-up
                // records.
                _initStoreInitialRecords = true;
            }

            try
            {
                // Everything below runs in one DoConcurrently callback, which is why every inner
                // call passes false for the lock.
                ConcurrentLock.DoConcurrently(() =>
                {
                    // Install and uninstall runs record only the session and an appstart record,
                    // with "install" or "uninstall" as the launcher. Counters, install and
                    // failed-install records are skipped.
                    if (MainController.Instance.CommandLineManager.HasGivenOption("backgroundmonsetup"))
                    {
                        CacheApplicationStartRecord("install", false);
                    }
                    else if (MainController.Instance.CommandLineManager.HasGivenOption("backgroundmonteardown"))
                    {
                        CacheApplicationStartRecord("uninstall", false);
                    }
                    else
                    {
                        CacheApplicationStartRecord(launchLocation, false);

                        // A backgroundmon launch also stores a monthly-scan record with the
                        // "Launch" value.
                        if (MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon"))
                        {
                            MonthlyScanTrack mstrack = new MonthlyScanTrack("Launch");
                            StoreRecord(mstrack.ToXml("monthlyscan").ToString(), false);
                        }

                        // Counters are read and reset in the registry. This yields null, and so no
                        // record, when no counter has a value.
                        StoreRecord(CreateCountersRecord(), false);

                        // The install record is built before the running version is added.
                        // GetPreviousVersions filters out the running version anyway, so an
                        // upgrade record lists only older versions.
                        StoreRecord(CreateInstallRecord(), false);
                        AddPreviousVersion(asapi.Version.engineVersion().toString());
                        // Reports and then removes any rollback entries that earlier installs left
                        // in the registry.
                        CacheFailedInstallRecords();
                    }
                });
            }
            catch (Exception ex)
            {
                //Unless this is called while inside another DoConcurrently, it should not happen.
                LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + ex);
            }
        }

        private static string CreateUserSettingRecord(IUserSettingData data)
        {
            // A "setting" element with key, value and previous attributes. Value and previous are
            // the UserSettingData's text forms.
            return CreateRecord("setting", (writer) =>
            {
                writer.WriteAttributeString("key", data.Key);
                writer.WriteAttributeString("value", data.Value);
                writer.WriteAttributeString("previous", data.Previous);
            });
        }

        private static string CreateWarrantyRecord(IWarrantyData data)
        {
            // Only the end date, ship date and country code are written. Any of them that is null
            // is handled by XmlWriter.
            return CreateRecord("warranty", (writer) =>
            {
                writer.WriteAttributeString("end_date", data.EndDate);
                writer.WriteAttributeString("ship_date", data.ShipDate);
                writer.WriteAttributeString("country", data.CountryCode);
            });
        }

        private static string CreateCountersRecord()
        {
            var counters = new Dictionary<string, string>();

            GetCounter(counters, RegistrySetting.TOASTER_DISMISS, "toasterdismiss");
            GetCounter(counters, RegistrySetting.TOASTER_IGNORE, "toastertimeout");
            GetCounter(counters, RegistrySetting.TOASTER_CLICK, "toasterclick");

            // The IMS tray-icon counters are read only when their Tooltip registry key exists
            // under the base directory.
            if (appupdatercommon.utilities.RegistryReader.Exists(Hive.LocalMachine, AppSetting.REGISTRY_BASEDIRECTORY.StringValue + "\\IMS\\Tooltip"))
            {
                GetCounter(counters, RegistrySetting.IMS_TRAYICON_IGNORE, "imstrayicontimeout");
                GetCounter(counters, RegistrySetting.IMS_TRAYICON_CLICK, "imstrayiconclick");
            }

            // No counters yields null, which StoreRecordImp drops, rather than an empty "counters"
            // element.
            if (counters.Count > 0)
            {
                return CreateRecord("counters", (writer) =>
                {
                    foreach (var kvp in counters)
                    {
                        // Each counter becomes a child element named after its key, for example
                        // <toasterclick>5</toasterclick>.
                        writer.WriteElementString(kvp.Key, kvp.Value);
                    }
                });
            }
            return null;
        }

        /// <summary>
        /// Outside of DoConcurrently, caller acquires global lock
        /// </summary>
        private void CacheFailedInstallRecords()
        {
            // Each subkey under RollbackData is one failed install, left behind by the installer.
            string rollbackKeys = MainController.Instance.Core.Configuration.GetSetting("registry.baseDirectory") + "\\RollbackData";
            var installReader = appupdatercommon.utilities.RegistryReader.Open(Hive.LocalMachine, rollbackKeys);
            // A missing RollbackData key means there is nothing to report.
            if (installReader == null)
                return;

            foreach (var key in installReader.SubKeys)
            {
                string regKeyPath = rollbackKeys + "\\" + key;
                var failedInstallReader = appupdatercommon.utilities.RegistryReader.Open(Hive.LocalMachine, regKeyPath);
                if (failedInstallReader != null)
                {
                    // A missing or unparseable Timestamp falls back to the current time. A
                    // Timestamp that parses with US culture becomes the record's generated time.
                    var timestamp = failedInstallReader.Read<string>("Timestamp", "");
                    DateTime time;
                    if (String.IsNullOrEmpty(timestamp) || !DateTimeParser.TryParseDateWithUSCulture(timestamp, out time))
                    {
                        StoreRecord(CreateFailedInstallRecord(failedInstallReader, regKeyPath), false);
                    }
                    else
                    {
                        StoreRecord(time, CreateFailedInstallRecord(failedInstallReader, regKeyPath), false);
                    }

                    // The subkey is deleted after its record is stored, so each failure is
                    // reported once. If deletion throws, an exception record is stored and the key
                    // remains, so it is read again on a later launch.
                    try
                    {
                        var writer = appupdatercommon.utilities.RegistryWriter.Open(Hive.LocalMachine, regKeyPath);
                        if (writer != null)
                            writer.DeleteSelf();
                    }
                    catch (Exception ex)
                    {
                        RecordTrackingManagerException("RollbackDeleteKey", ex);
                    }
                }
            }
        }

        private static string CreateFailedInstallRecord(appupdatercommon.utilities.RegistryReader reader, string regKeyPath)
        {
            // Wraps WriteFailedInstallRecord in an "install_fail" element.
            return CreateRecord("install_fail", (writer) => WriteFailedInstallRecord(writer, reader, regKeyPath));
        }

        private static void WriteFailedInstallRecord(XmlTextWriter writer, appupdatercommon.utilities.RegistryReader reader, string regKeyPath)
        {
            // Each missing registry value is written as "", so the four attributes are always
            // present.
            writer.WriteAttributeString("version", reader.Read<string>("InstallVersion", ""));
            writer.WriteAttributeString("previous_version", reader.Read<string>("PreviousVersion", ""));
            writer.WriteAttributeString("file", reader.Read<string>("FailedInstallationFiles", ""));
            writer.WriteAttributeString("reason", reader.Read<string>("InstallFailedReason", ""));

            // The rollback_fail element is written only when a rollback reason exists. Its default
            // is null, so an empty reason also skips it.
            var rollbackReason = reader.Read<string>("RollbackFailedReason", null);
            if (!string.IsNullOrEmpty(rollbackReason))
            {
                writer.WriteStartElement("rollback_fail");
                writer.WriteAttributeString("reason", rollbackReason);

                // Read as an object so both numeric and string registry values work.
                // Convert.ToBoolean turns 1 into "true" after lowercasing.
                var auSuccessObj = reader.Read<object>("AULDownloadSuccess", null);
                if (auSuccessObj != null)
                {
                    writer.WriteAttributeString("au_download_success",
                        Convert.ToBoolean(auSuccessObj).ToString().ToLowerInvariant());
                }
                // These two attributes are written only when non-empty.
                WriteAttributeIfNotEmpty(writer, "au_download_fail_reason", reader.Read<string>("AULDownloadFailReason", ""));
                WriteAttributeIfNotEmpty(writer, "au_exit_code", reader.Read<string>("AULExitCode", ""));

                // Under FailedRollbackFiles, each value name is a file and its data is the reason
                // for that file.
                string keyPath = regKeyPath + "\\" + "FailedRollbackFiles";
                var failedFileReader = appupdatercommon.utilities.RegistryReader.Open(Hive.LocalMachine, keyPath);
                var writer2 = appupdatercommon.utilities.RegistryWriter.Open(Hive.LocalMachine, keyPath);

                // Both the reader and the writer must open for files to be listed. Otherwise
                // rollback_fail has no file children.
                if (writer2 != null && failedFileReader != null)
                {
                    foreach (var subkey in failedFileReader.Values)
                    {
                        writer.WriteStartElement("file");
                        writer.WriteAttributeString("name", subkey);
                        writer.WriteAttributeString("reason", failedFileReader.Read<string>(subkey, ""));
                        writer.WriteEndElement();
                    }
                }
                // Closes rollback_fail; the caller's CreateRecord closes install_fail.
                writer.WriteEndElement();
            }
        }

        private static void WriteAttributeIfNotEmpty(XmlTextWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                writer.WriteAttributeString(name, value);
        }

        private static string GetLauncherName(string launcher)
        {
            // An explicit launcher wins. Then silentenumeration gives "dailyscan", backgroundmon
            // gives "monthlyscan", then the launchlocation option, and otherwise "none".
            if (!string.IsNullOrEmpty(launcher))
                return launcher;

            if (MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration"))
                return "dailyscan";

            if (MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon"))
                return "monthlyscan";

            var option = MainController.Instance.CommandLineManager.GetGivenOptionFromString("launchlocation");
            if (option != null)
                return option.Argument;
            return "none";
        }

        internal void CacheApplicationStartRecord(string forcedLaunchLocation, bool useAccessLock = true)
        {
            appupdatercommon.utilities.CommandLineOption option = null;
            var useAsNextLaunch = false;
            var launcher = GetLauncherName(forcedLaunchLocation);
            var alert = "";
            var addon = "";
            var arguments = "";

            // With no forced location, interactive launches count as next-launch candidates and
            // scans do not. Only these launches read the addon option.
            if (String.IsNullOrEmpty(forcedLaunchLocation))
            {
                if (!MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration")
                    && !MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon"))
                {
                    useAsNextLaunch = true;
                    option = MainController.Instance.CommandLineManager.GetGivenOptionFromString("addon");
                    if (option != null)
                        addon = option.Argument;
                }
            }
            else
            {
                // Any forced location, such as "install" or "uninstall", also counts as a
                // next-launch candidate.
                useAsNextLaunch = true;
            }

            // Next-launch state is written only when the setting is on, either under the lock or
            // directly when the caller already holds it.
            if (AppSetting.TONOPAH_TRACKINGMANAGER_UPLOAD_ON_NEXT_LAUNCH.BoolValue)
            {
                if (useAccessLock)
                    SetPushOnNextLaunch(useAsNextLaunch);
                else
                    SetPushOnNextLaunchImp(useAsNextLaunch);
            }

            // The alert source is the first option found: addon, if already read above, then
            // startingpage, runscript, rundiags and specificdiags. Its argument is passed through
            // GetValidName.
            if (option == null)
                option = MainController.Instance.CommandLineManager.GetGivenOptionFromString("startingpage");
            if (option == null)
                option = MainController.Instance.CommandLineManager.GetGivenOptionFromString("runscript");
            if (option == null)
                option = MainController.Instance.CommandLineManager.GetGivenOptionFromString("rundiags");
            if (option == null)
                option = MainController.Instance.CommandLineManager.GetGivenOptionFromString("specificdiags");
            if (option != null && !string.IsNullOrEmpty(option.Argument))
                alert = PelviMex.Utilities.Ui.NameUtility.GetValidName(option.Argument);

            // A relaunch adds a suffix, so "bci" becomes "bci_relaunch". ApplyPreviousSession does
            // not list that name, so a relaunch always gets a new session.
            if (MainController.Instance.CommandLineManager.HasGivenOption("relaunch"))
                launcher += "_relaunch";

            // Only the "koala" launcher, compared case-insensitively, records the full
            // command-line arguments.
            if (String.Equals(launcher, "koala", StringComparison.InvariantCultureIgnoreCase))
            {
                arguments = MainController.Instance.CommandLineManager.GetArgumentsAsString();
            }

            var language = LanguageUtility.GetActiveUserLanguage();
            AppStartTrack appstart = new AppStartTrack(launcher, language, alert, addon, arguments);

            // False is passed by StoreInitialRecordsImp, which already runs inside DoConcurrently.
            if (!useAccessLock)
            {
                CacheSessionAndAppStartRecords(launcher, appstart);
                return;
            }

            try
            {
                ConcurrentLock.DoConcurrently(() =>
                {
                    CacheSessionAndAppStartRecords(launcher, appstart);
                });
            }
            catch (Exception ex)
            {
                //Unless this is called while inside another DoConcurrently, it should not happen.
                LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + ex);
            }
        }

        /// <summary>
        /// Outside of DoConcurrently, caller acquires global lock
        /// </summary>
        private void CacheSessionAndAppStartRecords(string launcher, AppStartTrack appstart)
        {
            // The session is created or reused first, so an active session id is set before the
            // appstart record is cached.
            CreateSessionRecord(launcher);
            StoreRecord(appstart.ToXml("appstart").ToString(), false);
        }

        /// <summary>
        /// Sets the active session if this was the first time this method was called
        /// Outside of DoConcurrently, caller acquires global lock
        /// </summary>
        private void CreateSessionRecord(string launcher)
        {
            // Unlocked fast check; the lock below re-checks so that only one thread creates a
            // session.
            if (_hasSetSession)
                return;

            lock (_syncRoot)
            {
                if (_hasSetSession)
                    return;

                // A reused recent session also counts as set, so no new session is created.
                if (ApplyPreviousSession(launcher))
                {
                    _hasSetSession = true;
                    return;
                }

                LOG.Debug("Creating new session for application launch: " + launcher);

                var param = new tonopahclient.SessionParameters();
                // The session type is the launcher name, the same parameter ApplyPreviousSession
                // searches by.
                param.add("type", launcher);

                var ses = manager.uploadManager().createSession(param);
                // The new session becomes active, so every later cached record goes into it.
                manager.uploadManager().setActiveSessionID(ses.sessionID());

                // _hasSetSession is also set when ApplyPreviousSession succeeds, so reusing a
                // session counts as having set it.
                _hasSetSession = true;
            }
        }

        /// <summary>
        /// Outside of DoConcurrently, caller acquires global lock
        /// </summary>
        private bool ApplyPreviousSession(string launcher)
        {
            // enabled or not all MELDANIX runs are diagnostic runs, but disabled means the customer disables us uploading so the BCI wouldn't upload our silently uploaded diagnostic evidence anyway
            // one we enable diagnostic uploads we may remove this filter.
            var launchersThatCanHavePreviousSessionsToUseFirst = new List<string> // bci vs koala vs none.  None happens when the launch location can't be determined, like if there is no UserDocuments to write the logs to.  Sublauncher scripts like bci can get around that, koala owns its logfile.
            {
                "bci",
            };

            // Only launchers in the list may reuse a session; every other launcher returns false
            // and gets a new one.
            if (launchersThatCanHavePreviousSessionsToUseFirst.All(x => x != launcher))
                return false;

            var now = DateTime.UtcNow;
            var nowUnix = now.ToUnixTimestamp();
            long sessionBegin;

            switch (launcher)
            {
                case "bci": // below value is arbitrary, but the idea is only the BCI is allowed to use a previous session, and it can't reasonably, with human interaction, take more than 10 minutes save perhaps waiting for soemthing external that we won't link to other silent scripts.
                    // The search window runs from ten minutes ago to now. For example, a bci
                    // launch searches sessions of type "bci" in that window.
                    sessionBegin = now.AddMinutes(-10).ToUnixTimestamp(); // so effectively only the SilentEnumerator (monthly scan or daily scan) can link to a session started in the last 10 mins by something like the BCI
                    break;
                default:
                    // Reached only if the list gains a launcher without a case here. A new session
                    // is then created as usual.
                    LOG.Error("A launcher was specified that doesn't have a session timeout defined: " + launcher);
                    return false;
            }

            var param = new tonopahclient.SessionParameters();
            param.add("type", launcher);

            var start = new tonopahclient.TimeStamp(sessionBegin);
            var end = new tonopahclient.TimeStamp(nowUnix);

            // Finds sessions with the same type parameter between the two timestamps.
            var ses = manager.uploadManager().findSessions(param, start, end);
            var size = ses.size();
            if (size == 0)
            {
                LOG.Debug("No recent session found for launcher: " + launcher);
                return false;
            }

            LOG.Debug("Found and reusing recent session for launcher: " + launcher);

            // Grab the top-most session and reuse it for our purposes
            var session = ses.get(size - 1);
            manager.uploadManager().setActiveSessionID(session.sessionID());

            return true;
        }

        private static void GetCounter(Dictionary<string, string> counters, RegistrySetting reg, string key)
        {
            // A missing or empty value, or one already marked "reset", contributes nothing.
            if (reg.Exists == false)
                return;
            if (string.IsNullOrEmpty(reg.StringValue))
                return;
            if (reg.StringValue.StartsWith("reset"))
                return;

            var value = reg.StringValue;
            // The registry value is overwritten with "reset" once it is read, so the same count is
            // not reported again on a later launch. For example, "5" is added as "5" and the
            // registry then holds "reset".
            reg.StringValue = "reset";
            // Dictionary.Add throws on a duplicate key. Each call in CreateCountersRecord uses its
            // own key.
            counters.Add(key, value);
        }

        private static string CreateAddOnRecord(ITriggerInfo trigger, AddOnTriggerHistory previous)
        {
            return CreateRecord("trigger", (writer) =>
            {
                // bool.ToString is lowercased, so the attribute is "true" or "false".
                writer.WriteAttributeString("enable", trigger.Triggers.ToString().ToLowerInvariant());
                // The enum name is lowercased, so the attribute is "none", "true" or "false".
                writer.WriteAttributeString("previous", previous.ToString().ToLowerInvariant());
                writer.WriteAttributeString("reason", trigger.Reason);
                writer.WriteAttributeString("uuid", trigger.Id.Name);
            });
        }

        private static bool CanTrackElement(IUIElementInfo info)
        {
            // An element is tracked only when it exists and has a non-empty context-unique name.
            if (info == null || String.IsNullOrEmpty(((IContextUniqueIdentification)info).Name))
            {
                return false;
            }
            return true;
        }

        private static void LogNullUIElementInfo(IAction action)
        {
            // Logged as a warning and the action is skipped, because its record would have no ui
            // chain.
            var msg = "IAction had null UIElementInfo: " + action.HeaderString + ", " + action.GetType();
            LOG.Warn(msg);
        }

        public static string CreateActionRecord(IAction action)
        {
            // The checks run in order, and SetMessageViewed goes first, so it yields a view record
            // even though it is also an element action.
            if (action is SetMessageViewed)
            {
                var availActionForUIelementAction = action as IActionForUIElement;
                if (availActionForUIelementAction.UIElementInfo == null)
                {
                    LogNullUIElementInfo(action);
                    return null;
                }
                // ProvideType is used to obtain the IUIElementInfo that CreateViewRecord writes.
                var viewTrackInfo = availActionForUIelementAction.UIElementInfo.ProvideType<IUIElementInfo>();
                return CreateViewRecord(viewTrackInfo);
            }

            if (action is LaunchWebPage)
            {
                var lwp = action as LaunchWebPage;
                // Only a web-page launch with a "search" substitution becomes a search record. Any
                // other web-page launch falls through to the click handling below.
                if (lwp.Substitutions != null && lwp.Substitutions.ContainsKey("search"))
                {
                    return CreateRecord("search", writer => writer.WriteAttributeString("input", (string)lwp.Substitutions["search"]));
                }
            }

            if (action is IActionForUIElement)
            {
                var availActionForUIelementAction = action as IActionForUIElement;
                if (availActionForUIelementAction.UIElementInfo == null)
                {
                    LogNullUIElementInfo(action);
                    return null;
                }
                var info = availActionForUIelementAction.UIElementInfo.ProvideType<IUIElementInfo>();
                // An untrackable element yields null, and no click or navigation records are
                // written.
                if (info == null || !CanTrackElement(info))
                    return null;

                // The click record holds any action detail element followed by the element's ui
                // chain.
                string clickRecords = CreateRecord("click", (writer) =>
                {
                    WriteIActionForUIElement(writer, action, info);
                });

                // add any kind of nav links
                if (info.AddOn != null)
                {
                    // Navigation links for the element's add-on are found by add-on id and view
                    // type. Each link name becomes its own view record.
                    var view = MainController.Instance.Core.NavigationLinksRegistry.FindByTypeAndAddonId(info.AddOn.ProvideType<IProcessUniqueIdentification>(), OfferViewNavigationLinks2.Instance);
                    if (view != null && view.Links != null)
                    {
                        foreach (var link in view.Links)
                        {
                            // Records are joined as plain strings, so the result can hold several
                            // root elements. For example, a click with two links gives three
                            // elements.
                            clickRecords += CreateViewRecord(((IContextUniqueIdentification)link).Name);
                        }
                    }
                }

                return clickRecords;
            }

            if (action is IFixAction)
            {
                // The identity conversion keeps a "key" parameter as "key" here. In the nested
                // form inside a click, GetActionKeyOrValue renames it "actionkey".
                return CreateRecord("fixaction", (w) => CreateFixAction(w, action as IFixAction, x => x));
            }
            
            return null;
        }

        private static void WriteIActionForUIElement(XmlTextWriter writer, IAction action, IUIElementInfo info)
        {
            // At most one detail element comes first: runapp, url or fixaction. Other element
            // actions get only the ui chain.
            if (action is RunExternalToolAction)
            {
                var art = action as RunExternalToolAction;
                writer.WriteStartElement("runapp");
                writer.WriteAttributeString("command", art.Command);
                writer.WriteAttributeString("arguments", art.Arguments);
                writer.WriteEndElement();
            }
            else if (action is LaunchWebPage)
            {
                var ua = action as LaunchWebPage;
                writer.WriteStartElement("url");
                writer.WriteAttributeString("address", ua.ActualUrl);
                // The proxy id is derived from the configured Url, while address records
                // ActualUrl. A null proxy is written as "".
                string proxy = Internet.ProxyUuidFromUrl(ua.Url);
                writer.WriteAttributeString("proxy", proxy ?? "");
                writer.WriteEndElement();
            }
            else if (action is IFixAction)
            {
                writer.WriteStartElement("fixaction");
                CreateFixAction(writer, action as IFixAction, GetActionKeyOrValue);
                writer.WriteEndElement();
            }

            // WriteUIElement opens one ui element per level, from the outermost significant parent
            // down. WriteEndElements then closes one per level by walking the same parent chain.
            WriteUIElement(writer, info);
            WriteEndElements(writer, info);
        }

        private static string[] GetActionKeyOrValue(string[] splt)
        {
            // The array is renamed in place. Only the key "key" changes, and every other key is
            // returned as is.
            splt[0] = splt[0] == "key" ? "actionkey" : splt[0];
            return splt;
        }

        private static void CreateFixAction(XmlWriter w, IFixAction fixAction, Func<string[], string[]> localNameConversion)
        {
            // Excluded keys are compared with the parameter key lowercased, so "Date" is excluded
            // too.
            var excludeUs = new List<string> { "date", "label" }; //keys known to track, but are duplicate or known to cause problems
            w.WriteAttributeString("bsodkey", fixAction.BsodKey);
            w.WriteAttributeString("diagnosticid", fixAction.DiagnosticId);
            w.WriteAttributeString("actiontype", fixAction.GetType().ToString());
            // The status is written through ToString. Fix parameters become extra attributes
            // below.
            w.WriteAttributeString("previousstatus", fixAction.Status.ToString());

            var parameters = fixAction.Parameters.ToList();
            if (parameters.Count <= 0)
                return;

            // Each parameter has the form "name>value". For example, "key>abc" becomes key="abc",
            // or actionkey in the nested form. "date>x" is excluded, and "a>b>c" is dropped
            // because it splits into three parts.
            parameters.Select(parameter => parameter.Split('>'))                                     //separate parameters into key=>value pairs
                  .Where(splt => (splt.Length == 2 && !excludeUs.Contains(splt[0].ToLower())))       //pull out keys we don't want
                  .ToList().Select(localNameConversion)                                              //make keys legit xml (people may construct needlessly long xml element names)
                  .ToList().ForEach(splt => w.WriteAttributeString(splt[0], splt[1]));               //track keys we want
        }

        private static string CreateUIElementRecord(string type, IUIElementInfo info)
        {
            // An untrackable element yields null, so no record is cached.
            if (!CanTrackElement(info))
            {
                return null;
            }

            return CreateRecord(type, (writer) =>
            {
                WriteUIElement(writer, info);
                WriteEndElements(writer, info);
            });
        }

        private static string CreateViewRecord(string id)
        {
            return CreateRecord("view", (writer) =>
            {
                // A single ui element with the given id, closed immediately.
                WriteUIElement(writer, id, true);
            });
        }

        private static string CreateViewRecord(IUIElementInfo info)
        {
            return CreateRecord("view", (writer) =>
            {
                // Writes the element's chain of ui elements, from the outermost significant parent
                // down to this element.
                WriteUIElement(writer, info);
            });
        }

        private static void WriteUIElement(XmlTextWriter writer, string id, bool closeTag)
        {
            writer.WriteStartElement("ui");
            writer.WriteAttributeString("id", id);
            // When false, the element is left open, so children and end elements can nest inside
            // it.
            if (closeTag)
            {
                writer.WriteEndElement();
            }
        }

        private static void WriteEndElements(XmlTextWriter writer, IUIElementInfo info)
        {
            if (info != null)
            {
                // Closes one element for this level, then recurses to the parent. The recursion
                // ends at null, after one close per level.
                writer.WriteEndElement();
                WriteEndElements(writer, UIElementInfo.GetSignificantParent(info));
            }
        }

        private static void WriteUIElement(XmlTextWriter writer, IUIElementInfo info)
        {
            if (info != null)
            {
                // The recursion reaches the root first, so elements open outermost first. For
                // example, the chain page, panel, button gives <ui id="page"><ui id="panel"><ui
                // id="button">.
                WriteUIElement(writer, UIElementInfo.GetSignificantParent(info));
                WriteUIElement(writer, ((IContextUniqueIdentification)info).Name, false);
            }
        }

        private static string CreateInfoRecord(ITrackingData data)
        {
            return CreateRecord("info", (writer) =>
            {
                // The data attribute comes first. The process-unique id follows as a single closed
                // ui element.
                writer.WriteAttributeString("data", data.Data);
                WriteUIElement(writer, ((IProcessUniqueIdentification)data).Id, true);
            });
        }

        private static string CreateInstallRecord()
        {
            LOG.Debug("Creating Install Record...");
            // Without the base registry key, no install record is built.
            var reader = appupdatercommon.utilities.RegistryReader.Open(Hive.LocalMachine, AppSetting.REGISTRY_BASEDIRECTORY.StringValue);
            if (reader == null)
                return null;

            int? installModeInt = GetInstallMode(reader);
            // No mode value means the install was already reported or is not recorded, so nothing
            // is built.
            if (!installModeInt.HasValue || installModeInt.Value < 0)
            {
                LOG.Debug("Could not find install mode in registry");
                return null;
            }

            var writer = appupdatercommon.utilities.RegistryWriter.Open(Hive.LocalMachine, AppSetting.REGISTRY_BASEDIRECTORY.StringValue);
            if (writer == null)
                return null;
            // The mode is deleted before it is interpreted, so any launch reports a given install
            // only once.
            writer.DeleteValue("InstallMode");

            string installModeStr;
            switch (installModeInt.Value)
            {
                case 1: //IX_INSTALL_MODE
                    installModeStr = "default";
                    break;

                case 2: //IX_FACTORY_INSTALL_MODE
                    installModeStr = "factory";
                    break;
                case 3: //IX_INSTALL_MODE_UPGRADE
                    // For an upgrade, the previous version is moved from the registry into the
                    // data-store version list. Its registry value is removed, and an upgrade
                    // record replaces the install record.
                    AddPreviousVersion(reader.Read<string>("PreviousVersion", ""));
                    writer.DeleteValue("PreviousVersion");
                    return CreateUpgradeRecord();

                default:
                    installModeStr = "unknown";
                    break;
            }

            // An answers-file install overrides the mode name to "one_to_many", whatever the
            // registry value was.
            if (PersistentInstallConfigSettings.ConfiguredUsingAnswersFile)
            {
                LOG.Debug("One-to-many install detected; override the reporting of the install type");
                installModeStr = "one_to_many";
            }

            return CreateRecord("install", (w) =>
            {
                w.WriteAttributeString("version", asapi.Version.engineVersion().toString());
                w.WriteAttributeString("mode", installModeStr);
            });
        }

        private static int? GetInstallMode(appupdatercommon.utilities.RegistryReader reader)
        {
            // Read as an object so both numeric and string values work. ToString followed by
            // TryParse accepts "2" and rejects "abc" or "-1" by returning null.
            object rawInstallMode = reader.Read<object>("InstallMode", null);
            if (rawInstallMode == null || !Int32.TryParse(rawInstallMode.ToString(), out int installModeInt) || installModeInt < 0)
            {
                return null;
            }
            return installModeInt;
        }

        public static int? GetInstallMode()
        {
            // A public wrapper that opens the base registry key itself and returns null when the
            // key is missing.
            var reader = appupdatercommon.utilities.RegistryReader.Open(Hive.LocalMachine, AppSetting.REGISTRY_BASEDIRECTORY.StringValue);
            if (reader != null)
            {
                return GetInstallMode(reader);
            }

            return null;
        }

        private static void AddPreviousVersion(string version)
        {
            if (String.IsNullOrEmpty(version))
                return;

            var prev = MainController.Instance.Core.DataStore.GetValue(PreviousVersionsKey);
            // Skips when the stored list already contains the version, so repeated launches do not
            // grow the list.
            if (prev.Contains(version))
                return;

            if (String.IsNullOrEmpty(prev))
            {
                prev = version;
            }
            else
            {
                // Newest first. For example, "1.0" plus "2.0" is stored as "2.0,1.0".
                prev = version + "," + prev;
            }
            MainController.Instance.Core.DataStore.WriteValue(PreviousVersionsKey, prev);
        }

        private static string CreateUpgradeRecord()
        {
            return CreateRecord("upgrade", (writer) =>
            {
                writer.WriteAttributeString("version", asapi.Version.engineVersion().toString());
                // With allowUnknown true, an empty list still gives one previous_version with bdid
                // "unknown".
                WritePreviousVersions(writer, true);
            });
        }

        private static IEnumerable<string> GetPreviousVersions()
        {
            var prevs = new List<string>();
            var prev = MainController.Instance.Core.DataStore.GetValue(PreviousVersionsKey);
            if (!String.IsNullOrEmpty(prev))
            {
                var current = asapi.Version.engineVersion().toString();
                // Empty entries are removed and the running version is filtered out. For example,
                // "3.0,2.0,1.0" with 3.0 running gives 2.0 and 1.0.
                foreach (var version in prev.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (version != current)
                    {
                        prevs.Add(version);
                    }
                }
            }
            return prevs;
        }

        private static string CreateUninstallRecord()
        {
            return CreateRecord("uninstall", WriteUninstallRecord);
        }

        private static void WriteUninstallRecord(XmlTextWriter writer)
        {
            var option = MainController.Instance.CommandLineManager.GetGivenOptionFromString("mode");
            writer.WriteAttributeString("version", asapi.Version.engineVersion().toString());
            // The mode comes from the "mode" command-line option, or is "unknown" when that option
            // is missing.
            writer.WriteAttributeString("mode", option == null ? "unknown" : option.Argument);

            // With allowUnknown false, an uninstall with no known previous versions writes no
            // previous_version element.
            WritePreviousVersions(writer, false);
        }

        private void ReportDriverInstallRecord(DateTime stamp, IDriverInstallTrackingData data)
        {
            // Trigger-type driver records are deduplicated by data id in the same category as
            // add-on triggers. Any other driver record is stored directly with the lock.
            if (data.TrackType.Contains("trigger")) // this is a trigger type call
            {
                try //Try-catch since DoConcurrently will throw if called from within a doconcurrently
                {
                    ConcurrentLock.DoConcurrently(() =>
                    {
                        var trackType = AddOnTriggerCategoryKey;
                        var old = bool.TryParse(manager.uploadManager().getManagedStateValue(trackType, data.Id), out var previous) ?
                            previous ? AddOnTriggerHistory.True : AddOnTriggerHistory.False :
                            AddOnTriggerHistory.None;
                        // Only True is ever stored for driver triggers, so each id is recorded at
                        // most once across runs.
                        if (old == AddOnTriggerHistory.True)
                            return; // don't record duplicate trigger instances, namely a trigger triggering a second time because of a reboot, so we don't flood uploads

                        manager.uploadManager().setManagedStateValue(trackType, data.Id, true.ToString());
                        StoreRecord(stamp, CreateRecord(data.TrackType, (writer) => { WriteDriverInstallRecord(writer, data); }), false);
                    });
                }
                catch (Exception ex) //Catch exceptions if called from within a DoConcurrently, shouldnt happen unless called improperly.
                {
                    LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + ex);
                }
            }
            else
            {
                StoreRecord(stamp, CreateRecord(data.TrackType, (writer) => { WriteDriverInstallRecord(writer, data); }));
            }
        }

        private static void WriteDriverInstallRecord(XmlTextWriter writer, IDriverInstallTrackingData data)
        {
            //Tracking data in key=>value pairs
            foreach (KeyValuePair<string, string> fieldDatum in data.GetAllFieldsAndData())
            {
                // Every field becomes an attribute with the field name as the attribute name.
                writer.WriteAttributeString(fieldDatum.Key, fieldDatum.Value);
            }

            //inner elements in raw xml strings, trigger type xmls don't have any
            if (!data.TrackType.Contains("trigger"))
            {
                foreach (string content in data.InnerElements)
                {
                    // Inner elements are written raw, so their text goes into the record without
                    // escaping.
                    writer.WriteRaw(content);
                }
            }
        }

        private static string CreateSoftwareDiagRunRecord(ISoftwareDiagRunData data)
        {
            return CreateRecord("softwarediagnosticrun", (writer) =>
            {
                WriteSoftwareDiagRunRecord(writer, data);
            });
        }

        private static void WriteSoftwareDiagRunRecord(XmlTextWriter writer, ISoftwareDiagRunData data)
        {
            // The run's start and end are written as unix timestamp strings.
            writer.WriteAttributeString("startTime", data.Start.ToUnixTimestamp().ToString());
            writer.WriteAttributeString("finishTime", data.End.ToUnixTimestamp().ToString());
            writer.WriteAttributeString("result", data.Result);
            writer.WriteAttributeString("sessionid", data.SessionId);

            foreach (var diagData in data.Diags)
            {
                writer.WriteStartElement("softwarediagnostic");
                writer.WriteAttributeString("id", diagData.Id);
                writer.WriteAttributeString("name", diagData.Name);
                writer.WriteAttributeString("result", diagData.Result);

                bool issues = false;
                foreach (var issueData in diagData.Issues)
                {
                    if (!issues)
                    {
                        // The issues wrapper is opened lazily on the first issue, so a diagnostic
                        // with no issues has no empty wrapper.
                        writer.WriteStartElement("issues");
                        issues = true;
                    }
                    writer.WriteStartElement("issue");
                    writer.WriteAttributeString("bsodkey", issueData.Key);

                    if (issueData != null)
                    {
                        // The bug-check attributes are written only when the parameters are a List
                        // of key/value pairs.
                        var issueParams = issueData.GetParameters() as List<KeyValuePair<string, string>>;
                        if (issueParams != null)
                        {
                            // Find returns a default pair whose Value is null when the key is
                            // missing, and the attribute then becomes "".
                            var param1 = issueParams.Find(p => p.Key == "bugcheckcode").Value;
                            writer.WriteAttributeString("bugcheck", param1 ?? "");

                            param1 = issueParams.Find(p => p.Key == "probablecausedriver").Value;
                            // Doubled backslashes are collapsed, so a path stored with two
                            // backslash characters between parts is written with one.
                            writer.WriteAttributeString("driver", param1?.Replace("\\\\", "\\") ?? "");

                            param1 = issueParams.Find(p => p.Key == "driverversion").Value;
                            writer.WriteAttributeString("driverversion", param1 ?? "");

                            param1 = issueParams.Find(p => p.Key == "currentdrivercompanyname").Value;
                            writer.WriteAttributeString("manufacturer", param1 ?? "");

                            param1 = issueParams.Find(p => p.Key == "device").Value;
                            writer.WriteAttributeString("device", param1 ?? "");

                            param1 = issueParams.Find(p => p.Key == "parameters").Value;
                            writer.WriteAttributeString("bugcheckparameters", param1 ?? "");

                            param1 = issueParams.Find(p => p.Key == "reportid").Value;
                            writer.WriteAttributeString("reportid", param1 ?? "");
                        }
                    }

                    writer.WriteAttributeString("timestamp", issueData.TimeStamp.ToUnixTimestamp().ToString());

                    writer.WriteEndElement();
                }
                // Closes the issues wrapper only if one was opened.
                if (issues) writer.WriteEndElement();

                bool fixes = false;
                foreach (var fixData in diagData.Fixes)
                {
                    if (!fixes)
                    {
                        writer.WriteStartElement("fixes");
                        fixes = true;
                    }
                    writer.WriteStartElement("fix");
                    writer.WriteAttributeString("actionkey", fixData.Key);
                    writer.WriteAttributeString("previousstatus", fixData.Status);
                    writer.WriteAttributeString("issuekeys", fixData.IssueKeys);
                    writer.WriteEndElement();
                }
                if (fixes) writer.WriteEndElement();
                // Closes this diagnostic's softwarediagnostic element, after its optional issues
                // and fixes.
                writer.WriteEndElement();
            }
        }

        private static string CreateFixSessionRecord(IFixSessionData data)
        {
            return CreateRecord("fixsession", (writer) =>
            {
                WriteFixSessionRecord(writer, data);
            });
        }

        private static void WriteFixSessionRecord(XmlTextWriter writer, IFixSessionData data)
        {
            // Each fix becomes a child element with its id, status, issue keys and a unix
            // timestamp.
            writer.WriteAttributeString("sessionid", data.SessionId);

            foreach (var fixData in data.Fixes)
            {
                writer.WriteStartElement("fix");
                writer.WriteAttributeString("id", fixData.Id);
                writer.WriteAttributeString("status", fixData.Status);
                writer.WriteAttributeString("issuekeys", fixData.IssueKeys);
                writer.WriteAttributeString("timestamp", fixData.TimeStamp.ToUnixTimestamp().ToString());
                writer.WriteEndElement();
            }
        }

        private static string CreateSelfDispatchXmlRecord(SelfDispatchMetadata data)
        {
            return CreateRecord("selfdispatchxml", (writer) =>
            {
                // The body layout is left to the data type's own static writer, inside a
                // "selfdispatchxml" root.
                SelfDispatchMetadata.WriteElementDetails(writer, data);
            });
        }

        private static string CreateSelfDispatchTriggerRecord(SelfDispatchTriggerData data)
        {
            return CreateRecord("selfdispatchtrigger", (writer) =>
            {
                SelfDispatchTriggerData.WriteElementDetails(writer, data);
            });
        }

        private static string CreateSelfDispatchRequestRecord(SelfDispatchRequestData data)
        {
            return CreateRecord("selfdispatchrequest", (writer) =>
            {
                SelfDispatchRequestData.WriteElementDetails(writer, data);
            });
        }

        private static void WritePreviousVersions(XmlTextWriter writer, bool allowUnknown)
        {
            // Starts the recursion with the full version list. allowUnknown applies only at this
            // top level.
            WritePreviousVersions(writer, GetPreviousVersions().GetEnumerator(), allowUnknown);
        }

        private static void WritePreviousVersions(XmlTextWriter writer, IEnumerator<string> prev, bool allowUnknown)
        {
            if (prev.MoveNext())
            {
                // Each version opens an element and nests the next one inside it. For example,
                // [2.0, 1.0] gives <previous_version bdid="2.0"><previous_version
                // bdid="1.0"/></previous_version>.
                writer.WriteStartElement("previous_version");
                writer.WriteAttributeString("bdid", prev.Current);
                // The recursive call passes false, so "unknown" appears only when the list is
                // empty from the start.
                WritePreviousVersions(writer, prev, false);
                writer.WriteEndElement();
            }
            else if (allowUnknown)
            {
                writer.WriteStartElement("previous_version");
                writer.WriteAttributeString("bdid", "unknown");
                writer.WriteEndElement();
            }
        }

        private static string CreateRecord(string name, Action<XmlTextWriter> toWrite)
        {
            // UTF-8 without a byte-order mark, so the decoded string does not start with a BOM
            // character. The second false turns off exceptions for invalid bytes.
            var encoder = new UTF8Encoding(false, false);
            using (var ms = new MemoryStream())
            {
                try
                {
                    using (var writer = new XmlTextWriter(ms, encoder))
                    {
                        // No WriteStartDocument is called, so the record has no XML declaration
                        // and starts with its root element.
                        writer.WriteStartElement(name);
                        if (toWrite != null)
                        {
                            toWrite(writer);
                        }
                        writer.WriteEndElement();
                    }
                    // The stream is read after the writer's using block ends, so buffered output
                    // has been flushed. MemoryStream.ToArray still works after the stream is
                    // closed.
                    return encoder.GetString(ms.ToArray());
                }
                catch (Exception ex)
                {
                    LOG.Error("Exception generated by record creation: " + ex);
                }
                // Any writing failure yields "", which StoreRecordImp drops.
                return "";
            }
        }

        #endregion Start Up Records

        #region Next Launch Settings

        public void SetPushOnNextLaunch(bool push)
        {
            try
            {
                // WasNextLaunchSet runs first under the lock, so a request left by another process
                // is read and cleared before this instance overwrites the value.
                ConcurrentLock.DoConcurrently(() => // Need to ensure this is performed in the event timing is terrible when this value is set, so it doesn't fire twice.
                {
                    WasNextLaunchSet();
                    // Stores this instance's GUID to request a push on the next launch, or "" to
                    // clear the request.
                    manager.uploadManager().setManagedStateValue(UploadTriggerCategoryKey, PushNextLaunchKey, push ? InstanceGuid : "");
                });
            }
            catch (Exception e)
            {
                LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + e);
            }
        }

        /// <summary>
        /// Outside of DoConcurrently, caller acquires global lock
        /// </summary>
        private void SetPushOnNextLaunchImp(bool push)
        {
            // Same as SetPushOnNextLaunch, for callers that already hold ConcurrentLock.
            WasNextLaunchSet();
            manager.uploadManager().setManagedStateValue(UploadTriggerCategoryKey, PushNextLaunchKey, push ? InstanceGuid : "");
        }

        private string InstanceGuid
        {
            get
            {
                lock (nextLaunchSync)
                {
                    // Created lazily once per instance under nextLaunchSync. The same value is
                    // then used as both marker and comparison.
                    return instanceGuid ?? (instanceGuid = Guid.NewGuid().ToString());
                }
            }
        }

        /// <summary>
        /// If it was not previously examined, now it is examined.
        /// Also caches the result of the first examination since nothing else should be writing to the managed state store key.
        /// </summary>
        /// <returns>true if the parent process set the key to use the next launch</returns>
        private bool WasNextLaunchSet()
        {
            lock (nextLaunchSync)
            {
                if (!wasNextLaunchSet)
                {
                    var setter = manager.uploadManager().getManagedStateValue(UploadTriggerCategoryKey, PushNextLaunchKey);
                    // Only a non-empty value written by a different instance counts. The key is
                    // then cleared so the request is used once. An empty value or this instance's
                    // own GUID leaves the flag false for the next check.
                    if (!String.IsNullOrEmpty(setter) && setter != InstanceGuid)
                    {
                        wasNextLaunchSet = true; // if it wasn't set this time, maybe it will be set the next time?
                        manager.uploadManager().setManagedStateValue(UploadTriggerCategoryKey, PushNextLaunchKey, "");
                    }
                }

                // Once true, the flag stays true, and later calls return it without reading the
                // managed state again.
                return wasNextLaunchSet;
            }
        }

        #endregion Next Launch Settings

        #region Packed Global Info

        private tonopahclient.UploadGlobalInfo CachedGlobalInfo
        {
            get
            {
                // The unlocked null check lets later reads skip the lock. Building and assigning
                // happen under _syncCachedGlobalInfo.
                if (_cachedGlobalInfo == null)
                {
                    lock (_syncCachedGlobalInfo)
                    {
                        var serial = MainController.Instance.Core.DataStore.GetValue(PreviousSystemIdKey);
                        var bdid = MainController.Instance.Core.DataStore.GetValue(PreviousBdid);

                        var customer = MainController.Instance.Core.DataStore.GetValue(PreviousCustomer);
                        var variant = MainController.Instance.Core.DataStore.GetValue(PreviousVariant);

                        // If any of system id, build id, customer or variant is missing, for
                        // example before the first push has saved them, the current live info is
                        // used instead.
                        if (String.IsNullOrEmpty(serial) || String.IsNullOrEmpty(bdid) || String.IsNullOrEmpty(customer) || String.IsNullOrEmpty(variant))
                        {
                            LOG.Debug("Using existing CurrentGlobalInfo: " + CurrentGlobalInfo.toString());
                            _cachedGlobalInfo = CurrentGlobalInfo;
                        }
                        else
                        {
                            LOG.Debug("Creating new CachedGlobalInfo");
                            _cachedGlobalInfo = new tonopahclient.UploadGlobalInfo();
                            _cachedGlobalInfo.setSystemID(serial);
                            _cachedGlobalInfo.setBuildID(bdid);

                            _cachedGlobalInfo.setT1Serial(MainController.Instance.Core.DataStore.GetValue(PreviousT1Serial));
                            _cachedGlobalInfo.setT2Serial(MainController.Instance.Core.DataStore.GetValue(PreviousT2Serial));
                            _cachedGlobalInfo.setT1Product(MainController.Instance.Core.DataStore.GetValue(PreviousT1Prod));
                            _cachedGlobalInfo.setT0Version(MainController.Instance.Core.DataStore.GetValue(PreviousT0Ver));

                            _cachedGlobalInfo.setOSString(MainController.Instance.Core.DataStore.GetValue(PreviousOS));
                            _cachedGlobalInfo.setOSName(MainController.Instance.Core.DataStore.GetValue(PreviousOSName));
                            _cachedGlobalInfo.setCustomer(customer);
                            _cachedGlobalInfo.setVariant(variant);

                            // The three extra fields are only persisted and restored for the
                            // "torritix" customer, matching what CurrentGlobalInfo fills in.
                            if (MainController.Instance.Core.Configuration.Customer == "torritix")
                            {
                                _cachedGlobalInfo.setPpid(MainController.Instance.Core.DataStore.GetValue(PreviousPpid));
                                _cachedGlobalInfo.setWarrantyEndDate(MainController.Instance.Core.DataStore.GetValue(WarrantyEndDate));
                                _cachedGlobalInfo.setT208SysID(MainController.Instance.Core.DataStore.GetValue(PreviousT208SysID));
                            }
                        }
                    }
                    LOG.Debug("Created CachedGlobalInfo: " + _cachedGlobalInfo.toString());
                }

                return _cachedGlobalInfo;
            }

            set
            {
                // The first line reads the current value, so the getter must have run before;
                // PushWorker reads it for packetize before assigning.
                LOG.Debug("Old CachedGlobalInfo: " + _cachedGlobalInfo.toString());

                lock (_syncCachedGlobalInfo)
                {
                    _cachedGlobalInfo = value;

                    LOG.Debug("Obtained lock for CachedGlobalInfo");

                    // Every field of the new value is persisted, so the getter can rebuild the
                    // same info after a restart.
                    MainController.Instance.Core.DataStore.WriteValue(PreviousBdid, _cachedGlobalInfo.buildID());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousCustomer, _cachedGlobalInfo.customer());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousOS, _cachedGlobalInfo.osString());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousOSName, _cachedGlobalInfo.osName());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousSystemIdKey, _cachedGlobalInfo.systemID());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousT0Ver, _cachedGlobalInfo.t0Version());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousT1Prod, _cachedGlobalInfo.t1Product());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousT1Serial, _cachedGlobalInfo.t1Serial());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousT2Serial, _cachedGlobalInfo.t2Serial());
                    MainController.Instance.Core.DataStore.WriteValue(PreviousVariant, _cachedGlobalInfo.variant());

                    if (MainController.Instance.Core.Configuration.Customer == "torritix")
                    {
                        MainController.Instance.Core.DataStore.WriteValue(PreviousPpid, _cachedGlobalInfo.ppid());
                        MainController.Instance.Core.DataStore.WriteValue(WarrantyEndDate, _cachedGlobalInfo.warrantyEndDate());
                        MainController.Instance.Core.DataStore.WriteValue(PreviousT208SysID, _cachedGlobalInfo.t208SysID());
                    }
                }
                LOG.Debug("New CachedGlobalInfo: " + _cachedGlobalInfo.toString());
            }
        }

        private tonopahclient.UploadGlobalInfo CurrentGlobalInfo
        {
            get
            {
                if (_currentGlobalInfo == null)
                {
                    LOG.Debug("Creating new CurrentGlobalInfo");
                    // The torritix customer is treated as retail, which selects the T1 serial
                    // source and the three extra fields.
                    var retailSoftware = MainController.Instance.Core.Configuration.Customer == "torritix";

                    _currentGlobalInfo = new tonopahclient.UploadGlobalInfo();
                    // Built once per instance; later reads return the same object without
                    // re-querying.
                    _currentGlobalInfo.setSystemID(MainController.Instance.Core.Application.MachineGuid);
                    _currentGlobalInfo.setBuildID(VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly());

                    // Retail ("torritix") builds report the service tag as the T1 serial; all
                    // others report the BIOS serial number.
                    _currentGlobalInfo.setT1Serial(retailSoftware ? BiosInfoCache.Instance.ServiceTag() : BiosInfoCache.Instance.SerialNumber());
                    // BIOS fields come from BiosInfoCache, which OnBiosInfoCacheChanged refreshes
                    // before setting _eventBiosInfo.
                    _currentGlobalInfo.setT2Serial(BiosInfoCache.Instance.T2Serial());
                    _currentGlobalInfo.setT1Product(BiosInfoCache.Instance.Product());
                    _currentGlobalInfo.setT0Version(BiosInfoCache.Instance.T0Version());

                    _currentGlobalInfo.setOSString(Environment.OSVersion.VersionString);
                    _currentGlobalInfo.setOSName(OperatingSystem.getCurrentOperatingSystem().toString());
                    _currentGlobalInfo.setCustomer(MainController.Instance.Core.Configuration.Customer);
                    _currentGlobalInfo.setVariant(MainController.Instance.Core.Configuration.Variant);

                    if (retailSoftware)
                    {
                        // Both OEM values are read through GetFirstProperty on the OEMInfo device
                        // properties.
                        _currentGlobalInfo.setPpid(MainController.Instance.Core.SystemInformation.Devices.GetFirstProperty("OEMInfo", "OEMePPID", false));
                        _currentGlobalInfo.setWarrantyEndDate(MainController.Instance.Core.DataStore.GetValue(WarrantyEndDate));
                        _currentGlobalInfo.setT208SysID(MainController.Instance.Core.SystemInformation.Devices.GetFirstProperty("OEMInfo", "OEMType208SystemID", false));
                    }

                }
                LOG.Debug("CurrentGlobalInfo: " + _currentGlobalInfo.toString());
                return _currentGlobalInfo;
            }
        }

        #endregion Packed Global Info

        private TrackingUserSettingData UserSettingsData
        {
            get
            {
                // Created lazily on first use, so InitializeSettings fills a fresh object.
                if (_userSettingsData == null)
                {
                    _userSettingsData = new TrackingUserSettingData();
                }
                return _userSettingsData;
            }
        }

        #region Exports

        /// <summary>
        /// Acquires the global lock
        /// </summary>
        public void PushNow()
        {
            LOG.Debug("PushNow");
            // Blocks until BIOS info is ready. It pushes on this thread only if initialization
            // succeeded and Tonopah allows downloads.
            if (InitializeNonCachingFunctionality(true))
            {
                if (TonopahController.IsDownloadAllowed)
                    Push(false);
            }
        }

        /// <param name="pushInNewThread">When true Push acquires the global lock as soon as possible, when false Push
        /// acquires the global lock immediate prior to pushing and releases it immediately after, thus can be used
        /// for user / gui interaction</param>
        private void Push(bool pushInNewThread)
        {
            try
            {
                LOG.Debug("Push(" + pushInNewThread + ")");
                if (pushInNewThread)
                {
                    // True queues PushWorker on a pool thread. False runs it on the caller's
                    // thread, which then blocks on every wait inside it.
                    System.Threading.ThreadPool.QueueUserWorkItem(PushWorker);
                }
                else
                {
                    PushWorker(null);
                }
            }
            catch (Exception ex)
            {
                LOG.Error("Push failed: " + ex);
                // The failure is also cached as a TrackingManager exception record, so it is
                // uploaded with a later push.
                RecordTrackingManagerException("Push", ex);
            }
        }

        private void PushWorker(object o)
        {
            LOG.Debug("PushWorker");
            //Can't start pushing packets until Tonopah (uploader) has fully secured it's encryption resources.
            TonopahController.Instance.InitializingComplete.WaitOne();

            // Polls once a second while the immediate window holds pushes, before taking the lock.
            while (_freezePush)
                Thread.Sleep(1000);

            try //Try-catch since DoConcurrently will throw if called from within a doconcurrently
            {
                // The whole push runs as one locked step, so no record can be cached between
                // packing and the global-info swap.
                ConcurrentLock.DoSynchronously(() =>
                {
                    // Restricted upload only packs the records. A prior ODE run can still allow
                    // uploading the packets up to that run's timestamp.
                    if (!AllowedToUpload())
                    {
                        LOG.Debug("PushWorker packetize");
                        TonopahController.Instance.InitializingComplete.WaitOne();

                        // Packs the cached records with the info they were collected under, then
                        // saves the live info for the next push.
                        var retval = manager.packetize(CachedGlobalInfo);
                        CachedGlobalInfo = CurrentGlobalInfo;

                        if (!retval) LOG.Error("PushWorker failed to packetize packets");
                        else LOG.Debug("PushWorker packetized packets");

                        string lastRun = MainController.Instance.Core.DataStore.GetValue("ode.last.run");
                        // MinValue stands for no recorded ODE run, and the upload below is skipped
                        // in that case.
                        long lastRunTimeStamp = long.MinValue;
                        if (!string.IsNullOrEmpty(lastRun))
                        {
                            if (!long.TryParse(lastRun, out lastRunTimeStamp))
                            {
                                LOG.Warn("Failed to convert timestamp: " + lastRun);
                            }
                        }

                        // An ODE run stores its own time as the last run and uploads nothing. A
                        // later restricted push then uploads up to that stored time.
                        if (MainController.Instance.Core.Configuration.IsODERun())
                        {
                            lastRunTimeStamp = DateTime.UtcNow.ToUnixTimestamp();
                            MainController.Instance.Core.DataStore.WriteValue("ode.last.run", lastRunTimeStamp.ToString());
                            LOG.Debug("Last ODE run set to: " + lastRunTimeStamp);
                        }
                        else if (lastRunTimeStamp != long.MinValue)
                        {
                            LOG.Debug("Uploading up to last ODE run at: " + lastRunTimeStamp);
                            TonopahController.Instance.InitializingComplete.WaitOne();

                            int count;
                            // CryptoUtil is shared with the Tonopah controller, so upload calls
                            // are serialized on its synchronization object.
                            lock (TonopahController.Instance.CryptoUtilSynchronization)
                            {
                                count = manager.packetizeAndUpload(CachedGlobalInfo, TonopahController.Instance.CryptoUtil, lastRunTimeStamp);
                            }

                            CachedGlobalInfo = CurrentGlobalInfo;
                            // A negative count signals failure. Otherwise it is the number of
                            // uploaded packets.
                            if (count < 0) LOG.Error("PushWorker failed to upload packets");
                            else LOG.Debug("PushWorker uploaded " + count + " packets");
                        }
                    }
                    else
                    {
                        LOG.Debug("PushWorker packetizeAndUpload");
                        TonopahController.Instance.InitializingComplete.WaitOne();

                        int count;
                        lock (TonopahController.Instance.CryptoUtilSynchronization)
                        {
                            // Unrestricted upload packs and uploads every cached record with the
                            // cached info, then saves the live info.
                            count = manager.packetizeAndUpload(CachedGlobalInfo, TonopahController.Instance.CryptoUtil);
                        }
                        CachedGlobalInfo = CurrentGlobalInfo;
                        if (count < 0) LOG.Error("PushWorker failed to upload packets");
                        else LOG.Debug("PushWorker uploaded " + count + " packets");
                    }
                });
            }
            catch (Exception e)
            {
                LOG.Error("ConcurrentLock invocation threw an exception, possibly due to incorrect usage: " + e);
            }

            // Set even when the locked block threw, so any waiter on EventUploadFinished is
            // released.
            EventUploadFinished.Set(); //message Tonopah that it may shut down if desireable
        }


        public void ImmediateWindowUseOnly_FreezePush()
        {
            // Each call flips the flag, so a second call releases pushes held by the first.
            _freezePush = !_freezePush;
        }

        public void ImmediateWindowUseOnly_Push(bool force)
        {
            if (force)
            {
                // A forced push waits for BIOS info, then queues a push with no enumeration wait.
                // The other path blocks this caller until both BIOS info and enumeration are
                // ready.
                if (InitializeNonCachingFunctionality(true))
                    Push(true);
            }
            else
            {
                ConditionallyPushWhenInitialized(null);
            }
        }

        public string ImmediateWindowUseOnly_GetStatus()
        {
            // Reads the client's status text under the lock and returns it to the immediate
            // window.
            return ConcurrentLock.DoConcurrently(() => { return manager.uploadManager().getInfoString(); });
        }

        public int ImmediateWindowUseOnly_ExtractAllPayloadsToFolder(string folder)
        {
            // Extraction runs under the lock, so no record is cached or packed during it. The
            // client's result is returned unchanged.
            return ConcurrentLock.DoConcurrently(() => { return manager.uploadManager().extractAllPayloadsToFolder(folder); });
        }

        #endregion Exports
    }
}
