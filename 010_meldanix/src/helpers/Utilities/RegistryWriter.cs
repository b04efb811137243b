/*
 * Mirrors scan and message state into registry values under an IMS key below the configured
 * LocalMachine base path, and drives a toast window or an external tray process from that state.
 * The single instance subscribes in its constructor to scriptlet results and, once add-on metadata
 * has loaded, to the message manager. Added or removed messages, action item status changes and
 * count changes all funnel into WriteInBackgroundThread, which runs WriteImp off the UI thread.
 * WriteImp writes summary files, then picks one of four IMS writers by update availability,
 * settings and page style. WriteThenLaunchSysTrayAndQuit is the end-of-run path: it writes once
 * more, decides whether a popup is due, and either exits or relaunches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PelviMex;
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.Loader;
using PelviMex.Utilities.AddOn.Messages;
using PelviMex.View;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.controllers.tonopah;
using meldanix.models.messages;
using meldanix.models.properties;
using meldanix.interfaces;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Singleton reached through Instance. The flags read in the constructor are fixed for the life
    /// of the instance, so settings changed later do not alter which outputs it writes.
    /// </summary>
    public class RegistryWriter
    {
        /// <summary>
        /// Toast and tooltip display durations. The long one is used for critical or update content
        /// and the short one otherwise.
        /// </summary>
        private const int ShortToastTime = 9; //seconds
        private const int LongToastTime = 20; //seconds

        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(RegistryWriter));

        private static RegistryWriter _instance;

        /// <summary>
        /// Process-wide flag that WriteTooltipValues sets whenever it writes a tooltip.
        /// IncrementToolbarCounter does nothing until the flag is set, and nothing in this class
        /// clears it.
        /// </summary>
        private static bool _incrementToolbarCounter;

        /// <summary>
        /// Description containers keyed by add-on id, filled only when the stage file is enabled.
        /// Handlers add and remove entries on whatever thread raises the message events, while
        /// WriteStageFile reads them on writer threads, so every access takes a lock on this
        /// dictionary.
        /// </summary>
        private readonly Dictionary<IProcessUniqueIdentification, ActionItemDescriptionContainer> descriptionContainers
            = new Dictionary<IProcessUniqueIdentification, ActionItemDescriptionContainer>();

        /// <summary>
        /// True only when the command line carried the silentenumeration option. It gates tooltip
        /// and toast output and the eager message load.
        /// </summary>
        private readonly bool writeTooltips;
        private readonly bool writeInRealTime;
        private readonly bool writeStageFile;
        /// <summary>
        /// Status-change subscriptions are made only when results are written in real time and
        /// action items are presented as messages.
        /// </summary>
        private readonly bool registerForStatusChanged;
        private readonly IToastWindow toastWindow;
        /// <summary>
        /// Null unless the scriptlet summary file is enabled and the page style is one of the two
        /// supported ones. Every use checks for null and treats its counts as 0.
        /// </summary>
        private readonly ScriptletResultsWriter scriptletWriter;

        public static RegistryWriter Instance
        {
            get
            {
                // Created lazily on first access. The constructor subscribes to events, so the
                // first caller of Instance triggers all of the wiring.
                return _instance ?? (_instance = new RegistryWriter());
            }
        }

        private RegistryWriter()
        {
            writeTooltips = MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration");
            writeInRealTime = AppSetting.WRITE_RESULTS_IN_REAL_TIME.BoolValue;
            writeStageFile = AppSetting.UPDATE_EXTERNAL_SUMMARY_FILE.BoolValue;
            bool writeScriptletResults = AppSetting.UPDATE_SCRIPTLET_SUMMARY_FILE.BoolValue;

            if (writeScriptletResults)
            {
                // The writer type follows the main page style. Any other style logs an error and
                // leaves scriptletWriter null, which disables scriptlet output and scriptlet
                // counts everywhere below.
                if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_wpf)
                {
                    scriptletWriter = new ViewCategoryScriptletResultsWriter();
                }
                else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.inception)
                {
                    scriptletWriter = new MeldanixToolbarScriptletResultsWriter("PelviMex.AddOns.Inc.Home");
                }
                else
                {
                    Log.Error("UPDATE_SCRIPTLET_SUMMARY_FILE w/o supported PageStyle");
                }

                if (scriptletWriter != null)
                {
                    // Subscribing happens regardless of real-time mode. Only the DataUpdated hook,
                    // which triggers an immediate write, depends on that mode.
                    scriptletWriter.Subscribe();
                    if (writeInRealTime)
                    {
                        scriptletWriter.DataUpdated += WriteInBackgroundThread;
                    }
                }
            }
            
            registerForStatusChanged = writeInRealTime && AppSetting.ACTION_ITEMS_ARE_MESSAGES.BoolValue;

            // May be null. The toast paths check for it and fall back to registry tooltips or the
            // tray executable.
            toastWindow = MainController.Instance.ViewController.GetTypedToastWindow();      

            // A true result runs the handler immediately with the loaded instance. Otherwise the
            // handler is left to the subscription made by this call.
            if (AddOnMetaDataLoaded.Instance.IfNotCompleteSubscribe(OnAddOnMetaDataLoaded))
            {
                OnAddOnMetaDataLoaded(AddOnMetaDataLoaded.Instance);
            }
        }

        private void OnAddOnMetaDataLoaded(IGoal goal)
        {
            // With no message manager available, nothing is subscribed, and no message-driven
            // writes happen for this instance.
            IMessageManager manager = MessageManager.Get;

            if (manager != null)
            {
                manager.MessagesAdded += OnMessagesAdded;
                manager.MessagesRemoved += OnMessagesRemoved;

                if (writeInRealTime)
                {
                    manager.NewMessageCountChanged += WriteInBackgroundThread;
                }

                if (writeTooltips)
                {
                    // Loading is started only in silent enumeration mode. The MessagesAdded
                    // handler above is already attached, so the loaded messages flow through it.
                    manager.BeginLoadingMessages();
                }
            }
        }

        private void OnMessagesAdded(IEnumerable<IMessageWrapper> messages)
        {
            foreach (IMessageWrapper messageWrapper in messages)
            {
                // Messages whose add-on provides no IActionItem are skipped for status tracking
                // and stage descriptions, but they still trigger the real-time write below.
                IActionItem actionItem = messageWrapper.AddOn.ProvideType<IActionItem>();

                if (actionItem != null)
                {
                    if (registerForStatusChanged)
                    {
                        actionItem.StatusChanged += OnStatusChanged;
                    }

                    if (writeStageFile)
                    {
                        ActionItemDescriptionContainer container
                            = new ActionItemDescriptionContainer(messageWrapper.AddOn);

                        lock (descriptionContainers)
                        {
                            // Dictionary.Add rejects a key that is already present, so each add-on
                            // id is expected to arrive in MessagesAdded once before it is removed.
                            descriptionContainers.Add(messageWrapper.AddOnId, container);
                        }

                        // The container is handed to the add-on loader outside the lock, so the
                        // lock is held only for the dictionary update.
                        MainController.Instance.Core.AddOnLoader.AddAddOnToContainer(messageWrapper.AddOn, container);
                    }
                }
            }

            if (writeInRealTime)
            {
                // One write covers the whole batch rather than one write per message.
                WriteInBackgroundThread();
            }
        }

        private void OnMessagesRemoved(IEnumerable<IMessageWrapper> messages)
        {
            foreach (IMessageWrapper messageWrapper in messages)
            {
                IActionItem actionItem = messageWrapper.AddOn.ProvideType<IActionItem>();

                if (actionItem != null)
                {
                    if (registerForStatusChanged)
                    {
                        // Mirrors the subscription made in OnMessagesAdded. Removing a handler
                        // that was never added has no effect on a C# event.
                        actionItem.StatusChanged -= OnStatusChanged;
                    }

                    if (writeStageFile)
                    {
                        lock (descriptionContainers)
                        {
                            // The ContainsKey check makes removing an id that was never added a
                            // no-op.
                            if (descriptionContainers.ContainsKey(messageWrapper.AddOnId))
                            {
                                descriptionContainers.Remove(messageWrapper.AddOnId);
                            }
                        }
                    }
                }
            }

            if (writeInRealTime)
            {
                WriteInBackgroundThread();
            }
        }

        private void OnStatusChanged(ITypeProvider addOn, ActionItemStatus status)
        {
            // Both the add-on and the new status are ignored, so any status change causes a full
            // rewrite.
            WriteInBackgroundThread();
        }

        /// <summary>
        /// Called from event handlers and public callers. On the main UI thread each call starts a
        /// new named thread, so a burst of events can run several WriteImp calls at once. On any
        /// other thread the write runs synchronously on the caller. The boolean result of WriteImp
        /// is discarded on both paths.
        /// </summary>
        public void WriteInBackgroundThread()
        {
            if (MainController.Instance.IsMainUIThread)
            {
                new Thread(() => { WriteImp(); }) { Name = "RegistryWriterThread" }.Start();
            }
            else
            {
                WriteImp();
            }
        }

        /// <summary>
        /// Returns whether the tray or toast should be shown afterwards. The scriptlet and stage
        /// files are written first, whatever the display setting. At most one IMS writer runs,
        /// chosen in priority order: a pending update from the daily scan, then action items as
        /// messages, then the WPF page style, then the inception style. Nothing IMS-related happens
        /// when GlobalDisplayContent is off.
        /// </summary>
        private bool WriteImp()
        {
            bool shouldLaunchSystray = false;

            if (scriptletWriter != null)
            {
                // The lock serialises scriptlet writes between concurrent writer threads.
                lock (scriptletWriter)
                {
                    scriptletWriter.Write();
                }
            }

            if (writeStageFile)
            {
                WriteStageFile();
            }

            if (TonopahSettings.Get.GlobalDisplayContent)
            {
                if (MainController.Instance.UpdateManager.IsUpdateAvailableFromDailyScan)
                {
                    WriteAppUpdater();

                    // if we're silently updating, we don't need to launch the systray, because the update will launch it
                    shouldLaunchSystray = !AppSetting.UPDATE_SILENTLY_FROM_DAILY_SCAN.BoolValue;
                }
                else if (AppSetting.ACTION_ITEMS_ARE_MESSAGES.BoolValue)
                {
                    shouldLaunchSystray = WriteActionItemsIMS();
                }
                else if(AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_wpf)
                {
                    shouldLaunchSystray = WriteMessagesIMS();
                }
                else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.inception)
                {
                    shouldLaunchSystray = WriteInceptionIMS();
                }
                else
                {
                    Log.Info("Unexpected message style for scriptlets results writer");
                }
            }
            return shouldLaunchSystray;
        }

        private void WriteStageFile()
        {
            // The stage summary is written through one specific loaded add-on. When that add-on is
            // not loaded or offers no ISummaryFile, nothing is written.
            ITypeProvider stageAddOn = MainController.Instance.Core.AddOnLoader.GetLoadedAddOnById(
                new StringToIProcessUniqueIdentification("PelviMex.AddOns.Dsc.Utilities.StageAddOn"));
            if (stageAddOn != null)
            {
                ISummaryFile stageSummaryFile = stageAddOn.ProvideType<ISummaryFile>();
                if (stageSummaryFile != null)
                {
                    Dictionary<ITypeProvider, string> stages = new Dictionary<ITypeProvider, string>();

                    // The container map is copied under the lock, and the file write happens after
                    // the lock is released, so slow I/O does not block the message handlers.
                    lock (descriptionContainers)
                    {
                        foreach (ActionItemDescriptionContainer container in descriptionContainers.Values)
                        {
                            stages.Add(container.AddOn, container.Description);
                        }
                    }

                    stageSummaryFile.Write(stages);
                }
            }
        }

        /// <summary>
        /// Writes the Hover values on every call and, in silent enumeration mode, either configures
        /// the weekly toast or writes Tooltip values. Returns false without writing when the base
        /// registry key does not exist.
        /// </summary>
        private bool WriteMessagesIMS()
        {
            RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true);

            if (rootKey == null)
            {
                return false;
            }

            RegistryKey imsKey = OpenSubKey(rootKey, "IMS");

            // For tooltip
            string action;
            string linkAction = "";
            string link = "";
            string extraArgs = "";

            List<string> msg = new List<string>();
            DateTime date = DateTime.Now;

            bool critical = false;
            bool recommended = false;
            bool issue = false;

            // Will override these in some cases
            string icon = "";
            // Only the critical branches raise this to the long duration, and the value reaches
            // only the weekly toast window.
            int timeOut = ShortToastTime;

            // numRecommended counts CriticalFailure results and numHelpful counts
            // MeldanixRecommends results; the names do not match the statuses.
            int numRecommended = scriptletWriter != null ? scriptletWriter.NumberWithStatus(ActionItemStatus.CriticalFailure) : 0;
            int numHelpful = scriptletWriter != null ? scriptletWriter.NumberWithStatus(ActionItemStatus.MeldanixRecommends) : 0;
            // Set only by the issue and unread branches and handed to the toast window. It stays
            // null in the critical and scan-passed cases.
            IAction toastAction = null;

            int numUnread = MessageManager.Get.NewMessageCount;

            int numCritical = RegistryWriter.NewCriticalMessages().Count;
            bool show = false;

            // Priority chain: new critical messages first, then a scriptlet result where a
            // critical failure and a recommendation share an issue, then any failure or
            // recommendation counts, then unread messages, and finally the scan-passed text.
            if (numCritical > 0)
            {
                msg.Add(MeldanixLocalization.GetString("toolbar.critical.problem"));

                action = MeldanixLocalization.GetString("toolbar.click.solve");
                // Example: with 2 new critical messages, the {number} token in the localized text
                // becomes 2.
                link = ReplaceNumber("toolbar.critical.message", numCritical);
                linkAction = MeldanixLocalization.GetString("toolbar.click.view.important.messages");
                critical = true;
                recommended = true;
                timeOut = LongToastTime;
            }
            else
            {
                if (scriptletWriter != null && scriptletWriter.NumberWithStatus(ActionItemStatus.CriticalAndMeldanixRecommendsSameIssue) > 0)
                {
                    msg.Add(MeldanixLocalization.GetString("toolbar.critical.problem"));

                    action = MeldanixLocalization.GetString("toolbar.click.solve");
                    link = MeldanixLocalization.GetString("toolbar.critical.problem");
                    linkAction = MeldanixLocalization.GetString("toolbar.click.view.solve");
                    critical = true;
                    recommended = true;
                    timeOut = LongToastTime;
                }
                else
                {
                    if (numRecommended > 0 || numHelpful > 0)
                    {
                        // Example: 2 CriticalFailure and 1 MeldanixRecommends results give a count
                        // of 3 in both texts. Recommended and issue both become true, and the
                        // toast below resolves to Critical because recommended is tested first.
                        msg.Add(ReplaceNumber("toolbar.issues.discovered", numRecommended + numHelpful));

                        linkAction = MeldanixLocalization.GetString("toolbar.click.view.solve");
                        link = ReplaceNumber("toolbar.important.issues.discovered", numRecommended + numHelpful);
                        toastAction = MainController.Instance.Core.ActionFactory.CreateShowPanel("messages", "");
                        // Only the issue and unread branches set these extra arguments; every
                        // other branch passes an empty string to the tooltip.
                        extraArgs = " -lttstartingpage mymessages";
                        show = true;

                        if (numRecommended > 0)
                        {
                            recommended = true;
                        }
                        if (numHelpful > 0)
                        {
                            issue = true;
                        }
                    }
                    else if (TonopahSettings.Get.GlobalDisplayContent && numUnread > 0)
                    {
                        msg.Add(ReplaceNumber("toolbar.new.messages", numUnread));
                        show = true;
                        link = MeldanixLocalization.GetString("Weekly.Toast.NoIssues.Text");
                        linkAction = ReplaceNumber("toolbar.new.messages.available", numUnread);
                        toastAction = MainController.Instance.Core.ActionFactory.CreateShowPanel("messages", "");
                        extraArgs = " -lttstartingpage mymessages";
                        icon = "Images\\blue_talk_bubble.png";
                    }

                    // Reached when neither counts nor unread messages apply, so the hover gets the
                    // scan-passed line. Show stays false, so the action text offers a launch
                    // instead of a view.
                    if (msg.Count == 0)
                    {
                        msg.Add(MeldanixLocalization.GetString("toolbar.scan.passed"));
                    }

                    action = MeldanixLocalization.GetString(show ? "toolbar.click.view" : "toolbar.click.launch");
                }
            }
            bool shouldLaunchSystray = false;

            // Hover values are written on every path, independent of silent enumeration.
            WriteHoverValues(imsKey, msg, action, critical, date);

            if (writeTooltips)
            {
                // ShouldWriteWeekly stamps the weekly time itself when no readable stamp exists.
                // In that case it returns false, and the tooltip branch below is considered
                // instead.
                if (ShouldWriteWeekly())
                {
                    // Weekly strings if it's needed
                    if (string.IsNullOrEmpty(linkAction) || string.IsNullOrEmpty(link))
                    {
                        link = MeldanixLocalization.GetString("Weekly.Toast.NoIssues.Text");
                        linkAction = MeldanixLocalization.GetString("Weekly.Toast.NoIssues.Link");
                    }

                    // Without a toast window, the weekly path still reports that the systray
                    // should launch but writes no tooltip values.
                    if (toastWindow != null)
                    {
                        if (recommended)
                        {
                            toastWindow.ToastSeverity = Severity.Critical;
                        }
                        else if (issue)
                        {
                            toastWindow.ToastSeverity = Severity.Warning;
                        }
                        else
                        {
                            toastWindow.ToastSeverity = Severity.Success;
                        }
                        toastWindow.StatusImage = icon;
                        toastWindow.StatusTitle = MeldanixLocalization.GetString("Weekly.Toast.Title");
                        toastWindow.StatusDescription = link;
                        toastWindow.ActionText = linkAction;
                        toastWindow.Action = toastAction;
                        toastWindow.TimeoutInSeconds = timeOut;
                    }
                    shouldLaunchSystray = true;
                }
                else if (critical || AppSetting.TOOLBAR_POPUP_BALLOOONS.BoolValue)
                {
                    WriteTooltipValues(imsKey, link, linkAction, extraArgs, critical, date);
                    
                    shouldLaunchSystray = true;
                }
            }

            imsKey.Close();
            rootKey.Close();

            return shouldLaunchSystray;
        }

        /// <summary>
        /// Counts new, visible action item messages into three buckets. A Tooltip is written only
        /// when at least one enabled bucket is non-empty and the manager reports new messages.
        /// Hover values are not written here.
        /// </summary>
        private bool WriteActionItemsIMS()
        {
            RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true);

            if (rootKey == null)
            {
                return false;
            }

            RegistryKey imsKey = OpenSubKey(rootKey, "IMS");
            Dictionary<ActionItemStatus, int> newActionItemsDictionary = new Dictionary<ActionItemStatus, int>() {
                { ActionItemStatus.SystemGood, 0 }, 
                { ActionItemStatus.MeldanixRecommends, 0 }, 
                { ActionItemStatus.CriticalFailure, 0 }
            };

            foreach (IMessageWrapper message in MessageManager.Get.VisibleMessages)
            {
                IActionItem ai = message.AddOn.ProvideType<IActionItem>();
                if (ai != null && message.IsNew())
                {
                    Log.Debug("Action Item is new: " + message.AddOnId.Id + ", status: " + ai.Status);
                    // Both critical statuses share the CriticalFailure bucket. Passed and NotRun
                    // are not counted, and every other status lands in the SystemGood bucket.
                    if(ai.Status == ActionItemStatus.CriticalAndMeldanixRecommendsSameIssue 
                        || ai.Status == ActionItemStatus.CriticalFailure)
                    {
                        newActionItemsDictionary[ActionItemStatus.CriticalFailure]++;
                    }
                    else if(ai.Status == ActionItemStatus.MeldanixRecommends)
                    {
                        newActionItemsDictionary[ActionItemStatus.MeldanixRecommends]++;
                    }
                    else if(ai.Status != ActionItemStatus.Passed && ai.Status != ActionItemStatus.NotRun)
                    {
                        newActionItemsDictionary[ActionItemStatus.SystemGood]++;
                    }
                }
            }
            

            int newMessages = MessageManager.Get.NewMessageCount;
            bool isCritical = false;
            // Only buckets whose status is enabled in the stored notification settings can raise
            // an alert.
            List<ActionItemStatus> enabledStatuses = MainController.Instance.Core.DataStore.Settings.EnabledNotificationAlertLevels;
            string maxAlertLevel = "";

            string enabledAlertLevels = "";
            foreach (ActionItemStatus actionItemStatus in enabledStatuses)
            {
                enabledAlertLevels += actionItemStatus + ",";
            }
            Log.Debug("Enabled Alert Levels: " + enabledAlertLevels);

            // Each qualifying bucket overwrites maxAlertLevel, so the key kept comes from the last
            // qualifying bucket the loop reaches. IsCritical stays true once the critical bucket
            // qualifies.
            foreach (KeyValuePair<ActionItemStatus, int> kvp in newActionItemsDictionary)
            {
                Log.Debug("Alert level " + kvp.Key + " number of new items: " + kvp.Value);

                if (enabledStatuses.Contains(kvp.Key) && kvp.Value > 0)
                {
                    switch (kvp.Key)
                    {
                        case ActionItemStatus.CriticalFailure:
                            maxAlertLevel = "trayicon.new.critical";
                            isCritical = true;
                            break;
                        case ActionItemStatus.MeldanixRecommends:
                            maxAlertLevel = "trayicon.new.recommended";
                            break;
                        case ActionItemStatus.SystemGood:
                            maxAlertLevel = "trayicon.new.helpful";
                            break;
                    }
                }
            }

            Log.Debug("Max level: " + maxAlertLevel + ", isCritical: " + isCritical + ", numNew: " + newMessages);

            bool shouldLaunchSystray = false;

            if (newMessages > 0 && !string.IsNullOrEmpty(maxAlertLevel))
            {
                // The number shown is the manager's total new message count, not a bucket count.
                // Example: 1 new critical item with critical alerts enabled and a count of 4
                // writes the critical tray text with 4 and marks the tooltip critical.
                string localizedString = ReplaceNumber(maxAlertLevel, newMessages);
                WriteTooltipValues(imsKey, MeldanixLocalization.GetString("title"), localizedString, "", isCritical, DateTime.Now);
                shouldLaunchSystray = true;
            }

            imsKey.Close();
            rootKey.Close();

            return shouldLaunchSystray;
        }

        /// <summary>
        /// Uses the same priority chain as WriteMessagesIMS but writes nothing to the registry. It
        /// only configures the toast window, and only in silent enumeration mode with a window
        /// present.
        /// </summary>
        private bool WriteInceptionIMS()
        {
            int numRecommended = scriptletWriter != null ? scriptletWriter.NumberWithStatus(ActionItemStatus.CriticalFailure) : 0;
            int numHelpful = scriptletWriter != null ? scriptletWriter.NumberWithStatus(ActionItemStatus.MeldanixRecommends) : 0;

            string action;
            string link;
            string image;
            int timeOut;
            
            if (NewCriticalMessages().Count > 0)
            {
                link = MeldanixLocalization.GetString("toast.criticalMessage.title");
                action = MeldanixLocalization.GetString("toast.criticalMessage.description");
                image = "img24_24\\toast_critical_message";
                // The critical cases pass a timeout of 0 to the toast window, unlike the fixed
                // durations used elsewhere.
                timeOut = 0;
            }
            else
            {
                if (scriptletWriter != null && scriptletWriter.NumberWithStatus(ActionItemStatus.CriticalAndMeldanixRecommendsSameIssue) > 0)
                {
                    link = MeldanixLocalization.GetString("toast.criticalFailure.title");
                    action = MeldanixLocalization.GetString("toast.criticalFailure.description");
                    image = "img24_24\\toast_critical";
                    timeOut = 0;
                }
                else
                {
                    if (numRecommended > 0 || numHelpful > 0)
                    {
                        link = MeldanixLocalization.GetString("toast.addonFailure.title");
                        action = MeldanixLocalization.GetString("toast.addonFailure.description");
                        // Uses the critical image if any CriticalFailure results exist, and the
                        // warning image when only MeldanixRecommends results remain.
                        image = numRecommended > 0 ? "img24_24\\toast_critical" : "img24_24\\toast_warning";
                        timeOut = LongToastTime;
                    }
                    else if (TonopahSettings.Get.GlobalDisplayContent && MessageManager.Get.NewMessageCount > 0)
                    {
                        link = MeldanixLocalization.GetString("toast.unreadMessage.title");
                        action = MeldanixLocalization.GetString("toast.unreadMessage.description");
                        image = "img24_24\\toast_unread_message";
                        timeOut = ShortToastTime;
                    }
                    else
                    {
                        link = MeldanixLocalization.GetString("toast.good.title");
                        action = MeldanixLocalization.GetString("toast.good.description");
                        image = "img24_24\\toast_good";
                        timeOut = ShortToastTime;
                    }
                }
            }
            bool shouldLaunchSystray = false;

            if (writeTooltips && toastWindow != null)
            {
                toastWindow.StatusImage = image;
                toastWindow.StatusTitle = link;
                toastWindow.StatusDescription = action;
                toastWindow.ActionText = MeldanixLocalization.GetString("toast.launch");
                toastWindow.TimeoutInSeconds = timeOut;

                shouldLaunchSystray = true;
            }
            
            return shouldLaunchSystray;

        }

        /// <summary>
        /// Writes Hover values announcing the update, then prefers the toast window. Without a
        /// window, a Tooltip is written only when the weekly toast is not due.
        /// </summary>
        private void WriteAppUpdater()
        {
            RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true);
            if (rootKey == null)
            {
                return;
            }

            RegistryKey imsKey = OpenSubKey(rootKey, "IMS");
            List<string> msg = new List<string>();
            DateTime date = DateTime.Now;

            msg.Add(MeldanixLocalization.GetString("toolbar.update.available"));
            // An available update always marks the hover as critical.
            WriteHoverValues(imsKey, msg, MeldanixLocalization.GetString("toolbar.click.solve"), true, date);

            if (toastWindow != null)
            {
                toastWindow.StatusImage = "img24_24\\toast_update";
                toastWindow.StatusTitle = MeldanixLocalization.GetString("toast.update.title");
                toastWindow.StatusDescription = MeldanixLocalization.GetString("toast.update.description");
                toastWindow.ActionText = MeldanixLocalization.GetString("toast.update");
                toastWindow.Action = new ShowUpgradeDialog(true);
                toastWindow.TimeoutInSeconds = LongToastTime;
            }
            else if (!ShouldWriteWeekly())
            {
                WriteTooltipValues(
                    imsKey,
                    MeldanixLocalization.GetString("toolbar.title.new.update"),
                    MeldanixLocalization.GetString("toolbar.click.start.download"),
                    "",
                    true,
                    date);
            }

            rootKey.Close();
        }

        /// <summary>
        /// Opens or creates Hover under the given IMS key and writes the shared values with the
        /// localized title. It then writes the message lines as a multi-string value and the short
        /// date, formatted by the current culture and wrapped in parentheses.
        /// </summary>
        private static void WriteHoverValues(RegistryKey parent, List<string> msg, string action, bool critical, DateTime date)
        {
            RegistryKey imsHoverKey = OpenSubKey(parent, "Hover");
            WriteCommonValues(imsHoverKey, MeldanixLocalization.GetString("title"),
                              action, date, critical);

            imsHoverKey.SetValue("msg", msg.ToArray(), RegistryValueKind.MultiString);
            imsHoverKey.SetValue("date", "(" + date.ToShortDateString() + ")", RegistryValueKind.String);

            imsHoverKey.Close();
        }

        /// <summary>
        /// Writes the title, action, timestamp and critical values shared by Hover and Tooltip. The
        /// timestamp is passed with no value kind, so the registry API stores the DateTime as its
        /// string form. Critical is written as a DWord.
        /// </summary>
        private static void WriteCommonValues(RegistryKey key, string title, string action, DateTime date, bool critical)
        {
            key.SetValue("title", title, RegistryValueKind.String);
            key.SetValue("action", action, RegistryValueKind.String);
            key.SetValue("timestamp", date);
            key.SetValue("critical", critical, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Writes the Tooltip key and arms the toolbar counter. When the title or action is null or
        /// empty, it returns without writing and without setting the flag.
        /// </summary>
        private static void WriteTooltipValues(RegistryKey parent, string title, string action, string extraargs,
                                                  bool critical, DateTime date)
        {
            if (String.IsNullOrEmpty(title) || String.IsNullOrEmpty(action))
            {
                return;
            }

            RegistryKey imsTooltipKey = OpenSubKey(parent, "Tooltip");
            WriteCommonValues(imsTooltipKey, title, action, date, critical);

            // Example: a critical tooltip gets a timeout of 20 and the red icon; any other gets 9
            // and the blue icon.
            int time = ShortToastTime;
            if (critical)
            {
                time = LongToastTime;
            }
            imsTooltipKey.SetValue("timeout", time, RegistryValueKind.DWord);
            imsTooltipKey.SetValue("extraargs", extraargs);
            // The tray behaviour flags are read from app settings and stored settings at the
            // moment of writing.
            imsTooltipKey.SetValue("show_icon", AppSetting.SYSTEM_TRAY_SHOW_ICON.BoolValue, RegistryValueKind.DWord);
            imsTooltipKey.SetValue("exit_on_pop", AppSetting.SYSTEM_TRAY_EXIT_ON_POP.BoolValue, RegistryValueKind.DWord);
            imsTooltipKey.SetValue("play_sound", MainController.Instance.Core.DataStore.Settings.PlaySoundOnNewContent, RegistryValueKind.DWord);
            if (critical)
            {
                imsTooltipKey.SetValue("icon", "Images\\circle_red_x.png");
            }
            else
            {
                imsTooltipKey.SetValue("icon", "Images\\circle_blue_i.png");
            }

            // Set only after the values above are written, so IncrementToolbarCounter counts only
            // runs that produced a tooltip.
            _incrementToolbarCounter = true;

            imsTooltipKey.Close();
        }

        /// <summary>
        /// Decides whether the weekly popup is due. The forcetoast option makes it due at once, as
        /// does any new critical message on the Evritra customization. Otherwise the stored tick
        /// count is compared with six and a half days ago: a stamp from 7 days back is due, and one
        /// from 6 days back is not. With no readable stamp, it stores the current time and returns
        /// false, so the first run starts the weekly clock rather than showing a popup.
        /// </summary>
        private static bool ShouldWriteWeekly()
        {
            bool shouldWriteWeekly = false;

            if (MainController.Instance.CommandLineManager.HasGivenOption("forcetoast"))
            {
                // For demo purposes; always write out the weekly toast
                shouldWriteWeekly = true;
            }
            else if (MainController.Instance.CustomizationManager.IsEvritra &&
              NewCriticalMessages().Count > 0)
            {
                // Write out the toast for critical messages on this customization as well
                shouldWriteWeekly = true;
            }
            else
            {
                string lastRunValue = MainController.Instance.Core.DataStore.GetValue("WeeklyToastLastRunTime");
                long lastRunTime;

                if (!long.TryParse(lastRunValue, out lastRunTime))
                {
                    WriteWeekly();
                }
                else
                {
                    DateTime lastRun = new DateTime(lastRunTime);
                    // The stamp holds DateTime.Now ticks, so it is rebuilt as a local time before
                    // the comparison.
                    shouldWriteWeekly = lastRun < DateTime.Now.AddDays(-6.5);
                }
            }
            return shouldWriteWeekly;
        }

        private static void WriteWeekly()
        {
            MainController.Instance.Core.DataStore.WriteValue("WeeklyToastLastRunTime", DateTime.Now.Ticks.ToString());
        }

        /// <summary>
        /// Adds one to app_counter under IMS\Tooltip, but only after some tooltip was written in
        /// this process, treating a missing value as 0. It then restamps the weekly time when one
        /// is due, which makes later ShouldWriteWeekly calls return false.
        /// </summary>
        public void IncrementToolbarCounter()
        {
            if (!_incrementToolbarCounter)
            {
                return;
            }

            RegistryKey key = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue + "\\IMS\\Tooltip", true);
            if (key != null)
            {
                // The cast expects an int value, which is how this class writes the counter as a
                // DWord.
                int counter = (int)key.GetValue("app_counter", 0);
                counter++;
                key.SetValue("app_counter", counter, RegistryValueKind.DWord);

                key.Close();
            }

            // Restamps the weekly time whenever a popup is due, including runs forced by the
            // forcetoast option or by critical messages on the Evritra customization.
            if (ShouldWriteWeekly())
            {
                WriteWeekly();
            }
        }

        /// <summary>
        /// Records the scanning flag and scanning text under IMS. At the start of a scan, it seeds
        /// app_counter with 0 only when the value is absent, so an existing count is kept.
        /// </summary>
        public void WriteScanning(bool isScanning)
        {
            RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(AppSetting.REGISTRY_BASEDIRECTORY.StringValue, true);
            if (rootKey != null)
            {
                RegistryKey imsKey = OpenSubKey(rootKey, "IMS");
                WriteScanning(imsKey, isScanning);
                if (isScanning)
                {
                    RegistryKey imsTooltipKey = OpenSubKey(imsKey, "Tooltip");
                    object currValue = imsTooltipKey.GetValue("app_counter", null);
                    if (currValue == null)
                    {
                        imsTooltipKey.SetValue("app_counter", 0, RegistryValueKind.DWord);
                    }
                    imsTooltipKey.Close();
                }
                imsKey.Close();
                rootKey.Close();
            }
        }

        /// <summary>
        /// Opens or creates the State and Strings subkeys under the IMS key, then writes the flag
        /// as a DWord and the localized scanning text.
        /// </summary>
        private static void WriteScanning(RegistryKey parent, bool isScanning)
        {
            // Write that we're scanning

            RegistryKey imsStateKey = OpenSubKey(parent, "State");
            RegistryKey imsStrings = OpenSubKey(parent, "Strings");
            imsStateKey.SetValue("isScanning", isScanning, RegistryValueKind.DWord);
            imsStrings.SetValue("scanning", MeldanixLocalization.GetString("toolbar.scanning"));

            imsStrings.Close();
            imsStateKey.Close();
        }

        /// <summary>
        /// Returns the visible messages that are new and whose severity is exactly 1.0. The count
        /// drives the critical branches and the Evritra weekly rule.
        /// </summary>
        internal static List<IMessageWrapper> NewCriticalMessages()
        {
            List<IMessageWrapper> critical = new List<IMessageWrapper>();

            foreach (IMessageWrapper message in MessageManager.Get.VisibleMessages)
            {
                if (message.IsNew() && message.Severity == 1.0)
                {
                    critical.Add(message);
                }
            }

            return critical;
        }

        /// <summary>
        /// Replaces every literal {number} token in the localized text. Example: a count of 3 turns
        /// the token into 3.
        /// </summary>
        private static string ReplaceNumber(string key, int num)
        {
            return GetLocalizedString(key, "{number}", num.ToString());
        }

        private static string GetLocalizedString(string key, string replace, string replaceWith)
        {
            string retval = MeldanixLocalization.GetString(key);
            return retval.Replace(replace, replaceWith);
        }

        public static RegistryKey OpenSubKey(RegistryKey parent, string name)
        {
            // Opens the subkey as writable and creates it when absent. Callers rely on getting a
            // non-null key and close it themselves.
            return parent.OpenSubKey(name, true) ?? parent.CreateSubKey(name);
        }

        /// <summary>
        /// End-of-run path. It writes synchronously on the calling thread, then, when global
        /// display content is on, clears the scanning flag, updates the counter and chooses between
        /// the toast window and the external tray executable. It finishes either by executing an
        /// exit action or by relaunching and running the toast's action.
        /// </summary>
        public void WriteThenLaunchSysTrayAndQuit()
        {
            //if we're going to launch systray - pass quit=false
            bool shouldLaunchSystray = WriteImp();
            // Stays true unless the toast dialog returns true, so every path that shows nothing
            // ends with an exit.
            bool mainUIShouldQuit = true;
            Log.Debug("Should Launch Systray: " + shouldLaunchSystray);
            if (TonopahSettings.Get.GlobalDisplayContent)
            {
                WriteScanning(false);
                // Captured before IncrementToolbarCounter, which may restamp the weekly time and
                // make a later check return false.
                bool weeklyDue = ShouldWriteWeekly();
                IncrementToolbarCounter();

                // Once we're writing all the tooltip values, whether we launch
                // the systray is dependent on the setting and whether this is the
                // silent daily scan that writes the values that we want.
                if (shouldLaunchSystray
                    && MainController.Instance.Core.DataStore.Settings.SystemTrayEnabled)
                {
                    if(toastWindow != null)
                    {
                        // Only show actual popups once a week, unless we're showing
                        // critical messages, since we want them to go away eventually
                        if(weeklyDue)
                        {
                            WriteWeekly();
                            // The weekly time is stamped again before the dialog opens. Any dialog
                            // result other than true leads to the quit branch.
                            mainUIShouldQuit = toastWindow.ShowDialogWithTimeout() != true;
                        }
                    }
                    else
                    {
                        // The tray executable is started only when the toolbar is not visible and
                        // no process named imstrayicon is running. A start failure is logged, and
                        // the run still exits.
                        Process[] systrays = Process.GetProcessesByName("imstrayicon");
                        Log.Debug("Number of systrays currently running: " + systrays.Length);
                        if (!ToolbarHelper.IsToolbarVisible() && systrays.Length == 0)
                        {
                            try
                            {
                                Process.Start(Application.StartupPath + "\\imstrayicon.exe");
                            }
                            catch (Exception e)
                            {
                                Log.Info("Failed to launch the imstrayicon exectuable: " + e.Message);
                            }
                        }
                    }
                }
            }

            // quit immediately if 1. We're not going to launch systray or 2. 
            // (deprecated) we are going to launch systray but want to wait for user interaction
            // on the popups
            if (mainUIShouldQuit)
            {
                MainController.Instance.ActionManager.Execute(new ExitAction(false));
            }
            else
            {
                //we are still going to display the toast popup, so we shouldn't quit
                //and we need to restart the application for resident mode.
                MainController.Instance.RelaunchAfterSilentEnumeration("toast");
                // The relaunch comes first; then the toast's action, if one was set, is executed
                // through the action manager.
                if (toastWindow != null && toastWindow.Action != null)
                {
                    MainController.Instance.ActionManager.Execute(toastWindow.Action);
                }
            }
        }
    }
}
