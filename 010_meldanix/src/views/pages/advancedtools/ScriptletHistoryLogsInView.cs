/*
 * Collects scriptlet results of one ScriptletCategory into 30 day slots. For each day it keeps
 * only the first log seen per scriptlet key and skips tests that never started or are still
 * running. Each kept log raises one timeline category's state for its day by taking the greater of
 * the new and existing states. UpdateLogs only appends, so Clear empties the slots before a
 * repeat, while AddDataToHtmlHandler returns null for every input and passes nothing to the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using asapi;
using meldanix.models.datetime;
using meldanix.models.eventdatastore;
using meldanix.models.sysinfo;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.historyreports;

namespace meldanix.views.pages.advancedtools
{
    public class ScriptletHistoryLogsInView : ICategoryHistoryLogsInView
    {
        private ScriptletCategory scriptletCategory;
        private ScanReportTimeline.Category timelineCategory;
        private string categoryHeader;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<ScriptletLog>[] scriptletLogs = new List<ScriptletLog>[30];

        public ScriptletHistoryLogsInView(ScriptletCategory scriptletCategory, ScanReportTimeline.Category timelineCategory, string categoryHeader)
        {
            this.scriptletCategory = scriptletCategory;
            this.timelineCategory = timelineCategory;
            this.categoryHeader = categoryHeader;
            for (int i = 0; i < 30; ++i)
            {
                scriptletLogs[i] = new List<ScriptletLog>();
            }
        }

        #region ICategoryLogs Members

        public void Clear()
        {
            for (int i = 0; i < 30; ++i)
            {
                scriptletLogs[i].Clear();
            }
        }

        public void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, ScanReportTimelineState state, Dictionary<string, int> daysConvertor)
        {
            ScriptletLogList logs = eventDataStore.scriptletResults(startingDate, endDate, scriptletCategory);
            // Per-call record of the keys already taken for each day; it starts empty on every
            // call, so the duplicate check does not see logs kept by an earlier call.
            List<string>[] logsInDayKey = new List<string>[30];
            for (int i = 0; i < 30; ++i)
            {
                logsInDayKey[i] = new List<string>();
            }
            for (uint i = 0; i < logs.size(); ++i)
            {
                ScriptletLog log = logs.get(i);
                string date = DateTimeUtility.ToSystemDateTime(log.timeStamp()).ToString("yyyyMMdd");
                // The lookup happens before any filtering, so even a log that is then skipped
                // throws KeyNotFoundException if its date is missing from daysConvertor.
                int logDay = daysConvertor[date];

                // don't bother with logs we aren't going to render
                TestResult result = log.result();
                // For example, with two PASS logs under the same key on day 3, the first is added
                // and its key recorded, and the second is skipped; which one is kept depends on
                // the order the store returns them.
                if (!result.operatorEquals(TestResult.TESTNOTSTARTED()) &&
                    !result.operatorEquals(TestResult.TESTINGINPROGRESS()) &&
                    !logsInDayKey[logDay].Contains(log.key()))
                {                   
                    logsInDayKey[logDay].Add(log.key());
                    scriptletLogs[logDay].Add(log);

                    // Clear is only the starting value; every path below assigns a state, with
                    // Medium for results such as CANNOTRUN.
                    ScanReportTimeline.DayState state1 = ScanReportTimeline.DayState.Clear;
                    if (result.operatorEquals(TestResult.INDETERMINATE()))
                    {
                        state1 = ScanReportTimeline.DayState.ScriptletIgnored;
                    }
                    else if (result.operatorEquals(TestResult.PASS()))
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
                    else
                    {
                        state1 = ScanReportTimeline.DayState.Medium;
                    }
                    ScanReportTimeline.DayState state2 = state.State[timelineCategory][logDay];
                    // The greater enum value wins, so the day's state never drops.
                    state.State[timelineCategory][logDay] = state1 > state2 ? state1 : state2;
                }
            }
        }

        /// <summary>
        /// Ignores the handler, the day and the expanded flag; the collected scriptlet logs are not
        /// rendered through this method.
        /// </summary>
        public string AddDataToHtmlHandler(AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded)
        {
            return null;
        }

        #endregion
    }
}
