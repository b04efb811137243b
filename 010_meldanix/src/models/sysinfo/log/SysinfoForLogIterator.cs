/*
 * Walks the asapi device tree depth-first from the root's children and passes each device to the
 * handler, followed by its top-level properties and their nested child properties. EndDevice is
 * called after a device's properties and before its child devices are visited.
 */
using asapi;
using meldanix.models.sysinfo;

namespace meldanix.models.sysinfo.log 
{
	public class SysinfoForLogIterator
	{
		private readonly ISysinfoForLogHandler handler;

		public SysinfoForLogIterator(ISysinfoForLogHandler sysinfoForLogHandler)
		{
			handler = sysinfoForLogHandler;
		}

		public void Iterate()
		{
			var rootDevice = asapicsharp.rootDevice();
			var children = rootDevice.children();
			foreach (var childDevice in children)
			{
				IterateHelper(childDevice);
			}
		}

		private void IterateHelper(Device device)
		{
			handler.HandleDevice(device.name(), device);
			var prop = device.topProperties();
			foreach (var property in prop)
			{
				handler.HandleDeviceProperty(property.localizedName(), property.value().toString());
	            PropertyIterateHelper(device, property);
			}
			handler.EndDevice();
			var children = device.children();
			foreach (var childDevice in children) 
			{
				IterateHelper(childDevice);
			}
		}

		private void PropertyIterateHelper(Device device, DeviceProperty devProperty) 
		{
            // Recurses through child properties of any depth, reporting each one's localized name
            // and value text.
            DeviceProperty_Vector properties = devProperty.children(device);
            foreach (var property in properties )
			{
				handler.HandleDeviceProperty(property.localizedName(), property.value().toString());
	            PropertyIterateHelper(device, property);
			}
		}
	}
}
