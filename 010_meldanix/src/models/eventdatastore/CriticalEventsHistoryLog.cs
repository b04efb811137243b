using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using asapi;

using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.models.eventdatastore
{
    /// <summary>
    /// A history log that records system crashes and unexpected shutdowns.
    /// </summary>
    public class CriticalEventsHistoryLog : CategoryHistoryLog
    {
        /// <summary>
        /// This class encapsulates a critical event.
        /// </summary>
        public class CriticalEvent
        {
            #region Fields

            public readonly AlertType Type;
            public readonly string Message;
            public readonly System.DateTime TimeStamp;

            #endregion Fields

            #region Properties

            /// <summary>
            /// Term used to search for related support articles/information.  Result of null means no 
            /// search was done.
            /// </summary>
            public string SearchTerm { get; private set; }

            #endregion Properties

            /// <summary>
            /// Constructor that parses message to get search term (if possible) and initializes the
            /// critical event.
            /// </summary>
            /// <param name="log">Alert log data.</param>
            public CriticalEvent(AlertLog log)
            {
                // Type, message and time are copied at construction so the event no longer depends
                // on the alert log.
                this.Type = log.type();
                this.Message = log.message();
                this.TimeStamp = DateTimeUtility.ToSystemDateTime(log.timeStamp());

                // Only ApplicationCrashes have search terms currently
                if (Type.operatorEquals(AlertType.APPLICATION_CRASH()))
                {
                    // Account for remove carriage returns that may be in message
                    Regex messageRemovedCRFormat
                        = new Regex("the\\sprogram\\s(?<program>.+?\\s).*?version\\s(?<version>.+?\\s)",
                        RegexOptions.IgnoreCase);

                    // Account for carriage returns that may be in message
                    Regex messageIncludedCRFormat
                        = new Regex("faulting\\sapplication\\s(?<program>.+?,)"
                        + ".*?version\\s(?<version>.+?,)"
                        + ".*faulting\\smodule\\s(?<module>.+?,)"
                        + ".*exception\\scode\\s(?<code>.+?,)",
                        RegexOptions.IgnoreCase);

                    // Try two different formats
                    Match messageRemovedCRMatch = messageRemovedCRFormat.Match(this.Message);
                    // Both patterns are evaluated, but the first one takes priority when both
                    // match.
                    Match messageIncludedCRMatch = messageIncludedCRFormat.Match(this.Message);
                    // E.g. "the program app.exe version 1.2 stopped" captures "app.exe " and "1.2
                    // ", giving the term "app.exe+1.2".
                    if (messageRemovedCRMatch.Success)
                    {
                        // Remove spaces to get search term
                        this.SearchTerm = messageRemovedCRMatch.Groups["program"].Value.Trim()
                            + "+" + messageRemovedCRMatch.Groups["version"].Value.Trim();
                    }
                    else if (messageIncludedCRMatch.Success)
                    {
                        // Remove commas (,) to get search term
                        this.SearchTerm = messageIncludedCRMatch.Groups["program"].Value.TrimEnd(new char[] { ',' }) + "+"
                            + messageIncludedCRMatch.Groups["version"].Value.TrimEnd(new char[] { ',' }) + "+"
                            + messageIncludedCRMatch.Groups["module"].Value.TrimEnd(new char[] { ',' }) + "+"
                            + messageIncludedCRMatch.Groups["code"].Value.TrimEnd(new char[] { ',' });
                    }
                }
            }
        }

        #region Fields

        /// <summary>
        /// Alert logs that stored by day
        /// </summary>
        private List<List<AlertLog>> alertLogs;

        /// <summary>
        /// Cached critical events that occurred stored by day.
        /// </summary>
        private List<List<CriticalEvent>> cachedData;

        #endregion Fields

        #region Constructor 

        /// <summary>
		/// A critical event history log constructor.
		/// </summary>
		public CriticalEventsHistoryLog(string localizedName) : base(localizedName)
		{
			this.alertLogs = new List<List<AlertLog>>();
			// Kept parallel to alertLogs: one entry per day, null until that day's events are
			// built.
			this.cachedData = new List<List<CriticalEvent>>();
		}

        #endregion Constructor 

        /// <summary>
        /// Clears all the logs in this listener
        /// </summary>
        override protected void ClearLogs()
        {
            this.alertLogs.Clear();
            this.cachedData.Clear();
        }

        /// <summary>
        /// Prepares for a new day of alert logs so that recognition of new alert logs for the new day
        /// is possible.
        /// </summary>
        override protected void AddEmptyLogsForDay()
        {
            this.alertLogs.Add(new List<AlertLog>());
            // Null marks the day as not yet processed, which GetDataForDay relies on.
            this.cachedData.Add(null);
        }

        /// <summary>
        /// Updates logs matching specified dates using a given data store.
        /// </summary>
        override protected bool UpdateLogsImp(EventDataStore eventDataStore, asapi.DateTime startDate, asapi.DateTime endDate)
        {
            bool changesOccurred = false;

            // All alert types are fetched, and only crash and unexpected shutdown types are kept
            // below.
            AlertLogList list = eventDataStore.alerts(startDate, endDate, AlertType.ALL());

            // Iterate the data store list of activity logs
            for (uint i = 0; i < list.size(); i++)
            {
                AlertLog log = list.get(i);

                // Determine where this log fits
                System.DateTime logTime = DateTimeUtility.ToSystemDateTime(log.timeStamp());
                // The day offset is computed before the type check, but it is used only for the
                // kept types.
                int index = (logTime - this.StartDate).Days;

                // We only care about crashes and unexpected shutdowns
                if (log.type().operatorEquals(AlertType.APPLICATION_CRASH()) ||
                    log.type().operatorEquals(AlertType.OS_CRASH()) ||
                    log.type().operatorEquals(AlertType.OS_UNEXPECTED_SHUTDOWN()))
                {
                    this.alertLogs[index].Add(log);
                    // Any kept alert sets the day to Medium outright, without comparing against
                    // its earlier state.
                    dayStates[index] = DayState.Medium;
                    changesOccurred = true;
                }
            }

            return changesOccurred;
        }

        /// <summary>
        /// Gets the logs from a given day.
        /// </summary>
        public List<CriticalEvent> GetLogs(System.DateTime day)
        {
            if (day >= this.StartDate && day <= this.EndDate)
            {
                int index = (day - this.StartDate).Days;
                // Passing no worker means the whole day is always processed and cached on the
                // calling thread.
                return this.GetDataForDay(index, null);
            }

            return new List<CriticalEvent>();
        }

        /// <summary>
        /// Precache a days worth of data.
        /// </summary>
        override public void PreCacheDay(System.DateTime day, System.ComponentModel.BackgroundWorker bgw)
        {
            if (day >= this.StartDate && day <= this.EndDate)
            {
                int index = (day - this.StartDate).Days;
                this.GetDataForDay(index, bgw);
            }
        }

        /// <summary>
        /// Gets cached data for day and pre-caches if necessary.
        /// </summary>
        private List<CriticalEvent> GetDataForDay(int dayIndex, System.ComponentModel.BackgroundWorker bgw)
        {
            // The lock on the day (dayIndex) helps:
            //   - Don't have two threads updating the cache simultaneously
            //   - Ensure access to cache variables only occurs if the appropriate thread is running

            lock (this.dayLocks[dayIndex])
            {
                if (this.cachedData[dayIndex] == null)
                {
                    List<CriticalEvent> events = new List<CriticalEvent>();

                    // Store processed data
                    foreach (AlertLog log in this.alertLogs[dayIndex])
                    {
                        // We can only break out if we have a background worker running (we won't always have one)
                        if (bgw == null || !bgw.CancellationPending)
                        {
                            events.Add(new CriticalEvent(log));
                        }
                    }

                    // Store results if we weren't told to cancel
                    if (bgw == null || !bgw.CancellationPending)
                    {
                        // Caches only a complete list; after cancellation the entry stays null for
                        // a later retry.
                        this.cachedData[dayIndex] = events;
                    }
                }
            }

            // The read happens outside the lock and can return null when a background build was
            // cancelled.
            return this.cachedData[dayIndex];
        }

        /// <summary>
        /// Gets a tool tip for a given day index.
        /// </summary>
        override protected JALDALIXHistoryToolTipForm GetHistoryToolTip(int dayIndex)
        {
            return new JALDALIXHistoryToolTipForm(HistoryCategory.CriticalEvents, alertLogs[dayIndex]);
        }

        /// <summary>
        /// Used to find the title to display for this alert type.
        /// </summary>
        public static string GetAlertTitle(AlertType type)
        {
            if (type.operatorEquals(AlertType.APPLICATION_CRASH()))
            {
                return MeldanixLocalization.GetString("alertlog.apperror");
            }
            else if (type.operatorEquals(AlertType.OS_CRASH()))
            {
                return MeldanixLocalization.GetString("alertlog.oscrash");
            }
            else if (type.operatorEquals(AlertType.OS_UNEXPECTED_SHUTDOWN()))
            {
                return MeldanixLocalization.GetString("alertlog.osunexpectedshutdown");
            }
            else
            {
                // Shouldn't happen, but just in case
                return type.toString();
            }
        }

    }
}
