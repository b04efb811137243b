using System;
using System.Collections.Generic;
using Meldanix.DataStore;
using PelviMex.Utilities.Numeric;
using meldanix.models.datetime;
using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;

namespace PelviMex.DataStore
{
    /// <summary>
    /// A generic log record.
    /// </summary>
    public interface IGenericLog
    {
        string TypeUuid { get; }
        string Category { get; }
        string SubCategory { get; }
        string Guid { get; }
        DateTime CreationTime { get; }
        DateTime UpdateTime { get; }
        uint Flags { get; set; }
        bool Tracked { get; }
        Dictionary<string, ILogKeyValue> KeyValues { get; }
        void SetTracked();
        void SetTracked(bool tagKeys);
        void SetCategories(string category);
        void SetCategories(string category, string subCategory);
    }
}
