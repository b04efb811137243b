/*
 * Keeps per-add-on flags and dates (new, dismissed, remind-me-later, received date) in one shared
 * store, keyed by each identification's Id. Get hands out one cached instance per identification.
 * Every read and write runs through a shared ConcurrentLock, which SignalShutdown freezes. The
 * backing store is created lazily on first use under its own lock. Per-instance events report
 * changes to the new and dismissed flags, and a static event reports dismissals across cached
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using appupdatercommon.CoreLanguage.Data;
using PelviMex;
using PelviMex.Utilities.Numeric;
using meldanix.interfaces;
using tonopahclient;

namespace PelviMex.DataStore
{
    public class AddOnData : IAddOnData
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(AddOnData));

        /// <summary>
        /// One instance per identification, guarded by DataStoreDictionaryLock; whether two
        /// identification objects share an entry depends on that type's Equals and GetHashCode.
        /// </summary>
        private static readonly Dictionary<IProcessUniqueIdentification, AddOnData> Cache = new Dictionary<IProcessUniqueIdentification, AddOnData>();
        private static readonly object DataStoreCreationLock = new object();
        private static readonly object DataStoreDictionaryLock = new object();
        private readonly IProcessUniqueIdentification _id;

        internal const string IsNewKey = "IsNew";
        internal const string IsDismissedKey = "IsDismissed";
        internal const string ReceivedDateKey = "ReceivedDate";
        internal const string RemindMeLaterKey = "RemindMeLater";
        private static readonly ConcurrentLock ConcurrentLock = new ConcurrentLock();

        /// <summary>
        /// Holds the result of the last AreAnyDismissed read. The IsDismissed setter checks it to
        /// decide whether to raise AreAnyDismissedChanged.
        /// </summary>
        private static bool _wereAnyDismissed;

        public static void SignalShutdown()
        {
            ConcurrentLock.FreezeConcurrentAccess();
        }

        public event ExecuteOperationDelegate IsNewChanged = new ExecuteOperationDelegate(delegate { });
        public event ExecuteOperationDelegate IsDismissedChanged = new ExecuteOperationDelegate(delegate { });
        public static event ExecuteOperationDelegate AreAnyDismissedChanged = new ExecuteOperationDelegate(delegate { });

        private static AddOnDataStore _data;
        private static AddOnDataStore Data
        {
            get
            {
                // Double-checked: the unlocked test skips the lock once the store exists, and the
                // second test stops two threads that both saw null from each creating a store.
                if (_data != null) return _data;
                lock (DataStoreCreationLock)
                {
                    if (_data != null) return _data;
                    return _data = new AddOnDataStore(Core.Instance.Application.DataDirectory + @"datastore");
                }
            }
        }
        
        private AddOnData(IProcessUniqueIdentification puid)
        {
            _id = puid;
        }

        public string GetValue(string key)
        {
            return ConcurrentLock.DoConcurrently(() => Data.getValue(_id.Id, key));
        }
        
        public void WriteValue(string key, string value)
        {
            ConcurrentLock.DoConcurrently(() =>
            {
                Log.Debug("WriteValue " + _id.Id + ":" + key + ":" + value);
                // A null or empty value is logged with the stack trace, but it is still written.
                if (string.IsNullOrEmpty(value))
                {
                    var stackTrace = Environment.StackTrace;
                    Log.Error("Empty value detected for " + _id.Id + "," + key + "!\n" + stackTrace);
                }
                Data.setValue(_id.Id, key, value);
            });
        }

        public void RemoveKey(string key)
        {
            ConcurrentLock.DoConcurrently(() =>
            {
                if (Data.contains(_id.Id, key))
                {
                    Data.remove(_id.Id, key);
                }
            });
        }

        public bool IsNew
        {
            get
            {
                string isNew = GetValue(IsNewKey);
                // A missing or empty value counts as new, so an add-on stays new until false is
                // written. The comparison ignores case.
                return string.IsNullOrEmpty(isNew) || isNew.ToLowerInvariant() == "true";
            }
            set
            {
                var prevValue = IsNew;
                // Returns early when unchanged, so nothing is rewritten and IsNewChanged is not
                // raised.
                if (prevValue == value) return;
                Log.Info("AddOn changing 'new' state from " + prevValue + " to " + value + " for " + _id.Id);
                WriteValue(IsNewKey, value.ToString());
                OnIsNewChanged();
            }
        }

        private void OnIsNewChanged()
        {
            if (IsNewChanged != null) IsNewChanged();
        }

        public bool IsDismissed
        {
            get
            {
                var dismissed = GetValue(IsDismissedKey);
                return dismissed.ToLowerInvariant() == "true";
            }
            set
            {
                var prevValue = IsDismissed;
                if (prevValue == value) return;
                Log.Info("AddOn changing 'dismissed' state from " + prevValue + " to " + value + " for " + _id.Id);
                WriteValue(IsDismissedKey, value.ToString());
                OnIsDismissedChanged();

                // Example: after AreAnyDismissed returned false, dismissing add-on A raises the
                // static event. Dismissing B then raises it again, unless AreAnyDismissed was read
                // in between and recorded true.
                if (value && !_wereAnyDismissed)
                {
                    OnAnyDismissedChanged();
                }
            }
        }

        private void OnIsDismissedChanged()
        {
            if (IsDismissedChanged != null) IsDismissedChanged();
        }

        public bool IsRemindMeLater
        {
            get
            {
                // True only when the reminder's calendar day is after today. Example:
                // RemindMeLater(one day) at 10:00 Monday stores Tuesday 10:00, so this is true all
                // Monday and false from Tuesday. A missing key or unparsable value gives false.
                return ContainsKey(RemindMeLaterKey) ? GetDateValue(RemindMeLaterKey).Date > DateTime.Today : false;
            }
        }

        public void RemindMeLater(TimeSpan timeSpan)
        {
            var toWrite = DateTime.Now.Add(timeSpan);
            // Written with en-US formatting so GetDateValue can read it back with the US-culture
            // parser, whatever the machine culture.
            WriteValue(RemindMeLaterKey, toWrite.ToString(new CultureInfo("en-US", false)));
            Log.Info("Next reminder: " + toWrite + " for " + _id.Id);
        }

        public DateTime ReceivedDate { get { return GetReceivedDate(); } }

        private DateTime GetReceivedDate()
        {
            // The first read stamps the current time, and later reads return that stamp.
            if (ContainsKey(ReceivedDateKey))
            {
                return GetDateValue(ReceivedDateKey);
            }
            var now = DateTime.Now;
            WriteValue(ReceivedDateKey, now.ToString(new CultureInfo("en-US", false)));
            return now;
        }

        public DateTime GetDateValue(string key)
        {
            DateTime result;
            string value = GetValue(key);
            // A value that fails to parse yields the minimum UTC date instead of an exception.
            if (!DateTimeParser.TryParseDateWithUSCulture(value, out result))
            {
                return DateTimeUtility.GetMinUtcDateTime();
            }

            return result;
        }

        private bool ContainsKey(string key)
        {
            return ConcurrentLock.DoConcurrently(() => Data.contains(_id.Id, key));
        }

        public static AddOnData Get(IProcessUniqueIdentification puid)
        {
            return ConcurrentLock.DoConcurrently(() =>
            {
                lock (DataStoreDictionaryLock)
                {
                    // The check, add and read share one lock, so concurrent callers get the same
                    // instance.
                    if (!Cache.ContainsKey(puid))
                    {
                        Cache.Add(puid, new AddOnData(puid));
                    }
                    return Cache[puid];
                }
            });
        }

        public static bool AreAnyDismissed
        {
            get
            {
                return ConcurrentLock.DoConcurrently(() =>
                {
                    lock (DataStoreDictionaryLock)
                    {
                        // Only instances already created through Get are checked.
                        if (Cache.Values.Any(data => data.IsDismissed))
                        {
                            _wereAnyDismissed = true;
                            return true;
                        }
                    }

                    _wereAnyDismissed = false;
                    return false;
                });
            }
        }

        public static void ResetAllDismissed()
        {
            // Written through the store with only the key and no id, unlike the per-instance
            // writes.
            ConcurrentLock.DoConcurrently(() => Data.setValues(IsDismissedKey, "false"));
            OnAnyDismissedChanged();
            var funcs = new List<ExecuteOperationDelegate>();
            ConcurrentLock.DoConcurrently(() =>
            {
                lock (DataStoreDictionaryLock)
                {
                    // Handlers are collected under the dictionary lock and run after it is
                    // released, so no handler runs while the lock is held.
                    funcs.AddRange(Cache.Values.Select(data => new ExecuteOperationDelegate(data.OnIsDismissedChanged)));
                }
            });
            funcs.ForEach(f => f());
        }

        private static void OnAnyDismissedChanged()
        {
            if (AreAnyDismissedChanged != null) AreAnyDismissedChanged();
        }
    }
}
