/*
 * Callback contract for walking device system information: device entry and exit, string and table
 * properties, property exit, and a version hook, with most calls returning a bool.
 */
using System.Windows.Forms;
using meldanix.models;
using meldanix.interfaces;


using PelviMex.Utilities;
using meldanix.models.properties;
using asapi;
using PelviMex;
namespace meldanix.models.device
{
    public interface IDeviceSysinfoHandler
    {
        bool OnDevice(string deviceName, string deviceGuid, string icon);
        bool OnExitDevice();
        bool OnStringProperty(string key, string value);
        bool OnTableProperty(string key, Table table);
        bool OnExitProperty();
        void AddVersion();
    }    
}
