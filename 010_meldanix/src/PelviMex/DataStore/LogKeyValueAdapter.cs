/*
 * Holds one log key/value with its tracked flag and update time. Everything is set in the
 * constructor, and only Tracked can be changed from outside afterwards.
 */
using System;

namespace PelviMex.DataStore
{
    internal class LogKeyValueAdapter : ILogKeyValue
    {
        public string Key { get; protected set; }
        public string Value { get; protected set; }
        public bool Tracked { get; set; }
        public DateTime UpdateTime { get; protected set; }

        public LogKeyValueAdapter(string key, string value, bool tracked, DateTime updateTime)
        {
            Key = key;
            Value = value;
            Tracked = tracked;
            UpdateTime = updateTime;
        }
    }
}
