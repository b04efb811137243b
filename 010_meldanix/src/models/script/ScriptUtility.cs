using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using asapi;

namespace meldanix.models.script
{
    /// <summary>
    /// Reads and builds engine scripts: their devices and tests, copies of them restricted or
    /// joined, and the names their results are shown and saved under.
    /// </summary>
    public static class ScriptUtility
    {
        private static IEnumerable<TestRunSpec> Specs(Script script)
        {
            for (uint i = 0; i < script.testRunSpecCount(); i++)
            {
                yield return script.testRunSpecAtIndex(i);
            }
        }

        /// <summary>
        /// The script's devices, each once, in the order of the script.
        /// </summary>
        public static List<Device> GetUniqueDevices(Script script)
        {
            var devices = new List<Device>();
            foreach (TestRunSpec spec in Specs(script))
            {
                if (!devices.Any(d => d.guid() == spec.device().guid()))
                {
                    devices.Add(spec.device());
                }
            }
            return devices;
        }

        /// <summary>
        /// True when the script's tests run on one device; a script without tests has none.
        /// </summary>
        public static bool HasSingleDevice(Script script)
        {
            return GetUniqueDevices(script).Count == 1;
        }

        public static List<MultiPassTestRun> GetMultiPassTestRunsForDevice(Script script, Device device)
        {
            var runs = new List<MultiPassTestRun>();
            for (uint i = 0; i < script.multiPassTestRunCount(); i++)
            {
                MultiPassTestRun run = script.multiPassTestRunAtIndex(i);
                if (run.testRunSpec().device().guid() == device.guid())
                {
                    runs.Add(run);
                }
            }
            return runs;
        }

        public static bool HasTestByGuid(Script script, string testGuid)
        {
            return Specs(script).Any(s => s.test().guid() == testGuid);
        }

        public static bool ScriptContainsInteractiveTests(Script script)
        {
            return Specs(script).Any(s => s.test().isInteractive());
        }

        public static bool HasInteractiveTests(Script script)
        {
            return ScriptContainsInteractiveTests(script);
        }

        public static bool ScriptHasParallelTests(Script script)
        {
            return Specs(script).Any(s => s.isParallel());
        }

        /// <summary>
        /// A copy of the script without the tests that are tools (they open their own window)
        /// rather than diagnostics.
        /// </summary>
        public static Script RemoveNonDiagnosticTests(Script script)
        {
            Script result = new Script(script);
            result.clearTestRunSpecs();
            foreach (TestRunSpec spec in Specs(script).Where(s => !s.test().createsOwnGUI()))
            {
                result.append(new TestRunSpec(spec));
            }
            return result;
        }

        /// <summary>
        /// A copy of the script with only the tests run on the device; with no device, the script
        /// itself.
        /// </summary>
        public static Script RestrictToDevice(Script script, Device device)
        {
            if (device == null)
            {
                return script;
            }
            Script result = new Script(script);
            result.clearTestRunSpecs();
            foreach (TestRunSpec spec in Specs(script).Where(s => s.device().guid() == device.guid()))
            {
                result.append(new TestRunSpec(spec));
            }
            return result;
        }

        /// <summary>
        /// A copy of the first script followed by the tests of the second.
        /// </summary>
        public static Script Append(Script first, Script second)
        {
            Script result = new Script(first);
            foreach (TestRunSpec spec in Specs(second))
            {
                result.append(new TestRunSpec(spec));
            }
            return result;
        }

        /// <summary>
        /// A copy of the script that has not run yet, with the same passes or the given ones.
        /// </summary>
        public static Script CloneToNotRunnedScript(Script script)
        {
            return new Script(script);
        }

        public static Script CloneToNotRunnedScript(Script script, uint passes)
        {
            Script result = new Script(script);
            result.setPasses(passes);
            return result;
        }

        /// <summary>
        /// A script of the tests named by a comma-separated list of tokens, each run on its device:
        /// a test's GUID, a module's GUID or name (its tests), or a device capability (the tests of
        /// the devices that have it). The tokens that stand for no test are given back.
        /// </summary>
        public static Script GenerateScriptFromTokens(string tokens, out string[] invalidIds)
        {
            Script script = new Script();
            var invalid = new List<string>();
            foreach (string token in tokens.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim()))
            {
                List<Test> tests = TestsOfToken(token);
                if (tests.Count == 0)
                {
                    invalid.Add(token);
                }
                foreach (Test test in tests)
                {
                    script.append(new TestRunSpec(test, test.device()));
                }
            }
            invalidIds = invalid.ToArray();
            return script;
        }

        private static List<Test> TestsOfToken(string token)
        {
            Test test = asapicsharp.testByGuid(token);
            if (test != null)
            {
                return new List<Test> { test };
            }
            for (Module module = asapicsharp.firstModule(); module != null; module = asapicsharp.nextModule())
            {
                if (module.guid() == token || module.localizedName() == token)
                {
                    return module.tests().ToList();
                }
            }
            DeviceCapability capability = DeviceCapability.getConstantByString(token);
            if (capability.operatorEquals(DeviceCapability.INVALID()))
            {
                return new List<Test>();
            }
            return asapicsharp.getDevices(capability).SelectMany(d => d.tests()).ToList();
        }

        /// <summary>
        /// The name of the script's device when it has one, else its description.
        /// </summary>
        public static string GetDeviceFromScript(Script script)
        {
            if (script.testRunSpecCount() > 0 && HasSingleDevice(script))
            {
                return script.testRunSpecAtIndex(0).device().name();
            }
            return script.description();
        }

        /// <summary>
        /// The name of the device of a logged script run when all its tests ran on one device,
        /// else the script's name.
        /// </summary>
        public static string GetDeviceFromScriptLog(ScriptLog log)
        {
            var names = new HashSet<string>();
            for (uint i = 0; i < log.testRunLogCount(); i++)
            {
                names.Add(log.testRunLogAtIndex(i).deviceName());
            }
            return names.Count == 1 ? names.First() : log.name();
        }

        /// <summary>
        /// What follows a device name in a script's title: " Tests", unless the name already
        /// names tests or is empty.
        /// </summary>
        public static string GetScriptNameQualifier(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName) || deviceName.TrimEnd().EndsWith("Test", StringComparison.OrdinalIgnoreCase)
                || deviceName.TrimEnd().EndsWith("Tests", StringComparison.OrdinalIgnoreCase))
            {
                return "";
            }
            return " Tests";
        }

        public static string GetBaseFileNameToSave(Script script, Device device)
        {
            return GetBaseFileNameToSave(script, device, true);
        }

        /// <summary>
        /// The device's name (or the script's device or description) to save results under; with
        /// validFileName each character a file name cannot hold becomes '_'.
        /// </summary>
        public static string GetBaseFileNameToSave(Script script, Device device, bool validFileName)
        {
            string name = device != null ? device.name() : GetDeviceFromScript(script);
            if (validFileName)
            {
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }
            }
            return name;
        }

        [DllImport("winmm.dll", CharSet = CharSet.Unicode)]
        private static extern int mciSendString(string command, System.Text.StringBuilder returnValue, int returnLength, IntPtr callback);

        /// <summary>
        /// Opens the optical drive's tray when the script tested an optical drive, so the test
        /// disc can be taken out.
        /// </summary>
        public static void EjectCDIfOpticalTested(Script script)
        {
            if (!GetUniqueDevices(script).Any(d => d.capabilities().isCapable(DeviceCapability.Optical())))
            {
                return;
            }
            try
            {
                mciSendString("set cdaudio door open", null, 0, IntPtr.Zero);
            }
            catch (Exception)
            {
                // No multimedia driver to open the tray (not Windows): the disc stays in.
            }
        }
    }
}
