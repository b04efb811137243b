using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using asapi;
using PelviMex.Utilities.SystemInformation.OperatingSystem;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// Reads this machine's network state for the network app: its adapters, the firewall and
	/// web browser the engine reports, and changes of network availability.
	/// </summary>
	internal class NetworkToolkit
	{
		public delegate void UpdateNetworkAvailability(NetworkItems ni);
		public event UpdateNetworkAvailability UpdateNetworkAvailabilityEvent;

		public NetworkToolkit()
		{
			NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(OnNetworkAvailabilityChanged);
		}

		public bool IsNetworkAvailable
		{
			get { return NetworkInterface.GetIsNetworkAvailable(); }
		}

		private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
		{
			UpdateNetworkAvailability handler = UpdateNetworkAvailabilityEvent;
			if (handler != null)
			{
				NetworkItems ni = new NetworkItems();
				ni.IsNetworkAvailable = e.IsAvailable;
				handler(ni);
			}
		}

		/// <summary>
		/// The adapters of this machine; the loopback adapter is left out when excludeLoopback is set.
		/// </summary>
		public List<NetworkAdapterInfo> GetNetworkAdapterInfo(bool excludeLoopback)
		{
			List<NetworkAdapterInfo> adapters = new List<NetworkAdapterInfo>();
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (excludeLoopback && nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
				{
					continue;
				}
				adapters.Add(new NetworkAdapterInfo(nic));
			}
			return adapters;
		}

		public bool IsBlueToothCapable()
		{
			return asapicsharp.getDevices(DeviceCapability.BlueTooth()).Count > 0;
		}

		/// <summary>
		/// Names the firewalls the engine reports, whether one is on, and how many there are.
		/// </summary>
		public void IsFirewallEnabled(ref string val, ref bool isFirewallEnabled, ref int count)
		{
			List<KeyValuePair<string, bool>> firewalls = Firewall.GetFirewallStatus();
			foreach (KeyValuePair<string, bool> firewall in firewalls)
			{
				val = string.IsNullOrEmpty(val) ? firewall.Key : val + ", " + firewall.Key;
				isFirewallEnabled |= firewall.Value;
			}
			count = firewalls.Count;
			if (Firewall.IsWindowsFirewallEnabled())
			{
				isFirewallEnabled = true;
				count++;
			}
		}

		/// <summary>
		/// The default web browser as the engine reports it, or null when it reports none.
		/// </summary>
		public WebbrowserItems GetASAPIDefaultWebBrowser()
		{
			foreach (Device browser in asapicsharp.getDevices(DeviceCapability.WebBrowser()))
			{
				WebbrowserItems items = new WebbrowserItems();
				items.browserName = browser.name();
				items.version = PropertyText(browser, "Version");
				items.defaultHomePage = PropertyText(browser, "HomePage");
				items.iconBrowser = browser.deviceType().iconName();
				return items;
			}
			return null;
		}

		private static string PropertyText(Device device, string key)
		{
			DeviceProperty property = device.property(key);
			return property == null ? null : property.value().toString();
		}
	}
}
