using System;
using System.Collections.Generic;
using System.IO;
using PelviMex.AddOn;

namespace PelviMex
{
    /// <summary>
    /// Data submitted for tracking, with the time it was submitted.
    /// </summary>
    public class TimeStampedData
    {
        public TimeStampedData(object data)
        {
            this.Data = data;
            this.TimeStamp = DateTime.UtcNow;
        }

        public object Data { get; private set; }

        public DateTime TimeStamp { get; private set; }
    }
}

namespace PelviMex.Loader
{
    /// <summary>
    /// A true/false state whose changes are announced.
    /// </summary>
    public class StateMachine
    {
        private bool state;

        public bool State
        {
            get { return this.state; }
            set
            {
                this.state = value;
                Action onStateChanged = this.OnStateChanged;
                if (onStateChanged != null)
                {
                    onStateChanged();
                }
            }
        }

        public event Action OnStateChanged;
    }

    /// <summary>
    /// The program-wide states others watch.
    /// </summary>
    public class StateManager
    {
        public StateManager()
        {
            this.ScriptRunningStateMachine = new StateMachine();
        }

        /// <summary>
        /// True while a script runs.
        /// </summary>
        public StateMachine ScriptRunningStateMachine { get; private set; }

        public IApplicationManager SupportAssistAgentManager
        {
            get { return new PelviMex.State.SupportAssistAgentManager(); }
        }
    }

    /// <summary>
    /// Hands data submitted anywhere in the program (actions, settings changes, clicks) to the
    /// collators subscribed to DataCollated; data submitted before any subscribes is kept for them.
    /// </summary>
    public class DataRedistributor
    {
        private readonly List<TimeStampedData> pending = new List<TimeStampedData>();
        private Action<IEnumerable<TimeStampedData>> dataCollated;

        public event Action<IEnumerable<TimeStampedData>> DataCollated
        {
            add
            {
                List<TimeStampedData> kept;
                lock (this.pending)
                {
                    this.dataCollated += value;
                    kept = new List<TimeStampedData>(this.pending);
                    this.pending.Clear();
                }
                if (kept.Count > 0)
                {
                    value(kept);
                }
            }
            remove
            {
                lock (this.pending)
                {
                    this.dataCollated -= value;
                }
            }
        }

        public void SubmitData(object data)
        {
            TimeStampedData timeStamped = new TimeStampedData(data);
            Action<IEnumerable<TimeStampedData>> collated;
            lock (this.pending)
            {
                collated = this.dataCollated;
                if (collated == null)
                {
                    this.pending.Add(timeStamped);
                    return;
                }
            }
            collated(new TimeStampedData[] { timeStamped });
        }
    }

    /// <summary>
    /// Keeps a copy of the system information cache after each enumeration.
    /// </summary>
    public class CacheArchiveAgent
    {
        public void PerformBackup()
        {
            string cache = Core.Instance.Application.DataDirectory + @"cachedata.bin";
            if (File.Exists(cache))
            {
                File.Copy(cache, cache + ".bak", true);
            }
        }
    }

    /// <summary>
    /// The test failures a script run has reported so far; cleared when a script starts.
    /// </summary>
    public class TestFailureNotifier
    {
        private readonly List<string> failures = new List<string>();

        public void Clear()
        {
            lock (this.failures)
            {
                this.failures.Clear();
            }
        }
    }

    /// <summary>
    /// The navigation links the add-ons publish, by add-on and location.
    /// </summary>
    public class NavigationLinksRegistry
    {
        private readonly List<IViewNavigationLinks> links = new List<IViewNavigationLinks>();

        public void Register(IViewNavigationLinks viewNavigationLinks)
        {
            lock (this.links)
            {
                this.links.Add(viewNavigationLinks);
            }
        }

        public IViewNavigationLinks FindByTypeAndAddonId(IProcessUniqueIdentification addOnId, IViewNavigationLinksLocationType locationType)
        {
            lock (this.links)
            {
                return this.links.Find(l => l.LocationType == locationType && l.AddOn.GetProcessUniqueId() == addOnId.Id);
            }
        }
    }
}
