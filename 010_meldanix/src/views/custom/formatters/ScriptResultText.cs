/*
 * Writes a plain-text report of a script run: title, current time and overall result, then for
 * each unique device its information from DeviceInformationText followed by each test run's text
 * from TestResultText. Test texts are collected first, so duplicate test names are adjusted before
 * any text is appended. For multi-pass scripts, a short pass summary follows each test, and the
 * version string ends the report.
 */
using asapi;
using DateTime = System.DateTime;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.models.version;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace meldanix.views.custom.formatters
{
    public class ScriptResultText
    {
        private Script script;

        private readonly StringBuilder result = new StringBuilder();

        public ScriptResultText(Script script)
        {
            this.script = script;

            result.AppendLine(MeldanixLocalization.GetString("LogFileWindow.title"));
            // This timestamp is when the report was generated, not when the script started.
            result.AppendLine(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
            result.AppendLine(string.Format("{0}: {1}", MeldanixLocalization.GetString("overallResult"), script.result().localizedName()));
            result.AppendLine("");

            foreach (var device in ScriptUtility.GetUniqueDevices(script))
            {

                //Device Info
                DeviceInformationText deviceInformationText = new DeviceInformationText();
                DeviceSysinfoIterator infoIterator = new DeviceSysinfoIterator(device, deviceInformationText, true);
                infoIterator.Start();
                result.Append(deviceInformationText.ToString());

                var testnames = new List<ITestNameHolder>();
                // Pairs each run with its text so the summary below can be built for the same run
                // after the names are fixed.
                var testResultStrings = new List<KeyValuePair<MultiPassTestRun, TestResultText>>();

                foreach (var testRun in ScriptUtility.GetMultiPassTestRunsForDevice(script, device))
                {
                    var testResultText = new TestResultText();
                    testResultText.Indent = 2;
                    TestResultIterator iter = new TestResultIterator(testRun, script, testResultText);
                    iter.Start();

                    testnames.Add(testResultText);
                    testResultStrings.Add(new KeyValuePair<MultiPassTestRun, TestResultText>(testRun, testResultText));
                }
                TestUtility.FixTestNamesWhenDuplicates(testnames);

                foreach (KeyValuePair<MultiPassTestRun, TestResultText> KeyValue in testResultStrings)
                {
                    MultiPassTestRun testRun = KeyValue.Key;
                    TestResultText testResultText = KeyValue.Value;

                    result.Append(testResultText.ToString());
                    // With more than one pass, a non-verbose TestRunTextSummary adds per-result
                    // counts such as "Passed: 2/3" after the test's text.
                    if (script.passes() > 1)
                    {
                        result.Append(new TestRunTextSummary(testRun, false).ToString());
                    }
                }
            }

            result.Append(VersionUtility.GetMajorMinorBuildIDRevision());
        }

        public override string ToString()
        {
            return result.ToString();
        }
    }
}
