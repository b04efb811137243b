/*
 * Gathers disk-health entries for 30 day slots from two sources: script results, filtered by run
 * type, an optional script name and an optional excluded name, and profiler diffs selected by
 * profilerFilter. Each kept entry is appended to its day's list and raises the state of one
 * timeline category for that day by taking the greater of the new and existing states, so neither
 * source can lower what the other set. Clear empties both sets of slots and must come before a
 * repeated UpdateLogs, which only appends. AddDataToHtmlHandler hands both lists for one day to
 * the handler together.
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
    public class DiskHealthHistoryLogsInView : ICategoryHistoryLogsInView
    {
        private ApplicationRunType appRunType;
        private ScanReportTimeline.Category timelineCategory;
        private string categoryHeader;
        private string scriptName;
        private string scriptNameToExclude;
        /// <summary>
        /// Passed to the store's profilerDiffs query as given; with the three-argument constructor
        /// it is null, as is scriptName.
        /// </summary>
        private string profilerFilter;

        public string ScriptNameToExclude
        {
            get { return scriptNameToExclude; }
            set { scriptNameToExclude = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<ScriptLog>[] scriptLogs = new List<ScriptLog>[30];
        /// <summary>
        /// Parallel to scriptLogs: the same day index addresses both arrays.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<ProfilerDiffLog>[] profilerDiffLogs = new List<ProfilerDiffLog>[30];

        public DiskHealthHistoryLogsInView(ApplicationRunType applicationRunType, ScanReportTimeline.Category timelineCategory, string categoryHeader)
        {
            this.appRunType = applicationRunType;
            this.timelineCategory = timelineCategory;
            this.categoryHeader = categoryHeader;
            for (int i = 0; i < 30; ++i)
            {
                scriptLogs[i] = new List<ScriptLog>();
            }
            for (int i = 0; i < 30; ++i)
            {
                profilerDiffLogs[i] = new List<ProfilerDiffLog>();
            }
        }
        public DiskHealthHistoryLogsInView(ApplicationRunType applicationRunType, ScanReportTimeline.Category timelineCategory, string categoryHeader, string scriptName,string profilerFilter)
            : this(applicationRunType, timelineCategory, categoryHeader)
        {
            this.scriptName = scriptName;
            this.profilerFilter = profilerFilter;
        }

        #region ICategoryLogs Members

        public void Clear()
        {
            for (int i = 0; i < 30; ++i)
            {
                scriptLogs[i].Clear();
            }
            for (int i = 0; i < 30; ++i)
            {
                profilerDiffLogs[i].Clear();
            }
        }

        public void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, ScanReportTimelineState state, Dictionary<string, int> daysConvertor)
        {
            // Shadows the field scriptLogs; the day lists are reached through this.scriptLogs.
            ScriptLogList scriptLogs;
            if (scriptName == null)
            {
                scriptLogs = eventDataStore.scriptResults(startingDate, endDate, appRunType);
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
                    int logDay = daysConvertor[date];
                    TestResult result = log.result();
                    this.scriptLogs[logDay].Add(log);
                    // Medium covers any result not listed, including COMPLETED, which only the
                    // diagnostic-script view maps to Healthy.
                    ScanReportTimeline.DayState state1 = ScanReportTimeline.DayState.Medium;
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
                    else if (result.operatorEquals(TestResult.CANNOTRUN()))
                    {
                        state1 = ScanReportTimeline.DayState.Critical;
                    }
                    ScanReportTimeline.DayState state2 = state.State[timelineCategory][logDay];
                    // The greater enum value wins, so a day already at a higher state keeps it.
                    state.State[timelineCategory][logDay] = state1 > state2 ? state1 : state2;
                }
            }
            // Queried after the script results, so the Information level below is compared with
            // states the script loop has already raised.
            ProfilerDiffLogList diffs = eventDataStore.profilerDiffs(startingDate, endDate, profilerFilter);
            for (uint i = 0; i < diffs.size(); ++i)
            {
                ProfilerDiffLog diff = diffs.get(i);
                // Diffs with no changes add neither a list entry nor a state.
                if (diff.numberOfChanges() >= 1)
                {
                    string date = DateTimeUtility.ToSystemDateTime(diff.timeStamp()).ToString("yyyyMMdd");
                    // As in the script loop, throws KeyNotFoundException for a date that is not a
                    // key of daysConvertor.
                    int logDay = daysConvertor[date];
                    this.profilerDiffLogs[logDay].Add(diff);
                    ScanReportTimeline.DayState state2 = state.State[timelineCategory][logDay];
                    // Raises the day to Information only when its current state orders below it.
                    state.State[timelineCategory][logDay] = ScanReportTimeline.DayState.Information > state2 ? ScanReportTimeline.DayState.Information : state2;
                }
            }
        }

        public string AddDataToHtmlHandler(AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded)
        {
            String report = htmlHandler.AddDiskHealthLogs(scriptLogs[dayZeroBased], profilerDiffLogs[dayZeroBased], categoryHeader,expanded);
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
