using meldanix.controllers;
using meldanix.models.eventdatastore;

namespace meldanix.models.scriptlet.external
{
    /// <summary>
    /// The program's event data store.
    /// </summary>
    public static class EventDataStoreStorage
    {
        public static EventDataStoreUtility Get
        {
            get { return MainController.Instance.EventDataStoreUtility; }
        }
    }
}
