namespace meldanix.helpers.Utilities
{
    using System;

    using asapi;

    using Microsoft.Win32;

    using PelviMex.Utilities;

    using meldanix.models.properties;

    public class UtilIncludeDeviceNodeHacks
    {
        public static bool IncludeDeviceNode(DeviceNode deviceNode)
        {
            // Exception for the combination of the HP TM1645 and a Samsung SQ2473LW
            // Without this change, the device must be touched to have the TM1645 respond to events
            if (deviceNode.device().deviceType().operatorEquals(DeviceCapability.TouchScreen()))
            {
                DeviceList devices = asapicsharp.getDevices(DeviceCapability.Monitor());
                // A touchscreen is skipped when any monitor in the list has a primary hardware id
                // string that contains "QCI0901".
                for (uint i = 0; i < devices.size(); i++)
                {
                    Device device = devices.get(i);
                    if (device.deviceType().operatorEquals(DeviceCapability.Monitor()))
                    {
                        DeviceProperty deviceProperty = device.property("WinPrimaryHardwareId");
                        // The value is read only when it is typed as a string, so a missing
                        // property or a property of another type does not exclude the device.
                        if (deviceProperty != null && deviceProperty.type().operatorEquals(DataType.STRING()) && deviceProperty.value().toString().Contains("QCI0901"))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
