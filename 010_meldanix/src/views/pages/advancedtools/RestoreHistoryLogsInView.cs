/*
 * Lists system restore points by the day they were created and marks those days as Information in
 * the RestorePoint category. Unlike the other history views, UpdateLogs ignores the event store
 * and the date range. It reads restore-point devices directly and keeps those whose creation date
 * is a key of daysConvertor. Each day slot maps the creation time text to the description text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using asapi;
using PelviMex.Utilities.Numeric;
using meldanix.models.eventdatastore;
using meldanix.models.sysinfo;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.historyreports;

namespace meldanix.views.pages.advancedtools
{
    public class RestoreHistoryLogsInView : ICategoryHistoryLogsInView
    {
        private string categoryHeader;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private Dictionary<string, string>[] restoreLogs = new Dictionary<string, string>[30];

        public RestoreHistoryLogsInView(string categoryHeader)
        {
            this.categoryHeader = categoryHeader;
            for (int i = 0; i < 30; ++i)
            {
                restoreLogs[i] = new Dictionary<string, string>();
            }
        }

        #region ICategoryLogs Members

        public void Clear()
        {
            for (int i = 0; i < 30; ++i)
            {
                restoreLogs[i].Clear();
            }
        }

        public void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, ScanReportTimelineState state, Dictionary<string, int> daysConvertor)
        {            
            // Restore points come from the current device list, not from stored history, so
            // startingDate and endDate play no part.
            DeviceList devices = asapicsharp.getDevices(DeviceCapability.SystemRestorePoint());
            for (uint i = 0; i < devices.size(); ++i)
            {
                Device device = devices.get(i);

                if (device != null)
                {
                    DeviceProperty dpTime = device.property("SystemRestorePoint_CreationTime");
                    DeviceProperty dpDesc = device.property("SystemRestorePoint_Description");
                    // Restore points missing either property are skipped without error.
                    if (dpTime != null && dpDesc != null)
                    {
                        System.DateTime creationTime;
                        // A creation time that fails US-culture parsing throws FormatException and
                        // stops the whole update, leaving the days already filled in place.
                        if (!DateTimeParser.TryParseDateWithUSCulture(dpTime.value().toString(), out creationTime))
                        {
                            throw new FormatException();
                        }
                        string date = creationTime.ToString("yyyyMMdd");
                        // Dates outside the window are skipped rather than throwing, unlike the
                        // direct lookups in the other views.
                        if (daysConvertor.ContainsKey(date))
                        {
                            int logDay = daysConvertor[date];

                            // Add throws ArgumentException if two restore points on the same day
                            // have identical creation time text.
                            restoreLogs[logDay].Add(dpTime.value().toString(), dpDesc.value().toString());
                            state.State[ScanReportTimeline.Category.RestorePoint][logDay] = ScanReportTimeline.DayState.Information;
                        }
                    }
                }
            }
        }


        public string AddDataToHtmlHandler(AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded)
        {
            String report = htmlHandler.AddRestoreLogs(restoreLogs[dayZeroBased], categoryHeader,expanded);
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
