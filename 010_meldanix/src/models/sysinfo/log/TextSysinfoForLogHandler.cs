using System;
using System.Text;
using meldanix.models.sysinfo.page;

namespace meldanix.models.sysinfo.log
{
	/// <summary>
	/// This class is here to create a text representation of the sysinfo for logging, and also to be used for debug purposes
	/// </summary>
	public class TextSysinfoForLogHandler : ISysinfoForLogHandler
	{
		private readonly StringBuilder stringBuilder = new StringBuilder();

		private bool includeCurrentProperties;

		public override string ToString()
		{
			return stringBuilder.ToString();
		}

		public void HandleDevice(string name, asapi.Device device)
		{
			// filter devices of hw capability SMBIOS.* because they are to often to be relevant.
			if (device.hwLocator().StartsWith("SMBIOS"))
			{
				// The flag stays false until EndDevice, so the properties of a skipped device are
				// dropped as well as its header.
				includeCurrentProperties = false;
				return;
			}         
			
			// Set before the header so the following HandleDeviceProperty calls are kept.
			includeCurrentProperties = true;
			stringBuilder.AppendLine("**" + name + "**");
		}

		public void EndDevice()
		{
			if (includeCurrentProperties)
			{
				stringBuilder.AppendLine();
				stringBuilder.AppendLine();
			}
			// Reset to true so properties that come outside any device header are written.
			includeCurrentProperties = true;
		}
		public void HandleDeviceProperty(string key, string value)
		{
			if (!includeCurrentProperties) return;
			stringBuilder.AppendLine(key + " : " + value);
		}
		public void EndDeviceProperty()
		{
		}
	}

}
