// Stand-in for the native engine's event data store (not this program's code): every script run,
// alert, scriptlet result and profiler change is kept as XML in events.xml under the data store
// directory, and the history queries read it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace asapi
{
    public class DateTime
    {
        private readonly long unix;

        /// <summary>An unset time (0); as a query bound it means no bound.</summary>
        public DateTime() {}

        public DateTime(long unixTimeStamp)
        {
            unix = unixTimeStamp;
        }

        internal static DateTime Now
        {
            get { return new DateTime((long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds); }
        }

        public static DateTime getCurrentDateTime() { return Now; }
        public long getUnixTimeStamp() { return unix; }

        public string dateTimeStampString()
        {
            return new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unix).ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }
    }

    public class ApplicationRunType
    {
        internal readonly string Name;

        private ApplicationRunType(string name)
        {
            Name = name;
        }

        public static ApplicationRunType All() { return new ApplicationRunType("All"); }
        public static ApplicationRunType Manual() { return new ApplicationRunType("Manual"); }
        public static ApplicationRunType Scheduled() { return new ApplicationRunType("Scheduled"); }

        internal bool Includes(string runType)
        {
            return Name == "All" || Name == runType;
        }
    }

    public class KeyValue
    {
        private readonly string k, v;

        internal KeyValue(string key, string value)
        {
            k = key;
            v = value;
        }

        public string key() { return k; }
        public string value() { return v; }
    }

    public class TestRunEventLog
    {
        internal readonly XElement E;

        internal TestRunEventLog(XElement e)
        {
            E = e;
        }

        public string type() { return (string)E.Attribute("type"); }
        public string message() { return (string)E.Attribute("message"); }
        public uint eventCode() { return (uint)E.Attribute("code"); }
        public uint customerEventCode() { return (uint)E.Attribute("code"); }
        public DateTime timeStamp() { return new DateTime((long)E.Attribute("time")); }
    }

    public class TestRunLog
    {
        internal readonly XElement E;

        internal TestRunLog(XElement e)
        {
            E = e;
        }

        internal static XElement Write(TestRunInfo run)
        {
            return new XElement("testrun",
                new XAttribute("testName", run.test().localizedName()), new XAttribute("testGuid", run.test().guid()),
                new XAttribute("testId", run.test().Device.Tests.IndexOf(run.test())), new XAttribute("deviceName", run.device().name()),
                new XAttribute("deviceGuid", run.device().guid()), new XAttribute("deviceType", run.device().deviceType().toString()),
                new XAttribute("result", run.Result.toString()), new XAttribute("errorCode", run.Result.operatorEquals(TestResult.FAIL()) ? run.test().ErrorCode : 0),
                new XAttribute("time", DateTime.Now.getUnixTimeStamp()), run.Events.Select(e => e.E));
        }

        public string testName() { return (string)E.Attribute("testName"); }
        public string testGuid() { return (string)E.Attribute("testGuid"); }
        public string testId() { return (string)E.Attribute("testId"); }
        public string deviceName() { return (string)E.Attribute("deviceName"); }
        public string deviceGuid() { return (string)E.Attribute("deviceGuid"); }
        public DeviceCapability deviceType() { return new DeviceCapability((string)E.Attribute("deviceType")); }
        public TestResult result() { return TestResult.Parse((string)E.Attribute("result")); }
        public uint errorCode() { return (uint)E.Attribute("errorCode"); }
        public DateTime timeStamp() { return new DateTime((long)E.Attribute("time")); }
        public uint testRunEventLogCount() { return (uint)E.Elements("event").Count(); }
        public TestRunEventLog testRunEventLogAtIndex(uint i) { return new TestRunEventLog(E.Elements("event").ElementAt((int)i)); }
    }

    public class ScriptLog
    {
        internal readonly XElement E;

        internal ScriptLog(XElement e)
        {
            E = e;
        }

        /// <summary>A run is a scheduled one when the program was started as the scheduled task.</summary>
        internal ScriptLog(Script script)
        {
            E = new XElement("script", new XAttribute("name", script.name()), new XAttribute("description", script.description()),
                new XAttribute("result", script.Result.toString()), new XAttribute("runType", Environment.GetCommandLineArgs().Contains("-scheduled-task") ? "Scheduled" : "Manual"),
                new XAttribute("time", script.Began.getUnixTimeStamp()),
                script.Specs.Where(s => s.Run != null).SelectMany(s => s.Run.Runs).Select(TestRunLog.Write));
        }

        public string name() { return (string)E.Attribute("name"); }
        public string description() { return (string)E.Attribute("description"); }
        public TestResult result() { return TestResult.Parse((string)E.Attribute("result")); }
        public DateTime timeStamp() { return new DateTime((long)E.Attribute("time")); }
        public uint testRunLogCount() { return (uint)E.Elements("testrun").Count(); }
        public TestRunLog testRunLogAtIndex(uint i) { return new TestRunLog(E.Elements("testrun").ElementAt((int)i)); }
    }

    public class AlertLog
    {
        internal readonly XElement E;

        internal AlertLog(XElement e)
        {
            E = e;
        }

        internal AlertLog(Alert a)
        {
            E = new XElement("alert", new XAttribute("key", a.key()), new XAttribute("title", a.title()), new XAttribute("message", a.message()),
                new XAttribute("type", a.type().stringValue()), new XAttribute("time", a.timeTriggered().getUnixTimeStamp()),
                new XAttribute("deviceName", a.device() == null ? string.Empty : a.device().name()),
                a.KeyValues.Select(kv => new XElement("keyvalue", new XAttribute("key", kv.Key), new XAttribute("value", kv.Value))));
        }

        public string key() { return (string)E.Attribute("key"); }
        public string title() { return (string)E.Attribute("title"); }
        public string message() { return (string)E.Attribute("message"); }
        public AlertType type() { return AlertType.getConstantByString((string)E.Attribute("type")); }
        public DateTime timeStamp() { return new DateTime((long)E.Attribute("time")); }
        public string deviceName() { return (string)E.Attribute("deviceName"); }
        public uint keyValueCount() { return (uint)E.Elements("keyvalue").Count(); }

        public KeyValue keyValueAtIndex(uint i)
        {
            XElement kv = E.Elements("keyvalue").ElementAt((int)i);
            return new KeyValue((string)kv.Attribute("key"), (string)kv.Attribute("value"));
        }
    }

    public class ScriptletLog
    {
        internal readonly XElement E;

        internal ScriptletLog(XElement e)
        {
            E = e;
        }

        public string key() { return (string)E.Attribute("key"); }
        public string name() { return (string)E.Attribute("name"); }
        public string title() { return (string)E.Attribute("title"); }
        public TestResult result() { return TestResult.Parse((string)E.Attribute("result")); }
        public DateTime timeStamp() { return new DateTime((long)E.Attribute("time")); }
    }

    public class ProfilerDiffLog
    {
        internal readonly XElement E;

        internal ProfilerDiffLog(XElement e)
        {
            E = e;
        }

        public DateTime timeStamp() { return new DateTime((long)E.Attribute("time")); }
        public uint numberOfChanges() { return (uint)E.Elements().Count(); }
        public ProfilerDiff diff() { return new ProfilerDiff(E); }
    }

    public class ScriptLogList : AsapiVector<ScriptLog>
    {
        internal ScriptLogList(IEnumerable<ScriptLog> items) : base(items) {}
    }

    public class AlertLogList : AsapiVector<AlertLog>
    {
        internal AlertLogList(IEnumerable<AlertLog> items) : base(items) {}
    }

    public class ScriptletLogList : AsapiVector<ScriptletLog>
    {
        internal ScriptletLogList(IEnumerable<ScriptletLog> items) : base(items) {}
    }

    public class ProfilerDiffLogList : AsapiVector<ProfilerDiffLog>
    {
        internal ProfilerDiffLogList(IEnumerable<ProfilerDiffLog> items) : base(items) {}
    }

    public class TableList
    {
        internal readonly List<TableImp> Items = new List<TableImp>();
        private IntPtr handle;

        internal static System.Runtime.InteropServices.HandleRef getCPtr(TableList obj)
        {
            if (obj == null)
            {
                return new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
            }
            if (obj.handle == IntPtr.Zero)
            {
                obj.handle = meldanix.SwigHandles.New(obj);
            }
            return new System.Runtime.InteropServices.HandleRef(obj, obj.handle);
        }

        public uint size() { return (uint)Items.Count; }
        public Table getIndex(uint i) { return new Table(meldanix.SwigHandles.New(Items[(int)i]), true); }
    }

    public class TestRunResultLogList
    {
        private readonly List<XElement> runs;

        internal TestRunResultLogList(IEnumerable<XElement> runs)
        {
            this.runs = runs.ToList();
        }

        public uint testRunLogCount() { return (uint)runs.Count; }
        public TestRunLog testRunLogAtIndex(uint i) { return new TestRunLog(runs[(int)i]); }
    }

    public class ApplicationRunLog
    {
        private readonly long start;

        internal ApplicationRunLog(long start)
        {
            this.start = start;
        }

        public DateTime startTime() { return new DateTime(start); }
    }

    public class EventDataStore
    {
        private static readonly object FileLock = new object();

        /// <summary>The event data store directory the program sets through DataStoreSettings.</summary>
        internal static string StoreDirectory
        {
            get { return meldanix.SwigHandles.LocalPath(Meldanix.DataStore.DataStoreSettings.EventDataStorePath); }
        }

        private static string FilePath
        {
            get { return Path.Combine(StoreDirectory, "events.xml"); }
        }

        private static XElement Read()
        {
            return File.Exists(FilePath) ? XElement.Load(FilePath) : new XElement("events");
        }

        internal static void Record(object log)
        {
            XElement e = log is ScriptLog ? ((ScriptLog)log).E : log is AlertLog ? ((AlertLog)log).E : (XElement)log;
            lock (FileLock)
            {
                XElement all = Read();
                all.Add(e);
                Meldanix.DataStore.StoreFile.Save(all, FilePath);
            }
        }

        /// <summary>An alert is recorded when it is first raised, not again at each enumeration.</summary>
        internal static void RecordAlert(AlertLog log)
        {
            lock (FileLock)
            {
                if (!Read().Elements("alert").Any(e => (string)e.Attribute("key") == log.key() && (string)e.Attribute("message") == log.message()))
                {
                    Record(log);
                }
            }
        }

        private static IEnumerable<XElement> Query(string kind, DateTime from, DateTime to)
        {
            lock (FileLock)
            {
                return Read().Elements(kind).Where(e =>
                {
                    long t = (long)e.Attribute("time");
                    return (from == null || from.getUnixTimeStamp() == 0 || t >= from.getUnixTimeStamp()) && (to == null || to.getUnixTimeStamp() == 0 || t <= to.getUnixTimeStamp());
                }).OrderBy(e => (long)e.Attribute("time")).ToList();
            }
        }

        /// <summary>At most max entries (0: all), keeping the latest.</summary>
        private static IEnumerable<XElement> Latest(IEnumerable<XElement> list, uint max)
        {
            List<XElement> l = list.ToList();
            return max == 0 ? l : l.Skip(Math.Max(0, l.Count - (int)max));
        }

        public ScriptLogList scriptResults() { return scriptResults(null, null, ApplicationRunType.All(), null, 0); }
        public ScriptLogList scriptResults(DateTime from, DateTime to) { return scriptResults(from, to, ApplicationRunType.All(), null, 0); }
        public ScriptLogList scriptResults(DateTime from, DateTime to, ApplicationRunType runType) { return scriptResults(from, to, runType, null, 0); }
        public ScriptLogList scriptResults(DateTime from, DateTime to, ApplicationRunType runType, string name) { return scriptResults(from, to, runType, name, 0); }

        public ScriptLogList scriptResults(DateTime from, DateTime to, ApplicationRunType runType, string name, uint max)
        {
            var list = Query("script", from, to).Where(e => runType.Includes((string)e.Attribute("runType")) && (string.IsNullOrEmpty(name) || (string)e.Attribute("name") == name));
            return new ScriptLogList(Latest(list, max).Select(e => new ScriptLog(e)));
        }

        public AlertLogList alerts() { return alerts(null, null, AlertType.ALL(), 0); }
        public AlertLogList alerts(DateTime from, DateTime to) { return alerts(from, to, AlertType.ALL(), 0); }
        public AlertLogList alerts(DateTime from, DateTime to, AlertType type) { return alerts(from, to, type, 0); }

        public AlertLogList alerts(DateTime from, DateTime to, AlertType type, uint max)
        {
            var list = Query("alert", from, to).Where(e => type.Includes((string)e.Attribute("type")));
            return new AlertLogList(Latest(list, max).Select(e => new AlertLog(e)));
        }

        public ScriptletLogList scriptletResults(DateTime from, DateTime to, ScriptletCategory category)
        {
            return scriptletResults(from, to, category, null, null, 0);
        }

        public ScriptletLogList scriptletResults(DateTime from, DateTime to, ScriptletCategory category, ScriptletStatus status, string userName, uint max)
        {
            var list = Query("scriptlet", from, to).Where(e => (category == null || (string)e.Attribute("category") == category.ToString())
                && (status == null || (string)e.Attribute("status") == status.ToString()) && (string.IsNullOrEmpty(userName) || (string)e.Attribute("user") == userName));
            return new ScriptletLogList(Latest(list, max).Select(e => new ScriptletLog(e)));
        }

        public ProfilerDiffLogList profilerDiffs(DateTime from, DateTime to, string filter)
        {
            return new ProfilerDiffLogList(Query("profilerdiff", from, to).Where(e => string.IsNullOrEmpty(filter) || (string)e.Attribute("filter") == filter).Select(e => new ProfilerDiffLog(e)));
        }

        /// <summary>The failed test runs of the device's last script run that tested it.</summary>
        public TestRunResultLogList getRecentFails(Device device)
        {
            XElement last = Query("script", null, null).LastOrDefault(s => s.Elements("testrun").Any(t => (string)t.Attribute("deviceGuid") == device.guid()));
            return new TestRunResultLogList(last == null ? new XElement[0] : last.Elements("testrun").Where(t => (string)t.Attribute("deviceGuid") == device.guid() && (string)t.Attribute("result") == "FAIL"));
        }

        public DateTime firstApplicationRun()
        {
            XElement e = Query("script", null, null).FirstOrDefault();
            return new DateTime(e == null ? 0 : (long)e.Attribute("time"));
        }

        public DateTime lastApplicationRun()
        {
            XElement e = Query("script", null, null).LastOrDefault();
            return new DateTime(e == null ? 0 : (long)e.Attribute("time"));
        }

        public ApplicationRunLog lastApplicationRunLog(ApplicationRunType runType)
        {
            XElement e = Query("script", null, null).LastOrDefault(s => runType.Includes((string)s.Attribute("runType")));
            return new ApplicationRunLog(e == null ? 0 : (long)e.Attribute("time"));
        }
    }
}
