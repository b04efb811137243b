/*
 * Defines callbacks for test results, test exit, timestamped per-pass events and tips, each
 * returning a bool.
 */
using asapi;

namespace meldanix.models.script.scriptresult {
    /// <summary>
    /// Classifies the events passed to OnEvent, covering both severity levels and test lifecycle
    /// states.
    /// </summary>
    public enum UIEventType {
        ERROR, WARNING, INFORMATIVE, PROGRESS, UNKNOWN, TEST_NOT_STARTED, TEST_STARTED, TEST_FINISHED
    }

    public interface ITestResultHandler {
        bool OnTest(string TestName, TestResult overallTestResult, string ErrorCode, Test test, Device device);
        bool OnTestExit();
        bool OnEvent(string Event, string Message, System.DateTime Timestamp,
            uint passNumber, TestResult passTestResult, UIEventType UIEventType);
        bool OnTip(TipType tipType, string Text, string ExtendedText);
    }
}
