/*
 * Callback that receives each alert log entry, plus a Finished notification.
 */
using asapi;

namespace meldanix.models.eventdatastore
{
    public interface IAlertLogHandler
    {
        void HandlerAlert(string key, string deviceName, string message, string dateTime, AlertType type);
        void Finished();
    }
}
