/*
 * Passes each restore-log key and value to a handler, then calls Finished once; the order is the
 * dictionary's enumeration order.
 */
using System.Collections.Generic;
using asapi;

namespace meldanix.models.eventdatastore
{
    class RestoreIterator
    {
        private IRestoreHandler handler;

        private Dictionary<string, string> restoreLogs;

        public RestoreIterator(Dictionary<string, string> restoreLogs, IRestoreHandler handler)
        {
            this.restoreLogs = restoreLogs;
            this.handler = handler;
        }

        public void Iterate()
        {
            foreach (KeyValuePair<string, string> pair in restoreLogs)
            {
                handler.HandleRestoreLog(pair.Key, pair.Value);
            }

            handler.Finished();
        }
    }
}
