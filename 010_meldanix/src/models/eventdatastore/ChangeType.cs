/*
 * Kinds of change: added, removed, changed, or unknown.
 */
namespace meldanix.models.eventdatastore
{
    public enum ChangeType
    {
        Added,
        Removed,
        Changed,
        Unknown
    }
}
