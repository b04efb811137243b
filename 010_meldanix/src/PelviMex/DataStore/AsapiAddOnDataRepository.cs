/*
 * Routes three-string repository calls to the cached AddOnData for each id: reads by id and key,
 * and writes a record's key and value. DeleteRecord has an empty body.
 */
using System;

namespace PelviMex.DataStore
{
    public class AsapiAddOnDataRepository : IThreeStringDataRepository
    {
        public string GetValueByIdAndKey(string id, string key)
        {
            return AddOnData.Get(new StringToIProcessUniqueIdentification(id)).GetValue(key);
        }

        public void AddOrUpdateRecord(IThreeStringDataRecord record)
        {
            AddOnData.Get(new StringToIProcessUniqueIdentification(record.Id)).WriteValue(record.Key, record.Value);
        }

        [Obsolete]
        public void DeleteRecord(string id, string key)
        {
        }
    }
}
