// Stand-in for the native library "libDataStoreCSharp"'s application state store (not this program's
// code): key/value items in appstate.xml of the directory set by DataStoreSettings.setAppStateDataStorePath.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Meldanix.DataStore
{
    public class AppStateDataStore
    {
        private const string FileName = "appstate.xml";

        private static IEnumerable<XElement> Items(XElement root, string key)
        {
            return root.Elements("item").Where(e => (string)e.Attribute("key") == key);
        }

        public bool contains(string key)
        {
            return StoreFile.Use(DataStoreSettings.AppStateDataStorePath, FileName, false, root => Items(root, key).Any());
        }

        public string data(string key)
        {
            return StoreFile.Use(DataStoreSettings.AppStateDataStorePath, FileName, false, root => Items(root, key).Select(e => (string)e.Attribute("value")).FirstOrDefault() ?? "");
        }

        public void insert(string key, string value)
        {
            StoreFile.Use(DataStoreSettings.AppStateDataStorePath, FileName, true, root =>
            {
                Items(root, key).Remove();
                root.Add(new XElement("item", new XAttribute("key", key), new XAttribute("value", value ?? "")));
                return true;
            });
        }

        public void remove(string key)
        {
            StoreFile.Use(DataStoreSettings.AppStateDataStorePath, FileName, true, root =>
            {
                Items(root, key).Remove();
                return true;
            });
        }

        internal List<KeyValuePair<string, string>> items()
        {
            return StoreFile.Use(DataStoreSettings.AppStateDataStorePath, FileName, false, root => root.Elements("item")
                .Select(e => new KeyValuePair<string, string>((string)e.Attribute("key"), (string)e.Attribute("value"))).ToList());
        }
    }

    public class AppStateDataStoreAccessor
    {
        private static readonly appupdatercommon.CoreLanguage.Data.ConcurrentLock ConcurrentLock = new appupdatercommon.CoreLanguage.Data.ConcurrentLock();
        private readonly AppStateDataStore store = new AppStateDataStore();

        /// <summary>After this no access to the store may start (shutdown).</summary>
        public static void SignalShutdown()
        {
            ConcurrentLock.FreezeConcurrentAccess(true);
        }

        public bool Contains(string key)
        {
            return ConcurrentLock.DoConcurrently(() => store.contains(key));
        }

        public string Data(string key)
        {
            return ConcurrentLock.DoConcurrently(() => store.data(key));
        }

        public void Insert(string key, string value)
        {
            ConcurrentLock.DoConcurrently(() => store.insert(key, value));
        }

        public void Remove(string key)
        {
            ConcurrentLock.DoConcurrently(() => store.remove(key));
        }

        public List<KeyValuePair<string, string>> GetItems()
        {
            return ConcurrentLock.DoConcurrently(() => store.items());
        }
    }
}
