/*
 * View contract for category history logs. The view can be cleared, refilled from an event store
 * for a date range and timeline state, and asked to write one day's data into an HTML handler,
 * which returns a string.
 */
using System;
using System.Collections.Generic;
using asapi;

namespace meldanix.views.pages.advancedtools
{
    public interface ICategoryHistoryLogsInView
    {
        void Clear();
        void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, custom.controls.carecenter.ScanReportTimelineState state, Dictionary<string, int> daysConvertor);
        string AddDataToHtmlHandler(meldanix.views.pages.historyreports.AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded);
    }
}
