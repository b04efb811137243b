/*
 * Exposes a monthly scan as a single string value.
 */
namespace meldanix.tonopah.tracking {

    interface IMonthlyScanData {
        string Value { get; }    
    }
}
