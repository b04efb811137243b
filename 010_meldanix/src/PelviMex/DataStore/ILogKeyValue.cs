using System;

namespace PelviMex.DataStore
{
    /// <summary>
    /// A key and value of a log record.
    /// </summary>
    public interface ILogKeyValue
    {
        string Key { get; }
        string Value { get; }
        bool Tracked { get; set; }
        DateTime UpdateTime { get; }
    }
}
