/*
 * Callback that receives restored property key/value pairs and a Finished notification.
 */
namespace meldanix.models.eventdatastore
{
    interface IRestoreHandler
    {
        void HandleRestoreLog(string propertykey, string propertyvalue);
        void Finished();
    }
}
