/*
 * Receives scriptlet log entries as title, date-time text and test result, plus a Finished call.
 */
using asapi;

namespace meldanix.models.eventdatastore
{
	internal interface IScriptletLogHandler
	{
		void HandleScriptletLog(string title, string dateTime, TestResult testResult);

		void Finished();
	}
}
