/*
 * Builds a device info table from devices, string properties and Table properties, each placed at
 * an indent level, and holds the current device name and icon.
 */
using System.Windows.Forms;
using asapi;

namespace meldanix.views.pages.sysinfo {
    public interface IDeviceInfoTable {

        void AddDevice(string deviceName, string iconName, int indentLevel);
        void AddProperty(string key, string value, int indentLevel);
        void AddTableProperty(string key, Table table, int indentLevel);

        string DeviceName { get; set; }
        string IconName { get; set; }
    }
}
