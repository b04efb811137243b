/*
 * Receives devices and their key/value properties for logging, each through a Handle call paired
 * with an End call.
 */
using asapi;

namespace meldanix.models.sysinfo.log {
    public interface ISysinfoForLogHandler {
        void HandleDevice(string name, Device device);
        void EndDevice();

        void HandleDeviceProperty(string key, string value);
        void EndDeviceProperty();
    }
}
