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
    /// A history log that records a filtered set of profiler log differentials.
    /// </summary>
    public class SystemChangesHistoryLog : CategoryHistoryLog
    {
        /// <summary>
        /// The different types of system changes.
        /// </summary>
        public enum SystemChangeType
        {
            Software,
            Hardware
        }

        /// <summary>
        /// Profiler logs that stored by day
        /// </summary>
        private Dictionary<SystemChangeType, List<List<ProfilerDiffLog>>> profilerLogs;

        /// <summary>
        /// Pre cached system changes stored by day.
        /// </summary>
        private Dictionary<SystemChangeType, List<Dictionary<ChangeType, List<Change>>>> cachedChanges;

        /// <summary>
        /// A system changes history log constructor.
        /// </summary>
        public SystemChangesHistoryLog(string localizedName)
            : base(localizedName)
        {
            // Both dictionaries get an entry for every change type up front, so lookups by type
            // never miss a key.
            this.profilerLogs = new Dictionary<SystemChangeType, List<List<ProfilerDiffLog>>>();
            this.cachedChanges = new Dictionary<SystemChangeType, List<Dictionary<ChangeType, List<Change>>>>();

            foreach (SystemChangeType type in Enum.GetValues(typeof(SystemChangeType)))
            {
                this.profilerLogs.Add(type, new List<List<ProfilerDiffLog>>());
                this.cachedChanges.Add(type, new List<Dictionary<ChangeType, List<Change>>>());
            }
        }

        /// <summary>
        /// Filter to get profiler differentials based on type.
        /// </summary>
        private string GetFilter(SystemChangeType type)
        {
            switch (type)
            {
                case SystemChangeType.Hardware: return "hardware";
                case SystemChangeType.Software: return "software";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Clears all the logs in this listener
        /// </summary>
        override protected void ClearLogs()
        {
            foreach (SystemChangeType type in Enum.GetValues(typeof(SystemChangeType)))
            {
                this.profilerLogs[type].Clear();
                this.cachedChanges[type].Clear();
            }
        }

        /// <summary>
        /// Prepares for a new day of profiler diff logs so that recognition of new profiler diff logs for the new day
        /// is possible.
        /// </summary>
        override protected void AddEmptyLogsForDay()
        {
            foreach (SystemChangeType type in Enum.GetValues(typeof(SystemChangeType)))
            {
                this.profilerLogs[type].Add(new List<ProfilerDiffLog>());
                // Null marks a day whose changes have not been computed yet; GetDataForDay fills
                // it on demand.
                this.cachedChanges[type].Add(null);
            }
        }

        /// <summary>
        /// Updates logs matching specified dates using a given data store.
        /// </summary>
        override protected bool UpdateLogsImp(EventDataStore eventDataStore, asapi.DateTime startDate, asapi.DateTime endDate)
        {
            bool changesOccurred = false;

            foreach (KeyValuePair<SystemChangeType, List<List<ProfilerDiffLog>>> systemChangesType in
                this.profilerLogs)
            {
                // Each change type queries the store with its own filter string and fills only its
                // own day lists.
                ProfilerDiffLogList list = eventDataStore.profilerDiffs(startDate, endDate, this.GetFilter(systemChangesType.Key));
                
                // Iterate the data store list of profiler diffs
                for (uint i = 0; i < list.size(); i++)
                {
                    ProfilerDiffLog log = list.get(i);

                    // Don't bother considering profiler diffs with no changes
                    if (log.numberOfChanges() < 1)
                    {
                        continue;
                    }

                    // Determine where this log fits
                    System.DateTime logTime = meldanix.models.datetime.DateTimeUtility.ToSystemDateTime(log.timeStamp());
                    int logIndex = (logTime - this.StartDate).Days;
                    systemChangesType.Value[logIndex].Add(log);
                    // Any day with at least one change is set to Information, overwriting whatever
                    // state it had.
                    dayStates[logIndex] = DayState.Information;
                    changesOccurred = true;
                }
            }

            return changesOccurred;
        }

        /// <summary>
        /// Gets the logs from a given day broken up into system change type categories.
        /// </summary>
        public Dictionary<SystemChangeType, Dictionary<ChangeType, List<Change>>> GetLogs(System.DateTime day)
        {
            Dictionary<SystemChangeType, Dictionary<ChangeType, List<Change>>> return_value =
                new Dictionary<SystemChangeType, Dictionary<ChangeType, List<Change>>>();

            if (day >= this.StartDate && day <= this.EndDate)
            {
                int index = (day - this.StartDate).Days;
                // Asking for a day computes and caches missing change data on the calling thread,
                // since no worker is passed.
                foreach (SystemChangeType type in Enum.GetValues(typeof(SystemChangeType)))
                {
                    return_value.Add(type, this.GetDataForDay(type, index, null));
                }
            }

            return return_value;
        }

        /// <summary>
        /// Precache a days worth of data.
        /// </summary>
        override public void PreCacheDay(System.DateTime day, BackgroundWorker bgw)
        {
            if (day >= this.StartDate && day <= this.EndDate)
            {
                int index = (day - this.StartDate).Days;
                foreach (SystemChangeType type in Enum.GetValues(typeof(SystemChangeType)))
                {
                    // Both types are cached before the tooltip is updated, so it gets software and
                    // hardware data together.
                    this.GetDataForDay(type, index, bgw);
                }

                // Update tool tip with new data if there was no interruption.
                if (!bgw.CancellationPending)
                {
                    // Runs only when not cancelled; a type whose caching was cancelled would still
                    // be null here.
                    this.toolTips[index].UpdateSystemChangesData(this.cachedChanges[SystemChangeType.Software][index],
                        this.cachedChanges[SystemChangeType.Hardware][index]);
                }
            }
        }

        /// <summary>
        /// Gets cached data for day and pre-caches if necessary.
        /// </summary>
        private Dictionary<ChangeType, List<Change>> GetDataForDay(
            SystemChangeType type, int dayIndex, BackgroundWorker bgw)
        {
            // The lock on the day (dayIndex) helps:
            //   - Don't have two threads updating the cache simultaneously
            //   - Ensure access to cache variables only occurs if the appropriate thread is running

            lock (this.dayLocks[dayIndex])
            {
                // The null check and the store sit inside the day lock, so the day is computed
                // only once even if a foreground and a background call overlap.
                if (this.cachedChanges[type][dayIndex] == null)
                {
                    var pdlHandler = new ProfilerDiffLogHandler(true, new List<string>(), bgw);
                    var iterator = new ProfilerDiffLogIterator(this.profilerLogs[type][dayIndex], pdlHandler, true);

                    // Find output for front end display
                    iterator.Iterate();

                    // Store results if we weren't told to cancel
                    if (bgw == null || !bgw.CancellationPending)
                    {
                        // A cancelled run leaves the entry null so a later call recomputes it
                        // instead of caching partial results.
                        this.cachedChanges[type][dayIndex] = pdlHandler.Changes;
                    }
                }
                return this.cachedChanges[type][dayIndex];
            }
        }

        /// <summary>
        /// Gets a tool tip for a given day index.
        /// </summary>
        override protected JALDALIXHistoryToolTipForm GetHistoryToolTip(int dayIndex)
        {
            // Get logs to send to tool tip
            Dictionary<SystemChangeType, List<ProfilerDiffLog>> tempLogs =
                new Dictionary<SystemChangeType, List<ProfilerDiffLog>>();
            foreach (KeyValuePair<SystemChangeType, List<List<ProfilerDiffLog>>> pair in this.profilerLogs)
            {
                // The tooltip gets the raw diff logs for the day, not the cached change
                // dictionaries.
                tempLogs.Add(pair.Key, pair.Value[dayIndex]);
            }
            return new JALDALIXHistoryToolTipForm(HistoryCategory.SystemChanges, tempLogs);
        }

    }
}
