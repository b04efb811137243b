using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace meldanix.apps.networkapp.NativeMethods
{
	/// <summary>
	/// The adapters of this machine with their IP settings, as ipconfig shows them.
	/// </summary>
	public class NativeNetworkingMethods
	{
		public class NetworkCard
		{
			public string FriendlyName = "";
			public string Description = "";
			public string MacAddress = "";
			public string DnsSuffix = "";
			public bool DhcpEnabled;
			public string Dhcpv4Server = "";
			public string LeaseObtained = "";
			public string LeaseExpires = "";
			public int IPv4Index;
			public List<string> IPv4Addresses = new List<string>();
			public List<string> IPv6Addresses = new List<string>();
			public string LinkLocalIPAddress = "";
			public string SubnetMask = "";
			public List<string> Gateways = new List<string>();
			public List<string> DnsServers = new List<string>();
			public bool HaveWins;
			public string PrimaryWins = "";
			public string SecondaryWins = "";
			public bool IsConnected;
		}

		public static List<NetworkCard> GetNetworkCards()
		{
			List<NetworkCard> cards = new List<NetworkCard>();
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				IPInterfaceProperties ip = nic.GetIPProperties();
				NetworkCard card = new NetworkCard();
				card.FriendlyName = nic.Name;
				card.Description = nic.Description;
				card.MacAddress = BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes());
				card.DnsSuffix = ip.DnsSuffix;
				card.IsConnected = nic.OperationalStatus == OperationalStatus.Up;
				if (nic.Supports(NetworkInterfaceComponent.IPv4))
				{
					IPv4InterfaceProperties ip4 = ip.GetIPv4Properties();
					card.IPv4Index = ip4.Index;
					card.DhcpEnabled = ip4.IsDhcpEnabled;
				}
				foreach (UnicastIPAddressInformation address in ip.UnicastAddresses)
				{
					if (address.Address.AddressFamily == AddressFamily.InterNetwork)
					{
						card.IPv4Addresses.Add(address.Address.ToString());
						card.SubnetMask = address.IPv4Mask == null ? "" : address.IPv4Mask.ToString();
					}
					else if (address.Address.IsIPv6LinkLocal)
					{
						card.LinkLocalIPAddress = address.Address.ToString();
					}
					else
					{
						card.IPv6Addresses.Add(address.Address.ToString());
					}
				}
				foreach (GatewayIPAddressInformation gateway in ip.GatewayAddresses)
				{
					card.Gateways.Add(gateway.Address.ToString());
				}
				foreach (System.Net.IPAddress dns in ip.DnsAddresses)
				{
					card.DnsServers.Add(dns.ToString());
				}
				foreach (System.Net.IPAddress dhcp in ip.DhcpServerAddresses)
				{
					card.Dhcpv4Server = dhcp.ToString();
				}
				card.HaveWins = ip.WinsServersAddresses.Count > 0;
				if (card.HaveWins)
				{
					card.PrimaryWins = ip.WinsServersAddresses[0].ToString();
					card.SecondaryWins = ip.WinsServersAddresses.Count > 1 ? ip.WinsServersAddresses[1].ToString() : "";
				}
				cards.Add(card);
			}
			return cards;
		}
	}
}
