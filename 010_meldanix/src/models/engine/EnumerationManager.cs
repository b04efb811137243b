/*
 * Runs hardware enumeration through the asapi native library and reports the outcome to the rest
 * of the application. ConnectAndEnumerate either enumerates live or loads a cached snapshot, and
 * OpenConnectionAndLoadCache loads a cache directly. Both set machineEnumeratedState from whether
 * asapi then reports a root device, and both raise OnEnumerationFinished with SUCCESS or FAIL.
 * After an admin enumeration, script appender output is saved as sysinfo XML files, a factory
 * snapshot, warranty data, crash alerts and a binary cache; the static Save* methods reach the
 * file system and registry through the replaceable DependencyProvider. The instance also registers
 * itself and other observers with asapi, so its handle* overrides flag failures and forward
 * progress. Flags for pre-start, pre-enumeration finished, real-time start and first enumeration
 * are kept as fields and exposed through properties and events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using appupdatercommon.CoreLanguage.TypeExtensions;
using appupdatercommon.utilities;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.models.sysinfo.custom;
using PelviMex;
using PelviMex.Utilities.IO;
using PelviMex.Utilities.Tracking;
using PelviMex.Internet;

namespace meldanix.models.engine
{
    /// <summary>
    /// Acts both as an asapi observer, receiving the handle* callbacks below once registered, and
    /// as the application's IEnumerationManager.
    /// </summary>
    public class EnumerationManager : asapi.EnumerationObserver, IEnumerationManager
    {
        /// <summary>
        /// Used only by GetNonFunctionalHardwareDevices, so two scans of the device vector never
        /// run at the same time.
        /// </summary>
        private readonly object mutex_ = new object();
        /// <summary>
        /// Starts as NOT_ENUMERATED, becomes ENUMERATING while asapi works, and afterwards becomes
        /// ENUMERATED only if asapi returns a non-null root device. FireOnEnumerationFinishedEvent
        /// reports FAIL for NOT_ENUMERATED and SUCCESS for any other state.
        /// </summary>
        private EnumerationState machineEnumeratedState = EnumerationState.NOT_ENUMERATED_STATE;
        /// <summary>
        /// Static and internal so the file, registry and appender access used by the static Save*
        /// methods can be replaced. A replacement affects every instance in the process.
        /// </summary>
        internal static IEnumerationManagerDependencyProvider DependencyProvider = new DefaultEnumerationManagerDependencyProvider();
        /// <summary>
        /// Cleared at the start of each connect call and set by the two asapi failure callbacks. It
        /// is read through FoundErrorDuringEnumeration.
        /// </summary>
        private bool enumerationObserverEventFailure;
        private bool realTimeStarted = false;
        private bool preEnumerationFinished = false;
        /// <summary>
        /// Lets UnlockEnumeration clear the shared lock only when this instance set it. A second
        /// unlock, or an unlock on a path that never locked, therefore does nothing.
        /// </summary>
        private bool enumerationIsLockedByThisProcess = false;
        private static readonly object WarrantyLock = new object();
        /// <summary>
        /// Process-wide warranty text guarded by WarrantyLock. Any non-null value, including an
        /// empty string, is kept and returned on later calls; a null result is fetched again next
        /// time.
        /// </summary>
        private static string _warrantyContent;
        /// <summary>
        /// Makes OnPreStartEnumeration fire once per enumeration cycle. Only the end of a completed
        /// ConnectAndEnumerate resets it.
        /// </summary>
        private bool preEnumerationDone = false;
        private bool hasFirstEnumerationHappened_ = false;
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(EnumerationManager));
        /// <summary>
        /// Every observer handed to asapi is also kept here, so UnregisterEnumerationObservers can
        /// detach all of them later.
        /// </summary>
        private readonly List<asapi.EnumerationObserver> observers = new List<asapi.EnumerationObserver>();

        public EnumerationState MachineEnumeratedState
        {
            get
            {
                return machineEnumeratedState;
            }
        }
        /// <summary>
        /// These three events start with an empty handler so they can be raised without a null
        /// check. OnRealTimeStarted and OnPreEnumerationFinished have no such handler and are
        /// checked before use.
        /// </summary>
        public event EnumerationProgressHandler OnEnumerationProgressChange = delegate (object a, EnumerationProgressEventArgs c) { };
        public event PreStartEnumerationHandler OnPreStartEnumeration = delegate (object a, EventArgs c) { };
        public event EnumerationFinishedHandler OnEnumerationFinished = delegate (object a, EnumerationFinishedEventArgs c) { };
        
        /// <summary>
        /// Subscribing OnEnumerationFinishedFirstTime here means the first finished event, whether
        /// SUCCESS or FAIL, marks the first enumeration.
        /// </summary>
        public EnumerationManager()
        {
            // Register this instance to receive all the enumeration events.
            RegisterEnumerationObserver(this);
            // Mark the first time enumeration has happened.
            OnEnumerationFinished += OnEnumerationFinishedFirstTime;
        }

        /// <summary>
        /// Register an enumeration observer to get access to enumeration events.
        /// </summary>
        public void RegisterEnumerationObserver(asapi.EnumerationObserver enumerationObserver)
        {
            // Once shutdown has begun, the observer is dropped silently: it is added neither to
            // the local list nor to asapi.
            if (MainController.Instance.ExitInitiated)
                return;

            // The list lock keeps the local list and the asapi registrations in step with
            // UnregisterEnumerationObservers.
            lock (observers)
            {
                observers.Add(enumerationObserver);
                asapi.asapicsharp.registerEnumerationObserver(enumerationObserver);
            }
        }

        /// <summary>
        /// Unregister enumeration observers from getting access to enumeration events.
        /// </summary>
        public void UnregisterEnumerationObservers()
        {
            lock (observers)
            {
                // The list includes this instance, because the constructor registers it. After
                // this loop the manager no longer receives asapi callbacks.
                foreach (var observer in observers)
                {
                    asapi.asapicsharp.unregisterEnumerationObserver(observer);
                }
                observers.Clear();
            }
        }

        /// <summary>
        /// Chains to the default constructor first, so this instance is registered with asapi
        /// before the observers it takes over. Handlers are copied from the passed-in object before
        /// its observers are re-registered here.
        /// </summary>
        public EnumerationManager(EnumerationManagerStandIn standIn)
            : this()
        {
            // Register external enumeration observers prior to starting this enumeration.
            foreach (var handler in standIn.onPreStartEnumeration)
                OnPreStartEnumeration += handler;
            foreach (var handler in standIn.onEnumerationFinished)
                OnEnumerationFinished += handler;
            foreach (var handler in standIn.onRealTimeStarted)
                OnRealTimeStarted += handler;
            foreach (var handler in standIn.onPreEnumerationFinished)
                OnPreEnumerationFinished += handler;
            // Each copied observer goes through RegisterEnumerationObserver, so the shutdown check
            // and the asapi registration apply to it as well.
            lock (standIn.EnumerationObservers)
            {
                foreach (var observer in standIn.EnumerationObservers)
                {
                    RegisterEnumerationObserver(observer);
                }
            }

            // Since we're going to start an enumeration right away, no reason to leave this observer attached.
            standIn.UnregisterEnumerationObservers();

            // Carries the pre-enumeration-finished flag over. Because the handlers were copied
            // above, PreEnumerationFinished raises OnPreEnumerationFinished to them again on this
            // instance.
            if (standIn.HasPreEnumerationFinished)
            {
                PreEnumerationFinished();
            }
        }

        public bool FoundErrorDuringEnumeration
        {
            get
            {
                return enumerationObserverEventFailure;
            }
        }

        /// <summary>
        /// Loads cached sysinfo only for admins. Non-admins skip asapi entirely, yet the state is
        /// still set from rootDevice and the finished event is still raised. No cross-process lock
        /// is taken here, so the unlock inside FireOnEnumerationFinishedEvent does nothing unless
        /// an earlier call left the lock held.
        /// </summary>
        public void OpenConnectionAndLoadCache(string cachedSysinfoPath)
        {
            enumerationObserverEventFailure = false;
            try
            {
                if (MainController.Instance.CustomizationManager.IsAdmin)
                {
                    machineEnumeratedState = EnumerationState.ENUMERATING_STATE;
                    // The second argument is true only when Internet access allows the All
                    // download level.
                    asapi.asapicsharp.openConnectionAndLoadCache(cachedSysinfoPath, MainController.Instance.Core.Internet.Access.DownloadLevelAllowed == InternetAccessDownloadLevel.All, ".", false);
                }
            }
            catch (AuthenticationFailed o)
            {
                LOG.Debug(o.ToString());
                return;
            }
            catch (Exception e)
            {
                LOG.Error(e.ToString());
                throw;
            }
            // Enumeration counts as successful only if asapi exposes a root device after the load.
            machineEnumeratedState = asapi.asapicsharp.rootDevice() != null ? EnumerationState.ENUMERATED_STATE : EnumerationState.NOT_ENUMERATED_STATE;

            // Don't do the finished behavior if we're shutting down.
            if (MainController.Instance.ExitInitiated)
                return;

            FireOnEnumerationFinishedEvent();
        }

        /// <summary>
        /// Signal other processes that we are doing an enumeration.
        /// </summary>
        private void LockEnumeration()
        {
            // The local flag is set before the shared ENUMERATION_LOCK key, so UnlockEnumeration
            // knows this instance owns it.
            enumerationIsLockedByThisProcess = true;
            MultiInstanceLock.SetLock(MultiInstanceLock.Keys.ENUMERATION_LOCK, true);
        }

        /// <summary>
        /// Release a signal to other processes for ongoing enumerations.
        /// </summary>
        private void UnlockEnumeration()
        {
            if (enumerationIsLockedByThisProcess)
            {
                enumerationIsLockedByThisProcess = false;
                MultiInstanceLock.SetLock(MultiInstanceLock.Keys.ENUMERATION_LOCK, false);
            }
        }

        private void FireOnEnumerationFinishedEvent()
        {
            // The lock is released before any finished handler runs.
            UnlockEnumeration();

            if (machineEnumeratedState == EnumerationState.NOT_ENUMERATED_STATE)
            {
                var fail = new EnumerationFinishedEventArgs();
                fail.Status = EnumerationFinishedEventArgs.EnumStatus.FAIL;
                OnEnumerationFinished(this, fail);
            }
            else
            {
                var success = new EnumerationFinishedEventArgs();
                success.Status = EnumerationFinishedEventArgs.EnumStatus.SUCCESS;
                OnEnumerationFinished(this, success);
            }
        }

        /// <summary>
        /// This method enumerates all the devices, or enumerates devices of provided device capability.
        /// </summary>
        public void ConnectAndEnumerate(asapi.DeviceCapability devCap, bool forceEnum = false)
        {
            // The catch blocks, the shutdown return and FireOnEnumerationFinishedEvent each
            // release this lock again.
            LockEnumeration();
            enumerationObserverEventFailure = false;

            //setting up the xml appenders so we can log the stats on each agent
            if (forceEnum)
            {
                MainController.Instance.InitXmlAppenders(false);
            }

            try
            {
                if (!forceEnum)
                {
                    PreStartEnumeration();
                }

                //In case we already have enumerated data, ENUMERATED_STATE is already set and we need to re-enumerate.
                if (machineEnumeratedState == EnumerationState.ENUMERATED_STATE)
                {
                    // Set to NOT_ENUMERATED so that re-enumeration can be performed.
                    machineEnumeratedState = EnumerationState.NOT_ENUMERATED_STATE;
                    // Waits REFRESH_THREAD_WAIT_TIME milliseconds before closing the old
                    // connection. An interrupt only cuts the wait short; re-enumeration still
                    // proceeds.
                    try
                    {
                        Thread.Sleep(AppSetting.REFRESH_THREAD_WAIT_TIME.IntValue);
                    }
                    catch (ThreadInterruptedException e)
                    {
                        LOG.Debug(e.ToString());
                    }

                    LOG.Debug("Re-Enumerating devices");
                    asapi.asapicsharp.closeConnection(true);
                }

                if (MainController.Instance.CustomizationManager.IsAdmin)
                {
                    var clockAtStart = StopWatchLogger.Clock();
                    StopWatchLogger.NoteClock("EnumerationManager before asapi enumeration", clockAtStart);
                    machineEnumeratedState = EnumerationState.ENUMERATING_STATE;
                    // These command-line options are looked up once, then used for loading, saving
                    // and copying further down. A null value means the option was not given.
                    var optionLoadCachedSysinfo = MainController.Instance.CommandLineManager.GetGivenOptionFromString("loadcachedsysinfo");
                    var optionSaveCachedSysinfo = MainController.Instance.CommandLineManager.GetGivenOptionFromString("savecachedsysinfo");
                    var optionSaveSysinfo = MainController.Instance.CommandLineManager.GetGivenOptionFromString("savesysinfo");
                    LOG.Debug("Beginning hardware enumeration.");
                    // A given loadcachedsysinfo path that exists replaces live enumeration with a
                    // cache load. If the option is missing or the file is absent, a live
                    // enumeration runs. That enumeration collects detailed data when either the
                    // COLLECT_DETAILED_INFORMATION setting or the verbosesysinfo option is
                    // present.
                    if (optionLoadCachedSysinfo != null && File.Exists(optionLoadCachedSysinfo.Argument))
                    {
                        asapi.asapicsharp.openConnectionAndLoadCache(optionLoadCachedSysinfo.Argument, MainController.Instance.Core.Internet.Access.DownloadLevelAllowed == InternetAccessDownloadLevel.All, ".", false);
                    }
                    else
                    {
                        asapi.asapicsharp.openConnection();
                        asapi.asapicsharp.enumerateDevices(devCap, forceEnum, (AppSetting.COLLECT_DETAILED_INFORMATION.BoolValue || MainController.Instance.CommandLineManager.HasGivenOption("verbosesysinfo")), MainController.Instance.Core.Internet.Access.DownloadLevelAllowed == InternetAccessDownloadLevel.All);
                    }
                    var midSaveClock = StopWatchLogger.Clock();

                    // For factory-installed machines, generate the unfiltered sysinfo data to be included with the image.
                    SaveFactorySysinfo();

                    var shouldCacheData = PelviMex.Core.Instance.Configuration.GetAlternateSetting("cui", "app.cache.enumerationdata");
                    // The setting is compared case-insensitively with "true". For example, "True"
                    // enables caching, while "1" or an empty value does not.
                    if (!string.IsNullOrEmpty(shouldCacheData) && shouldCacheData.ToLowerInvariant() == "true")
                    {
                        var alternateSysinfoCacheFile = optionSaveSysinfo == null ? null : optionSaveSysinfo.Argument;
                        // Warranty text is only fetched in the support_center page style.
                        // Otherwise null is passed, and the methods below skip warranty handling
                        // because they check the page style themselves.
                        var warrantyContent = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center ? GetCachedWarrantyContent() : null;

                        // Each save catches its own exceptions and returns false or logs. One
                        // failing write does not stop the next, and their results are not checked
                        // here.
                        SaveUnfilteredSysinfo(warrantyContent);
                        SaveFilteredSysinfo(alternateSysinfoCacheFile, warrantyContent);
                        SaveWarranty(warrantyContent);
                    }
                    // The exit action is queued as background work, so this method still writes
                    // the cache and raises the finished event.
                    if (optionSaveSysinfo != null && MainController.Instance.CommandLineManager.HasGivenOption("exitonsysinfogathered"))
                    {
                        MainController.Instance.ActionManager.ExecuteAsBackgroundWork(MainController.Instance.Core.ActionFactory.CreateExitAction(false, PelviMex.Actions.MeldanixExitCode.MELDANIX_NO_ERROR_CODE));
                    }

                    // The binary cache is written on every admin run, whatever the caching
                    // setting. The path is built by concatenation, so DataDirectory must already
                    // end with a separator.
                    var cachedDataFile = MainController.Instance.Core.Application.DataDirectory + "cachedata.bin";
                    MainController.Instance.StopWatchLogger.AddTimeMark("Before startup sysinfo caching");
                    asapi.asapicsharp.cacheEnumerationData(cachedDataFile);
                    MainController.Instance.StopWatchLogger.AddTimeMark("After startup sysinfo caching");
                    if (optionSaveCachedSysinfo != null)
                    {
                        try
                        {
                            // File.Copy without an overwrite flag throws IOException if the target
                            // exists. That failure is logged and ignored.
                            File.Copy(cachedDataFile, optionSaveCachedSysinfo.Argument);
                        }
                        catch (IOException e)
                        {
                            LOG.Error("Failed to copy cache: " + e);
                        }
                    }
                    var postSaveClock = StopWatchLogger.Clock();
                    StopWatchLogger.NoteClock("Post-Enumeration after asapi enumeration", midSaveClock);
                    StopWatchLogger.NoteClock("Post-Enumeration after asapi enumeration cached", postSaveClock);
                }
                else
                {
                    // Non-admins never enumerate. They depend on the cachedata.bin left by an
                    // admin run.
                    var cachedDataFile = MainController.Instance.Core.Application.DataDirectory + @"cachedata.bin";
                    if (!File.Exists(cachedDataFile))
                    {
                        // If the cache file is missing, the user is shown a message and an exit
                        // action with ERR_MISSING_CACHE_FILE is executed.
                        MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("enumeration.no.cache.file"));
                        MainController.Instance.Core.ActionManager.Execute(MainController.Instance.Core.ActionFactory.CreateExitAction(false, PelviMex.Actions.MeldanixExitCode.ERR_MISSING_CACHE_FILE));
                    }
                    MainController.Instance.StopWatchLogger.AddTimeMark("Before startup sysinfo loading");
                    asapi.asapicsharp.openConnectionAndLoadCache(cachedDataFile, AppSetting.COLLECT_DETAILED_INFORMATION.BoolValue);
                    MainController.Instance.StopWatchLogger.AddTimeMark("After startup sysinfo loading");
                }
            }
            catch (AuthenticationFailed o)
            {
                LOG.Debug(o.ToString());
                UnlockEnumeration();
                return;
            }
            catch (Exception e)
            {
                LOG.Error(e.ToString());
                UnlockEnumeration();
                throw;
            }

            SetIconNameCustomizations();
            // Same success rule as in OpenConnectionAndLoadCache: a non-null root device means
            // ENUMERATED.
            machineEnumeratedState = asapi.asapicsharp.rootDevice() != null ? EnumerationState.ENUMERATED_STATE : EnumerationState.NOT_ENUMERATED_STATE;

            var clockBeforeFiringEvent = StopWatchLogger.Clock();
            StopWatchLogger.NoteClock("EnumerationManager before enumeration finished event fired", clockBeforeFiringEvent);

            // During shutdown the finished event and alert saving are skipped, but the cache
            // archive backup still runs.
            if (MainController.Instance.ExitInitiated)
            {
                UnlockEnumeration();
                MainController.Instance.Core.CacheArchiveAgent.PerformBackup();
                return;
            }

            if (MainController.KoalaEnabled)
            {
                // The alert look-back comes from an alternate setting and falls back to 30 days.
                // For example, "14" gives 14 days, while a missing or non-numeric value such as
                // "abc" gives 30.
                var backTrackSoftwareAlerts = AppSetting.GetAlternateSetting("pcdrsysinfosoftware", "SoftwareAlertsDayLimit.value", null);
                int backTrackSoftwareDays;
                if (!int.TryParse(backTrackSoftwareAlerts, out backTrackSoftwareDays))
                {
                    backTrackSoftwareDays = 30;
                }
                SaveAlerts(asapi.AlertType.APPLICATION_CRASH(), backTrackSoftwareDays);
                SaveAlerts(asapi.AlertType.OS_CRASH(), backTrackSoftwareDays);
            }

            // Handlers run before the backup and before LastRefreshDate is stamped in UTC.
            FireOnEnumerationFinishedEvent();
            MainController.Instance.Core.CacheArchiveAgent.PerformBackup();
            PelviMex.Core.Instance.DataStore.LastRefreshDate = DateTime.UtcNow;
            // Only this completed path re-arms PreStartEnumeration. After an early return, the
            // next call will not raise OnPreStartEnumeration again.
            preEnumerationDone = false;
        
            var clockAfterFiringEvent = StopWatchLogger.Clock();
            StopWatchLogger.NoteClock("EnumerationManager after enumeration finished event fired", clockAfterFiringEvent);
        }

        /// <summary>
        /// Returns the cached warranty text when present. Otherwise it reads the end date from
        /// NotificationXMLGenerator. If that is empty and IsKOALARun is true, it asks the warranty
        /// add-on to update, then returns the field as it stands.
        /// </summary>
        private static string GetCachedWarrantyContent()
        {
            lock (WarrantyLock)
            {
                if (_warrantyContent != null) return _warrantyContent;
                _warrantyContent = NotificationXMLGenerator.GetWarrantyEndDate();
                if (!string.IsNullOrEmpty(_warrantyContent)) return _warrantyContent;
                if (!PelviMex.Core.Instance.Configuration.IsKOALARun()) return _warrantyContent;
                LOG.Debug("No cached warranty information available, attempting to download with WarrantyInfoAddOn...");
                UpdateWarrantyInfo();
                return _warrantyContent;
            }
        }

        private static string PathToFactorySysinfoFile()
        {
            // Resolved under RootDataDirectory, not DataDirectory. Both sysinfo savers compare
            // their targets against this path.
            return Path.Combine(PelviMex.Core.Instance.Application.RootDataDirectory, "Tonopah\\factory-snapshot.xml");
        }

        /// <summary>
        /// Returns true only when the snapshot was actually written. It returns false if the file
        /// already exists, the install is not factory mode, the appender is empty, the write fails,
        /// or any exception occurs.
        /// </summary>
        internal static bool SaveFactorySysinfo()
        {
            try
            {
                // Check if there is already a factory sysinfo snapshot to avoid potential CTC problems in the future
                // where factory sysinfo snapshots could be written to the factory installed agent.
                var factorySysinfoFile = PathToFactorySysinfoFile();
                if (DependencyProvider.DoesFileExist(factorySysinfoFile))
                {
                    LOG.Debug("Skipping writing a factory sysinfo snapshot; the snapshot already exists");
                    return false;
                }

                // Only write out the factory sysinfo when the application has been factory installed.
                var installMode = DependencyProvider.GetInstallMode();
                // A null install mode, produced when the registry key or value cannot be read, is
                // treated the same as a non-factory install.
                if (!installMode.HasValue || installMode != ((int)PelviMex.InstallMode.FACTORY))
                {
                    LOG.Debug("Skipping writing a factory sysinfo snapshot; this is not a factory install");
                    return false;
                }

                // The snapshot content is taken from the ALERTS script appender.
                var factorySysinfoContents = DependencyProvider.GetScriptAppenderContent(ScriptLogAppender.ALERTS);
                if (string.IsNullOrEmpty(factorySysinfoContents))
                {
                    LOG.Error("No sysinfo output to write; not writing factory sysinfo snapshot");
                    return false;
                }

                if (!DependencyProvider.WriteFile(factorySysinfoFile, factorySysinfoContents))
                {
                    LOG.Error("Failed to save factory sysinfo to: " + factorySysinfoFile);
                    return false;
                }
                
                LOG.Debug("Successfully generated factory sysinfo snapshot");
                return true;
            }
            catch (Exception ex)
            {
                LOG.Error("Exception thrown while saving factory sysinfo: " + ex);
            }

            return false;
        }

        /// <summary>
        /// Reads the page style through DependencyProvider, while SaveFilteredSysinfo reads
        /// AppSetting directly. Replacing the provider therefore changes this method's
        /// support_center check only.
        /// </summary>
        internal static bool SaveUnfilteredSysinfo(string warrantyContent = null)
        {
            try
            {
                var unfilteredSysinfo = DependencyProvider.GetScriptAppenderContent(ScriptLogAppender.UNFILTERED_XML);
                if (string.IsNullOrEmpty(unfilteredSysinfo))
                {
                    return false;
                }

                if (DependencyProvider.GetAppPageStyle() == PageStyle.support_center)
                {
                    // Warranty data is merged in when it is available; otherwise the XML goes
                    // through local client validation instead.
                    unfilteredSysinfo = warrantyContent != null
                        ? NotificationXMLGenerator.AddWarrantyInfo(unfilteredSysinfo, warrantyContent)
                        : NotificationXMLGenerator.PerformLocalClientValidation(unfilteredSysinfo);
                }

                // The file name comes from configuration and is combined with DataDirectory. Per
                // Path.Combine, an absolute setting replaces the directory entirely.
                var sysinfoXml = PelviMex.Core.Instance.Configuration.GetSetting("file.sysinfo.lastsysinfocache");
                var sysinfoXmlPath = Path.Combine(PelviMex.Core.Instance.Application.DataDirectory, sysinfoXml);
                var factorySysinfoFile = PathToFactorySysinfoFile();
                // Both paths are normalised with GetFullPath and compared case-sensitively. A
                // write is refused only when the target is the factory snapshot and that file
                // already exists.
                if (Path.GetFullPath(sysinfoXmlPath) == Path.GetFullPath(factorySysinfoFile) && DependencyProvider.DoesFileExist(factorySysinfoFile))
                {
                    LOG.Error("Not writing unfiltered sysinfo; request to overwrite existing factory sysinfo snapshot, which is NOT allowed!");
                    return false;
                }

                if (DependencyProvider.WriteFile(sysinfoXmlPath, unfilteredSysinfo))
                {
                    return true;
                }

                LOG.Error("Failed to save unfiltered sysinfo to: " + sysinfoXmlPath);
            }
            catch (Exception ex)
            {
                LOG.Error("Exception thrown while saving unfiltered sysinfo: " + ex);
            }
            
            return false;
        }

        /// <summary>
        /// Stages the filtered XML in the DataStore, writes it to the configured file, and
        /// optionally copies it to alternateSysinfoPath. It returns true once the main write
        /// succeeds.
        /// </summary>
        internal static bool SaveFilteredSysinfo(string alternateSysinfoPath = null, string warrantyContent = null)
        {
            try
            {
                var filteredSysinfo = DependencyProvider.GetScriptAppenderContent(ScriptLogAppender.FILTERED_XML);
                if (string.IsNullOrEmpty(filteredSysinfo))
                {
                    return false;
                }

                if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center)
                {
                    filteredSysinfo = warrantyContent != null
                        ? NotificationXMLGenerator.AddWarrantyInfo(filteredSysinfo, warrantyContent)
                        : NotificationXMLGenerator.PerformLocalClientValidation(filteredSysinfo);
                }

                // Staging happens before the factory-path check and the file write. The DataStore
                // value is therefore updated even when the write is refused or fails.
                PelviMex.Core.Instance.DataStore.WriteValue("sysinfo.lasttestrun.staged", filteredSysinfo);

                var sysinfoXml = PelviMex.Core.Instance.Configuration.GetSetting("file.sysinfo.filteredlastsysinfocache");
                var sysinfoXmlPath = Path.Combine(PelviMex.Core.Instance.Application.DataDirectory, sysinfoXml);
                var factorySysinfoFile = PathToFactorySysinfoFile();
                if (Path.GetFullPath(sysinfoXmlPath) == Path.GetFullPath(factorySysinfoFile) && DependencyProvider.DoesFileExist(factorySysinfoFile))
                {
                    LOG.Error("Not writing filtered sysinfo; request to overwrite existing factory sysinfo snapshot, which is NOT allowed!");
                    return false;
                }

                if (!DependencyProvider.WriteFile(sysinfoXmlPath, filteredSysinfo))
                {
                    LOG.Error("Failed to save filtered sysinfo to: " + sysinfoXmlPath);
                    return false;
                }

                // The copy result does not change the return value. The default CopyFile catches
                // every exception itself, so this IOException handler only matters for a
                // replacement provider.
                if (!string.IsNullOrEmpty(alternateSysinfoPath))
                {
                    try
                    {
                        DependencyProvider.CopyFile(sysinfoXmlPath, alternateSysinfoPath);
                    }
                    catch (IOException e)
                    {
                        LOG.Error("An error occurred when attempt to copy a file from "
                            + sysinfoXmlPath + " to " + alternateSysinfoPath + ": " + e);
                    }
                }
                
                return true;
            }
            catch (Exception ex)
            {
                LOG.Error("Exception thrown while saving filtered sysinfo: " + ex);
            }
            
            return false;
        }

        /// <summary>
        /// Writes warranty XML only in the support_center style. A null result from
        /// FormatWarrantyXmlForKoala is logged as a warning and nothing is written.
        /// </summary>
        static void SaveWarranty(string warrantyContent = null)
        {
            try
            {
                if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() != PageStyle.support_center) return;
                var warrantyXml = NotificationXMLGenerator.FormatWarrantyXmlForKoala(warrantyContent);
                if (warrantyXml == null)
                {
                    LOG.Warn("No cached warranty information is available, and AWR download failed to update.");
                    return;
                }
                var warrantyFilePath = MainController.Instance.Core.Configuration.GetSetting("file.sysinfo.warranty");
                var warrantyFile = Path.Combine(PelviMex.Core.Instance.Application.DataDirectory, warrantyFilePath);
                // The file is written with an XML declaration; a write failure is logged but not
                // raised.
                var xDoc = new XDocument(warrantyXml);

                if (StreamWriterUtility.Write(xDoc.ToStringWithDeclaration(), false, warrantyFile))
                    return;
                LOG.Error("Failed to save warranty to: " + warrantyFile);
            }
            catch (Exception ex)
            {
                LOG.Error("Exception thrown while saving warranty: " + ex);
            }
        }

        /// <summary>
        /// Looks up the warranty add-on by identifier, obtains its IWarrantyInfo, and calls Update
        /// with null. A missing add-on or missing type is logged at debug level and ends the call.
        /// </summary>
        static void UpdateWarrantyInfo()
        {
            var typeProvider = MainController.Instance.Core.AddOnLoader.GetLoadedAddOnById(new StringToIProcessUniqueIdentification("PelviMex.AddOns.Dsc.Utilities.WarrantyInfoAddOn"));
            if (typeProvider == null)
            {
                LOG.Debug("Type provider for WarrantyInfoAddOn was not available.  Is the add-on failing?");
                return;
            }
            var warrantyInfo = typeProvider.ProvideType<IWarrantyInfo>();
            if (warrantyInfo == null)
            {
                LOG.Debug("No proxied type for IWarrantyInfo is available.");
                return;
            }
            warrantyInfo.Update(null);
        }

        /// <summary>
        /// Writes the alerts of one type to its configured file. Only APPLICATION_CRASH and
        /// OS_CRASH have a target; any other type is logged and skipped.
        /// </summary>
        static void SaveAlerts(asapi.AlertType type, int backTrack)
        {
            var eventLog = new asapi.EventDataStore();
            string fullPathFileName;

            var stype = type.toString();
            if (stype == asapi.AlertType.APPLICATION_CRASH().toString())
            {
                var appCrashPath = MainController.Instance.Core.Configuration.GetSetting("file.sysinfo.appcrash");
                fullPathFileName = Path.Combine(PelviMex.Core.Instance.Application.DataDirectory, appCrashPath);
            }
            else if (stype == asapi.AlertType.OS_CRASH().toString())
            {
                var osCrashPath = MainController.Instance.Core.Configuration.GetSetting("file.sysinfo.oscrash");
                fullPathFileName = Path.Combine(PelviMex.Core.Instance.Application.DataDirectory, osCrashPath);
            }
            else
            {
                LOG.Warn("Unexpected AlertType: " + stype);
                return;
            }

            DateTime currentTimeStamp = DateTime.UtcNow;
            // The window starts at local midnight backTrack days before today. For example,
            // backTrack 30 starts 30 days before midnight today, and the window ends at the
            // current UTC time.
            DateTime backTrackTimeStamp =  DateTime.Today.AddDays(-1 * backTrack);
            asapi.DateTime _asapiDateTimeNow = AsapiDateTimeUtility.ToAsapiDateTime(currentTimeStamp);
            asapi.DateTime _asapiTimeStampBackTrack = AsapiDateTimeUtility.ToAsapiDateTime(backTrackTimeStamp);

            // A backTrack of 0 fetches every alert with no time or type filter. The type check in
            // the loop below is what keeps the output to the requested type.
            var alertsCollection = backTrack == 0 ? eventLog.alerts():eventLog.alerts(_asapiTimeStampBackTrack, _asapiDateTimeNow, type);
            var root = new XElement("alerts");
            for (UInt32 index = 0; index < alertsCollection.size(); index++)
            {
                var alert = alertsCollection.get(index);
                // Null entries and alerts of another type are skipped.
                if (alert != null && alert.type().operatorEquals(type))
                {
                    var alertNode = new XElement("alert");
                    // Every attribute value is passed through RemoveInvalidCharacters so the
                    // element can be serialised. The title is a localised string keyed by the
                    // alert key, and deviceindex is always empty.
                    alertNode.SetAttributeValue("key", XmlUtility.RemoveInvalidCharacters(alert.key()));
                    alertNode.SetAttributeValue("type", XmlUtility.RemoveInvalidCharacters(alert.type().stringValue()));
                    var alertTitle = MeldanixLocalization.GetAlternateString("pcdrsysinfosoftware", string.Format("Alert.{0}.Title", alert.key()));
                    alertNode.SetAttributeValue("title", XmlUtility.RemoveInvalidCharacters(alertTitle));
                    alertNode.SetAttributeValue("message", XmlUtility.RemoveInvalidCharacters(alert.message()));
                    alertNode.SetAttributeValue("device", XmlUtility.RemoveInvalidCharacters(alert.deviceName()));
                    alertNode.SetAttributeValue("deviceindex", "");
                    for (UInt32 kvIndex = 0; kvIndex < alert.keyValueCount(); kvIndex++)
                    {
                        asapi.KeyValue kv = alert.keyValueAtIndex(kvIndex);
                        var kvNode = new XElement("keyvalue");
                        kvNode.SetAttributeValue("key", XmlUtility.RemoveInvalidCharacters(kv.key()));
                        kvNode.SetAttributeValue("value", XmlUtility.RemoveInvalidCharacters(kv.value()));
                        alertNode.Add(kvNode);
                    }
                    root.Add(alertNode);
                }
            }
            // When no alert matches, no file is written, so any earlier file stays unchanged.
            if (!root.HasElements) return;
            if (!XmlUtility.IsValidXElement(root))
            {
                LOG.Error("Failed to validate alerts XElement");
                return;
            }
            var eventLogFile = new XDocument(root);
            Boolean result = StreamWriterUtility.Write(eventLogFile.ToStringWithDeclaration(), false, fullPathFileName);
            if (!result)
            {
                LOG.Error("Failed to save alerts file: " + fullPathFileName);
            }
        }

        public void PreStartEnumeration()
        {
            // Raises OnPreStartEnumeration only on the first call of a cycle; later calls just
            // keep the flag set.
            if (!preEnumerationDone)
            {
                OnPreStartEnumeration(this, EventArgs.Empty);
            }
            preEnumerationDone = true;
        }

        /// <summary>
        /// This method sets different icon name available for a capability.
        /// </summary>
        private static void SetIconNameCustomizations()
        {
            asapi.DeviceCapability.setIconResourceBasePath("csharpcapabilityicons");
        }

        /// <summary>
        /// The devices the engine enumerated.
        /// </summary>
        public List<asapi.Device> GetSysInfoDevices()
        {
            // May contain null entries; GetHardwareDevices filters them out.
            return asapi.asapicsharp.getDevices().ToList();
        }

        /// <summary>
        /// The devices the engine enumerated, without null entries.
        /// </summary>
        public List<asapi.Device> GetHardwareDevices()
        {
            return asapi.asapicsharp.getDevices().Where(d => d != null).ToList();
        }

        public List<asapi.Device> GetNonFunctionalHardwareDevices()
        {
            lock (mutex_)
            {
                List<asapi.Device> detectedDevices = new List<asapi.Device>();
                asapi.Device_Vector allDevices = asapi.asapicsharp.getDevices();
                
                foreach(asapi.Device currentDevice in allDevices)
                {
                    // A device is reported when it is non-null and its state is anything other
                    // than FUNCTIONAL.
                    if(currentDevice != null && !currentDevice.deviceState().operatorEquals(asapi.DeviceState.FUNCTIONAL()))
                    {
                        detectedDevices.Add(currentDevice);
                    }
                }

                return detectedDevices;
            }
        }

        public bool HasFirstEnumerationHappened
        {
            get
            {
                return hasFirstEnumerationHappened_;
            }
        }

        /// <summary>
        /// Runs once: it sets the flag and removes itself. Removing it during the event is allowed
        /// because the invocation list being raised is already fixed. It then raises
        /// PreEnumerationFinished if nothing else has done so.
        /// </summary>
        private void OnEnumerationFinishedFirstTime(object o, EnumerationFinishedEventArgs a)
        {
            hasFirstEnumerationHappened_ = true;
            OnEnumerationFinished -= OnEnumerationFinishedFirstTime;
            if (!HasPreEnumerationFinished)
            {
                PreEnumerationFinished();
            }
        }

        /// <summary>
        /// Static, so the timing note below is taken only on the first completion callback in the
        /// whole process, not once per instance.
        /// </summary>
        private static bool isFirst_handleDeviceEnumerationCompleted = true;

        public override void handleDeviceEnumerationCompleted(string module, uint devicesEnumerated, double seconds)
        {
            if (isFirst_handleDeviceEnumerationCompleted)
            {
                var clockHandleDeviceEnumerationCompletedCalled = StopWatchLogger.Clock();
                StopWatchLogger.NoteClock("EnumerationManager handleDeviceEnumerationCompleted first called", clockHandleDeviceEnumerationCompletedCalled);
            }
            isFirst_handleDeviceEnumerationCompleted = false;

            LOG.Debug("Device enumeration completed with " + module + " in " + seconds + " seconds");
            // Progress handlers receive the same text that is logged.
            OnEnumerationProgressChange(this, new EnumerationProgressEventArgs("Device enumeration completed with " + module + " in " + seconds + " seconds"));
        }

        public override void handleDeviceEnumerationFailed(string module, string details, double seconds)
        {
            // Marks the run as failed without stopping it. The flag stays set until the next
            // connect call clears it.
            enumerationObserverEventFailure = true;
            LOG.Error("Machine::handleDeviceEnumerationFailed " + module + " " + details + " " + seconds);
        }

        public override void handleTestEnumerationCompleted(string module, uint testsEnumerated, double seconds)
        {
            LOG.Debug("Machine::handleTestEnumerationCompleted " + module + " " + testsEnumerated + " " + seconds);
        }

        // A failure in Device Enumeration has happened while enumerating Test capabilities.
        public override void handleTestEnumerationFailed(string module, string details, double seconds)
        {
            LOG.Error("Machine::handleTestEnumerationFailed " + module + " " + details + " " + seconds);
            // Test enumeration failures are flagged the same way as device failures.
            enumerationObserverEventFailure = true;
        }

        public void RealTimeStarted()
        {
            // The flag is set before the event, so handlers that read HasRealTimeStarted see true.
            realTimeStarted = true;
            if (OnRealTimeStarted != null)
            {
                OnRealTimeStarted(this, new EventArgs());
            }
        }

        public bool HasRealTimeStarted
        {
            get
            {
                return realTimeStarted;
            }
        }

        public void PreEnumerationFinished()
        {
            // Nothing prevents repeated calls; each public call raises OnPreEnumerationFinished
            // again.
            preEnumerationFinished = true;
            if (OnPreEnumerationFinished != null)
            {
                OnPreEnumerationFinished(this, new EventArgs());
            }
        }

        public bool HasPreEnumerationFinished
        {
            get
            {
                return preEnumerationFinished;
            }
        }

        /// <summary>
        /// Unlike the events above, these have no default handler, so the methods that raise them
        /// check for null first.
        /// </summary>
        public event EventHandler OnRealTimeStarted;
        public event EventHandler OnPreEnumerationFinished;

        /// <summary>
        /// <see cref="IEnumerationManager.PauseBackgroundSystemInformation"/>
        /// </summary>
        public void PauseBackgroundSystemInformation()
        {
            asapi.asapicsharp.pauseBackgroundSystemInformation();
        }

        /// <summary>
        /// see <see cref="IEnumerationManager.ResumeSystemInformation"/>
        /// </summary>
        public void ResumeSystemInformation()
        {
            asapi.asapicsharp.resumeBackgroundSystemInformation();
        }

        /// <summary>
        /// Default provider used by the static Save* methods. It works with the real file system,
        /// registry, script appenders and settings.
        /// </summary>
        class DefaultEnumerationManagerDependencyProvider : IEnumerationManagerDependencyProvider
        {
            public bool DoesFileExist(string path)
            {
                return File.Exists(path);
            }

            public int? GetInstallMode()
            {
                // Reads InstallModePrime from the LOCAL_MACHINE key named by
                // REGISTRY_BASEDIRECTORY. The value is read with a default of 0.
                var registryKey = AppSetting.REGISTRY_BASEDIRECTORY.StringValue;
                var factoryRegistry = appupdatercommon.utilities.RegistryReader.Open(Registry.Hive.LOCAL_MACHINE, registryKey);
                if (factoryRegistry == null)
                {
                    LOG.Error("Should be able to retrieve a RegistryReader! Using: " + registryKey);
                    return null;
                }
                var installMode = factoryRegistry.Read("InstallModePrime", 0);
                // A result of 0 cannot be told apart from a missing value, so it is reported as
                // null rather than as an install mode.
                if (installMode == 0)
                {
                    LOG.Warn("InstallModePrime returned the default value, which indicates a retrieval problem");
                    return null;
                }
                return installMode;
            }

            public string GetScriptAppenderContent(ScriptLogAppender appenderType)
            {
                // Content comes from the application's script log appender for the requested type.
                return MainController.Instance.ScriptLogAppender.GetContent(appenderType);
            }

            public bool WriteFile(string file, string content)
            {
                return StreamWriterUtility.Write(content, false, file);
            }

            public bool CopyFile(string source, string destination)
            {
                // Every exception is caught, logged and turned into false.
                try
                {
                    File.Copy(source, destination);
                    return true;
                }
                catch (Exception e)
                {
                    LOG.Error("Exception thrown when attempting to copy file:\n" + e);
                    return false;
                }
            }

            public PageStyle GetAppPageStyle()
            {
                return AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>();
            }
        }
    }
}
