/*
 * Internal callback for reading script logs. It receives script, test-run and test-run event
 * entries, each level with its own End call, plus a final Finished call.
 */
using asapi;

namespace meldanix.models.eventdatastore
{
    internal interface IScriptLogHandler
    {
        void HandleScriptLog(string name, string dateTime, TestResult testResult);
        void HandleTestRunLog(string testName, string deviceName, string dateTime, TestResult testResult);
        void HandleTestRunEventLog(string type, string message, string dateTime, string eventCode, string customerErrorCode);
        void EndTestRunEventLog();
        void EndTestRunLog();
        void EndScriptLog();
        void Finished();
    }
}
