// Stand-in for the native library "libDataStoreCSharp"'s general data store (not this program's
// code): generic logs (typed, categorized records of key/values) in generallogs.xml of the directory
// set by DataStoreSettings.setGeneralDataStorePath; a log is identified by its type and guid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Meldanix.DataStore
{
    public class TimeStamp
    {
        private readonly long unix;

        public TimeStamp(long unixTime)
        {
            unix = unixTime;
        }

        internal static TimeStamp Now()
        {
            return new TimeStamp((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
        }

        public long getUnixTimeStamp()
        {
            return unix;
        }
    }

    public class LogKeyValue
    {
        private readonly string k;
        internal string V;
        internal bool Tracked;
        internal TimeStamp Updated = TimeStamp.Now();

        public LogKeyValue(string key, string value)
        {
            k = key;
            V = value;
        }

        public string key() { return k; }
        public string value() { return V; }
        public bool tracked() { return Tracked; }
        public void setTracked() { Tracked = true; }
        public TimeStamp updateUTCTimeStamp() { return Updated; }
    }

    public class LogKeyValueSet
    {
        internal readonly List<LogKeyValue> Items = new List<LogKeyValue>();

        public void append(LogKeyValue keyValue)
        {
            Items.Add(keyValue);
        }

        public uint size()
        {
            return (uint)Items.Count;
        }

        public LogKeyValue get(uint i)
        {
            return Items[(int)i];
        }
    }

    public class GenericLog
    {
        private readonly string type;
        private readonly string id;
        private string cat;
        private string subCat;
        private uint logFlags;
        private bool isTracked;
        internal TimeStamp Created = TimeStamp.Now();
        internal TimeStamp Updated = TimeStamp.Now();
        private readonly LogKeyValueSet values;

        public GenericLog(string typeUuid, string guid, string category, string subCategory, uint flags, LogKeyValueSet keyValues)
        {
            type = typeUuid;
            id = guid;
            cat = category;
            subCat = subCategory;
            logFlags = flags;
            values = keyValues;
        }

        public GenericLog(GenericLog other)
            : this(other.type, other.id, other.cat, other.subCat, other.logFlags, new LogKeyValueSet())
        {
            isTracked = other.isTracked;
            Created = other.Created;
            Updated = other.Updated;
            foreach (LogKeyValue kv in other.values.Items)
            {
                values.append(new LogKeyValue(kv.key(), kv.V) { Tracked = kv.Tracked, Updated = kv.Updated });
            }
        }

        public string typeUUID() { return type; }
        public string guid() { return id; }
        public string category() { return cat; }
        public string subCategory() { return subCat; }
        public uint flags() { return logFlags; }
        public void setFlags(uint flags) { logFlags = flags; }
        public bool tracked() { return isTracked; }
        public TimeStamp creationUTCTimeStamp() { return Created; }
        public TimeStamp updateUTCTimeStamp() { return Updated; }
        public LogKeyValueSet keyValues() { return values; }

        /// <summary>Marks the log tracked, and with tagKeys each of its key values too.</summary>
        public void setTracked(bool tagKeys)
        {
            isTracked = true;
            if (tagKeys)
            {
                values.Items.ForEach(kv => kv.Tracked = true);
            }
        }

        public void setCategories(string category)
        {
            setCategories(category, null);
        }

        public void setCategories(string category, string subCategory)
        {
            cat = category;
            subCat = subCategory;
        }

        internal XElement ToXml()
        {
            return new XElement("log", new XAttribute("type", type ?? ""), new XAttribute("guid", id ?? ""),
                new XAttribute("category", cat ?? ""), new XAttribute("subCategory", subCat ?? ""),
                new XAttribute("flags", logFlags), new XAttribute("tracked", isTracked),
                new XAttribute("created", Created.getUnixTimeStamp()), new XAttribute("updated", Updated.getUnixTimeStamp()),
                values.Items.Select(kv => new XElement("kv", new XAttribute("key", kv.key()), new XAttribute("value", kv.V ?? ""),
                    new XAttribute("tracked", kv.Tracked), new XAttribute("updated", kv.Updated.getUnixTimeStamp()))));
        }

        internal static GenericLog FromXml(XElement e)
        {
            LogKeyValueSet set = new LogKeyValueSet();
            foreach (XElement kv in e.Elements("kv"))
            {
                set.append(new LogKeyValue((string)kv.Attribute("key"), (string)kv.Attribute("value"))
                    { Tracked = (bool)kv.Attribute("tracked"), Updated = new TimeStamp((long)kv.Attribute("updated")) });
            }
            return new GenericLog((string)e.Attribute("type"), (string)e.Attribute("guid"), (string)e.Attribute("category"),
                (string)e.Attribute("subCategory"), (uint)e.Attribute("flags"), set)
            {
                isTracked = (bool)e.Attribute("tracked"),
                Created = new TimeStamp((long)e.Attribute("created")),
                Updated = new TimeStamp((long)e.Attribute("updated")),
            };
        }
    }

    public class GenericLogList
    {
        private readonly List<GenericLog> logs;

        internal GenericLogList(List<GenericLog> logs)
        {
            this.logs = logs;
        }

        public uint size()
        {
            return (uint)logs.Count;
        }

        public GenericLog get(uint i)
        {
            return logs[(int)i];
        }
    }

    public class GenericLogFilter
    {
        private readonly string type;
        private readonly string id;
        private string cat;
        private string subCat;
        private long limit;
        private TimeStamp from;
        private TimeStamp to;
        private readonly Dictionary<string, string> required = new Dictionary<string, string>();

        public GenericLogFilter(string typeUuid, string guid)
        {
            type = typeUuid;
            id = guid;
        }

        public void setCategoryFilter(string category)
        {
            setCategoryFilter(category, null);
        }

        public void setCategoryFilter(string category, string subCategory)
        {
            cat = category;
            subCat = subCategory;
        }

        /// <summary>The most logs returned (the newest first); 0 for all.</summary>
        public void setResultLimit(long resultLimit)
        {
            limit = resultLimit;
        }

        public void setDateFilter(TimeStamp fromTime, TimeStamp toTime)
        {
            from = fromTime;
            to = toTime;
        }

        public void addKeyValueRequirement(string key, string value)
        {
            required[key] = value;
        }

        internal IEnumerable<GenericLog> Apply(IEnumerable<GenericLog> logs)
        {
            IEnumerable<GenericLog> found = logs.Where(l => (string.IsNullOrEmpty(type) || l.typeUUID() == type)
                && (string.IsNullOrEmpty(id) || l.guid() == id)
                && (cat == null || l.category() == cat) && (subCat == null || l.subCategory() == subCat)
                && (from == null || (l.creationUTCTimeStamp().getUnixTimeStamp() >= from.getUnixTimeStamp() && l.creationUTCTimeStamp().getUnixTimeStamp() <= to.getUnixTimeStamp()))
                && required.All(r => l.keyValues().Items.Any(kv => kv.key() == r.Key && kv.value() == r.Value)))
                .OrderByDescending(l => l.creationUTCTimeStamp().getUnixTimeStamp());
            return limit > 0 ? found.Take((int)limit) : found;
        }
    }

    public class GeneralDataStore
    {
        private const string FileName = "generallogs.xml";

        /// <summary>Stores a new log, or updates the stored log of the same type and guid (its categories, flags and key values).</summary>
        public bool logOrUpdate(GenericLog log)
        {
            return StoreFile.Use(DataStoreSettings.GeneralDataStorePath, FileName, true, root =>
            {
                XElement stored = root.Elements("log").FirstOrDefault(e => (string)e.Attribute("type") == (log.typeUUID() ?? "") && (string)e.Attribute("guid") == (log.guid() ?? ""));
                GenericLog merged = new GenericLog(log);
                if (stored != null)
                {
                    GenericLog old = GenericLog.FromXml(stored);
                    merged.Created = old.Created;
                    foreach (LogKeyValue kv in old.keyValues().Items.Where(o => merged.keyValues().Items.All(n => n.key() != o.key())))
                    {
                        merged.keyValues().append(kv);
                    }
                    foreach (LogKeyValue kv in merged.keyValues().Items)
                    {
                        LogKeyValue before = old.keyValues().Items.FirstOrDefault(o => o.key() == kv.key());
                        if (before != null && before.V == kv.V)
                        {
                            kv.Updated = before.Updated;
                        }
                        kv.Tracked |= before != null && before.Tracked;
                    }
                    if (old.tracked())
                    {
                        merged.setTracked(false);
                    }
                    stored.Remove();
                }
                merged.Updated = TimeStamp.Now();
                root.Add(merged.ToXml());
                return true;
            });
        }

        public GenericLogList getLogs()
        {
            return getLogs(new GenericLogFilter(null, null));
        }

        public GenericLogList getLogs(GenericLogFilter filter)
        {
            return StoreFile.Use(DataStoreSettings.GeneralDataStorePath, FileName, false, root =>
                new GenericLogList(filter.Apply(root.Elements("log").Select(GenericLog.FromXml)).ToList()));
        }
    }
}
