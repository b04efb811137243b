/*
 * Shows health and security alerts as action items on a page, ordered from errors to actions and
 * then ignored items. Refreshes are queued with the scriptlet loader from the constructor and from
 * each alert-cache change, and the first load of the information category triggers an extra
 * refresh. Each refresh rebuilds the list of shown alert names, then removes any alert the
 * previous refresh showed but this one did not. It also adds or removes the "IgnoredAlertsPage"
 * and "EmptyAlertPage" scriptlets as placeholders.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.views.pages.carecenteralerts
{
    public class CareCenterAlertsPage : ActionItemDisplayPage
    {
        /// <summary>
        /// Chooses between listing ignored alerts themselves (true) and showing one
        /// "IgnoredAlertsPage" placeholder for them (false).
        /// </summary>
        private bool showAllAlerts = false;
        /// <summary>
        /// Becomes true on the first information-category callback, so later callbacks do not
        /// refresh again.
        /// </summary>
        private bool informationLoaded = false;
        /// <summary>
        /// Names of scriptlets passed to the display list; the Contains check before adding keeps
        /// each name in it at most once.
        /// </summary>
        private List<string> displayedScriptletNames_ = new List<string>();
        /// <summary>
        /// Alert names shown by the latest refresh; DisplayAlerts compares it with the next
        /// refresh's list to decide what to remove.
        /// </summary>
        private List<string> shownAlertNames_ = new List<string>();

        /// <summary>
        /// Display all alerts.
        /// </summary>
        /// <param name="showAll">
        /// True to show ignored alerts.
        /// </param>
        public CareCenterAlertsPage(bool showAll) : this(showAll, DisplayStyle.ExpandedActionItem, "ActionItem")
        {
        }

        public CareCenterAlertsPage(bool showAll, DisplayStyle preferredStyle, string templateName)
            : base("AlertsPage", preferredStyle, false, templateName)
        {
            showAllAlerts = showAll;
            // Queues the first refresh with the loader before subscribing, so the page has content
            // without waiting for a cache change.
            OnAlertsCountChanged();             // Initial screen display
            AlertsCache.Instance.OnAlertsChanged += OnAlertsCountChanged;
            // Load the information alerts for display some time in the future
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Information, InformationAlertsLoaded);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The singleton cache's event holds a delegate to this page, so without
                // unsubscribing a disposed page stays reachable and would keep queuing refreshes.
                AlertsCache.Instance.OnAlertsChanged -= OnAlertsCountChanged;
            }

            base.Dispose(disposing);
        }

        public void DisplayScriptlet(ViewableScriptlet script)
        {
            string name = script.Name;
            if (!displayedScriptletNames_.Contains(name))
            {
                displayedScriptletNames_.Add(name);
            }
            // Runs for every call, even when the name was already recorded, so a scriptlet that is
            // shown again gets its display updated.
            actionItemList_.DisplayScriptlet(script);
        }

        private void DisplayScriptlet(Scriptlet script)
        {
            DisplayScriptlet(ViewableScriptlet.CompleteScriptletConversion(script));
        }

        private void RemoveScriptlet(string name)
        {
            // Only the list entry is guarded; the removal from the display list is attempted
            // whatever the tracked names say.
            if (displayedScriptletNames_.Contains(name))
            {
                displayedScriptletNames_.Remove(name);
            }
            actionItemList_.RemoveScriptlet(name);
        }

        private ScriptletDisplayer InformationAlertsLoaded(List<ViewableScriptlet> all)
        {
            {
                // The callback's list is not used; its arrival only matters the first time, as a
                // signal to refresh once.
                bool displayAlerts = informationLoaded;
                informationLoaded = true;

                if (!displayAlerts)
                {
                    DisplayAlerts();
                }
                return null;
            }
        }

        private void DisplayEmptyAlertsScriptlet()
        {
            ScriptletLoader sl = MainController.Instance.ScriptletLoader;
            Scriptlet script = sl.GetLoadedScriptlet("EmptyAlertPage");
            if (script != null)
            {
                DisplayScriptlet(script);
            }
        }

        private void DisplayIgnoredAlertsScriptlet()
        {
            ScriptletLoader sl = MainController.Instance.ScriptletLoader;
            Scriptlet script = sl.GetLoadedScriptlet("IgnoredAlertsPage");
            if (script != null)
            {
                DisplayScriptlet(script);
            }
        }

        private void OnAlertsCountChanged()
        {
            // Always run alerts if not already running
            MainController.Instance.ScriptletLoader.RegisterAndRunScriptletRunCompleteDelegate(DisplayAlerts);
        }

        private void DisplayAlerts()
        {
            ScriptletLoader sl = MainController.Instance.ScriptletLoader;
            int alertCount = 0;
            bool hasIgnoredAlerts = false;
            // The old list is kept aside and a new one started, because DisplayAlertsByStatus
            // appends into shownAlertNames_ during this pass.
            List<string> previousAlertNames = shownAlertNames_;
            shownAlertNames_ = new List<string>();

            // Display critical alerts
            List<ViewableScriptlet> critical = sl.GetLoadedCategory(Category.HealthActionItem);
            DisplayAlertsByStatus(critical, ActionItemStatusCode.Error, ref alertCount, ref hasIgnoredAlerts);
            List<ViewableScriptlet> cstm = sl.GetLoadedCategory(Category.SecurityActionItem);
            DisplayAlertsByStatus(cstm, ActionItemStatusCode.Error, ref alertCount, ref hasIgnoredAlerts);

            // Display warnings
            DisplayAlertsByStatus(critical, ActionItemStatusCode.Action, ref alertCount, ref hasIgnoredAlerts);
            DisplayAlertsByStatus(cstm, ActionItemStatusCode.Action, ref alertCount, ref hasIgnoredAlerts);

            // Determine ignored alerts
            if (hasIgnoredAlerts && !showAllAlerts)
            {
                DisplayIgnoredAlertsScriptlet();
                // The placeholder counts as one alert so that the empty-page scriptlet is not
                // shown while the ignored alerts are hidden.
                ++alertCount;
            }
            else if (hasIgnoredAlerts && showAllAlerts)
            {
                // Here ignored alerts are displayed and counted like the others, so they also
                // survive the stale-name removal below.
                DisplayAlertsByStatus(critical, ActionItemStatusCode.Ignore, ref alertCount, ref hasIgnoredAlerts);
                DisplayAlertsByStatus(cstm, ActionItemStatusCode.Ignore, ref alertCount, ref hasIgnoredAlerts);
            }
            else
            {
                RemoveScriptlet("IgnoredAlertsPage");
            }

            // Determine if all "alerts" went away
            if (alertCount == 0)
            {
                DisplayEmptyAlertsScriptlet();
            }
            else
            {
                RemoveScriptlet("EmptyAlertPage");
            }

            // Remove alerts shown by the previous refresh that no longer match
            foreach (string name in previousAlertNames)
            {
                if (!shownAlertNames_.Contains(name))
                {
                    RemoveScriptlet(name);
                }
            }
        }

        private void DisplayAlertsByStatus(List<ViewableScriptlet> allScriptlets, ActionItemStatusCode status, ref int alertCount, ref bool hasIgnoredAlerts)
        {
            foreach (ViewableScriptlet script in allScriptlets)
            {
                // One call shows only the scriptlets with the requested status; calling it once
                // per status gives the page's order.
                if (script.Scriptlet.Status == status)
                {
                    DisplayScriptlet(script);
                    shownAlertNames_.Add(script.Name);
                    ++alertCount;
                }

                // Checked apart from the requested status, so any pass can find ignored
                // scriptlets, even a pass for Error or Action.
                if (script.Scriptlet.Status == ActionItemStatusCode.Ignore)
                {
                    hasIgnoredAlerts = true;
                }
            }
        }
    }
}
