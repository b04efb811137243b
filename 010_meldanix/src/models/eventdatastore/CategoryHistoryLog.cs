using System;
using System.Collections.Generic;
using asapi;
using log4net;
using meldanix.models.datetime;
using System.ComponentModel;
using meldanix.views.custom.controls.carecenter;
using DateTime = System.DateTime;

namespace meldanix.models.eventdatastore
{
  /// <summary>
  /// Holds one day state and one tooltip slot per calendar day between StartDate and EndDate, which
  /// subclasses fill from the event data store.
  /// </summary>
  public abstract class CategoryHistoryLog
  {
    public DateTime StartDate { get; private set; }
    public DateTime EndDate { get; private set; }

    /// <summary>
    /// These lists are indexed by the number of days since StartDate, so they must stay the same
    /// length.
    /// </summary>
    protected List<DayState> dayStates;
    protected List<JALDALIXHistoryToolTipForm> toolTips;
    protected List<Object> dayLocks;
    
    /// <summary>
    /// This is what will actually update the logs for a particular category log class.
    /// </summary>
    /// <param name="eventDataStore">The event data store from which to pull the data from.</param>
    /// <param name="startDate">The start date for the events to pull from.</param>
    /// <param name="endDate">The end date for the events to pull from.</param>
    /// <returns>True if a new eventlogs were found. False if none were found.</returns>
    protected abstract bool UpdateLogsImp(EventDataStore eventDataStore, asapi.DateTime startDate, asapi.DateTime endDate);

    protected string localizedName;
    public string LocalizedName { get { return localizedName; } }
    
    public CategoryHistoryLog(string localizedName)
    {
      // Until UpdateLogs runs, the range starts tomorrow, so lookups for today or earlier fall
      // outside it and report Clear or null.
      this.StartDate = this.EndDate = DateTime.Today.AddDays(1);
      this.dayStates = new List<DayState>();
      this.toolTips = new List<JALDALIXHistoryToolTipForm>();
      this.dayLocks = new List<object>();
      this.localizedName = localizedName;
    }

    /// <summary>
    /// Pulls all the logs from the event log from the startDate up until and including the endTime.
    /// </summary>
    /// <param name="eventDataStore">The event data store to pull logs from.</param>
    /// <param name="startDate">When to start pulling events</param>
    /// <param name="endDate">When to stop pulling events.</param>
    public void UpdateLogs(EventDataStore eventDataStore, DateTime startDate, DateTime endDate)
    {
      // The lists are emptied before the rebuild so that the indexes line up with the new
      // StartDate.
      this.dayStates.Clear();
      this.toolTips.Clear();
      // Gives subclasses a chance to drop their own per-day data before the empty days are added
      // again.
      this.ClearLogs();

      this.StartDate = startDate;
      this.EndDate = endDate;

      // One slot per calendar day, end day included: a start on the 1st at 10:00 and an end on the
      // 3rd at 08:00 give three slots.
      for (DateTime day = this.StartDate.Date; day.Date <= endDate.Date; day = day.AddDays(1))
      {
        this.dayStates.Add(DayState.Clear);
        this.toolTips.Add(null);
        this.dayLocks.Add(new object());
        // Subclasses add a matching empty per-day entry here, in the same order as the slots.
        this.AddEmptyLogsForDay();
      }

      // This runs only after every slot exists, so the implementation can write to any day index
      // in the range.
      this.UpdateLogsImp(eventDataStore, DateTimeUtility.ToAsapiDateTime(this.StartDate), DateTimeUtility.ToAsapiDateTime(endDate));

      // Tooltips are built only for days that left the Clear state; Clear days keep a null
      // tooltip.
      for (int x = 0; x < this.dayStates.Count; x++)
      {
        if (this.dayStates[x] != DayState.Clear)
        {
          this.toolTips[x] = this.GetHistoryToolTip(x);
        }
      }
    }

    /// <summary>
    /// Updates today's logs only.
    /// </summary>
    /// <param name="eventDataStore">The event data store to pull logs from.</param>
    /// <param name="startTime">Starting time to get logs from.</param>
    /// <param name="endTime">Ending time to get logs from.</param>
    /// <returns>True if new logs were found.</returns>
    public bool UpdateTodaysLogs(EventDataStore eventDataStore, DateTime startTime, DateTime endTime)
    {
      // Moves only the end time; the slot lists are not resized, so this relies on today already
      // having a slot.
      this.EndDate = endTime;

      bool retVal = this.UpdateLogsImp(eventDataStore, DateTimeUtility.ToAsapiDateTime(startTime), DateTimeUtility.ToAsapiDateTime(endTime));
      if (retVal == true)
      {
        // Only the last slot, meaning today, gets a rebuilt tooltip when new events arrive.
        int index = this.toolTips.Count - 1;
        this.toolTips[index] = this.GetHistoryToolTip(index);
      }

      return retVal;
    }

    public DayState GetDayState(DateTime day)
    {
      // Dates outside the range report Clear instead of indexing the list.
      if (day.Date < this.StartDate.Date || day.Date > this.EndDate.Date)
      {
        return DayState.Clear;
      }

      // With StartDate at midnight on the 1st, a day on the 3rd maps to index 2.
      int index = (day.Date - this.StartDate.Date).Days;
      return this.dayStates[index];
    }

    public JALDALIXHistoryToolTipForm GetToolTip(DateTime day)
    {
      // Dates outside the range return null.
      if (day.Date < this.StartDate.Date || day.Date > this.EndDate.Date)
      {
        return null;
      }

      int index = (day.Date - this.StartDate.Date).Days;
      return toolTips[index];
    }

    /// <summary>
    /// Subclasses warm their data for one day and may report progress through the background
    /// worker.
    /// </summary>
    public abstract void PreCacheDay(DateTime day, System.ComponentModel.BackgroundWorker bgw);

    protected virtual void ClearLogs() { }
    protected virtual void AddEmptyLogsForDay() { }
    protected virtual JALDALIXHistoryToolTipForm GetHistoryToolTip(int dayIndex) { return new JALDALIXHistoryToolTipForm(); }
  }
}
