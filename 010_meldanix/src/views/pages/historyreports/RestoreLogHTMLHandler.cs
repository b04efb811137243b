/*
 * Collects restore-log entries as template data for an HTML history report. Each HandleRestoreLog
 * call adds one time/description dictionary to a list. Finished then stores a header and that list
 * in a shared context. GetContextDictionary copies both into a new dictionary with an expanded
 * flag, so it needs Finished to have run first.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Forms;
using System.Text;
using asapi;
using log4net;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.models.sysinfo.page;
using meldanix.views.custom.utilities;
using meldanix.views.htmltemplate;


namespace meldanix.views.pages.historyreports
{
    internal class RestoreLogHTMLHandler : IRestoreHandler
    {
        string title;
        private Context contentContext = new Context();
        private ContextList restoreEvents = new ContextList();

        public RestoreLogHTMLHandler(string title)
        {
            this.title = title;
        }

        #region IRestoreHandler Members

        public void HandleRestoreLog(String key, String value)
        {
            // Each restore point becomes one row dictionary, whose PointTime and PointDescription
            // keys are what the template reads.
            ContextDictionary eventDetails = new ContextDictionary();
            eventDetails["PointTime"] = key;
            eventDetails["PointDescription"] = value;
            restoreEvents.Add(eventDetails);
        }

        public void Finished()
        {
            // The header count is the number of HandleRestoreLog calls so far. For example, title
            // "Restore" and 3 entries give " Restore (3 <localized items text>)", with a leading
            // space.
            contentContext.Add("header", String.Format(" {0} ({1} {2})",
                title, restoreEvents.Count, MeldanixLocalization.GetString("Scriptletlog.handler.items")));
            contentContext.Add("restoreevents", restoreEvents);
        }

        #endregion

        public ContextDictionary GetContextDictionary(bool expanded)
        {
            // Builds a new dictionary on each call, so the same collected data can be rendered
            // with different expanded states.
            return new ContextDictionary
            {
                { "header", contentContext["header"] },
                { "restoreevents", contentContext["restoreevents"] },
                { "expanded", new ContextBoolean(expanded) }
            };

        }
    }
}
