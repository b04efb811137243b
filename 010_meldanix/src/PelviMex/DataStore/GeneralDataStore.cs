/*
 * Translates the application's generic-log interfaces to and from the Meldanix data store. Writes
 * turn an IGenericLog and its key/values into store objects. Reads wrap each returned store log in
 * a GenericLogAdapter. The store object is created on first use and reused afterwards.
 */
using System.Collections.Generic;
using Meldanix.DataStore;
using PelviMex.Utilities.Numeric;
using meldanix.models.datetime;
using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;

namespace PelviMex.DataStore
{
    public class GeneralDataStore : IGeneralDataStore
    {
        private Meldanix.DataStore.GeneralDataStore _store;

        private Meldanix.DataStore.GeneralDataStore Store
        {
            get
            {
                if (_store != null)
                    return _store;

                return _store = new Meldanix.DataStore.GeneralDataStore();
            }
        }

        public bool LogOrUpdate(IGenericLog log)
        {
            var dataStoreKeyValues = new LogKeyValueSet();
            foreach (var kv in log.KeyValues)
            {
                var dataStoreKeyValue = new LogKeyValue(kv.Key, kv.Value.Value);
                // setTracked is called only for keys marked Tracked.
                if (kv.Value.Tracked) dataStoreKeyValue.setTracked();
                dataStoreKeyValues.append(dataStoreKeyValue);
            }

            var dataStoreLog = new GenericLog(log.TypeUuid, log.Guid, log.Category, log.SubCategory, log.Flags,
                                              dataStoreKeyValues);
            return Store.logOrUpdate(dataStoreLog);
        }

        public IEnumerable<IGenericLog> GetLogs()
        {
            var list = new List<IGenericLog>();
            var sourceList = Store.getLogs();
            // The store list is walked by uint index through size() and get().
            for (uint i=0; i < sourceList.size(); i++)
            {
                list.Add(new GenericLogAdapter(sourceList.get(i)));
            }

            return list;
        }

        public IEnumerable<IGenericLog> GetLogs(IGenericLogFilter filter)
        {
            var list = new List<IGenericLog>();
            var dataStoreFilter = new GenericLogFilter(filter.AlertTypeUuid, filter.Guid);
            // A subcategory only applies together with a category; a subcategory with a null
            // category is ignored.
            if (filter.Category != null)
            {
                if (filter.SubCategory != null)
                {
                    dataStoreFilter.setCategoryFilter(filter.Category, filter.SubCategory);
                }
                else
                {
                    dataStoreFilter.setCategoryFilter(filter.Category);
                }
            }
            // The result limit is passed on whatever its value.
            dataStoreFilter.setResultLimit(filter.ResultLimit);
            // The date range applies only when both ends are set. For example, FromTime set with
            // ToTime left at the minimum value adds no date filter at all. Both ends become Unix
            // timestamps.
            if (!DateTimeUtility.IsMinDateTime(filter.FromTime) && !DateTimeUtility.IsMinDateTime(filter.ToTime))
            {
                dataStoreFilter.setDateFilter(new TimeStamp(AsapiDateTimeUtility.ToUnixTimestamp(filter.FromTime)),
                                              new TimeStamp(AsapiDateTimeUtility.ToUnixTimestamp(filter.ToTime)));
            }
            // Each key/value requirement is added to the filter separately.
            foreach (var kv in filter.KeyValueRequirements)
            {
                dataStoreFilter.addKeyValueRequirement(kv.Key, kv.Value);
            }
            
            var sourceList = Store.getLogs(dataStoreFilter);
            for (uint i=0; i < sourceList.size(); i++)
            {
                list.Add(new GenericLogAdapter(sourceList.get(i)));
            }

            return list;
        }
    }
}
