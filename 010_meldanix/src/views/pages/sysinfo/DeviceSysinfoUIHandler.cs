/*
 * Turns the sysinfo iterator's callbacks into rows of an IDeviceInfoTable and tracks the nesting
 * depth in indentLevel. Each OnDevice, OnStringProperty and OnTableProperty call raises the depth,
 * and each OnExitDevice or OnExitProperty call lowers it, so the iterator must pair every entry
 * with an exit.
 */
using asapi;
using meldanix.models.device;
using meldanix.views.custom.controls;
using System;

namespace meldanix.views.pages.sysinfo
{
    public class DeviceSysinfoUIHandler : IDeviceSysinfoHandler
    {
        private readonly IDeviceInfoTable sysinfoControl;
        /// <summary>
        /// Starts at -1 so the first device reaches 0 and sets the table's name and icon instead of
        /// adding a row. A property of that device is then added at level 1, a child device at
        /// level 1, and that child's properties at level 2.
        /// </summary>
        private int indentLevel = -1;
        public DeviceSysinfoUIHandler(IDeviceInfoTable sysinfoControl)
        {
            this.sysinfoControl = sysinfoControl;
        }

        public bool OnDevice(string deviceName, string deviceGuid, string icon)
        {
            indentLevel++;
            if (indentLevel > 0)
            {
                sysinfoControl.AddDevice(deviceName, icon, indentLevel);
            }
            else
            {
                sysinfoControl.DeviceName = deviceName;
                sysinfoControl.IconName = icon;
            }
            return true;
        }

        public void AddVersion()
        {
            // This handler only fills the on-screen table; a version line is supported only by the
            // file formatters.
            throw new ApplicationException("DeviceSysinfoUIHandler::AddVersion not implemented");
        }

        public bool OnExitDevice()
        {
            indentLevel--;
            return true;
        }

       public bool OnStringProperty(string key, string value)
        {
            indentLevel++;
            sysinfoControl.AddProperty(key, value, indentLevel);
            return true;
        }

        public bool OnTableProperty(string key, Table table)
        {
            indentLevel++;
            sysinfoControl.AddTableProperty(key, table, indentLevel);
            return true;
        }


        public bool OnExitProperty()
        {
            indentLevel--;
            return true;
        }
    }
}
