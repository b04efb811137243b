using System.Net.NetworkInformation;
using PelviMex;
using PelviMex.Utilities;

namespace meldanix.models.sysinfo.custom
{
    /// <summary>
    /// Whether the computer has a network connection, and the operations told when that changes.
    /// </summary>
    public class InternetConnection
    {
        private static readonly InternetConnection instance = new InternetConnection();
        private readonly ExecuteOperationCollection observers = new ExecuteOperationCollection();

        private InternetConnection()
        {
            NetworkChange.NetworkAvailabilityChanged += (sender, e) => observers.Execute();
        }

        public static InternetConnection Get
        {
            get { return instance; }
        }

        public bool IsConnected
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }

        public void SubscribeConnectionChecking(ExecuteOperationDelegate onChange)
        {
            observers.Add(onChange);
        }

        public void UnsubscribeConnectionChecking(ExecuteOperationDelegate onChange)
        {
            observers.Remove(onChange);
        }
    }
}
