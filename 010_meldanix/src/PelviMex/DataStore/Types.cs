namespace PelviMex.DataStore
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Selects generic logs: by alert type and guid, category, time span and key/values, up to a limit.
    /// </summary>
    public interface IGenericLogFilter
    {
        string AlertTypeUuid { get; }

        string Guid { get; }

        string Category { get; }

        string SubCategory { get; }

        uint ResultLimit { get; }

        DateTime FromTime { get; }

        DateTime ToTime { get; }

        IEnumerable<KeyValuePair<string, string>> KeyValueRequirements { get; }
    }
}

namespace PelviMex.DataStore
{
    /// <summary>
    /// The store of software diagnostic data.
    /// </summary>
    public interface ISoftwareDiagDataStore
    {
    }

    /// <summary>
    /// Access to it stops at shutdown, as for the other data stores.
    /// </summary>
    public sealed class SoftwareDiagDataStore : ISoftwareDiagDataStore
    {
        private static readonly appupdatercommon.CoreLanguage.Data.ConcurrentLock ConcurrentLock = new appupdatercommon.CoreLanguage.Data.ConcurrentLock();

        public static void SignalShutdown()
        {
            ConcurrentLock.FreezeConcurrentAccess();
        }
    }
}
