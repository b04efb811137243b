/*
 * Presents a Meldanix store log through the IGenericLog interface. The constructor builds its own
 * GenericLog from the given one and turns the key/value list into a dictionary once. The other
 * members then read or update that held log, converting store Unix timestamps to DateTime.
 */
using System;
using System.Collections.Generic;
using Meldanix.DataStore;
using PelviMex.Utilities.Numeric;
using meldanix.models.datetime;
using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;

namespace PelviMex.DataStore
{
    internal class GenericLogAdapter : IGenericLog
    {
        private readonly GenericLog _log;

        public string TypeUuid
        {
            get { return _log.typeUUID(); }
        }

        public string Category
        {
            get { return _log.category(); }
        }

        public string SubCategory
        {
            get { return _log.subCategory(); }
        }

        public string Guid
        {
            get { return _log.guid(); }
        }

        public DateTime CreationTime
        {
            get { return DateTimeUtility.ToSystemDateTimeFromUnixTime((uint)_log.creationUTCTimeStamp().getUnixTimeStamp()); }
        }

        public DateTime UpdateTime
        {
            get { return DateTimeUtility.ToSystemDateTimeFromUnixTime((uint)_log.updateUTCTimeStamp().getUnixTimeStamp()); }
        }

        public uint Flags
        {
            get { return _log.flags(); }
            // This setter, SetTracked and SetCategories act on the held _log, which is a separate
            // object from the log passed to the constructor.
            set { _log.setFlags(value); }
        }

        public bool Tracked
        {
            get { return _log.tracked(); }
        }

        /// <summary>
        /// Filled once in the constructor and not rebuilt afterwards.
        /// </summary>
        public Dictionary<string, ILogKeyValue> KeyValues { get; protected set;  }

        public GenericLogAdapter(GenericLog log)
        {
            _log = new GenericLog(log);

            var dictionary = new Dictionary<string, ILogKeyValue>();
            // A repeated key in the source list makes Dictionary.Add throw ArgumentException.
            for (uint i=0; i < log.keyValues().size(); i++)
            {
                var kv = log.keyValues().get(i);
                var adapter = new LogKeyValueAdapter(kv.key(), kv.value(), kv.tracked(), DateTimeUtility.ToSystemDateTimeFromUnixTime((uint)kv.updateUTCTimeStamp().getUnixTimeStamp()));
                dictionary.Add(kv.key(), adapter);
            }
            KeyValues = dictionary;
        }

        public void SetTracked()
        {
            // The parameterless form passes false for tagKeys.
            SetTracked(false);
        }

        public void SetTracked(bool tagKeys)
        {
            _log.setTracked(tagKeys);
        }

        public void SetCategories(string category)
        {
            _log.setCategories(category);
        }

        public void SetCategories(string category, string subCategory)
        {
            _log.setCategories(category, subCategory);
        }
    }
}
