using System.Collections.Generic;
using System.IO;
using System.Threading;
using asapi;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.device;
using meldanix.models.engine;
using meldanix.models.script;
using Xunit;

namespace meldanix.Tests.Engine
{
    [Collection("Program")]
    public class EngineTests
    {
        private class TreeHandler : IDeviceSysinfoHandler
        {
            public readonly List<string> Items = new List<string>();
            public bool OnDevice(string deviceName, string deviceGuid, string icon) { Items.Add("device " + deviceName); return true; }
            public bool OnExitDevice() { Items.Add("exit"); return true; }
            public bool OnStringProperty(string key, string value) { Items.Add(key + "=" + value); return true; }
            public bool OnTableProperty(string key, Table table) { Items.Add(key + " table " + table.getRows() + "x" + table.getCols()); return true; }
            public bool OnExitProperty() { return true; }
            public void AddVersion() {}
        }

        /// <summary>Enumerates as the program does when started with -loadcachedsysinfo (the test description).</summary>
        private static void Enumerate()
        {
            MainController c = EngineStart.BehindLicenceCheck();
            c.InitializeCommandLine(new[] { "-loadcachedsysinfo", EngineStart.Description });
            try
            {
                MainController.PreEnumerate();
                ((EnumerationManager)c.EnumerationManager).ConnectAndEnumerate(DeviceCapability.ALL(), false);
            }
            finally
            {
                c.InitializeCommandLine(new string[0]);
            }
        }

        [Fact]
        public void DescriptionIsEnumeratedIntoTheDeviceTree()
        {
            Enumerate();

            Assert.Equal(EnumerationState.ENUMERATED_STATE, MainController.Instance.EnumerationManager.MachineEnumeratedState);
            TreeHandler tree = new TreeHandler();
            new DeviceSysinfoIterator(asapicsharp.rootDevice(), tree, false).Start();
            Assert.Equal(new[] { "device Test PC", "System name=TESTPC", "device Test disk", "Partitions table 2x1", "exit", "exit" }, tree.Items);
        }

        [Fact]
        public void ScriptRunsToTheDescribedResultsAndIsFoundInTheHistory()
        {
            Enumerate();
            string file = Path.Combine(Path.GetTempPath(), "enginetest.xml");
            File.WriteAllText(file, "<script name='enginetest'><testrun test='DiskQuick'/><testrun test='DiskSmart'/></script>");
            Script script = new Script();
            script.loadFromFile(file);
            var results = new List<string>();
            var testObserver = new TestRunObserverWrapper();
            testObserver.OnTestStateChanged += (s, a) =>
            {
                if (a.Type == TestRunEventType.TESTING_FINISHED)
                {
                    results.Add(a.TestRunInfo.test().localizedName() + "=" + a.TestRunInfo.result().toString());
                }
            };
            for (uint i = 0; i < script.testRunSpecCount(); i++)
            {
                script.testRunSpecAtIndex(i).registerTestRunObserver(testObserver);
            }
            var completed = new ManualResetEvent(false);
            var scriptObserver = new ScriptObserverWrapper();
            scriptObserver.OnScriptStateChange += (s, a) =>
            {
                if (a.Type == ScriptEventType.SCRIPT_COMPLETED)
                {
                    completed.Set();
                }
            };
            asapicsharp.registerScriptObserver(scriptObserver);
            System.DateTime started = System.DateTime.Now.AddSeconds(-1);

            try
            {
                Assert.True(new ScriptManager().RunScript(script));
                Assert.True(completed.WaitOne(20000));
            }
            finally
            {
                asapicsharp.unregisterScriptObserver(scriptObserver);
            }

            Assert.Equal(new[] { "Disk quick test=PASS", "Disk SMART check=FAIL" }, results);
            Assert.True(script.result().operatorEquals(TestResult.FAIL()));
            ScriptLogList history = MainController.Instance.EventDataStoreUtility.GetScriptResults(started, System.DateTime.Now.AddMinutes(1), ApplicationRunType.All(), "enginetest", 0);
            Assert.Equal(1u, history.size());
            Assert.Equal(2u, history.get(0).testRunLogCount());
            Assert.Equal(17u, history.get(0).testRunLogAtIndex(1).errorCode());
            Assert.Single(MainController.Instance.EventDataStoreUtility.GetMostRecentFail(EngineStart.DiskGuid));
        }

        [Fact]
        public void DevicesAreListedWithoutOptionalProperties()
        {
            Enumerate();
            var disks = meldanix.models.sysinfo.PropertyUtility.GetDeviceProperties("HardDrive", new[] { "{DeviceName}" }, null);
            Assert.Equal("Test disk", Assert.Single(disks).GetStringValue("{DeviceName}"));
        }

        private class RecordingAuthenticationObserver : AuthenticationObserver
        {
            public bool Failed;

            public override bool handleAuthenticationFailed()
            {
                Failed = true;
                return false;
            }
        }

        [Fact]
        public void LicenceAuthenticationAlwaysFails()
        {
            EngineStart.BehindLicenceCheck();
            var observer = new RecordingAuthenticationObserver();
            asapicsharp.registerAuthenticationObserver(observer);

            Assert.False(global::PelviMex.Core.Instance.Application.IsAuthenticated);
            Assert.True(observer.Failed);
            Assert.Throws<AuthenticationFailed>(() => asapicsharp.checkAuthentication());
        }
    }
}
