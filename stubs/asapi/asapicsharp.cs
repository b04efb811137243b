// Stand-in for the native diagnostic engine's module functions and script runner (not this
// program's code): connection and enumeration over the machine description, scripts run test by
// test on a worker thread through the observers, diagnostic log appenders, locale and version.
// The licence authentication always fails: checkAuthentication tells the authentication
// observers and throws AuthenticationFailed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using meldanix;

namespace asapi
{
    public class AsapiLocale
    {
        private readonly string customerText, variantText, languageText;

        internal AsapiLocale(string customer, string variant, string language)
        {
            customerText = customer;
            variantText = variant;
            languageText = language;
        }

        public string customer() { return customerText; }
        public string variant() { return variantText; }
        public string language() { return languageText; }
    }

    public class Version
    {
        private readonly string text;

        internal Version(string text)
        {
            this.text = text;
        }

        public static Version engineVersion()
        {
            return new Version(typeof(Version).Assembly.GetName().Version.ToString());
        }

        public string toString() { return text; }
    }

    public class XmlAppender
    {
        private readonly string[] elementFilter;
        private readonly XElement content = new XElement("diaglog");
        private bool internalProperties;
        private HashSet<string> sysinfoKeys;

        public XmlAppender() : this(null) {}

        public XmlAppender(string elementFilter)
        {
            this.elementFilter = string.IsNullOrEmpty(elementFilter) ? null : elementFilter.Split('|', ',', ';');
        }

        public void includeInternalProperties() { internalProperties = true; }

        /// <summary>A file whose &lt;property key&gt; entries name the only properties the sysinfo keeps.</summary>
        public void setSysinfoFilter(string file)
        {
            sysinfoKeys = File.Exists(file) ? new HashSet<string>(XElement.Load(file).Descendants().Select(e => (string)e.Attribute("key")).Where(k => k != null)) : null;
        }

        public string getContent()
        {
            lock (content)
            {
                return content.ToString();
            }
        }

        internal void Append(XElement e)
        {
            if (elementFilter != null && !elementFilter.Contains(e.Name.LocalName))
            {
                return;
            }
            lock (content)
            {
                content.Add(e);
            }
        }

        internal void AppendSysinfo(IEnumerable<Device> devices)
        {
            Append(new XElement("sysinfo", devices.Select(d => new XElement("device", new XAttribute("name", d.name()), new XAttribute("guid", d.guid()), new XAttribute("type", d.deviceType().toString()),
                d.Properties.Where(p => (internalProperties || !p.IsInternal) && (sysinfoKeys == null || sysinfoKeys.Contains(p.key())))
                    .Select(p => new XElement("property", new XAttribute("key", p.key()), new XAttribute("name", p.localizedName()), p.value().toString()))))));
        }
    }

    public class ScriptRunner
    {
        private static readonly ScriptRunner Instance = new ScriptRunner();
        internal static readonly List<ScriptObserver> Observers = new List<ScriptObserver>();
        internal static int StepMilliseconds = 100;
        private readonly object sync = new object();
        private Script current;
        private Script running;
        private volatile bool aborting;

        public static ScriptRunner instance() { return Instance; }

        public bool areTestsRunning()
        {
            lock (sync)
            {
                return current != null;
            }
        }

        public Script currentScript()
        {
            lock (sync)
            {
                return current;
            }
        }

        public void runScript(Script script)
        {
            Claim(script);
            Thread worker = new Thread(() => Run(script)) { IsBackground = true, Name = "asapi script runner" };
            worker.Start();
        }

        /// <summary>Runs the script on the calling thread (Script.run).</summary>
        internal void RunHere(Script script)
        {
            Claim(script);
            Run(script);
        }

        private void Claim(Script script)
        {
            lock (sync)
            {
                if (current != null)
                {
                    throw new InvalidOperationException("A script is already running: " + current.name());
                }
                current = script;
                running = script;
                aborting = false;
            }
        }

        public void abort()
        {
            Script s = currentScript();
            if (s != null && !aborting)
            {
                aborting = true;
                Notify(o => o.handleScriptAborting(s));
            }
        }

        private void Notify(Action<ScriptObserver> call)
        {
            List<ScriptObserver> list;
            lock (Observers)
            {
                list = Observers.ToList();
            }
            Script script = running;
            lock (script.ScriptObservers)
            {
                list.AddRange(script.ScriptObservers);
            }
            foreach (ScriptObserver o in list)
            {
                call(o);
            }
        }

        private void Run(Script script)
        {
            script.Began = DateTime.Now;
            script.Result = TestResult.TESTINGINPROGRESS();
            script.PercentDone = 0;
            foreach (TestRunSpec spec in script.Specs)
            {
                spec.Run = new MultiPassTestRun(spec);
            }
            Notify(o => o.handleScriptStart(script));
            var halted = new HashSet<Device>();
            bool halt = false;
            int total = script.Specs.Count * (int)script.passes(), done = 0;
            for (uint pass = 1; pass <= script.passes() && !halt && !aborting; pass++)
            {
                Notify(o => o.handlePassStart(script));
                foreach (TestRunSpec spec in script.Specs)
                {
                    if (aborting || halt)
                    {
                        break;
                    }
                    if (halted.Contains(spec.device()))
                    {
                        continue;
                    }
                    TestResult result = RunTest(spec, script);
                    spec.Run.Results.Add(result);
                    script.PercentDone = (uint)(++done * 100 / Math.Max(1, total));
                    Notify(o => o.handleScriptEvent(script));
                    halt = Enumerable.Range(0, (int)script.haltOnResultCount()).Any(i => script.haltOnResultAtIndex((uint)i).operatorEquals(result))
                        || (script.haltOnAllResultsExceptCount() > 0 && !Enumerable.Range(0, (int)script.haltOnAllResultsExceptCount()).Any(i => script.haltOnAllResultsExceptAtIndex((uint)i).operatorEquals(result)));
                    if (Enumerable.Range(0, (int)script.skipDevicesOnResultCount()).Any(i => script.skipDevicesOnResultAtIndex((uint)i).operatorEquals(result)))
                    {
                        halted.Add(spec.device());
                    }
                }
                Notify(o => o.handlePassFinished(script));
            }
            var results = script.Specs.SelectMany(s => s.Run.Results).ToList();
            script.Result = aborting ? TestResult.USERABORTED() : results.Count == 0 ? TestResult.CANNOTRUN() : results.Aggregate(TestResult.Worse);
            ScriptLog log = new ScriptLog(script);
            EventDataStore.Record(log);
            asapicsharp.AppendToLogs(log.E);
            bool aborted = aborting;
            lock (sync)
            {
                current = null;
            }
            Notify(o =>
            {
                if (aborted)
                {
                    o.handleScriptAborted(script);
                }
                else
                {
                    o.handleScriptFinished(script);
                }
            });
            Notify(o => o.handleScriptFinalSummary(script));
            Notify(o => o.handleScriptCompleted(script));
        }

        /// <summary>
        /// Runs one test in steps with progress; the outcome is the one the machine description
        /// gives the test, or the user's answer for a test that asks a question.
        /// </summary>
        private TestResult RunTest(TestRunSpec spec, Script script)
        {
            TestRunInfo info = new TestRunInfo(spec);
            spec.Run.Runs.Add(info);
            info.Result = TestResult.TESTINGINPROGRESS();
            info.Notify(o => o.handleTestStart(info));
            Test test = spec.test();
            for (int step = 1; step <= test.Steps && !aborting; step++)
            {
                Thread.Sleep(StepMilliseconds);
                info.Percent = (uint)(step * 100 / test.Steps);
                info.Progress = test.localizedName() + ": " + info.Percent + "%";
                info.Notify(o => o.handleTestPercentComplete(info));
                info.Notify(o => o.handleTestProgressMessage(info));
                Notify(o => o.handleTestProgressMessage(script));
            }
            TestResult result = TestResult.Parse(test.Outcome);
            if (!aborting && test.Prompt != null)
            {
                MessageBox2Result answer = script.PromptingDisabled ? null : MessageBox2Observer.Ask(new MessageBox2Request(test.localizedName(), test.Prompt, MessageBox2_Types.EMB_TYPE_YESNO, MessageBox2_Options.EMB_OPTION_YESNO, MessageBox2_Looks.EMB_LOOK_DEFAULT), info);
                result = answer == null ? TestResult.CANNOTRUN() : answer.returnValue == MessageBox2_Returns.EMB_RET_YES ? TestResult.PASS() : answer.returnValue == MessageBox2_Returns.EMB_RET_NO ? TestResult.FAIL() : TestResult.USERABORTED();
            }
            if (aborting)
            {
                result = TestResult.USERABORTED();
                info.Notify(o => o.handleTestAborting(info));
            }
            info.Result = result;
            info.Events.Add(new TestRunEventLog(new XElement("event", new XAttribute("type", result.toString()), new XAttribute("message", test.Message),
                new XAttribute("code", result.operatorEquals(TestResult.FAIL()) ? test.ErrorCode : 0), new XAttribute("time", DateTime.Now.getUnixTimeStamp()))));
            info.Notify(o =>
            {
                if (aborting)
                {
                    o.handleTestAborted(info);
                }
                else
                {
                    o.handleTestFinished(info);
                }
            });
            info.End();
            return result;
        }
    }

    public class asapicsharp
    {
        private static readonly List<AuthenticationObserver> AuthenticationObservers = new List<AuthenticationObserver>();
        private static readonly List<XmlAppender> Appenders = new List<XmlAppender>();
        private static bool internetAllowed, backgroundPaused;
        private static int moduleCursor;

        internal static void AppendToLogs(XElement e)
        {
            XmlAppender[] list;
            lock (Appenders)
            {
                list = Appenders.ToArray();
            }
            foreach (XmlAppender a in list)
            {
                a.Append(new XElement(e));
            }
        }

        public static void registerAuthenticationObserver(AuthenticationObserver observer)
        {
            lock (AuthenticationObservers)
            {
                AuthenticationObservers.Add(observer);
            }
        }

        /// <summary>The licence authentication: it never succeeds.</summary>
        public static void checkAuthentication()
        {
            AuthenticationObserver[] list;
            lock (AuthenticationObservers)
            {
                list = AuthenticationObservers.ToArray();
            }
            foreach (AuthenticationObserver o in list)
            {
                o.handleAuthenticationFailed();
                o.handleAuthenticationProcessComplete();
            }
            throw new AuthenticationFailed("Licence authentication failed");
        }

        /// <summary>The engine's licence notice; the licence never validates, so it is always due.</summary>
        public static void GetSplashText(MeldanixStringReference text)
        {
            text.Value = "The diagnostic engine licence could not be authenticated.";
        }

        public static bool IsSplashRequired(bool checkLicence)
        {
            return true;
        }

        public static bool areTestsRunning()
        {
            return ScriptRunner.instance().areTestsRunning();
        }

        public static void openConnection()
        {
            Machine.Description = XElement.Load(Machine.DescriptionPath());
        }

        public static void openConnectionAndLoadCache(string path, bool internetAccess)
        {
            internetAllowed = internetAccess;
            Load(path, null);
        }

        public static void openConnectionAndLoadCache(string path, bool internetAccess, string directory, bool detailed)
        {
            openConnectionAndLoadCache(path, internetAccess);
        }

        public static void closeConnection(bool waitForThreads)
        {
            Machine.Close();
        }

        public static void enumerateDevices(DeviceCapability capability, bool force, bool detailed, bool internetAccess)
        {
            internetAllowed = internetAccess;
            Load(Machine.DescriptionPath(), capability);
        }

        private static void Load(string path, DeviceCapability capability)
        {
            Machine.Load(path, capability);
            lock (Machine.Sync)
            {
                XmlAppender[] list;
                lock (Appenders)
                {
                    list = Appenders.ToArray();
                }
                foreach (XmlAppender a in list)
                {
                    a.AppendSysinfo(Machine.Devices);
                }
            }
        }

        /// <summary>Writes what was enumerated so that openConnectionAndLoadCache can read it back.</summary>
        public static void cacheEnumerationData(string path)
        {
            string xml = Machine.LoadedXml;
            if (xml != null)
            {
                File.WriteAllText(path, xml);
            }
        }

        public static Device rootDevice() { return Machine.Root; }

        public static Device_Vector getDevices() { return getDevices(DeviceCapability.ALL()); }

        public static Device_Vector getDevices(DeviceCapability capability)
        {
            lock (Machine.Sync)
            {
                return new Device_Vector(Machine.Devices.Where(d => d.capabilities().isCapable(capability)).ToList());
            }
        }

        public static Device firstDevice(DeviceCapability capability) { return getDevices(capability).FirstOrDefault(); }
        public static Device deviceByGuid(string guid) { return Machine.ByGuid(guid); }
        public static uint deviceCount() { return getDevices().size(); }
        public static Device deviceByIndex(uint i) { return getDevices().get(i); }

        /// <summary>Returns the next device with the capability after iterationID (start with 0), or null at the end.</summary>
        public static Device iterateDevices(ref uint iterationID, DeviceCapability capability)
        {
            Device_Vector all = getDevices(capability);
            return iterationID < all.size() ? all.get(iterationID++) : null;
        }

        public static DeviceProperty findDeviceProperty(DeviceCapability capability, string key)
        {
            return getDevices(capability).Select(d => d.property(key)).FirstOrDefault(p => p != null);
        }

        public static Test testByGuid(string guid)
        {
            lock (Machine.Sync)
            {
                return Machine.Devices.SelectMany(d => d.Tests).FirstOrDefault(t => t.guid() == guid);
            }
        }

        public static Alert_Vector alerts()
        {
            lock (Machine.Sync)
            {
                return new Alert_Vector(Machine.Alerts.ToList());
            }
        }

        public static void registerEnumerationObserver(EnumerationObserver observer)
        {
            lock (Machine.EnumerationObservers)
            {
                Machine.EnumerationObservers.Add(observer);
            }
        }

        public static void unregisterEnumerationObserver(EnumerationObserver observer)
        {
            lock (Machine.EnumerationObservers)
            {
                Machine.EnumerationObservers.Remove(observer);
            }
        }

        public static void registerScriptObserver(ScriptObserver observer)
        {
            lock (ScriptRunner.Observers)
            {
                ScriptRunner.Observers.Add(observer);
            }
        }

        public static void unregisterScriptObserver(ScriptObserver observer)
        {
            lock (ScriptRunner.Observers)
            {
                ScriptRunner.Observers.Remove(observer);
            }
        }

        /// <summary>Reads the device's properties again from the machine description and reports the ones that changed.</summary>
        public static void requestSystemInformationRefresh(Device device)
        {
            requestSystemInformationRefresh(device, null);
        }

        public static void requestSystemInformationRefresh(Device device, string propertyKey)
        {
            if (device == null || backgroundPaused)
            {
                return;
            }
            XElement e = XElement.Load(Machine.DescriptionPath()).Elements("device").DescendantsAndSelf("device").FirstOrDefault(d => (string)d.Attribute("guid") == device.guid());
            if (e == null)
            {
                return;
            }
            foreach (XElement p in e.Elements("property").Where(p => propertyKey == null || (string)p.Attribute("key") == propertyKey))
            {
                DeviceProperty fresh = DeviceProperty.Read(p, device);
                DeviceProperty old = device.property(fresh.key());
                if (old != null && old.value().operatorEquals(fresh.value()))
                {
                    continue;
                }
                if (old != null)
                {
                    Machine.Notify(o => o.handlePropertyAboutToBeChanged(device, old, fresh));
                    device.Properties[device.Properties.IndexOf(old)] = fresh;
                    Machine.Notify(o => o.handlePropertyChanged(device, fresh));
                    device.NotifyObservers(o => o.handlePropertyChanged(device, fresh));
                }
                else
                {
                    device.Properties.Add(fresh);
                    Machine.Notify(o => o.handleNewProperty(device, fresh));
                    device.NotifyObservers(o => o.handleNewProperty(device, fresh));
                }
            }
        }

        /// <summary>Tells the observer when the property named by key appears on the device or changes.</summary>
        public static void registerPropertyObserver(Device device, string module, string key, DeviceObserver observer)
        {
            if (device != null)
            {
                device.registerObserver(new PropertyKeyObserver(key, observer));
            }
        }

        public static void pauseBackgroundSystemInformation() { backgroundPaused = true; }
        public static void resumeBackgroundSystemInformation() { backgroundPaused = false; }
        public static void setInternetAccessAllowed(bool allowed) { internetAllowed = allowed; }

        public static void addDiagLogAppender(XmlAppender appender)
        {
            lock (Appenders)
            {
                Appenders.Add(appender);
            }
        }

        public static void removeDiagLogAppender(XmlAppender appender)
        {
            lock (Appenders)
            {
                Appenders.Remove(appender);
            }
        }

        /// <summary>The locale of the settings database.</summary>
        public static AsapiLocale locale()
        {
            MELDANIXLocale l = MELDANIXLocale.getGlobalLocale();
            return new AsapiLocale(l.getCustomer(), l.getVariant(), l.getLanguage().toString());
        }

        public static Module firstModule()
        {
            moduleCursor = 0;
            return nextModule();
        }

        public static Module nextModule()
        {
            XElement d = Machine.Description;
            XElement m = d == null ? null : d.Descendants("module").ElementAtOrDefault(moduleCursor++);
            return m == null ? null : new Module(m);
        }

        public static HelpProvider getHelpProvider()
        {
            XElement d = Machine.Description ?? XElement.Load(Machine.DescriptionPath());
            return new HelpProvider(d.Element("help") ?? new XElement("help"));
        }
    }
}
