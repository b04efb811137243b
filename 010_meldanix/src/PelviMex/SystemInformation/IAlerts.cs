namespace PelviMex.SystemInformation
{
    using System.Collections.Generic;

    /// <summary>
    /// The cached alerts.
    /// </summary>
    public interface IAlerts
    {
        IEnumerable<IAlert> CachedAlerts();
        void RegisterForUpdates(string addOn, ExecuteOperationDelegate onUpdate);
        void UnregisterForUpdates(string addOn);
    }
}
