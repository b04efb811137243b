using PelviMex;

namespace meldanix.models.initialization
{
    /// <summary>
    /// Keeps the answers-file settings in the program's data store.
    /// </summary>
    internal class PersistenceProvider : IPersistenceProvider
    {
        public void Set(string key, string value)
        {
            Core.Instance.DataStore.WriteValue(key, value);
        }

        public string Get(string key)
        {
            return Core.Instance.DataStore.GetValue(key);
        }
    }
}
