namespace PelviMex.DataStore
{
    using System;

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
