/*
 * Turns diagnostic script-log callbacks into template data and renders it with the diagnostic
 * history template. Only HandleTestRunLog records anything: each test run becomes one row
 * dictionary in a list. Finished adds a header with the row count and the list to the shared
 * context. That context feeds both HTML, which renders the whole report, and GetContextDictionary,
 * which returns the pieces for embedding. Finished must run before either of them.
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
    internal class ScriptLogHTMLHandler : IScriptLogHandler
    {
        string title;
        private Context contentContext = new Context();
        private ContextList diagEvents = new ContextList();

        public ScriptLogHTMLHandler(string title)
        {
            this.title = title;
        }

        public String HTML()
        {
            return HTML(new Context());
        }

        /// <summary>
        /// Each key of additionalContext is written into the handler's own context, not a copy. The
        /// values stay there for later calls and replace any entry with the same key, including
        /// "header" or "diagevents".
        /// </summary>
        public String HTML(Context additionalContext)
        {
            // The template path is relative, so it is resolved against the process's current
            // directory.
            Template template = new Template("Resources\\templates\\diaghistoryreport.html");

            Context finalContext = new Context();
            foreach (string key in additionalContext.Keys)
            {
                contentContext[key] = additionalContext[key];
            }

            return template.Render(contentContext);
        }

        #region IScriptLogHandler Members

        /// <summary>
        /// Script-level entries add nothing, so the report lists test runs only.
        /// </summary>
        public void HandleScriptLog(String name, String dateTime, TestResult testResult)
        {
        }

        public void HandleTestRunLog(String testName, String deviceName, String dateTime, TestResult testResult)
        {
            ContextDictionary eventDetails = new ContextDictionary();
            eventDetails["testname"] = testName;
            // The template gets a ready-made boolean, so it can style passed and failed runs
            // without comparing localized result text.
            eventDetails["is_result_pass"] = new ContextBoolean(testResult.operatorEquals(TestResult.PASS()));
            eventDetails["device"] = deviceName;
            eventDetails["result"] = testResult.localizedName();
            eventDetails["datetime"] = dateTime;

            diagEvents.Add(eventDetails);
        }

        /// <summary>
        /// Individual run events are ignored, so only the per-run summary reaches the report.
        /// </summary>
        public void HandleTestRunEventLog(
            String type,
            String message,
            String dateTime,
            String eventCode,
            String customerErrorCode)
        {

        }

        public void EndTestRunEventLog()
        {

        }

        public void EndTestRunLog()
        {

        }

        public void EndScriptLog()
        {

        }

        public void Finished()
        {
            // The count is the number of recorded test runs. For example, 4 HandleTestRunLog calls
            // and title "Diag" give " Diag (4 <localized tests text>)".
            contentContext.Add("header", String.Format(" {0} ({1} {2})",
                title, diagEvents.Count, MeldanixLocalization.GetString("Scriptlog.handler.tests")));
            contentContext.Add("diagevents", diagEvents);
        }

        #endregion

        /// <summary>
        /// Returns a fresh dictionary on each call, holding the header and rows stored by Finished
        /// plus the caller's expanded flag.
        /// </summary>
        public ContextDictionary GetContextDictionary(bool expanded)
        {
            return new ContextDictionary
            {
                { "header", contentContext["header"] },
                { "diagevents", contentContext["diagevents"] },
                { "expanded", new ContextBoolean(expanded) }
            };

        }
    }
}
