// Stand-in for the native library "tonopahclient"'s CacheSettings (not this program's code): the
// user's choice to allow usage data, kept in the application state data store.
using Meldanix.DataStore;

namespace tonopahclient
{
    public class CacheSettings
    {
        private const string AllowUsageDataKey = "tonopahclient.CacheSettings.AllowUsageData";
        private readonly AppStateDataStore store = new AppStateDataStore();

        public bool allowUsageDataExists()
        {
            return store.contains(AllowUsageDataKey);
        }

        public bool getAllowUsageData()
        {
            return store.data(AllowUsageDataKey) == "true";
        }

        public void setAllowUsageData(bool allow)
        {
            store.insert(AllowUsageDataKey, allow ? "true" : "false");
        }
    }
}
