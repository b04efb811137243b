using System.Windows.Forms;

using PelviMex;
using PelviMex.Utilities;
using meldanix.helpers.externalinterfaces;

namespace meldanix.models.messages
{
    /// <summary>
    /// A Class representing an alert mode strategy.
    /// 
    /// For example, an Alert may either represent an Alert Message or an Alert Tip. Each Alert Mode has a strategy
    /// in which the GUI uses to display the Alert (notifying message or the tip message).
    /// </summary>
    public class AlertStatus
    {
        /// <summary>
        /// Returns the current alert status mode.
        /// </summary>
        public static MessageAlertType Get(ExecuteOperationDelegate onChange)
        {
            // Every call adds the callback without checking for duplicates, so repeated calls with
            // the same delegate notify it more than once.
            Observers.Add(onChange);
            return status;
        }

        /// <summary>
        /// Sets the alert status to the new status.
        /// </summary>
        /// <param name="newStatus"></param>
        public static void Set(MessageAlertType newStatus)
        {
            status = newStatus;
            // All registered observers run on every Set, even when the status is unchanged.
            Observers.Execute();
        }

        private static MessageAlertType status = MessageAlertType.None;
        private static readonly PelviMex.Utilities.ExecuteOperationCollection Observers = new PelviMex.Utilities.ExecuteOperationCollection();
    }
}
