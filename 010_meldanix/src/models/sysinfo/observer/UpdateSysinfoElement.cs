/*
 * Callback that applies a new value to an updatable sysinfo element, with both passed untyped.
 */
using asapi;

namespace meldanix.models.sysinfo.observer {
    public delegate void UpdateSysinfoElement(object updatable, object value);
}
