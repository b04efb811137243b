using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using meldanix.views;

using meldanix.models.properties;
using meldanix.interfaces;
using meldanix.controllers;
using PelviMex.View;



using System.Threading;



using meldanix.models.alerts;

namespace meldanix.models.alerts
{
    /// <summary>
    /// This class is a container for Alerts.
    /// 
    /// Internally it uses a cache to not refresh its content every time Alerts is read.
    /// The content is gathered by calling <code>Refresh</code>.
    /// </summary>
    public class AlertsCache
    {
        private static AlertsCache instance = null;

        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(AlertsCache));

        private readonly List<IAlert> alerts = new List<IAlert>();
        private bool hasData = false;

        /// <summary>
        /// Event handling structures.
        /// </summary>
        public AlertsChangedHandler OnAlertsChanged;

        /// <summary>
        /// The colours of the scriptlet categories (health, security...) the pages show.
        /// </summary>
        public readonly ScriptletCategoryResultManager mgrScriptCategoryResults = new ScriptletCategoryResultManager();

        public delegate void AlertsChangedHandler();

        public enum IgnoredChecksPolicy
        {
            ReturnAllChecks, ReturnOnlyIgnoredChecks, ReturnOnlyUnignoredChecks
        }

        /// <summary>
        /// Returns a list with all alerts. It still works as the original behavior
        /// </summary>
        public List<IAlert> Alerts
        {
            get
            {
                return this.EngineAlerts;
            }
        }

        public List<IAlert> EngineAlerts
        {
            get
            {
                lock (this)
                {
                    if (!this.hasData)
                    {
                        Refresh();
                    }

                    // A new list is returned on each read, so callers can change it without
                    // touching the cache.
                    List<IAlert> list = new List<IAlert>();

                    for (int i = 0; i < alerts.Count; i++)
                    {
                        IAlert alert = alerts[i];
                        list.Add(alert);
                    }
                    return list;
                }
            }
        }

        /// <summary>
        /// Clears data cache, then it is garanteed that next GET calls will force a new detection via OS.
        /// </summary>
        public void Reset()
        {
            lock (this)
            {
                // Only the flag is cleared; the old list stays until the next read triggers
                // Refresh.
                this.hasData = false;
            }
        }

        private void AddAlertToListIfMustShow(IAlert alert)
        {
            lock (this)
            {
                // Alerts with Show false are skipped, and an alert equal to one already listed is
                // not added twice.
                if ((alert.Show) && (!this.alerts.Contains(alert)))
                {
                    this.alerts.Add(alert);
                }
            }
        }

        /// <summary>
        /// Force refresh of alerts' content
        /// </summary>
        public void Refresh()
        {
            lock (this)
            {
                // The list is rebuilt from scratch, so alerts no longer reported by any source
                // disappear.
                alerts.Clear();
                LOG.Debug("Refreshing AlertsCache's cache of alerts.");

                asapi.Alert_Vector engineAlerts = asapi.asapicsharp.alerts();
                foreach (asapi.Alert engineAlert in engineAlerts)
                {
                    // Critical alerts are announced before the hardware and driver filter, so the
                    // message box appears even for alerts that will not be listed.
                    if (engineAlert.type().operatorEquals(asapi.AlertType.CRITICAL()))
                    {
                        MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.TokenReplace(engineAlert.title() + "\r\n\r\n" + engineAlert.message()));
                    }

                    // check if we should ignore all alerts but driver and hardware
                    if ((!AppSetting.ALERTS_FILTER_ONLY_HARDWARE_AND_DRIVER.BoolValue) ||
                         (engineAlert.type().operatorEquals(asapi.AlertType.DRIVER_ISSUE())) ||
                         (engineAlert.type().operatorEquals(asapi.AlertType.HARDWARE_ISSUE())))
                    {
                        List<asapi.Tip> tipList = new List<asapi.Tip>();
                        for (uint j = 0; j < engineAlert.tipCount(); j++)
                        {
                            // Only launcher tips are passed to the EngineAlert; other tip types
                            // are dropped.
                            if ((engineAlert.tip(j).type().operatorEquals(asapi.TipType.DEV_PROP_PAGE_LAUNCHER_TIP())) ||
                               (engineAlert.tip(j).type().operatorEquals(asapi.TipType.APP_LAUNCHER_TIP())))
                            {
                                tipList.Add(engineAlert.tip(j));
                            }
                        }

                        AddAlertToListIfMustShow(new EngineAlert(engineAlert, tipList));
                    }
                }
                // Shown on every Refresh for as long as the enumeration manager reports the error.
                if (MainController.Instance.EnumerationManager.FoundErrorDuringEnumeration)
                {
                    MainController.Instance.ViewController.ShowMessageBox(
                        MeldanixLocalization.GetString("EnumerationFailed"),
                        MeldanixLocalization.GetString("EnumerationFailedTitle"),
                        MELDANIXMessageBoxOption.OK, MELDANIXMessageBoxLook.WARNING, MELDANIXMessageBoxType.CONFIRM);
                }


                asapi.VistaDiagnosticEvents  vde = asapi.VistaDiagnosticEvents.instance();
                vde.findMemoryDiagnosticEvents();

                for (uint i = 0; i < vde.memoryDiagnosticEventCount(); ++i)
                {
                    if (!vde.memoryDiagnosticEvent(i).passed())
                    {
                        AddAlertToListIfMustShow(new VistaMemoryAlert(vde.memoryDiagnosticEvent(i)));
                        // Only the first failed memory test produces an alert; the disk loop below
                        // adds one alert per failed disk test.
                        break;
                    }
                }

                vde.findDiskDiagnosticEvents();

                for (uint i = 0; i < vde.diskDiagnosticEventCount(); ++i)
                {
                    if (!vde.diskDiagnosticEvent(i).passed())
                    {
                        AddAlertToListIfMustShow(new VistaSMARTAlert(vde.diskDiagnosticEvent(i)));
                    }
                }

                this.alerts.Sort(new IAlertComparer());

                // Set before the prompt check below because Alerts re-enters this lock on the same
                // thread, and with hasData still false it would call Refresh again.
                hasData = true;

                // Alerts.Count reads the list just built, because hasData is already true.
                if (AppSetting.ALERTS_SHOW_MODAL_MESSAGE.BoolValue &&
                   !RegistrySetting.ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN.BoolValue && Alerts.Count>0)
                {
                    // The prompt is deferred to a Windows Forms timer tick so the dialog opens
                    // from the message loop after Refresh has returned, not while this lock is
                    // held.
                    System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                    t.Interval = 100;
                    t.Tick += (a, b) => { ShowAlertPrompt(t); };
                    t.Start();  
                }
            }
        }

        private static void ShowAlertPrompt( System.Windows.Forms.Timer t )
        {
            // Stopped first so each timer shows the prompt at most once.
            t.Stop();
            // In service mode no dialog is shown.
            if ( PelviMex.Core.Instance.Configuration.HasCommandLineOption( "service" ) )
            {
                LOG.Debug( "Suppressing alert prompt because the UI is running in service mode" );
                return;
            }

            switch (new meldanix.views.windows.dialogs.veldarex.AlertsDialog().ShowDialog())
            {
                case System.Windows.Forms.DialogResult.OK:
                    MainController.Instance.ActionManager.Execute( MainController.Instance.Core.ActionFactory.CreateShowAlertsPage( false ) );
                    break;
                default:
                    {
                        break;
                    }
            }
        }


        /// <summary>
        /// The checks (scriptlets of the health and security action items) whose status is the
        /// given one, with or without those the user ignored.
        /// </summary>
        public List<CheckResult> GetCheckResults(PelviMex.AddOn.ActionItemStatus status, IgnoredChecksPolicy policy)
        {
            var results = new List<CheckResult>();
            foreach (var category in new[] { scriptlet.Category.HealthActionItem, scriptlet.Category.SecurityActionItem })
            {
                foreach (var check in scriptlet.loader.ScriptletLoader.Instance.GetLoadedCategory(category))
                {
                    bool ignored = check.Scriptlet.Status == PelviMex.AddOn.ActionItemStatus.Ignored;
                    if (check.Scriptlet.Status == status
                        && (policy == IgnoredChecksPolicy.ReturnAllChecks || ignored == (policy == IgnoredChecksPolicy.ReturnOnlyIgnoredChecks)))
                    {
                        results.Add(new CheckResult(category, 1));
                    }
                }
            }
            return results;
        }

        public int GetCheckResultCount(PelviMex.AddOn.ActionItemStatus status, IgnoredChecksPolicy policy)
        {
            return GetCheckResults(status, policy).Sum(r => r.IssueCount);
        }

        public static AlertsCache Instance
        {
            get
            {
                // Created lazily on first access.
                if (instance == null)
                {
                    instance = new AlertsCache();
                }
                return instance;
            }
        }

        /// <summary>
        /// This class is not to be instantiated directly
        /// Please make sure you follow the singleton pattern
        /// in the correct way:
        /// 
        /// Just call Instance, and it will hold the only AlertsCache
        /// instance around. This guarantees that you will always have
        /// a valid instance around.
        /// </summary>
        private AlertsCache()
        {

        }

        /// <summary>
        /// Implements a comparer to be used with "sort" on the alert list.
        /// </summary>
        private class IAlertComparer : IComparer<IAlert>
        {
            /// <summary>
            /// Two informative alerts are ordered unviewed before viewed. Any other pair, including
            /// an informative alert against a non-informative one, is ordered by the AlertCategory
            /// value.
            /// </summary>
            public int Compare(IAlert x, IAlert y)
            {
                if ((x.AlertCategory == AlertCategory.INFORMATIVE_ALERT) &&
                    (y.AlertCategory == AlertCategory.INFORMATIVE_ALERT))
                {
                    if (x.Viewed && y.Viewed)
                        return 0;
                    else if (x.Viewed)
                        return 1;
                    else if (y.Viewed)
                        return -1;
                    else
                        return 0;
                }
                else
                    return x.AlertCategory.CompareTo(y.AlertCategory);
            }
        }
    }
}
