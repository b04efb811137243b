/*
 * Builds an HTML fragment of test results in a string buffer as the caller reports each test, its
 * events and its end. OnTest writes comment markers carrying device and test data, opens two
 * nested tables and writes a bold title row. Each OnEvent adds a three-cell row whose background
 * alternates between two configured colors. OnTestExit closes what OnTest opened, so the calls
 * must come in that order for each test. ToString returns the text so far.
 */
using System;
using System.Linq;
using System.Text;
using asapi;
using DateTime = System.DateTime;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.views.custom.utilities;
using meldanix.models.properties;

namespace meldanix.views.custom.formatters
{
    class TestResultHTML : ITestResultHandler, ITestNameHolder
    {
        private readonly StringBuilder result = new StringBuilder();
        private readonly MultiPassTestRun multiPassTestRun;
        private string errorCode = "";
        private string testName = "";

        /// <summary>
        /// Two row colors read once from app settings; OnEvent steps through them by index so
        /// adjacent event rows differ.
        /// </summary>
        private readonly String[] propertyBackColors;
        private int propertyBackColorsIdx = 0;

        public TestResultHTML(MultiPassTestRun multiPassTestRun)
        {
            propertyBackColors = new String[2];
            propertyBackColors[0] = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR.ColorValue);
            propertyBackColors[1] = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR_ALT.ColorValue);
            this.multiPassTestRun = multiPassTestRun;
        }

        public override string ToString()
        {
            return result.ToString();
        }

        #region ITestNameHolder Members

        public string TestName
        {
            get
            {
                return testName;
            }
            set
            {
                // Rewrites every occurrence of the old name anywhere in the buffer, not only in
                // the title, and only then stores the new name so the next rename searches for the
                // right text.
                result.Replace(testName, value);
                testName = value;
            }
        }

        #endregion

        #region ITestResultHandler Members

        public bool OnTest(string testName, asapi.TestResult overallTestResult, string ErrorCode, asapi.Test test, asapi.Device device)
        {
            this.errorCode = ErrorCode;
            this.testName = testName;

            // HTML comments do not render, so the device and test data they carry, split by ||,
            // stays in the text without showing on the page.
            string tempBeginDevice = "<!--||START_DEVICE||" + device.description() + "||" + device.name() + "||-->\n";
            result.Append(tempBeginDevice);

            // put in this comment so we know where this test has started
            string tempBegin = "<!--||START_TEST||" + test.guid() + "||" + overallTestResult.toString() + "||-->\n";
            result.Append(tempBegin);

            // put an aura around, so we can distinguish
            result.Append("<tr><td colspan=\"2\"><table cellspacing=\"0\" width =\"98%\" align=\"" +
                          (MeldanixLocalization.IsRTLLanguage ? "left" : "right") + "\"><tr><td>");
            // The outer cell above is 98% wide and aligned right, or left for right-to-left
            // languages, which sets the test block in from the leading edge; this inner table
            // holds the title and event rows.
            result.Append("<table cellspacing=\"0\" width =\"100%\">\n");
            // The title spans three columns to match the three cells each OnEvent row writes.
            result.Append("<tr><td colspan=\"3\" bgcolor=" +
                          ColorFormatUtility.ColorToHtmlHexCode(
                              AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_BODY_BACKCOLOR.ColorValue) +
                          " style=\"padding:5px 5px 5px 5px;\">");
            result.Append("<b>" + testName + "</b>");
            result.Append("</td></tr>\n");

            // The pass summary row appears only for runs with more than one pass.
            if (multiPassTestRun.passes() > 1)
            {
                result.Append("<tr><td colspan=\"2\" style=\"padding:5px 5px 5px 5px;\">");
                result.Append(new TestRunTextSummary(multiPassTestRun, false).ToString());
                result.Append("</td></tr>\n");
            }
            return true;
        }

        public bool OnTestExit()
        {
            // Closes, innermost first, the table opened in OnTest, then the outer table with its
            // cell and row.
            result.Append("</table></td></tr></table></td></tr>");
            return true;
        }

        public bool OnEvent(string Event, string Message, DateTime Timestamp, uint passNumber,
                            asapi.TestResult passTestResult, UIEventType UIEventType)
        {
            string color = ColorFormatUtility.ColorToHtmlHexCode(
                TestResultUtility.GetColorFromTestResult(passTestResult));
            // For one configured customer value, any result other than pass, completed, fail, in
            // progress or user aborted gets a fixed color instead of the one mapped from the
            // result.
            if (PelviMex.Core.Instance.Configuration.Customer == "veldarex" &&
                !passTestResult.operatorEquals(asapi.TestResult.PASS()) &&
                !passTestResult.operatorEquals(asapi.TestResult.COMPLETED()) &&
                !passTestResult.operatorEquals(asapi.TestResult.FAIL()) &&
                !passTestResult.operatorEquals(asapi.TestResult.TESTINGINPROGRESS()) &&
                !passTestResult.operatorEquals(asapi.TestResult.USERABORTED()))
            {
                color = "#A68D00"; // a strong yellow
            }

            // Example: with index 1 the row takes the second color, the index becomes 2, and the
            // modulo at the end resets it to 0.
            result.Append("<tr bgcolor=\"" + propertyBackColors[propertyBackColorsIdx++] + "\" >");
            // An empty or null event name writes a non-breaking space so the cell is not empty.
            result.Append("<td width=\"200\" style=\"padding:5px 5px 5px 5px;\">" +
                          ((!string.IsNullOrEmpty(Event)) ? Event : "&nbsp;"));
            if (UIEventType != UIEventType.TEST_STARTED &&
                UIEventType != UIEventType.TEST_NOT_STARTED)
            {
                result.Append(": ");
            }
            result.Append("</td><td>");
            // Only the finishing event is colored by result; the font tag opened here is closed in
            // the matching block below.
            if (UIEventType == UIEventType.TEST_FINISHED)
            {
                result.Append("<font color=" + color + ">");
            }

            result.Append(Message);

            // if we failed, append the error code
            if (UIEventType == UIEventType.TEST_FINISHED)
            {
                // The error code stored by the last OnTest is added only for a fail with a
                // non-empty code.
                if (asapi.TestResult.FAIL().operatorEquals(passTestResult) && !string.IsNullOrEmpty(errorCode))
                {
                    result.Append(" (" + MeldanixLocalization.GetString("TestResultsPage.accessibleErrorCode") + ": " +
                                  errorCode + ")");
                }
                result.Append("</font>");
            }
            result.Append("</td>");
            result.Append("<td width=\"200\">" + Timestamp.ToLocalTime() + "</td>");
            result.Append("</tr>\n");

            propertyBackColorsIdx %= propertyBackColors.Length;

            return true;
        }

        public bool OnTip(TipType tipType, string Text, string ExtendedText)
        {
            return true;
        }
        #endregion
    }
}
