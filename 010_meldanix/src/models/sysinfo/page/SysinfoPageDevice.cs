using System;
using System.Xml;
using System.Collections.Generic;
using asapi;
using meldanix.interfaces;
using meldanix.models.properties;
using System.Linq;

namespace meldanix.models.sysinfo.page
{
	/// <summary>
	/// The class that holds information on the device part of the sysinfo
	/// </summary>
	class SysinfoPageDevice : ISysinfoPageItem
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SysinfoPageDevice));

		private bool showHeader = false;
		private string title = "";
		private Device m_device;

		/// <summary>
		/// This vector holds a top-level device, and the subItems inside the device node 
		/// </summary>
		readonly List<ISysinfoPageItem> subItems = new List<ISysinfoPageItem>();

		/// <summary>
		/// The whole subtree is built at construction, so device properties are read at that
		/// moment.
		/// </summary>
		public SysinfoPageDevice(XmlNode deviceNode, Device device, SysinfoIncludesProvider includesProvider, bool isDetailedInfo)
		{
			HandleDeviceNode(deviceNode, device, includesProvider, isDetailedInfo);
		}

		/// <summary>
		/// Tells if this entity should appear on the sysinfo report, or not
		/// </summary>
		/// <returns></returns>
		public bool HasPropertiesOrSubDevices()
		{
			// An entry with a header but no matching properties or sub-devices counts as empty,
			// and its parent leaves it out.
			return subItems.Count > 0;
		}
      
		/// <summary>
		/// Enters recursively to the sub device properties of a device, and add them to the dictionary.
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="dev"></param>
		/// <param name="dp"></param>
		private static void AddPropertiesRecursively(Dictionary<string, DeviceProperty> dict, Device dev, DeviceProperty dp)
		{
			
			// The first key found depth-first wins, and later duplicates are only logged.
			if (!dict.ContainsKey(dp.key()))
			{
				dict.Add(dp.key(), dp);
			}
			else
			{
				LOG.Debug("A duplicate device property key already exists " + dp.key() + " for device " + dev.name());
			}
			
			DeviceProperty_Vector dpv = dp.children(dev);
			foreach (DeviceProperty subprop in dpv)
			{
				AddPropertiesRecursively(dict, dev, subprop);
			}
		}
		/// <summary>
		/// Retuns a dictionary containing all the possible device properties of a device (or: a vector that contains "pointers" to all the device properties on the device).
		/// </summary>
		/// <param name="device"></param>
		/// <returns></returns>
		private Dictionary<string, DeviceProperty> GetDevicePropertiesDictionary(Device device)
		{
			var returnValue = new Dictionary<string, DeviceProperty>();
			DeviceProperty_Vector properties = device.topProperties();
			foreach (DeviceProperty dp in properties)
			{
				AddPropertiesRecursively(returnValue, device, dp);
			}
			return returnValue;
		}

		/// <summary>
		/// Handles a section of the sysinfo, and contains devices, properties, and subSections. 
		/// takes the matching devices from the device object and derives them of the object.
		/// </summary>
		/// <param name="deviceNode"></param>
		/// <param name="device"></param>
		/// <param name="includesProvider"></param>
		/// <param name="isDetailedInfo"></param>
		private void HandleDeviceNode(XmlNode deviceNode, Device device, SysinfoIncludesProvider includesProvider, bool isDetailedInfo)
		{
			m_device = device;
			LOG.Debug("On HandleDeviceNode for device (" + device.guid() + ") " + device.name() + " cap " + device.deviceType().localizedDescription());
			if (deviceNode.Attributes != null && deviceNode.Attributes["showSubHeader"] != null && deviceNode.Attributes["showSubHeader"].Value == "true")
			{
				// When only one battery exists, it gets the primary battery header no matter what
				// the title attributes say.
				if (device.capabilities().isCapable(DeviceCapability.Battery()) && PelviMex.Core.Instance.SystemInformation.Devices.GetDevicesByCapability("battery").Count() == 1)
				{
					title = PelviMex.Core.Instance.Localization.GetString("BatteryStatus.table.header.primary");
				}
				else if (deviceNode.Attributes["title"] != null)
				{
					title = MeldanixLocalization.GetString(deviceNode.Attributes["title"].Value);
				}
				else if (deviceNode.Attributes["titlePrefix"] != null)
				{
					title = MeldanixLocalization.GetString(deviceNode.Attributes["titlePrefix"].Value) + " - " + device.name();
				}
				else
				{
					title = device.name();
				}
				showHeader = true;
			}
			ProcessNodesFrom(deviceNode, device, includesProvider, isDetailedInfo);
		}

		/// <summary>
		/// Handles a list of nodes to process, and add them into the subItems.
		/// </summary>
		/// <param name="deviceNode"></param>
		/// <param name="device"></param>
		/// <param name="includesProvider"></param>
		/// <param name="isDetailedInfo"></param>
		/// <seealso cref="HandleDeviceNode"/>
		private void ProcessNodesFrom(XmlNode deviceNode, Device device, SysinfoIncludesProvider includesProvider, bool isDetailedInfo)
		{
			// The dictionary is built again on each call, including each recursive include, and it
			// holds the properties of the whole tree flattened.
			Dictionary<string, DeviceProperty> dict = GetDevicePropertiesDictionary(device); 
			foreach (XmlNode node in deviceNode.ChildNodes)
			{

				if (node.Attributes != null)
				{

					switch (node.Name)
					{
						case "property":
					
							// If the key attribute is missing this throws; properties that the
							// device lacks are skipped without notice.
							if (dict.ContainsKey(node.Attributes["key"].Value))
							{
								DeviceProperty propertyInterface = dict[node.Attributes["key"].Value];
								var page = new SysinfoPageProperty(node, device, propertyInterface, includesProvider, isDetailedInfo);
								subItems.Add(page);
							
							}
							break;
						case "device":
							if (node.Attributes["type"] != null)
							{
								var cap = new DeviceCapability(node.Attributes["type"].Value);
								if (cap.operatorEquals(DeviceCapability.INVALID()))
								{
									throw new ApplicationException("Invalid sub-deviceType capability: " + node.Attributes["type"].Value);
								}
								// Only an explicit "false" searches every device in the system
								// with the capability; otherwise only direct children whose device
								// type equals it are used.
								if (node.Attributes["isChildDevice"] != null && node.Attributes["isChildDevice"].Value == "false")
								{
									Device_Vector devices = asapicsharp.getDevices(cap);
									foreach (Device device2 in devices)
									{
										if (device2 != null && device2.capabilities().isCapable(cap))
										{
											// The same node is passed to the sub-device, so its
											// showSubHeader and child nodes apply to each match.
											var page = new SysinfoPageDevice(node, device2, includesProvider, isDetailedInfo);
											if (page.HasPropertiesOrSubDevices())
											{
												subItems.Add(page);
											}
										}
									}
								}
								else
								{
									Device_Vector childDevs = device.children();
									foreach (Device device2 in childDevs)
									{
										if (device2 != null && device2.deviceType().operatorEquals(cap))
										{
											var page = new SysinfoPageDevice(node, device2, includesProvider, isDetailedInfo);
											if (page.HasPropertiesOrSubDevices())
											{
												subItems.Add(page);
											}
										}
									}
								}
								
							}
							else
							{
								throw new ApplicationException("type is a required attribute of a device node");
							}
							break;
						case "include":
							if (node.Attributes["blockid"] != null)
							{
								
								XmlNode includeNode = includesProvider.GetIncludeBlockById(node.Attributes["blockid"].Value);
								bool details = false;
								if (node.Attributes["details"] != null)
								{
									// A value that cannot be parsed leaves details false, and
									// detail can be turned on but never turned off by an include.
									Boolean.TryParse(node.Attributes["details"].Value, out details);
								}
								// An include block that includes itself directly or indirectly
								// recurses without end.
								ProcessNodesFrom(includeNode, device, includesProvider, isDetailedInfo || details);
							}
							else
							{
								throw new ApplicationException("The include tag of the sysinfo file must have a blockid attribute");
							}
							break;
					}
				}

			}
		}


		public void CallHandler(ISysinfoPageHandler sysinfoPageHandler)
		{
			if (showHeader)
			{
				// EndDevice is called only when HandleDevice was called, so the two always come in
				// pairs.
				sysinfoPageHandler.HandleDevice(title, m_device);
			}
			

			foreach (ISysinfoPageItem subItem in subItems)
			{
				subItem.CallHandler(sysinfoPageHandler);
			}

			if (showHeader)
			{
				sysinfoPageHandler.EndDevice();
			}
		}


	}
}
