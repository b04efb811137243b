/*
 * Builds the performance category of a 30-day history. OS startup-time alerts are always
 * collected. Profiler diffs are collected only under two main-page styles, and only when a diff
 * touches a device whose description is Service. The nested visitor walks a diff's changes and
 * forwards each device addition, change or removal and each property change to an
 * IProfilerDiffLogHandler, and the nested filter handler records whether a Service device
 * appeared. UpdateLogs appends to per-day alert and diff lists and updates one timeline category,
 * so Clear must precede a repeated update.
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
    public class PerformanceEventsHistoryLogsInView : ICategoryHistoryLogsInView
    {
        /// <summary>
        /// Answers one question per diff: did any added, changed or removed device have the type
        /// name Service. Property changes and Finished are ignored.
        /// </summary>
        public class FilterSoftwareDevicesHandler : IProfilerDiffLogHandler
        {
            /// <summary>
            /// Starts false in each new instance and is never reset, so one instance serves one
            /// diff.
            /// </summary>
            public bool ShowThisProfilerDiffLog;
            public bool ShouldHandleChange(string deviceTypeName)
            {
                return true;
            }
            /// <summary>
            /// The visitor passes the device's description() as deviceTypeName; changeType,
            /// deviceName and properties are not examined here.
            /// </summary>
            public void HandleChange(string changeType, string deviceTypeName, string deviceName,Dictionary<string,PropertyNameValuePair> properties)
            {
                //If service devices changed (such as add or remove), we need to display the profiler diff log
                if (deviceTypeName == "Service")
                {
                    ShowThisProfilerDiffLog = true;
                }
            }
            public void HandlePropertyChange(string propertyKey, string propertyName, Value oldProperty, Value newProperty) { }
            public void Finished() { }
        }

        /// <summary>
        /// Turns each change in a profiler diff into handler calls. Additions and removals report
        /// the device itself, changes report the new device, and property changes report the key,
        /// the localized name and the old and new values.
        /// </summary>
        public class IteratorDiffVisitor : IProfilingChangeVisitor
        {
            private IProfilerDiffLogHandler theHandler;
            /// <summary>
            /// When false, GetDeviceProperties skips the property query and every HandleChange
            /// receives an empty dictionary.
            /// </summary>
            private bool needProperties;

            public IteratorDiffVisitor(IProfilerDiffLogHandler theHandler, bool needProperties)
            {
                this.theHandler = theHandler;
                this.needProperties = needProperties;
            }
            public override void visitDeviceAdded(DeviceAdded change)
            {
                theHandler.HandleChange(MeldanixLocalization.GetString("profilerlog.device.added"),
                    change.device().description(), change.device().name(), GetDeviceProperties(change.device()));
            }

            public override void visitDeviceChanged(DeviceChanged change)
            {
                theHandler.HandleChange(MeldanixLocalization.GetString("profilerlog.device.changed"),
                    change.newDevice().description(), change.newDevice().name(), GetDeviceProperties(change.newDevice()));
            }

            /// <summary>
            /// No handler call is made for a moved device.
            /// </summary>
            public override void visitDeviceMoved(DeviceMoved change)
            {

            }

            public override void visitDeviceRemoved(DeviceRemoved change)
            {
                theHandler.HandleChange(MeldanixLocalization.GetString("profilerlog.device.removed"),
                    change.device().description(), change.device().name(), GetDeviceProperties(change.device()));
            }

            public override void visitGenericDeviceAdded(GenericDeviceAdded change)
            {
                theHandler.HandleChange(MeldanixLocalization.GetString("profilerlog.device.added"),
                    change.device().description(), change.device().name(), GetDeviceProperties(change.device()));
            }

            public override void visitGenericDeviceChanged(GenericDeviceChanged change)
            {
                theHandler.HandleChange(MeldanixLocalization.GetString("profilerlog.device.changed"),
                    change.newDevice().description(), change.newDevice().name(), GetDeviceProperties(change.newDevice()));
            }

            public override void visitGenericDeviceRemoved(GenericDeviceRemoved change)
            {
                theHandler.HandleChange(MeldanixLocalization.GetString("profilerlog.device.removed"),
                   change.device().description(), change.device().name(), GetDeviceProperties(change.device()));
            }

            public override void visitPropertyChanged(PropertyChanged change)
            {
                theHandler.HandlePropertyChange(change.newProperty().key(),
                    change.newProperty().localizedName(), change.oldProperty().value(), change.newProperty().value());
            }

            private Dictionary<string,PropertyNameValuePair> GetDeviceProperties(Device d)
            {
                Dictionary<string, PropertyNameValuePair> properties = new Dictionary<string, PropertyNameValuePair>();
                if (!needProperties)
                    return properties;
                // Reads properties of every category; entries that are null or have a null value
                // are skipped.
                DevicePropertyList deviceProperties = d.getProperties(PropertyCategory.ALL());
                for (uint i = 0; i < deviceProperties.size(); i++)
                {
                    DeviceProperty dp = deviceProperties.get(i);
                    if (dp != null)
                    {
                        Value value = dp.value();
                        if (value != null)
                        {
                            // Dictionary.Add throws ArgumentException if two properties of the
                            // device share a key.
                            properties.Add(dp.key(), new PropertyNameValuePair(dp.localizedName(), value.toString()));
                        }
                    }
                }
                return properties;
            }
        }

        private string profilerFilter;
        private ScanReportTimeline.Category timelineCategory;
        private string categoryHeader;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<AlertLog>[] alertLogs = new List<AlertLog>[30];
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<ProfilerDiffLog>[] profilerDiffLogs = new List<ProfilerDiffLog>[30];

        public PerformanceEventsHistoryLogsInView(string profilerFilter, ScanReportTimeline.Category timelineCategory, string categoryHeader)
        {
            this.profilerFilter = profilerFilter;
            this.timelineCategory = timelineCategory;
            this.categoryHeader = categoryHeader;
            for (int i = 0; i < 30; ++i)
            {
                profilerDiffLogs[i] = new List<ProfilerDiffLog>();
            }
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
            for (int i = 0; i < 30; ++i)
            {
                profilerDiffLogs[i].Clear();
            }
        }
        public void UpdateLogs(EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, ScanReportTimelineState state, Dictionary<string, int> daysConvertor)
        {
            {
                // All alert types are fetched and filtered in the loop, so only OS_STARTUP_TIME
                // alerts are kept.
                AlertLogList logs = eventDataStore.alerts(startingDate, endDate, AlertType.ALL());
                for (uint i = 0; i < logs.size(); ++i)
                {
                    AlertLog log = logs.get(i);
                    string date = DateTimeUtility.ToSystemDateTime(log.timeStamp()).ToString("yyyyMMdd");
                    // The lookup runs before the type test, so an alert of any type whose date is
                    // missing from daysConvertor throws KeyNotFoundException.
                    int logDay = daysConvertor[date];

                    if (log.type().operatorEquals(AlertType.OS_STARTUP_TIME()))
                    {
                        alertLogs[logDay].Add(log);
                        // Assigned directly, not by maximum, so it replaces whatever the category
                        // held for that day.
                        state.State[timelineCategory][logDay] = ScanReportTimeline.DayState.Information;
                    }
                }
            }
            // Under any other main page style the diff lists stay empty, and only the alerts set
            // the state.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots)
            {
                ProfilerDiffLogList diffs = eventDataStore.profilerDiffs(startingDate, endDate, profilerFilter);
                for (uint i = 0; i < diffs.size(); ++i)
                {
                    ProfilerDiffLog diff = diffs.get(i);
                    // A diff is kept only when it has at least one change and the filter handler
                    // saw a Service device in it.
                    if (diff.numberOfChanges() >= 1 && !ExcludeThisProfilerDiff(diff))
                    {
                        string date = DateTimeUtility.ToSystemDateTime(diff.timeStamp()).ToString("yyyyMMdd");
                        int logDay = daysConvertor[date];
                        this.profilerDiffLogs[logDay].Add(diff);

                        ScanReportTimeline.DayState state2 = state.State[timelineCategory][logDay];
                        // Medium is applied by maximum, so a day already above Medium keeps its
                        // state.
                        state.State[timelineCategory][logDay] = ScanReportTimeline.DayState.Medium > state2 ? ScanReportTimeline.DayState.Medium : state2;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true, meaning drop, unless the walk over the diff reported a change to a Service
        /// device; no device properties are gathered for this check.
        /// </summary>
        private bool ExcludeThisProfilerDiff(ProfilerDiffLog profilerDiffLog)
        {
            FilterSoftwareDevicesHandler handler = new FilterSoftwareDevicesHandler();
            IteratorDiffVisitor visitor = new IteratorDiffVisitor(handler, false);
            profilerDiffLog.diff().visit(visitor);

            return !handler.ShowThisProfilerDiffLog;
        }


        public string AddDataToHtmlHandler(AllCategoriesHTMLHandler htmlHandler, int dayZeroBased, bool expanded)
        {
            // Called even when collapsed; only the returned text is discarded then.
            String report = htmlHandler.AddPerformanceLogs(alertLogs[dayZeroBased], profilerDiffLogs[dayZeroBased], categoryHeader,expanded);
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
