using System.Collections.Generic;
using System;

namespace PelviMex.DataStore
{
    /// <summary>
    /// Stores three-string records.
    /// </summary>
    public interface IThreeStringDataRepository
    {
        string GetValueByIdAndKey(string id, string key);
        void AddOrUpdateRecord(IThreeStringDataRecord record);
        void DeleteRecord(string id, string key);
    }
}
