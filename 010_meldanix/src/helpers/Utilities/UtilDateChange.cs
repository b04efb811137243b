/*
 * Notifies registered callbacks when the calendar day changes, whether by reaching midnight or by
 * a change to the system clock. A single lazily created instance arms a one-shot timer for the
 * next midnight and re-arms it after each firing or time change.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using Microsoft.Win32;

using meldanix.helpers.externalinterfaces;
namespace meldanix.helpers.Utilities
{
    public class UtilDateChange
    {
        private static Object locker = new Object();
        private List<ExecuteOperationDelegate> observers = new List<ExecuteOperationDelegate>();
        /// <summary>
        /// The date the timer was last armed for; OnTimeChanged compares against it to tell whether
        /// the day really changed.
        /// </summary>
        private DateTime today = DateTime.Today;

        private static UtilDateChange instance = null;

        private UtilDateChange()
        {
            SystemEvents.TimeChanged += new EventHandler(OnTimeChanged);
            InitializeTimer();
        }

        private System.Timers.Timer timer;

        public static UtilDateChange Instance
        {
            get
            {
                // The lock ensures that concurrent first calls create only one instance.
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new UtilDateChange();
                    }
                }
                return instance;
            }
        }

        public void ObserveDateChange(ExecuteOperationDelegate onChange)
        {
            // Null callbacks are ignored; adding the same callback twice makes it run twice per
            // change.
            if (onChange != null)
            {
                lock (observers)
                {
                    observers.Add(onChange);
                }
            }
        }

        private void InitializeTimer()
        {
            lock (observers)
            {
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                }
                today = DateTime.Today;
                // The interval is the time left until the next midnight: at 22:30 it is 1.5 hours,
                // or 5,400,000 ms. With AutoReset off, the timer fires once.
                timer = new System.Timers.Timer((DateTime.Today.AddDays(1) - DateTime.Now).TotalMilliseconds);
                timer.AutoReset = false;
                timer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
                timer.Start();
            }
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            ExecuteObservers();
            // Observers run before the timer is re-armed for the following midnight.
            InitializeTimer();
        }

        private void OnTimeChanged(object sender, EventArgs e)
        {
            if (DateTime.Today != today)
            {
                ExecuteObservers();
            }
            // The timer is re-armed even when the day is unchanged, because a clock change alters
            // the time left until midnight.
            InitializeTimer();
        }

        private void ExecuteObservers()
        {
            // copy the list in case anything tries to de-register.
            List<ExecuteOperationDelegate> copy = new List<ExecuteOperationDelegate>();
            lock (observers)
            {
                observers.ForEach(f => copy.Add(f));
            }

            // Callbacks run outside the lock, on the thread that raised the timer or time-change
            // event.
            copy.ForEach(f => f());
        }
    }
}
