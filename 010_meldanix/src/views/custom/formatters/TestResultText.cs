/*
 * Builds a plain-text report of test results in a string buffer, with each line indented by Indent
 * spaces. OnTest writes the test name and a blank line, each OnEvent writes an event line with its
 * local time and a message line under it, and OnTestExit ends the block with a blank line.
 */
using System;
using System.Linq;
using System.Text;
using asapi;
using DateTime = System.DateTime;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.models.properties;

namespace meldanix.views.custom.formatters
{
    class TestResultText : ITestResultHandler, ITestNameHolder
    {
        private readonly StringBuilder result = new StringBuilder();
        private string errorCode = "";
        private string testName = "";
        private int indent = 0;

        /// <summary>
        /// Negative values throw and zero means no indent; it is read on every line written, so
        /// changing it partway through shifts only later lines.
        /// </summary>
        public int Indent
        {
            get { return indent; }
            set
            {
                if (value >= 0)
                {
                    indent = value;
                }
                else
                {
                    throw new ApplicationException("Indent cannot be < 0");
                }
            }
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
                // Rewrites every occurrence of the old name in the text so far, then stores the
                // new one.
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

            result.Append("".PadLeft(Indent, ' '));
            result.AppendLine(testName);
            result.AppendLine("");

            return true;
        }

        public bool OnTestExit()
        {
            result.AppendLine("");
            return true;
        }

        public bool OnEvent(string Event, string Message, DateTime Timestamp, uint passNumber,
                            asapi.TestResult passTestResult, UIEventType UIEventType)
        {
            result.Append("".PadLeft(Indent, ' '));
            result.Append("  ");
            // Example: Indent 2 and a finishing event named "Result" gives four spaces, "Result: "
            // padded to 20 characters, " - " and the local time.
            if (UIEventType != UIEventType.TEST_STARTED &&
                UIEventType != UIEventType.TEST_NOT_STARTED) 
            {
                Event = Event + ": ";
            }
            result.Append(Event.PadRight(20));
            result.Append(" - ");
            result.AppendLine(Timestamp.ToLocalTime().ToString());

            // The message line sits two spaces deeper than the event line.
            result.Append("".PadLeft(Indent, ' '));
            result.Append("    ");
            result.Append(Message);

            // if we failed, append the error code
            if (UIEventType == UIEventType.TEST_FINISHED && asapi.TestResult.FAIL().operatorEquals(passTestResult))
            {
                if (!string.IsNullOrEmpty(errorCode))
                {
                    result.Append(" (" + MeldanixLocalization.GetString("TestResultsPage.accessibleErrorCode") +
                                  ": " + errorCode + ")");
                }
            }
            result.AppendLine();
            return true;
        }

        public bool OnTip(TipType tipType, string Text, string ExtendedText)
        {
            return true;
        }
        #endregion
    }
}
