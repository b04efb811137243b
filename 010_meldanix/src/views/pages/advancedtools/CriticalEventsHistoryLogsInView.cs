/*
 * Collects, for each of 30 day slots, the alerts that record an application crash, an OS crash or
 * an unexpected shutdown, and marks those days Critical in the shared timeline state. UpdateLogs
 * fills the slots from the event store, AddDataToHtmlHandler hands one slot to the HTML handler,
 * and Clear empties every slot. UpdateLogs only appends, so Clear has to run before a repeat
 * update or the same alerts are listed twice.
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
    public class CriticalEventsHistoryLogsInView : ICategoryHistoryLogsInView
    {
        private string categoryHeader;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<AlertLog>[] alertLogs = new List<AlertLog>[30];

        public CriticalEventsHistoryLogsInView(string categoryHeader)
        {
            this.categoryHeader = categoryHeader;
            for (int i = 0; i < 30; ++i)
            {
                alertLogs[i] = new List<AlertLog>();
            }
        }

        #region ICategoryLogs Members

        public void Clear()
        {
            for (int i = 0; i < 30; ++i)
            {
                alertLogs[i].Clear();
            }
        }

        public void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, ScanReportTimelineState state, Dictionary<string, int> daysConvertor)
        {
            AlertLogList logs = eventDataStore.alerts(startingDate,endDate, AlertType.ALL());
            for (uint i = 0; i < logs.size(); ++i)
            {
                AlertLog log = logs.get(i);
                string date = DateTimeUtility.ToSystemDateTime(log.timeStamp()).ToString("yyyyMMdd");
                // This lookup runs before the type test, so any fetched alert whose date is not a
                // key of daysConvertor throws KeyNotFoundException, even one that would then be
                // dropped.
                int logDay = daysConvertor[date];
                if (log.type().operatorEquals(AlertType.APPLICATION_CRASH()) || log.type().operatorEquals(AlertType.OS_CRASH()) || log.type().operatorEquals(AlertType.OS_UNEXPECTED_SHUTDOWN()))
                {                   
                    alertLogs[logDay].Add(log);
                    // Assigns Critical outright rather than comparing with the day's earlier
                    // state.
                    state.State[ScanReportTimeline.Category.CriticalEvents][logDay] = ScanReportTimeline.DayState.Critical;
                }
            }
        }
        public string AddDataToHtmlHandler(AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded)
        {
            // The handler is called even when collapsed, and only the returned text is dropped
            // then; a day index outside 0 to 29 throws.
            String report = htmlHandler.AddAlertsResultLogs(alertLogs[dayZeroBased], categoryHeader,expanded);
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
