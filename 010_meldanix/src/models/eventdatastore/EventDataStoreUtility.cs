/*
 * Wraps a lazily created EventDataStore, shared by the whole process, with query methods for
 * script logs, alerts, scriptlet results and recent test failures. Every public query runs its
 * body through the shared static ConcurrentLock's DoConcurrently, and SignalShutdown freezes that
 * same lock, so shutdown and queries meet on one object. The store is built on first access
 * through the Store property and then used by all instances of this class, since both fields are
 * static. Results come back either as the store's native lists or copied into .NET lists, and
 * several methods pick the newest log by comparing timestamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using appupdatercommon.CoreLanguage.Data;
using asapi;
using PelviMex.SystemInformation;
using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.models.test;
using DateTime = asapi.DateTime;
using AlertType = asapi.AlertType;
using TestRunInfo = meldanix.models.test.TestRunInfo;

namespace meldanix.models.eventdatastore
{
    public class EventDataStoreUtility
    {

        #region Lock/Freeze stuff

        /// <summary>
        /// Static, so one lock instance guards the queries of every EventDataStoreUtility instance
        /// and is the one SignalShutdown freezes.
        /// </summary>
        private static readonly ConcurrentLock ConcurrentLock = new ConcurrentLock();

        /// <summary>
        /// This will prevent the EventDataStore from being accessed when the app is shutting down.
        /// </summary>
        public static void SignalShutdown()
        {
            // This is the only freeze call in the class, and nothing here reverses it.
            ConcurrentLock.FreezeConcurrentAccess(true);
        }

        #endregion

        //
        // - The EventDataStore is created on first use.
        //
        private static EventDataStore _store;
        /// <summary>
        /// Guards only the creation of _store, not the queries made against it.
        /// </summary>
        private static readonly object DataStoreCreationLock = new object();

        private static EventDataStore Store
        {
            get
            {
                // Fast path: once the store exists, reads skip the lock entirely.
                if (_store != null)
                {
                    return _store;
                }

                lock (DataStoreCreationLock)
                {
                    // Re-checked inside the lock because another thread may have created the store
                    // between the first check and taking the lock; without this check two
                    // EventDataStore instances could be built.
                    if (_store != null)
                    {
                        return _store;
                    }

                    // Assigns and returns in one expression, so the caller gets the same instance
                    // that later reads will see.
                    return (_store = new EventDataStore());
                }
            }
        }

        /// <summary>
        /// Queries scheduled-run script results with default-constructed asapi DateTime values as
        /// both bounds and returns the list's last element, so "most recent" depends on the store's
        /// list order; a null or empty list yields null.
        /// </summary>
        public ScriptLog GetMostRecentScheduledDiagResultLog()
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    ScriptLogList runScanList = Store.scriptResults(new DateTime(), new DateTime(),
                                                                    ApplicationRunType.Scheduled());

                    if (runScanList != null && runScanList.size() > 0)
                    {
                        return runScanList.get(runScanList.size() - 1);
                    }
                    return null;
                });
        }

        public ScriptLog GetMostRecentHardwareScan()
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    // The setting may hold several script names separated by '|'; for example
                    // "a|b" gives two separate queries below, and a setting without '|' gives one
                    // name.
                    string[] scriptNames = AppSetting.DEFAULT_SCRIPT_NAME.StringValue.Split('|');

                    ScriptLog latestScan = null;

                    foreach (string scriptName in scriptNames)
                    {
                        // Asks for at most one result per script name (the last argument), and its
                        // first element becomes that script's candidate.
                        ScriptLogList runScanList = Store.scriptResults(new DateTime(), new DateTime(), ApplicationRunType.All(), scriptName, 1);

                        if (runScanList.size() > 0)
                        {
                            ScriptLog log = runScanList.get(0);

                            // Keeps the candidate with the strictly larger Unix timestamp, so on a
                            // tie the script listed earlier in the setting wins.
                            if (latestScan == null || log.timeStamp().getUnixTimeStamp() > latestScan.timeStamp().getUnixTimeStamp())
                            {
                                latestScan = log;
                            }
                        }
                    }

                    // Null when no script name produced any result.
                    return latestScan;
                });

        }


        /// <summary>
        /// Collects every scan log between fromTime and toTime for each configured script name, in
        /// setting order and then in the store's order for each script, with no sorting across
        /// scripts.
        /// </summary>
        public List<ScriptLog> GetHardwareScans(DateTime fromTime, DateTime toTime)
        {
            return ConcurrentLock.DoConcurrently(() =>
                {
                    List<ScriptLog> result = new List<ScriptLog>();

                    string[] scanScriptNames = AppSetting.DEFAULT_SCRIPT_NAME.StringValue.Split('|');

                    foreach (string scanScriptName in scanScriptNames)
                    {
                        ScriptLogList list = Store.scriptResults(fromTime, toTime, ApplicationRunType.All(), scanScriptName);
                        for (uint i = 0; i < list.size(); i++)
                        {
                            ScriptLog log = list.get(i);
                            // Null entries from the store list are dropped rather than added.
                            if (log != null)
                            {
                                result.Add(log);
                            }
                        }
                    }

                    return result;
                });
        }


        /// <summary>
        /// Same pattern as the scheduled variant but for manual runs: the list's last element is
        /// treated as newest, and a null or empty list gives null.
        /// </summary>
        public ScriptLog GetMostRecentManualDiagResultLog()
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    ScriptLogList runScanList = Store.scriptResults(new DateTime(), new DateTime(),
                                                                    ApplicationRunType.Manual());

                    if (runScanList != null && runScanList.size() > 0)
                    {
                        return runScanList.get(runScanList.size() - 1);
                    }
                    return null;
                });
        }

        /// <summary>
        /// Walks every script result from the parameterless query and folds them through GetLatest,
        /// so the answer is chosen by timestamp rather than by list position; an empty list gives
        /// null.
        /// </summary>
        public ScriptLog GetMostRecentDiagResultLog()
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    ScriptLogList scanList = Store.scriptResults();
                    ScriptLog latestScan = null;
                    for (uint i = 0; i < scanList.size(); i++)
                    {
                        ScriptLog log = scanList.get(i);
                        latestScan = GetLatest(latestScan, log);
                    }

                    return latestScan;
                });
        }

        /// <summary>
        /// Returns whichever of the two logs has the later timestamp, treating null as absent:
        /// (null, x) gives x, (x, null) gives x, and (null, null) gives null. Ties keep latest
        /// because the comparison is strict; if both are at 10:00, the first argument is returned.
        /// </summary>
        private static ScriptLog GetLatest(ScriptLog latest, ScriptLog current)
        {
            if (latest == null)
            {
                return current;
            }
            if (current == null)
            {
                return latest;
            }

            System.DateTime currentDateTime = current.timeStamp().ToSystemDateTime();
            System.DateTime latestDateTime = latest.timeStamp().ToSystemDateTime();
            if (latestDateTime < currentDateTime)
            {
                return current;
            }
            return latest;
        }



        /// <summary>
        /// Returns alerts of the requested type from now minus timeFromNow up to TimeToNow(),
        /// capped at maxNumber entries; with a one-hour span, the window starts one hour before the
        /// local current time.
        /// </summary>
        public AlertLogList GetAlerts(TimeSpan timeFromNow, AlertType alertsToLookFor, uint maxNumber)
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    return Store.alerts(TimeFromNow(timeFromNow), TimeToNow(), alertsToLookFor, maxNumber);
                });
        }


        /// <summary>
        /// Uses the same time window as GetAlerts, filtered by category, status and user name;
        /// maxNumber is converted to uint for the store call.
        /// </summary>
        public ScriptletLogList GetScriptletStatusResults(TimeSpan timeFromNow,
                                                          ScriptletCategory category,
                                                          ScriptletStatus status,
                                                          string userName,
                                                          int maxNumber)
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    return Store.scriptletResults(TimeFromNow(timeFromNow), TimeToNow(), category, status, userName, (uint)maxNumber);
                });
        }



        /// <summary>
        /// Converts both System.DateTime bounds with ToAsapiDateTime before querying, and returns
        /// the store's list unchanged.
        /// </summary>
        public ScriptLogList GetScriptResults(System.DateTime from, System.DateTime to, ApplicationRunType runType,
                                              string scriptName, uint maxNumber)
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    return Store.scriptResults(from.ToAsapiDateTime(), to.ToAsapiDateTime(), runType, scriptName, maxNumber);
                });
        }


        /// <summary>
        /// Subtracts from local time (DateTime.Now), not UTC, before converting; for example, Now
        /// at 12:00 with a 2-hour span gives 10:00.
        /// </summary>
        private static DateTime TimeFromNow(TimeSpan timeFromNow)
        {
            System.DateTime fromDate = System.DateTime.Now.Subtract(timeFromNow);

            return fromDate.ToAsapiDateTime();
        }

        /// <summary>
        /// Returns a default-constructed asapi DateTime as the upper bound; both windowed queries
        /// here pass it unchanged.
        /// </summary>
        private static DateTime TimeToNow()
        {
            return new DateTime();
        }

        /// <summary>
        /// Finds the newest script log that contains at least one test run for the given device
        /// GUID. Every log is scanned, and each matching test run passes its log to GetLatest, so a
        /// log with several matches is compared with itself, which leaves the result unchanged.
        /// </summary>
        public ScriptLog GetMostRecentDiagResultLog(string deviceGuid)
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    ScriptLogList scanList = Store.scriptResults(new DateTime(), new DateTime());
                    ScriptLog latestScan = null;
                    for (uint i = 0; i < scanList.size(); i++)
                    {
                        ScriptLog log = scanList.get(i);


                        for (uint j = 0; j < log.testRunLogCount(); j++)
                        {
                            TestRunLog testRunLog = log.testRunLogAtIndex(j);

                            if (testRunLog.deviceGuid() == deviceGuid)
                            {
                                latestScan = GetLatest(latestScan, log);
                            }
                        }
                    }
                    return latestScan;
                });
        }

        /// <summary>
        /// Gets the recent test run fails in the event data store for the given device.
        /// </summary>
        /// <param name="deviceGuid">The device guid of the device in question.</param>
        /// <returns>A list of ITestRunInfo which includes the recent fails of the device.</returns>
        public IEnumerable<ITestRunInfo> GetMostRecentFail(string deviceGuid)
        {
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    List<ITestRunInfo> result = new List<ITestRunInfo>();

                    // When the device lookup returns null, the method returns an empty list rather
                    // than null.
                    Device dev = asapicsharp.deviceByGuid(deviceGuid);

                    if (dev != null)
                    {
                        TestRunResultLogList recentFails = Store.getRecentFails(dev);

                        for (uint i = 0; i < recentFails.testRunLogCount(); i++)
                        {
                            TestRunLog testRunLog = recentFails.testRunLogAtIndex(i);

                            // Null test run logs are skipped; every other one is wrapped in a
                            // TestRunInfo.
                            if (testRunLog != null)
                            {
                                result.Add(new TestRunInfo(testRunLog));
                            }
                        }
                    }

                    return result;
                });
        }
    }

}
