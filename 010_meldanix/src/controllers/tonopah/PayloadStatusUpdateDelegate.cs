using tonopahclient;

namespace meldanix.controllers.tonopah
{
    /// <summary>
    /// Told when the status of a payload it registered for changes.
    /// </summary>
    public delegate void PayloadStatusUpdateDelegate(Payload payload);
}
