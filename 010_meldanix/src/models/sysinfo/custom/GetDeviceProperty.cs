/*
 * Walks the enumerated sysinfo devices in order and returns the named property as a string, taken
 * from the first device that has the capability and the property; it returns null if no device
 * does.
 */
using meldanix.controllers;


namespace meldanix.models.sysinfo.custom
{
	class GetDeviceProperty
	{
		public static string First(asapi.DeviceCapability capability, string propertyName)
		{
			var devices = MainController.Instance.EnumerationManager.GetSysInfoDevices();
			foreach(var device in devices)
			{
				if(device.capabilities().isCapable(capability))
				{
                    var deviceProperty = device.property(propertyName);
                    if (deviceProperty != null)
                    {
                        return deviceProperty.value().toString();
                    }
				}
			}
			return null;
		}
	}
}
