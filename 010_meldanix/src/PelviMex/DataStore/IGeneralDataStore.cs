using System;
using System.Collections.Generic;
using Meldanix.DataStore;
using PelviMex.Utilities.Numeric;
using meldanix.models.datetime;
using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;

namespace PelviMex.DataStore
{
    /// <summary>
    /// General key/value data.
    /// </summary>
    public interface IGeneralDataStore
    {
        bool LogOrUpdate(IGenericLog log);
        IEnumerable<IGenericLog> GetLogs();
        IEnumerable<IGenericLog> GetLogs(IGenericLogFilter filter);
    }
}
