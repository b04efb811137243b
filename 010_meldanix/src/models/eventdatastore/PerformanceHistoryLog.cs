using System;
using System.Collections.Generic;
using System.ComponentModel;

using asapi;

using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.models.eventdatastore
{
    /// <summary>
    /// A history log that records changes in the performance category.
    /// </summary>
    public class PerformanceHistoryLog : CategoryHistoryLog
    {
        /// <summary>
        /// Performance category types.
        /// </summary>
        public enum PerformanceCategory
        {
            StartupPrograms,
            Services
        }

        /// <summary>
        /// Profiler logs that stored by day
        /// </summary>
        private List<List<ProfilerDiffLog>> profilerLogs;

        /// <summary>
        /// Cached change dictionaries per category and day; both categories come from one pass over
        /// the same daily logs.
        /// </summary>
        private Dictionary<PerformanceCategory, List<Dictionary<ChangeType, List<Change>>>> cachedChanges;

        /// <summary>
        /// A technical capabilities process name.
        /// </summary>
        private List<string> capabilities;

        /// <summary>
        /// A performance history log constructor.
        /// </summary>
        public PerformanceHistoryLog(string localizedName)
            : base(localizedName)
        {
            this.profilerLogs = new List<List<ProfilerDiffLog>>();
            this.cachedChanges = new Dictionary<PerformanceCategory, List<Dictionary<ChangeType, List<Change>>>>();

            foreach (PerformanceCategory category in Enum.GetValues(typeof(PerformanceCategory)))
            {
                this.cachedChanges.Add(category, new List<Dictionary<ChangeType, List<Change>>>());
            }

            // Get capabilities to use during filtering
            this.capabilities = new List<string>();
            // These localized capability names are handed to the diff handler to filter which
            // changes are reported.
            this.capabilities.Add(MeldanixLocalization.GetAlternateString("libMatrix.p5p", "CapabilityImp.OperatingSystem.Description"));
            this.capabilities.Add(MeldanixLocalization.GetAlternateString("libMatrix.p5p", "CapabilityImp.Service.Description"));
        }

        /// <summary>
        /// Clears all the logs in this listener
        /// </summary>
        override protected void ClearLogs()
        {
            this.profilerLogs.Clear();
            foreach (PerformanceCategory category in Enum.GetValues(typeof(PerformanceCategory)))
            {
                this.cachedChanges[category].Clear();
            }
        }

        /// <summary>
        /// Prepares for a new day of profiler diff logs so that recognition of new profiler diff logs 
        /// for the new day is possible.
        /// </summary>
        override protected void AddEmptyLogsForDay()
        {
            this.profilerLogs.Add(new List<ProfilerDiffLog>());
            foreach (PerformanceCategory category in Enum.GetValues(typeof(PerformanceCategory)))
            {
                // Null in either category marks the day as uncomputed, and GetDataForDay then
                // refills both.
                this.cachedChanges[category].Add(null);
            }
        }

        /// <summary>
        /// Updates logs matching specified dates using a given data store.
        /// </summary>
        override protected bool UpdateLogsImp(EventDataStore eventDataStore, asapi.DateTime startDate, asapi.DateTime endDate)
        {
            // One store query covers both categories, so logs are kept per day only, not per
            // category.
            ProfilerDiffLogList list = eventDataStore.profilerDiffs(startDate, endDate, "performance");
            bool changesOccurred = false;

            // Iterate the data store list of profiler diffs
            for (uint i = 0; i < list.size(); i++)
            {
                ProfilerDiffLog log = list.get(i);

                // Exclude logs with no changes
                if (log.numberOfChanges() < 1)
                {
                    continue;
                }
                
                // Determine where this log fits
                System.DateTime logTime = meldanix.models.datetime.DateTimeUtility.ToSystemDateTime(log.timeStamp());
                int index = (logTime - this.StartDate).Days;
                this.profilerLogs[index].Add(log);

                DayState state = dayStates[index];
                // Raises the day to Information only if it was below it, never lowering a higher
                // state.
                if (DayState.Information > state)
                {
                    dayStates[index] = DayState.Information;
                }

                changesOccurred = true;
            }

            return changesOccurred;
        }

        /// <summary>
        /// Gets the logs from a given day broken up into category types.
        /// </summary>
        public Dictionary<PerformanceCategory, Dictionary<ChangeType, List<Change>>> GetLogs(System.DateTime day)
        {
            Dictionary<PerformanceCategory, Dictionary<ChangeType, List<Change>>> toReturn =
                new Dictionary<PerformanceCategory, Dictionary<ChangeType, List<Change>>>();

            if (day >= this.StartDate && day <= this.EndDate)
            {
                int index = (day - this.StartDate).Days;
                toReturn.Add(PerformanceCategory.StartupPrograms, GetDataForDay(PerformanceCategory.StartupPrograms, index, null));
                toReturn.Add(PerformanceCategory.Services, GetDataForDay(PerformanceCategory.Services, index, null));
            }

            return toReturn;
        }

        /// <summary>
        /// Precache a day's data.
        /// </summary>
        override public void PreCacheDay(System.DateTime day, BackgroundWorker bgw)
        {
            if (day >= this.StartDate && day <= this.EndDate)
            {
                int index = (day - this.StartDate).Days;

                // Cache the data, don't need to store locally.
                GetDataForDay(PerformanceCategory.StartupPrograms, index, bgw);
            }
        }

        /// <summary>
        /// Gets cached data for day and pre-caches if necessary.
        /// </summary>
        private Dictionary<ChangeType, List<Change>> GetDataForDay(
            PerformanceCategory type, int dayIndex, BackgroundWorker bgw)
        {
            bool updated = false; 

            // The lock on the day (dayIndex) helps:
            //   - Don't have two threads updating the cache simultaneously
            //   - Ensure access to cache variables only occurs if the appropriate thread is running
            
            lock (this.dayLocks[dayIndex])
            {
                // Both categories are filled from a single pass, so a missing entry in either
                // forces a full recompute.
                if (null == this.cachedChanges[PerformanceCategory.Services][dayIndex]
                    || null == this.cachedChanges[PerformanceCategory.StartupPrograms][dayIndex])
                {
                    var pdlHandler = new ProfilerDiffLogHandler(true, capabilities, bgw);
                    var iterator = new ProfilerDiffLogIterator(this.profilerLogs[dayIndex], pdlHandler, true);

                    // Find output for front end display
                    iterator.Iterate();

                    // Store results if we weren't told to cancel
                    if ((bgw == null) || !bgw.CancellationPending)
                    {
                        this.cachedChanges[PerformanceCategory.Services][dayIndex] = pdlHandler.ServicesChanges;
                        // Startup program changes come from the same handler pass as the service
                        // changes.
                        this.cachedChanges[PerformanceCategory.StartupPrograms][dayIndex] = pdlHandler.StartupProcessChanges;
                        updated = true;
                    }
                }
            }

            // Update tool tip with new data if there was no interruption.
            if (updated && (this.toolTips[dayIndex] != null))
            {
                this.toolTips[dayIndex].UpdatePerformanceData(
                    this.cachedChanges[PerformanceCategory.Services][dayIndex],
                    this.cachedChanges[PerformanceCategory.StartupPrograms][dayIndex]);
            }

            // Read outside the lock; it stays null if the computation was cancelled.
            return this.cachedChanges[type][dayIndex];
        }

        /// <summary>
        /// Gets a tool tip for a given day index.
        /// </summary>
        override protected JALDALIXHistoryToolTipForm GetHistoryToolTip(int dayIndex)
        {
            // The tooltip receives only the count of diff logs for the day, not their contents.
            return new JALDALIXHistoryToolTipForm(HistoryCategory.Performance, profilerLogs[dayIndex].Count);
        }
    }
}
