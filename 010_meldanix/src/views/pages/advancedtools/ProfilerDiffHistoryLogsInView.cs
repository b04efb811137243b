/*
 * Fills 30 day slots with profiler diffs that match profilerFilter and contain at least one
 * change, and marks each such day as Information in one timeline category. When
 * PROFILER_RESTRICT_CURRENT_LOCALE is on, diffs recorded in a language other than the current
 * global one are skipped. UpdateLogs only appends, so Clear must run before a repeated update, and
 * AddDataToHtmlHandler passes one day's slot to the HTML handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using asapi;
using meldanix.models.datetime;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.models.sysinfo;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.historyreports;

namespace meldanix.views.pages.advancedtools
{
    public class ProfilerDiffHistoryLogsInView : ICategoryHistoryLogsInView
    {
        private string profilerFilter;
        private ScanReportTimeline.Category timelineCategory;
        private string categoryHeader;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<ProfilerDiffLog>[] profilerDiffLogs = new List<ProfilerDiffLog>[30];

        public ProfilerDiffHistoryLogsInView(string profilerFilter, ScanReportTimeline.Category timelineCategory, string categoryHeader)
        {
            this.profilerFilter = profilerFilter;
            this.timelineCategory = timelineCategory;
            this.categoryHeader = categoryHeader;
            for (int i = 0; i < 30; ++i)
            {
                profilerDiffLogs[i] = new List<ProfilerDiffLog>();
            }
        }

        #region ICategoryLogs Members

        public void Clear()
        {
            for (int i = 0; i < 30; ++i)
            {
                profilerDiffLogs[i].Clear();
            }
        }

        public void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, ScanReportTimelineState state, Dictionary<string, int> daysConvertor)
        {
            ProfilerDiffLogList diffs = eventDataStore.profilerDiffs(startingDate, endDate, profilerFilter);
            for (uint i = 0; i < diffs.size(); ++i)
            {
                ProfilerDiffLog diff = diffs.get(i);
                if (diff.numberOfChanges() >= 1)
                {
                    // Compares only the language part of the diff's locale with the global
                    // locale's language.
                    string diffLocale = diff.diff().locale().language();
                    string globalLangString = MELDANIXLocale.getGlobalLocale().getLanguage().toString();
                    // A diff is skipped only when both conditions hold; with the setting off,
                    // every diff is kept whatever its language.
                    if (diffLocale != globalLangString && AppSetting.PROFILER_RESTRICT_CURRENT_LOCALE.BoolValue == true)
                    {
                        continue;
                    }
                    
                    string date = DateTimeUtility.ToSystemDateTime(diff.timeStamp()).ToString("yyyyMMdd");
                    // Throws KeyNotFoundException when the date is not a key of daysConvertor.
                    int logDay = daysConvertor[date];
                    this.profilerDiffLogs[logDay].Add(diff);
                    // Overwrites the day's state instead of taking the maximum.
                    state.State[timelineCategory][logDay] = ScanReportTimeline.DayState.Information;
                }
            }
        }
        public string AddDataToHtmlHandler(AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded)
        {
            String report = htmlHandler.AddProfilerDiffLogs(profilerDiffLogs[dayZeroBased], categoryHeader,expanded);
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
