/*
 * Collects script results from the event store into 30 day slots and raises the per-day state of
 * one timeline category from each result. The constructor chosen fixes whether the store is
 * queried for all scripts of the run type or for one named script, and ScriptNameToExclude can
 * drop one script name after the query. UpdateLogs only appends, so Clear must run before a
 * repeated update. AddDataToHtmlHandler passes one day's slot to the HTML handler and returns its
 * text only when expanded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using asapi;
using meldanix.models.datetime;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.models.sysinfo;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.historyreports;

namespace meldanix.views.pages.advancedtools
{
    public class DiagScriptHistoryLogsInView : ICategoryHistoryLogsInView
    {
        private ApplicationRunType appRunType;
        private ScanReportTimeline.Category timelineCategory;
        private string categoryHeader;
        private string scriptName;
        /// <summary>
        /// Null means no script is excluded; it takes effect only when set through
        /// ScriptNameToExclude before UpdateLogs runs.
        /// </summary>
        private string scriptNameToExclude;

        public string ScriptNameToExclude
        {
            get { return scriptNameToExclude; }
            set { scriptNameToExclude = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<ScriptLog>[] scriptLogs = new List<ScriptLog>[30];

        public DiagScriptHistoryLogsInView(ApplicationRunType applicationRunType, ScanReportTimeline.Category timelineCategory, string categoryHeader)
        {
            this.appRunType = applicationRunType;
            this.timelineCategory = timelineCategory;
            this.categoryHeader = categoryHeader;
            for (int i = 0; i < 30; ++i)
            {
                scriptLogs[i] = new List<ScriptLog>();
            }
        }

        /// <summary>
        /// Makes scriptName non-null, so UpdateLogs asks the store for this one script only; with
        /// the three-argument constructor it stays null.
        /// </summary>
        public DiagScriptHistoryLogsInView(ApplicationRunType applicationRunType, ScanReportTimeline.Category timelineCategory, string categoryHeader, string scriptName)
            : this(applicationRunType, timelineCategory, categoryHeader)
        {
            this.scriptName = scriptName;
        }

        #region ICategoryLogs Members

        public void Clear()
        {
            for (int i = 0; i < 30; ++i)
            {
                scriptLogs[i].Clear();
            }
        }

        public void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, ScanReportTimelineState state, Dictionary<string, int> daysConvertor)
        {
            // This local shadows the field of the same name, which is why the day slots below are
            // reached as this.scriptLogs.
            ScriptLogList scriptLogs;
            if (scriptName == null)
            {
                scriptLogs = eventDataStore.scriptResults(startingDate, endDate,appRunType);
            }
            else
            {
                scriptLogs = eventDataStore.scriptResults(startingDate, endDate, appRunType, scriptName);
            }
            for (uint i = 0; i < scriptLogs.size(); ++i)
            {
                ScriptLog log = scriptLogs.get(i);
                if (scriptNameToExclude == null || (log.name() != scriptNameToExclude))
                {
                    string date = DateTimeUtility.ToSystemDateTime(log.timeStamp()).ToString("yyyyMMdd");
                    // Throws KeyNotFoundException if the result's local date, formatted as
                    // yyyyMMdd, is not a key of daysConvertor.
                    int logDay = daysConvertor[date];
                    TestResult result = log.result();
                    this.scriptLogs[logDay].Add(log);
                    // Medium is the fallback for any result not matched below; PASS and COMPLETED
                    // both count as Healthy, while FAIL and CANNOTRUN both count as Critical.
                    ScanReportTimeline.DayState state1 = ScanReportTimeline.DayState.Medium;
                    if (result.operatorEquals(TestResult.INDETERMINATE()))
                    {
                        state1 = ScanReportTimeline.DayState.ScriptletIgnored;
                    }
                    else if (result.operatorEquals(TestResult.PASS()) || result.operatorEquals(TestResult.COMPLETED()))
                    {
                        state1 = ScanReportTimeline.DayState.Healthy;
                    }
                    else if (result.operatorEquals(TestResult.FAIL()))
                    {
                        state1 = ScanReportTimeline.DayState.Critical;
                    }
                    else if (result.operatorEquals(TestResult.TESTNOTSTARTED()))
                    {
                        state1 = ScanReportTimeline.DayState.TestInterrupted;
                    }
                    else if (result.operatorEquals(TestResult.USERABORTED()))
                    {
                        state1 = ScanReportTimeline.DayState.TestIgnored;
                    }
                    else if (result.operatorEquals(TestResult.CANNOTRUN()))
                    {
                        state1 = ScanReportTimeline.DayState.Critical;
                    }
                    ScanReportTimeline.DayState state2 = state.State[timelineCategory][logDay];
                    // Keeps whichever state has the greater enum value, so a later result, or
                    // another view writing the same category, can never lower a state already
                    // recorded for that day.
                    state.State[timelineCategory][logDay] = state1 > state2 ? state1 : state2;
                }
            }
        }

        public string AddDataToHtmlHandler(AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded)
        {
            String report = htmlHandler.AddScriptResultLogs(scriptLogs[dayZeroBased], categoryHeader,expanded);
            if (expanded)
            {
                return report;
            }
            else
            {
                return null;
            }
        }

        #endregion
    }
}
