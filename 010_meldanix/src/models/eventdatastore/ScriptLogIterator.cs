/*
 * Walks script logs depth first, telling one handler about each script, then its test runs, then
 * each run's events. Every Handle call is followed by its matching End call once its children are
 * done, and Finished comes once at the end. The handler can therefore build nested output from the
 * order of the calls alone.
 */
using System;
using System.Collections.Generic;
using asapi;

using meldanix.models.datetime;

namespace meldanix.models.eventdatastore
{
    class ScriptLogIterator 
    {
        IScriptLogHandler handler;

        List<ScriptLog> scriptLogs;

        public ScriptLogIterator(List<ScriptLog> scriptLogs, IScriptLogHandler scriptLogHandler)
        {
            this.scriptLogs = scriptLogs;
            this.handler = scriptLogHandler;
        }

        private string GetDateString(asapi.DateTime timeStamp)
        {
            return DateTimeUtility.ToSystemDateTime(timeStamp).ToString();
        }

        public void iterate()
        {
            foreach (ScriptLog script in scriptLogs)
            {
                handler.HandleScriptLog(script.name(), GetDateString(script.timeStamp()), script.result());

                uint numTestLogs = script.testRunLogCount();
                // Each count is read once before its loop, and indexes run from zero up to the
                // count minus one.
                for (uint ii = 0; ii < numTestLogs; ii++)
                {
                    TestRunLog testRunLog = script.testRunLogAtIndex(ii);

                    handler.HandleTestRunLog(testRunLog.testName(), testRunLog.deviceName(),
                                               GetDateString(testRunLog.timeStamp()), testRunLog.result());

                    uint numEventLogs = testRunLog.testRunEventLogCount();
                    for (uint jj = 0; jj < numEventLogs; jj++)
                    {
                        TestRunEventLog eventLog = testRunLog.testRunEventLogAtIndex(jj);
                        // The numeric event codes are passed to the handler as strings.
                        handler.HandleTestRunEventLog(eventLog.type(), eventLog.message(),
                                                      GetDateString(eventLog.timeStamp()), Convert.ToString(eventLog.eventCode()),
                                                      Convert.ToString(eventLog.customerEventCode()));

                        handler.EndTestRunEventLog();
                    }
                    handler.EndTestRunLog();
                }
                handler.EndScriptLog();
            }

            handler.Finished();
        }
    }
}
