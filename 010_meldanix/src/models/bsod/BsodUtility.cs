using System;
using System.Collections.Generic;
using System.Linq;
using asapi;
using AlertType = asapi.AlertType;
using meldanix.models.datetime;
using PelviMex.SystemInformation;
using DateTime = System.DateTime;

namespace meldanix.models.bsod
{
    /// <summary>
    /// The blue screens (operating system crashes) the engine logged, one per bug check and driver,
    /// each with its occurrences.
    /// </summary>
    public class BsodUtility
    {
        private static readonly BsodUtility instance = new BsodUtility();
        private readonly object sync = new object();
        private List<IBsod> bsods;

        public static BsodUtility Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The blue screens read last, read now if they never were.
        /// </summary>
        public IEnumerable<IBsod> GetBsods()
        {
            lock (sync)
            {
                if (bsods == null)
                {
                    UpdateBsods();
                }
                return bsods.ToList();
            }
        }

        /// <summary>
        /// Reads the crashes from the event data store again.
        /// </summary>
        public void UpdateBsods()
        {
            var found = new Dictionary<string, Bsod>();
            AlertLogList logs = new EventDataStore().alerts(new asapi.DateTime(), new asapi.DateTime(), asapi.AlertType.OS_CRASH());
            for (uint i = 0; i < logs.size(); i++)
            {
                AlertLog log = logs.get(i);
                string bugCheck = Value(log, "BugCheck") ?? log.key();
                string driver = Value(log, "Driver") ?? log.deviceName();
                var bsod = new Bsod(bugCheck, driver);
                string id = GetBsodId(bsod);
                if (!found.ContainsKey(id))
                {
                    found[id] = bsod;
                }
                found[id].Occurrences.Add(new BsodOccurrence(Value(log, "ReportId") ?? "", DateTimeUtility.ToSystemDateTime(log.timeStamp()))
                {
                    DriverVersion = Value(log, "DriverVersion"),
                    BugCheckParameters = Value(log, "BugCheckParameters"),
                    Device = log.deviceName(),
                    DriverManufacturer = Value(log, "DriverManufacturer")
                });
            }
            lock (sync)
            {
                bsods = found.Values.Cast<IBsod>().ToList();
            }
        }

        /// <summary>
        /// The blue screen's bug check and driver, which tell one blue screen from another.
        /// </summary>
        public static string GetBsodId(IBsod bsod)
        {
            return (bsod.BugCheck ?? "") + " " + (bsod.Driver ?? "");
        }

        private static string Value(AlertLog log, string key)
        {
            for (uint i = 0; i < log.keyValueCount(); i++)
            {
                if (log.keyValueAtIndex(i).key() == key)
                {
                    return log.keyValueAtIndex(i).value();
                }
            }
            return null;
        }

        private class Bsod : IBsod
        {
            public readonly List<IBsodOccurrence> Occurrences = new List<IBsodOccurrence>();

            public Bsod(string bugCheck, string driver)
            {
                BugCheck = bugCheck;
                Driver = driver;
            }

            public string BugCheck { get; private set; }
            public string Driver { get; private set; }

            public IEnumerable<IBsodOccurrence> Occurences
            {
                get { return Occurrences; }
            }

            public IEnumerable<ITask> Tasks
            {
                get { return Enumerable.Empty<ITask>(); }
            }
        }

        private class BsodOccurrence : IBsodOccurrence
        {
            public BsodOccurrence(string reportId, DateTime timestamp)
            {
                ReportId = reportId;
                Timestamp = timestamp;
            }

            public string ReportId { get; private set; }
            public DateTime Timestamp { get; private set; }
            public string DriverVersion { get; set; }
            public string BugCheckParameters { get; set; }
            public string Device { get; set; }
            public string DriverManufacturer { get; set; }
        }
    }
}
