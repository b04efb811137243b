/*
 * Gives a view of the most recent scan that accounts for a later user cancel of the scan dialog.
 * LastHardwareCheckInfo reads the newest hardware scan or diagnostic result log from the event
 * data store. It compares that scan with the cancel time kept in the core data store. The result
 * is a HardwareScanInfo built from the log, or a placeholder carrying the cancel time.
 * HardwareScanInfo copies each test run log into a TestRunInfo, and each of those copies its event
 * logs into TestRunEvent objects. The optional onReload callback is tied to the end of any script
 * whose name matches the default script pattern.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using asapi;
using DateTime = System.DateTime;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.datetime;
using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;
using meldanix.models.properties;
using meldanix.models.script;
using PelviMex;
using PelviMex.SystemInformation;
using PelviMex.Utilities.Numeric;
using PelviMex.Utilities.Test;

namespace meldanix.models.test
{
    /// <summary>
    /// This class holds the information of the last hardware check that we ran.
    /// This is needed to render the time primarily
    /// </summary>
    public class LastHardwareCheckInfo
    {
        /// <summary>
        /// The getter and setter of TimeOfLastDialogCancel both use this data store key, so
        /// changing it leaves earlier stored cancel times unread.
        /// </summary>
        const string LastCancelTimeKey = "HardwareScan.LastCancelFromDialog";

        // Log for this class
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof (LastHardwareCheckInfo));

        // Method to get the last hardware check results
        public static IHardwareScanInfo GetLastScanObject (ExecuteOperationDelegate onReload)
        {
            try
            {
                // The setting is used as a regular expression below, so regex metacharacters in it
                // take effect when script names are matched.
                var scriptNamePattern = AppSetting.DEFAULT_SCRIPT_NAME.StringValue;

                if (Log.IsDebugEnabled)
                {
                    Log.Debug("Attempting to get the last run of the script: " + scriptNamePattern);
                }

                if (null != onReload)
                {
                    // The observer is registered under the callback's method name, and the lambda
                    // ignores the finished script it receives and just calls onReload.
                    ScriptFinishedObserver.AddFixedObserver(onReload.Method.Name,
                                                            new Regex(scriptNamePattern),
                                                            (s) => { onReload(); });
                }

                var lastScan = MainController.Instance.EventDataStoreUtility.GetMostRecentHardwareScan();

                // When no cancel was ever stored this is the minimum UTC time, which every real
                // scan timestamp beats in the comparison below.
                var lastCancelTime = TimeOfLastDialogCancel;

                if(Log.IsDebugEnabled && !DateTimeUtility.IsMinDateTime(lastCancelTime))
                {
                    Log.Debug("Time of the last dialog cancel: " + lastCancelTime.ToLocalTime());
                }

                if (null != lastScan)
                {
                    Log.Debug("Found the last scan.");
                    var hardwareScan = new HardwareScanInfo(lastScan);

                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Time of the last scan: " + hardwareScan.TimeStamp.ToLocalTime());
                    }
                    
                    // For example, a scan at 10:00 and a cancel at 10:30 give a placeholder
                    // stamped 10:30 with result USER ABORTED and empty result and test run lists,
                    // hiding the older scan.
                    if (hardwareScan.TimeStamp < lastCancelTime)
                    {
                        Log.Debug("The dialog has been canceled since the last run.");
                        return new HardwareScanInfo(lastCancelTime);
                    }
                    return hardwareScan;
                }
                // With no scan at all, null comes back only when no cancel is recorded either;
                // otherwise the cancel placeholder is returned.
                return DateTimeUtility.IsMinDateTime(lastCancelTime) ? null : new HardwareScanInfo(lastCancelTime);
            }
            catch (Exception e)
            {
                Log.Error("GetLastScanObject failed: " + e);
                // Any exception, whether from the data store, the regex or the log parsing, ends
                // up as null, the same value as having nothing recorded.
                return null;
            }
        }

        /// <summary>
        /// Same decision as GetLastScanObject, but it starts from the newest diagnostic result log
        /// instead of the newest hardware scan and registers no reload observer.
        /// </summary>
        public static IHardwareScanInfo GetMostRecentScan()
        {
            try
            {
                var lastScan = MainController.Instance.EventDataStoreUtility.GetMostRecentDiagResultLog();

                var lastCancelTime = TimeOfLastDialogCancel;

                if (Log.IsDebugEnabled && !DateTimeUtility.IsMinDateTime(lastCancelTime))
                {
                    Log.Debug("Time of the last dialog cancel: " + lastCancelTime.ToLocalTime());
                }

                if (null != lastScan)
                {
                    Log.Debug("Found the last scan.");
                    var hardwareScan = new HardwareScanInfo(lastScan);

                    if (Log.IsDebugEnabled)
                    {
                        Log.Debug("Time of the last scan: " + hardwareScan.TimeStamp.ToLocalTime());
                    }

                    if (hardwareScan.TimeStamp < lastCancelTime)
                    {
                        Log.Debug("The dialog has been canceled since the last run.");
                        return new HardwareScanInfo(lastCancelTime);
                    }
                    return hardwareScan;
                }
                return DateTimeUtility.IsMinDateTime(lastCancelTime) ? null : new HardwareScanInfo(lastCancelTime);
            }
            catch (Exception e)
            {
                Log.Error("GetLastScanObject failed: " + e);
                return null;
            }
        }

        public static DateTime TimeOfLastDialogCancel
        {
            get
            {
                var lastCancelTimeString = MainController.Instance.Core.DataStore.GetValue(LastCancelTimeKey);
                DateTime lastCancelTime;
                // A missing or unparseable stored string falls through to the minimum UTC time,
                // which callers treat as never cancelled.
                if (DateTimeParser.TryParseDateWithUSCulture(lastCancelTimeString, out lastCancelTime))
                {
                    return lastCancelTime;
                }
                return DateTimeUtility.GetMinUtcDateTime();
            }
            // The value is written with en-US formatting so that the US-culture parse in the
            // getter can read it back. This general format drops fractions of a second, so the
            // stored cancel time is truncated to whole seconds.
            set { MainController.Instance.Core.DataStore.WriteValue(LastCancelTimeKey, value.ToString(new CultureInfo("en-US"))); }
        }

        /// <summary>
        /// Performs calculation for getting the UTC time of the last scan
        /// </summary>
        /// <param name="onReload">The method to call back once the script is finished</param>
        /// <returns></returns>
        public static DateTime GetTimeOfLastScan(ExecuteOperationDelegate onReload)
        {
            if (null != onReload)
            {
                // Unlike GetLastScanObject, the observer name here is fixed rather than taken from
                // the callback's method name.
                ScriptFinishedObserver.AddFixedObserver("getTimeOfLastScan",
                                                        new Regex(AppSetting.DEFAULT_SCRIPT_NAME.StringValue),
                                                        (s) => { onReload(); });
            }

            var ret = MainController.Instance.EventDataStoreUtility.GetMostRecentHardwareScan();
            if (null != ret)
            {
                var time = ret.timeStamp();
                return AsapiDateTimeUtility.ToSystemDateTime(time);
            }
            // The minimum UTC time stands for no recorded scan, matching what
            // TimeOfLastDialogCancel returns when nothing is stored.
            return DateTimeUtility.GetMinUtcDateTime();
        }
    }

    public class HardwareScanInfo : IHardwareScanInfo
    {
        /// <summary>
        /// Builds the full view from a script log, converting its timestamp to a system DateTime
        /// and copying the overall result as text.
        /// </summary>
        public HardwareScanInfo(ScriptLog result)
        {
            TimeStamp = AsapiDateTimeUtility.ToSystemDateTime(result.timeStamp());
            Results = CalculateScriptTestResultList(result);
            OverallResult = result.result().toString();
            TestRuns = GetTestRuns(result);
            ScanName = result.name();
        }

        /// <summary>
        /// Placeholder used when a dialog cancel is newer than any scan. It has no test runs or
        /// results and no scan name, and its overall result is USER ABORTED.
        /// </summary>
        public HardwareScanInfo(DateTime timestamp)
        {
            TimeStamp = timestamp;
            Results = new System.Collections.Generic.List<string>();
            TestRuns = new System.Collections.Generic.List<ITestRunInfo>();
            OverallResult = "USER ABORTED";
            ScanName = null;
        }

        public DateTime TimeStamp { get; set; }
        public long UnixTimeStamp { get; set; }
        public string OverallResult { get; set; }
        public System.Collections.Generic.IEnumerable<string> Results { get; private set; }
        public System.Collections.Generic.IEnumerable<ITestRunInfo> TestRuns { get; private set; }
        public string ScanName { get; private set; }

        /// <summary>
        /// Gathers the result text of each test run log in index order. If there are none, the
        /// script's own result is used instead, so the list handed to GetMostCriticalTestResults is
        /// never empty. For example, a log with zero test runs and overall result PASS passes a
        /// list holding only PASS.
        /// </summary>
        public static System.Collections.Generic.List<string> CalculateScriptTestResultList(ScriptLog script)
        {
            var results = new System.Collections.Generic.List<string>();
            for (uint i = 0; i < script.testRunLogCount(); i++)
            {
                results.Add(script.testRunLogAtIndex(i).result().toString());
            }

            if (results.Count == 0)
            {
                results.Add(script.result().toString());
            }

            return TestResults.GetMostCriticalTestResults(results);
        }

        /// <summary>
        /// Produces one TestRunInfo per test run log, in the same order as the log.
        /// </summary>
        static System.Collections.Generic.IEnumerable<ITestRunInfo> GetTestRuns(ScriptLog script)
        {
            var list = new System.Collections.Generic.List<ITestRunInfo>();
            for (uint i = 0; i < script.testRunLogCount(); i++)
            {
                list.Add(new TestRunInfo(script.testRunLogAtIndex(i)));
            }
            return list;
        }
    }

    public class TestRunInfo : ITestRunInfo
    {
        public TestRunInfo(TestRunLog testRunLog)
        {
            Result = testRunLog.result().toString();
            DeviceType = testRunLog.deviceType().toString();
            LocalizedDeviceType = testRunLog.deviceType().localizedDescription();
            DeviceName = testRunLog.deviceName();
            TimeStamp = AsapiDateTimeUtility.ToSystemDateTime(testRunLog.timeStamp());
            // The numeric error code becomes text, while the test id is converted to a 32-bit
            // integer.
            ErrorCode = Convert.ToString(testRunLog.errorCode());
            Id = Convert.ToInt32(testRunLog.testId());
            TestName = testRunLog.testName();
            TestGuid = testRunLog.testGuid();
            // Each event log of the test run becomes a TestRunEvent, kept in index order and
            // exposed through the read-only Events sequence.
            for (uint i = 0; i < testRunLog.testRunEventLogCount(); i++)
            {
                events.Add(new TestRunEvent(testRunLog.testRunEventLogAtIndex(i)));
            }
        }

        public string Result { get; private set; }
        public string DeviceType { get; private set; }
        public string LocalizedDeviceType { get; private set; }
        public string DeviceName { get; private set; }
        public DateTime TimeStamp { get; private set; }

        private readonly System.Collections.Generic.List<ITestRunEvent> events = new System.Collections.Generic.List<ITestRunEvent>();

        public System.Collections.Generic.IEnumerable<ITestRunEvent> Events
        {
            get { return events; }
        }

        public string ErrorCode { get; private set; }
        public int Id { get; private set; }
        public string TestName { get; private set; }
        public string TestGuid { get; private set; }
    }

    public class TestRunEvent : ITestRunEvent, ILabeled
    {
        readonly System.Collections.Generic.List<ITestRunTip> tips = new System.Collections.Generic.List<ITestRunTip>();

        /// <summary>
        /// The event message becomes the Label, and the numeric event code is stored as text, as
        /// TestRunInfo does for its error code.
        /// </summary>
        public TestRunEvent(TestRunEventLog eventLog)
        {
            TimeStamp = AsapiDateTimeUtility.ToSystemDateTime(eventLog.timeStamp());
            Label = eventLog.message();
            EventCode = Convert.ToString(eventLog.eventCode());
        }

        public DateTime TimeStamp { get; private set; }
        public string EventCode { get; private set; }
        public System.Collections.Generic.IEnumerable<ITestRunTip> Tips { get { return tips; } }
        public string Label { get; private set; }
    }
}
