// Stand-in for the native engine's scripts and tests (not this program's code): Script (loaded
// from the XML files under scripts\), Test (the outcome each gives comes from the machine
// description), TestRunSpec, MultiPassTestRun, TestRunInfo and TestResult.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using meldanix;

namespace asapi
{
    public class TestResult
    {
        public enum TestResult_ENUM
        {
            TESTINGINPROGRESS_VAL = -5,
            UNKNOWNERROR_VAL = -4,
            TESTNOTSTARTED_VAL = -3,
            USERABORTED_VAL = -2,
            CANNOTRUN_VAL = -1,
            PASS_VAL = 0,
            FAIL_VAL = 1,
            COMPLETED_VAL = 2,
            INDETERMINATE_VAL = 3
        }

        private readonly TestResult_ENUM value;
        private IntPtr handle;

        public TestResult(TestResult_ENUM value)
        {
            this.value = value;
        }

        internal static TestResult Parse(string name)
        {
            TestResult_ENUM e;
            return new TestResult(Enum.TryParse((name ?? "UNKNOWNERROR").Replace(" ", string.Empty) + "_VAL", true, out e) ? e : TestResult_ENUM.UNKNOWNERROR_VAL);
        }

        internal static HandleRef getCPtr(TestResult obj)
        {
            if (obj == null)
            {
                return new HandleRef(null, IntPtr.Zero);
            }
            if (obj.handle == IntPtr.Zero)
            {
                obj.handle = SwigHandles.New(obj);
            }
            return new HandleRef(obj, obj.handle);
        }

        public static TestResult PASS() { return new TestResult(TestResult_ENUM.PASS_VAL); }
        public static TestResult FAIL() { return new TestResult(TestResult_ENUM.FAIL_VAL); }
        public static TestResult COMPLETED() { return new TestResult(TestResult_ENUM.COMPLETED_VAL); }
        public static TestResult CANNOTRUN() { return new TestResult(TestResult_ENUM.CANNOTRUN_VAL); }
        public static TestResult INDETERMINATE() { return new TestResult(TestResult_ENUM.INDETERMINATE_VAL); }
        public static TestResult TESTINGINPROGRESS() { return new TestResult(TestResult_ENUM.TESTINGINPROGRESS_VAL); }
        public static TestResult TESTNOTSTARTED() { return new TestResult(TestResult_ENUM.TESTNOTSTARTED_VAL); }
        public static TestResult UNKNOWNERROR() { return new TestResult(TestResult_ENUM.UNKNOWNERROR_VAL); }
        public static TestResult USERABORTED() { return new TestResult(TestResult_ENUM.USERABORTED_VAL); }
        public TestResult_ENUM enumValue() { return value; }
        public bool operatorEquals(TestResult rhs) { return rhs != null && rhs.value == value; }
        public bool operatorNotEquals(TestResult rhs) { return !operatorEquals(rhs); }

        /// <summary>The result's name, with its words apart ("USER ABORTED").</summary>
        public string toString()
        {
            string s = value.ToString();
            return s.Substring(0, s.Length - 4).Replace("USER", "USER ").Replace("CANNOT", "CANNOT ").Replace("TESTING", "TESTING ").Replace("INPROGRESS", "IN PROGRESS")
                .Replace("TESTNOT", "TEST NOT ").Replace("UNKNOWN", "UNKNOWN ");
        }

        public string stringValue() { return toString(); }

        /// <summary>The text of "TestResult.N" in the engine's strings (module asapi), else the result's name.</summary>
        public string localizedName()
        {
            string s = Resource.getString("asapi", "TestResult." + ((int)value).ToString(CultureInfo.InvariantCulture));
            return string.IsNullOrEmpty(s) || s.StartsWith("TestResult.") ? toString() : s;
        }

        public override bool Equals(object obj)
        {
            return operatorEquals(obj as TestResult);
        }

        public override int GetHashCode()
        {
            return (int)value;
        }

        public override string ToString()
        {
            return toString();
        }

        /// <summary>Which of two results a script reports: a failure outweighs everything else.</summary>
        internal static TestResult Worse(TestResult a, TestResult b)
        {
            TestResult_ENUM[] order = { TestResult_ENUM.PASS_VAL, TestResult_ENUM.COMPLETED_VAL, TestResult_ENUM.INDETERMINATE_VAL, TestResult_ENUM.CANNOTRUN_VAL, TestResult_ENUM.UNKNOWNERROR_VAL, TestResult_ENUM.USERABORTED_VAL, TestResult_ENUM.FAIL_VAL };
            return Array.IndexOf(order, b.value) > Array.IndexOf(order, a.value) ? b : a;
        }
    }

    public class Test
    {
        private readonly string guidText, keyText, nameText, descriptionText, prompt;
        internal readonly string Outcome, Message;
        internal readonly uint ErrorCode;
        internal readonly int Steps;
        private readonly bool interactive;
        internal readonly Device Device;
        private IntPtr handle;

        internal Test(XElement e, Device device)
        {
            Device = device;
            keyText = (string)e.Attribute("key") ?? string.Empty;
            guidText = (string)e.Attribute("guid") ?? keyText;
            nameText = (string)e.Attribute("name") ?? keyText;
            descriptionText = (string)e.Attribute("description") ?? nameText;
            Outcome = (string)e.Attribute("result") ?? "PASS";
            Message = (string)e.Attribute("message") ?? string.Empty;
            ErrorCode = (uint?)e.Attribute("errorCode") ?? 0;
            Steps = Math.Max(1, (int?)e.Attribute("steps") ?? 4);
            prompt = (string)e.Attribute("prompt");
            interactive = prompt != null;
        }

        internal string Prompt
        {
            get { return prompt; }
        }

        internal static HandleRef getCPtr(Test obj)
        {
            if (obj == null)
            {
                return new HandleRef(null, IntPtr.Zero);
            }
            if (obj.handle == IntPtr.Zero)
            {
                obj.handle = SwigHandles.New(obj);
            }
            return new HandleRef(obj, obj.handle);
        }

        public string guid() { return guidText; }
        public string name() { return nameText; }
        public string localizedName() { return nameText; }
        public string description() { return descriptionText; }
        public string localizedDescription() { return descriptionText; }
        public string keyInModule() { return keyText; }
        public string helpConcept() { return descriptionText; }
        public bool isInteractive() { return interactive; }
        public bool createsOwnGUI() { return false; }
        public bool isEnabled() { return true; }
        public DeviceCapability deviceCapabilitiesSupported() { return Device.deviceType(); }
        public Device device() { return Device; }
    }

    public class TestRunSpec
    {
        private readonly Test testItem;
        private readonly Device deviceItem;
        internal Script Owner;
        internal readonly List<TestRunObserver> Observers = new List<TestRunObserver>();
        internal MultiPassTestRun Run;

        public TestRunSpec(Test test, Device device)
        {
            testItem = test;
            deviceItem = device;
        }

        public TestRunSpec(Device device, Test test) : this(test, device) {}

        public TestRunSpec(TestRunSpec other) : this(other.testItem, other.deviceItem)
        {
            Observers.AddRange(other.Observers);
        }

        public Test test() { return testItem; }
        public Device device() { return deviceItem; }
        public bool isParallel() { return false; }
        public MultiPassTestRun multiPassTestRun() { return Run; }

        public uint indexInScript()
        {
            return Owner == null ? 0 : (uint)Owner.Specs.IndexOf(this);
        }

        public void registerTestRunObserver(TestRunObserver observer)
        {
            lock (Observers)
            {
                Observers.Add(observer);
            }
        }

        public void unregisterTestRunObserver(TestRunObserver observer)
        {
            lock (Observers)
            {
                Observers.Remove(observer);
            }
        }
    }

    public class MultiPassTestRun
    {
        private readonly TestRunSpec spec;
        internal readonly List<TestResult> Results = new List<TestResult>();
        internal readonly List<TestRunInfo> Runs = new List<TestRunInfo>();

        internal MultiPassTestRun(TestRunSpec spec)
        {
            this.spec = spec;
        }

        public TestRunSpec testRunSpec() { return spec; }
        public uint passes() { return (uint)Results.Count; }

        /// <summary>Passes are counted from 1.</summary>
        public TestResult resultForPass(uint pass)
        {
            return pass >= 1 && pass <= Results.Count ? Results[(int)pass - 1] : TestResult.TESTNOTSTARTED();
        }

        public TestResult overallResult()
        {
            return Results.Count == 0 ? TestResult.TESTNOTSTARTED() : Results.Aggregate(TestResult.Worse);
        }
    }

    public class TestRunInfo
    {
        private static readonly Dictionary<string, TestRunInfo> Active = new Dictionary<string, TestRunInfo>();
        private static uint nextId;
        private readonly TestRunSpec spec;
        internal readonly string Guid = System.Guid.NewGuid().ToString("B");
        internal readonly uint UniqueId;
        internal TestResult Result = TestResult.TESTNOTSTARTED();
        internal uint Percent;
        internal string Progress = string.Empty;
        internal readonly List<TestRunEventLog> Events = new List<TestRunEventLog>();
        internal MessageBox2Result LastResult;

        internal TestRunInfo(TestRunSpec spec)
        {
            this.spec = spec;
            lock (Active)
            {
                UniqueId = ++nextId;
                Active[Guid] = this;
            }
        }

        internal static TestRunInfo ByGuid(string guid)
        {
            lock (Active)
            {
                TestRunInfo run;
                return guid != null && Active.TryGetValue(guid, out run) ? run : null;
            }
        }

        internal void End()
        {
            lock (Active)
            {
                Active.Remove(Guid);
            }
        }

        internal void Show(MessageBox2 box)
        {
            Notify(o => o.handleTestEvent(this));
            LastResult = box.doDisplay() && box.doDisplayThread() ? box.Result : null;
        }

        internal void Notify(Action<TestRunObserver> call)
        {
            List<TestRunObserver> list;
            lock (spec.Observers)
            {
                list = spec.Observers.ToList();
            }
            if (spec.Owner != null)
            {
                lock (spec.Owner.RunObservers)
                {
                    list.AddRange(spec.Owner.RunObservers);
                }
            }
            foreach (TestRunObserver o in list)
            {
                call(o);
            }
        }

        public Device device() { return spec.device(); }
        public Test test() { return spec.test(); }
        public TestRunSpec testRunSpec() { return spec; }
        public MultiPassTestRun multiPassTestRun() { return spec.Run; }
        public TestResult result() { return Result; }
        public uint percentComplete() { return Percent; }
        public string progressInformation() { return Progress; }
        public string toString() { return spec.test().localizedName() + " - " + spec.device().name() + ": " + Result.toString(); }
    }

    public class Prompting
    {
        internal readonly bool Enabled;

        private Prompting(bool enabled)
        {
            Enabled = enabled;
        }

        public static Prompting ENABLED() { return new Prompting(true); }
        public static Prompting DISABLED() { return new Prompting(false); }
    }

    public class Script
    {
        internal readonly List<TestRunSpec> Specs = new List<TestRunSpec>();
        private readonly List<TestResult> haltOn = new List<TestResult>();
        private readonly List<TestResult> skipDevicesOn = new List<TestResult>();
        private readonly List<TestResult> haltOnAllExcept = new List<TestResult>();
        private string nameText = string.Empty, descriptionText = string.Empty;
        private uint passCount = 1;
        internal DateTime Began = new DateTime();
        internal TestResult Result = TestResult.TESTNOTSTARTED();
        internal uint PercentDone;
        internal readonly List<ScriptObserver> ScriptObservers = new List<ScriptObserver>();
        internal readonly List<TestRunObserver> RunObservers = new List<TestRunObserver>();
        internal bool PromptingDisabled;
        private IntPtr handle;
        private XmlScript xmlScript;

        public Script() {}

        public Script(Script other)
        {
            nameText = other.nameText;
            descriptionText = other.descriptionText;
            xmlScript = other.xmlScript;
            passCount = other.passCount;
            haltOn.AddRange(other.haltOn);
            skipDevicesOn.AddRange(other.skipDevicesOn);
            haltOnAllExcept.AddRange(other.haltOnAllExcept);
            foreach (TestRunSpec s in other.Specs)
            {
                append(new TestRunSpec(s));
            }
        }

        internal static HandleRef getCPtr(Script obj)
        {
            if (obj == null)
            {
                return new HandleRef(null, IntPtr.Zero);
            }
            if (obj.handle == IntPtr.Zero)
            {
                obj.handle = SwigHandles.New(obj);
            }
            return new HandleRef(obj, obj.handle);
        }

        public string name() { return nameText; }

        /// <summary>The script file this script was loaded from; null for a script built in code.</summary>
        public XmlScript getXmlScript() { return xmlScript; }

        public void setName(string name) { nameText = name ?? string.Empty; }
        public string description() { return descriptionText; }
        public void setDescription(string description) { descriptionText = description ?? string.Empty; }
        public uint passes() { return passCount; }
        public void setPasses(uint passes) { passCount = Math.Max(1, passes); }
        public uint testRunSpecCount() { return (uint)Specs.Count; }
        public TestRunSpec testRunSpecAtIndex(uint i) { return Specs[(int)i]; }
        public void clearTestRunSpecs() { Specs.Clear(); }
        public void addHaltOnResult(TestResult r) { haltOn.Add(r); }
        public uint haltOnResultCount() { return (uint)haltOn.Count; }
        public TestResult haltOnResultAtIndex(uint i) { return haltOn[(int)i]; }
        public void addSkipDevicesOnResult(TestResult r) { skipDevicesOn.Add(r); }
        public uint skipDevicesOnResultCount() { return (uint)skipDevicesOn.Count; }
        public TestResult skipDevicesOnResultAtIndex(uint i) { return skipDevicesOn[(int)i]; }
        public void addHaltOnAllResultsExcept(TestResult r) { haltOnAllExcept.Add(r); }
        public uint haltOnAllResultsExceptCount() { return (uint)haltOnAllExcept.Count; }
        public TestResult haltOnAllResultsExceptAtIndex(uint i) { return haltOnAllExcept[(int)i]; }
        public TestResult result() { return Result; }
        public DateTime beginningTimeStamp() { return Began; }
        public uint percentComplete(bool includeCurrent) { return PercentDone; }

        public uint multiPassTestRunCount()
        {
            return (uint)Specs.Count(s => s.Run != null);
        }

        public MultiPassTestRun multiPassTestRunAtIndex(uint i)
        {
            return Specs.Where(s => s.Run != null).Select(s => s.Run).ElementAt((int)i);
        }

        public void registerScriptObserver(ScriptObserver observer)
        {
            lock (ScriptObservers)
            {
                ScriptObservers.Add(observer);
            }
        }

        public void unregisterScriptObserver(ScriptObserver observer)
        {
            lock (ScriptObservers)
            {
                ScriptObservers.Remove(observer);
            }
        }

        /// <summary>The observer is told about every test run of this script.</summary>
        public void registerTestRunObserver(TestRunObserver observer)
        {
            lock (RunObservers)
            {
                RunObservers.Add(observer);
            }
        }

        public bool referenceEquals(Script other)
        {
            return ReferenceEquals(this, other);
        }

        /// <summary>Aborts this script when it is the one running.</summary>
        public void abort()
        {
            if (ReferenceEquals(ScriptRunner.instance().currentScript(), this))
            {
                ScriptRunner.instance().abort();
            }
        }

        public void setPrompting(Prompting prompting) { PromptingDisabled = !prompting.Enabled; }
        public void remove(uint index) { Specs.RemoveAt((int)index); }

        /// <summary>Runs the script on the calling thread through the script and test run observers.</summary>
        public void run()
        {
            ScriptRunner.instance().RunHere(this);
        }

        public void append(TestRunSpec spec)
        {
            spec.Owner = this;
            Specs.Add(spec);
        }

        public void insert(uint index, TestRunSpec spec)
        {
            spec.Owner = this;
            Specs.Insert((int)Math.Min(index, (uint)Specs.Count), spec);
        }

        /// <summary>
        /// Reads a script file: &lt;script name description passes&gt; with &lt;testrun test="key"
        /// [device="guid"]/&gt; entries (a test key without a device runs on every device offering
        /// it), &lt;haltOnResult&gt; and &lt;skipDevicesOnResult&gt; entries naming results.
        /// </summary>
        public bool loadFromFile(string path)
        {
            XElement root = XElement.Load(SwigHandles.LocalPath(path));
            if (root.Name != "script")
            {
                throw new NotADiagnosticScript(path);
            }
            nameText = (string)root.Attribute("name") ?? Path.GetFileNameWithoutExtension(path);
            descriptionText = (string)root.Attribute("description") ?? nameText;
            passCount = (uint?)root.Attribute("passes") ?? 1;
            xmlScript = new XmlScript(nameText);
            haltOn.AddRange(root.Elements("haltOnResult").Select(e => TestResult.Parse(e.Value)));
            skipDevicesOn.AddRange(root.Elements("skipDevicesOnResult").Select(e => TestResult.Parse(e.Value)));
            List<Device> devices;
            lock (Machine.Sync)
            {
                devices = Machine.Devices.ToList();
            }
            foreach (XElement run in root.Elements("testrun"))
            {
                string key = (string)run.Attribute("test");
                string deviceGuid = (string)run.Attribute("device");
                foreach (Device d in devices.Where(d => deviceGuid == null || d.guid() == deviceGuid))
                {
                    foreach (Test t in d.Tests.Where(t => t.keyInModule() == key || t.guid() == key))
                    {
                        append(new TestRunSpec(t, d));
                    }
                }
            }
            return true;
        }
    }

    /// <summary>A script file as loaded: its name.</summary>
    public class XmlScript
    {
        private readonly string nameText;

        internal XmlScript(string name)
        {
            nameText = name;
        }

        public string getName() { return nameText; }
    }
}
