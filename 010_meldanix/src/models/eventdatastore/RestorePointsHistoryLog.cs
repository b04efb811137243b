/*
 * Keeps a per-day record of system restore points for the history view and keeps it current as
 * restore point devices appear and disappear. The restoreLogs list holds one list per day, indexed
 * by whole days since StartDate, matching the index of the base class's dayStates and toolTips.
 * UpdateLogsImp fills it by walking every device with the SystemRestorePoint capability. A nested
 * observer turns device enumeration callbacks into add and remove events, and the log handles
 * those one point at a time. Each handled change is applied through MainController.Instance.Invoke
 * and then raised again with the day index and whether the day's state changed.
 */
using System.Collections.Generic;
using asapi;
using meldanix.controllers;
using meldanix.models.scriptlet;
using meldanix.tonopah;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.models.eventdatastore
{
    public class RestorePointsHistoryLog : CategoryHistoryLog
    {
        /// <summary>
        /// One list of restore points per shown day, with index 0 for StartDate. Lists are appended
        /// by AddEmptyLogsForDay and dropped together by ClearLogs, so a day index can be used only
        /// after its list has been added.
        /// </summary>
        private readonly List<List<SystemRestorePoint>> restoreLogs;
        private readonly RestorePointDeviceObserver observer;

        /// <summary>
        /// Raised after a point is added to a shown day, carrying the day index and whether that
        /// day's state changed.
        /// </summary>
        public event RestorePointEventHandler RestorePointAdded;
        public event RestorePointEventHandler RestorePointRemoved;

        public class SystemRestorePoint
        {
            public readonly System.DateTime Time;
            public readonly string Description;

            public SystemRestorePoint(System.DateTime time, string description)
            {
                this.Time = time;
                this.Description = description;
            }

            /// <summary>
            /// Two points are equal when both time and description match. This lets List.Contains
            /// and List.Remove find a stored point from a newly built one with the same values.
            /// Objects of other types fall back to object.Equals.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (obj is SystemRestorePoint)
                {
                    SystemRestorePoint restorePoint = obj as SystemRestorePoint;
                    return restorePoint.Time == this.Time && restorePoint.Description == this.Description;
                }
                return base.Equals(obj);
            }
        }

        public delegate void RestorePointEventHandler(object sender, RestorePointEventArgs e);
        /// <summary>
        /// The single-argument constructor, used by the observer, leaves UpdatedDayState false and
        /// DayIndex 0; only the log's own events fill them.
        /// </summary>
        public class RestorePointEventArgs : System.EventArgs
        {
            public readonly SystemRestorePoint RestorePoint;
            public readonly bool UpdatedDayState;
            public readonly int DayIndex;

            public RestorePointEventArgs(SystemRestorePoint restorePoint)
            {
                this.RestorePoint = restorePoint;
            }

            public RestorePointEventArgs(SystemRestorePoint restorePoint, bool updatedDayState, int dayIndex)
            {
                this.RestorePoint = restorePoint;
                this.UpdatedDayState = updatedDayState;
                this.DayIndex = dayIndex;
            }
        }

        /// <summary>
        /// Registers itself for device enumeration callbacks when constructed and unregisters on
        /// Dispose. While scriptlet evaluations are enabled, each callback for a device with the
        /// SystemRestorePoint capability is turned into a SystemRestorePoint and raised as
        /// RestorePointAdded or RestorePointRemoved.
        /// </summary>
        public class RestorePointDeviceObserver : EnumerationObserver, System.IDisposable
        {
            public event RestorePointEventHandler RestorePointAdded;
            public event RestorePointEventHandler RestorePointRemoved;

            public RestorePointDeviceObserver()
                : base()
            {
                asapicsharp.registerEnumerationObserver(this);
            }

            private void OnRestorePointRemoved(DeviceProperty creationTime, DeviceProperty description)
            {
                // No event is raised when either property is missing or nothing is subscribed. The
                // creation time string is parsed with DateTime.Parse, which uses the current
                // culture.
                if (creationTime != null && description != null && this.RestorePointRemoved != null)
                {
                    System.DateTime time = System.DateTime.Parse(creationTime.value().toString());
                    this.RestorePointRemoved(this, new RestorePointEventArgs(new SystemRestorePoint(time, description.value().toString())));
                }
            }

            private void OnRestorePointAdded(DeviceProperty creationTime, DeviceProperty description)
            {
                if (creationTime != null && description != null && this.RestorePointAdded != null)
                {
                    System.DateTime time = System.DateTime.Parse(creationTime.value().toString());
                    this.RestorePointAdded(this, new RestorePointEventArgs(new SystemRestorePoint(time, description.value().toString())));
                }
            }

            /// <summary>
            /// Reads the same two properties as handleNewDevice, so the resulting point equals the
            /// one recorded for that device when the values are unchanged.
            /// </summary>
            public override void handleDeviceAboutToBeRemoved(Device device)
            {
                if (ScriptletController.AreScriptletEvaluationsEnabled() &&
                    device.capabilities().isCapable(DeviceCapability.SystemRestorePoint()))
                {
                    OnRestorePointRemoved(device.property("SystemRestorePoint_CreationTime"), device.property("SystemRestorePoint_Description"));
                }
            }

            public override void handleNewDevice(Device device)
            {
                if (ScriptletController.AreScriptletEvaluationsEnabled() &&
                    device.capabilities().isCapable(DeviceCapability.SystemRestorePoint()))
                {
                    OnRestorePointAdded(device.property("SystemRestorePoint_CreationTime"), device.property("SystemRestorePoint_Description"));
                }
            }

            void System.IDisposable.Dispose()
            {
                asapicsharp.unregisterEnumerationObserver(this);
            }
        }

        public RestorePointsHistoryLog(string localizedName)
            : base(localizedName)
        {
            this.restoreLogs = new List<List<SystemRestorePoint>>();
            this.observer = new RestorePointDeviceObserver();
            // Notifications that arrive between registration in the observer's constructor and
            // these lines find no subscriber and are dropped by the observer's null check.
            this.observer.RestorePointAdded += new RestorePointEventHandler(restorePointAdded);
            this.observer.RestorePointRemoved += new RestorePointEventHandler(restorePointRemoved);
        }

        private void restorePointRemoved(object sender, RestorePointEventArgs e)
        {
            // Points outside the shown range are ignored. dayIndex counts whole days from
            // StartDate: with StartDate at midnight on day 1 and a point at 14:00 on day 3, the
            // span is 2 days 14 hours, and Days gives 2.
            if (e.RestorePoint.Time.Date >= StartDate && e.RestorePoint.Time.Date <= EndDate)
            {
                int dayIndex = (e.RestorePoint.Time - StartDate).Days;
                // The membership test runs here, but the removal itself runs inside the delegate
                // handed to MainController.Instance.Invoke, together with the day state and
                // tooltip updates.
                if (this.restoreLogs[dayIndex].Contains(e.RestorePoint))
                {
                    MainController.Instance.Invoke(delegate()
                    {
                        this.restoreLogs[dayIndex].Remove(e.RestorePoint);
                        bool dayStateUpdated = false;
                        // Removing the last point of a day returns the day to Clear with no
                        // tooltip, and only then is dayStateUpdated true. Otherwise the tooltip is
                        // rebuilt from the remaining points.
                        if (this.restoreLogs[dayIndex].Count == 0)
                        {
                            this.dayStates[dayIndex] = DayState.Clear;
                            this.toolTips[dayIndex] = null;
                            dayStateUpdated = true;
                        }
                        else
                        {
                            this.toolTips[dayIndex] = GetHistoryToolTip(dayIndex);
                        }
                        OnRestorePointRemoved(e.RestorePoint, dayStateUpdated, dayIndex);
                    });
                }
            }
        }

        private void restorePointAdded(object sender, RestorePointEventArgs e)
        {
            if (e.RestorePoint.Time.Date >= StartDate && e.RestorePoint.Time.Date <= EndDate)
            {
                int dayIndex = (e.RestorePoint.Time - StartDate).Days;
                // A point already recorded for this day, by UpdateLogsImp or by an earlier event,
                // is not added twice.
                if (!this.restoreLogs[dayIndex].Contains(e.RestorePoint))
                {
                    MainController.Instance.Invoke(delegate()
                    {
                        this.dayStates[dayIndex] = DayState.Information;
                        this.restoreLogs[dayIndex].Add(e.RestorePoint);
                        this.toolTips[dayIndex] = GetHistoryToolTip(dayIndex);
                        // dayStateUpdated is true only when this is the day's first point, because
                        // a Count of 1 means the list was empty before the add.
                        OnRestorePointAdded(e.RestorePoint, this.restoreLogs[dayIndex].Count == 1, dayIndex);
                    });
                }
            }
        }

        private void OnRestorePointRemoved(SystemRestorePoint restorePoint, bool dayStateUpdated, int dayIndex)
        {
            if (this.RestorePointRemoved != null)
            {
                this.RestorePointRemoved(this, new RestorePointEventArgs(restorePoint, dayStateUpdated, dayIndex));
            }
        }

        private void OnRestorePointAdded(SystemRestorePoint restorePoint, bool dayStateUpdated, int dayIndex)
        {
            if (this.RestorePointAdded != null)
            {
                this.RestorePointAdded(this, new RestorePointEventArgs(restorePoint, dayStateUpdated, dayIndex));
            }
        }

        protected override void ClearLogs()
        {
            this.restoreLogs.Clear();
        }

        protected override void AddEmptyLogsForDay()
        {
            this.restoreLogs.Add(new List<SystemRestorePoint>());
        }

        /// <summary>
        /// Walks every device with the SystemRestorePoint capability, with iterationID as the
        /// enumeration cursor, until iterateDevices returns null. Returns true only if at least one
        /// new point was added to a shown day.
        /// </summary>
        protected override bool UpdateLogsImp(EventDataStore eventDataStore, DateTime startDate, DateTime endDate)
        {
            uint iterationID = 0;
            Device device = null;
            bool dayStateUpdated = false;
            while ((device = asapicsharp.iterateDevices(ref iterationID, DeviceCapability.SystemRestorePoint())) != null)
            {
                DeviceProperty creationTime = device.property("SystemRestorePoint_CreationTime");
                DeviceProperty description = device.property("SystemRestorePoint_Description");
                if (creationTime != null && description != null)
                {
                    System.DateTime time = System.DateTime.Parse(creationTime.value().toString());
                    // Like the event handlers, this compares the date part with StartDate and
                    // EndDate, so any point on the last shown day is kept.
                    if (time.Date >= StartDate && time.Date <= EndDate)
                    {
                        int dayIndex = (time - StartDate).Days;

                        SystemRestorePoint restorePoint = new SystemRestorePoint(time, description.value().toString());
                        if (!this.restoreLogs[dayIndex].Contains(restorePoint))
                        {
                            this.restoreLogs[dayIndex].Add(restorePoint);
                            dayStateUpdated = true;
                        }
                        // Set even when the point was already present, so after the walk every day
                        // holding a point in range reads Information.
                        this.dayStates[dayIndex] = DayState.Information;
                    }
                }
            }
            return dayStateUpdated;
        }

        /// <summary>
        /// Unlike the handlers, this compares day with StartDate and EndDate as given, not by its
        /// date part. In range, it returns the stored list itself, so changes made by the caller
        /// alter the log. Out of range, it returns a new empty list.
        /// </summary>
        public List<SystemRestorePoint> GetLogs(System.DateTime day)
        {
            if (day >= StartDate && day <= EndDate)
                return this.restoreLogs[(day - StartDate).Days];
            else
                return new List<SystemRestorePoint>();
        }

        public override void PreCacheDay(System.DateTime day, System.ComponentModel.BackgroundWorker bgw)
        {
            // no icons for this category of log in the Home page
        }

        /// <summary>
        /// Builds the tooltip from the day's current list, so it has to be called after that list
        /// is updated, as the add and remove handlers do.
        /// </summary>
        protected override JALDALIXHistoryToolTipForm GetHistoryToolTip(int dayIndex)
        {
            return new JALDALIXHistoryToolTipForm(HistoryCategory.RestorePoints, this.restoreLogs[dayIndex]);
        }
    }
}
