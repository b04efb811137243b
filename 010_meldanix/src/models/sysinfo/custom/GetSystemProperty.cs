/*
 * Looks up a property on the first device that has the system capability.
 */
using System.Management;

namespace meldanix.models.sysinfo.custom
{
	class GetSystemProperty
	{
		public static string Property(string propertyName)
		{
			return GetDeviceProperty.First(asapi.DeviceCapability.System(), propertyName); 
		}
	}
}
