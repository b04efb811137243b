/*
 * Passes each stored alert log to a handler with a localized label for its key and a local-time
 * date string, then calls Finished once after all of them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using asapi;

using meldanix.models.datetime;
using meldanix.models.properties;

namespace meldanix.models.eventdatastore
{
    public class AlertLogIterator
    {
        private IAlertLogHandler alertLogHandler;

        private List<AlertLog> alertLogs;

        private Dictionary<string, string> keyStrings = new Dictionary<string, string>();

        public AlertLogIterator(List<AlertLog> alertLogs, IAlertLogHandler alertLogHandler)
        {
            this.alertLogs = alertLogs;
            this.alertLogHandler = alertLogHandler;
            InitKeyStrings();
        }

        /// <summary>
        /// Only these six keys have labels. Iterate looks keys up with the dictionary indexer, so
        /// an alert with any other key throws KeyNotFoundException and ends the walk before
        /// Finished is called.
        /// </summary>
        private void InitKeyStrings()
        {

            keyStrings["AppHang"] = MeldanixLocalization.GetString("alertlog.apphang");

            keyStrings["OsUnexpectedShutdown"] = MeldanixLocalization.GetString("alertlog.osunexpectedshutdown");

            keyStrings["AppError"] = MeldanixLocalization.GetString("alertlog.apperror");

            keyStrings["OsStartupTime"] = MeldanixLocalization.GetString("alertlog.osstartuptime");

            keyStrings["OsCrash"] = MeldanixLocalization.GetString("alertlog.oscrash");

            keyStrings["AppCrash"] = MeldanixLocalization.GetString("alertlog.appcrash");
        }

        /// <summary>
        /// Converts the time to local time and formats it with the current culture's default
        /// format.
        /// </summary>
        private string GetDateString(asapi.DateTime timeStamp)
        {
            return DateTimeUtility.ToSystemDateTime(timeStamp).ToString();
        }

        public void Iterate()
        {
            foreach (AlertLog alert in alertLogs)
            {
                alertLogHandler.HandlerAlert(keyStrings[alert.key()],
                                             alert.deviceName(), alert.message(), GetDateString(alert.timeStamp()), alert.type());
            }

            alertLogHandler.Finished();
        }
    }
}
