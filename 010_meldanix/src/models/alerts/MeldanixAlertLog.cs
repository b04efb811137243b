using asapi;
using PelviMex.SystemInformation;

namespace meldanix.models.alerts
{
    /// <summary>
    /// An alert the engine logged (a crash or an unexpected shutdown), as the PelviMex side sees it.
    /// </summary>
    public class MeldanixAlertLog : IAlertLog
    {
        private readonly AlertLog log;

        public MeldanixAlertLog(AlertLog log)
        {
            this.log = log;
        }
    }
}
