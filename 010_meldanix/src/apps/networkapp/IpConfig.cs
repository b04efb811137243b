using System;
using System.Collections.Generic;
using System.Text;
using System.Management;

namespace meldanix.apps.networkapp
{
    /// <summary>
    /// Used for running the ipconfig command, and parsing the resulting string
    /// </summary>
    public class Ipconfig
    {
        /// <summary>
        /// The same list instance is cleared and refilled on every refresh, so a reference obtained
        /// through NetworkCards sees later updates.
        /// </summary>
        private List<NativeMethods.NativeNetworkingMethods.NetworkCard> networkCards;

        /// <summary>
        /// Initializes the Ipconfig component and queries the system to get an initial display of information.
        /// </summary>
        public Ipconfig()
        {
            // The list must exist before GetNetworkCards runs, because that method starts by
            // clearing it.
            networkCards = new List<NativeMethods.NativeNetworkingMethods.NetworkCard>();
            GetNetworkCards();   
        }

        /// <summary>
        /// Returns the adapter name of a network card given its ipv4 index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetAdapterName4(int index)
        {
            foreach (NativeMethods.NativeNetworkingMethods.NetworkCard card in networkCards)
            {
                // The first card whose IPv4 index matches wins; later cards with the same index
                // are never reached.
                if (card.IPv4Index == index)
                {
                    return card.FriendlyName;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns the adapter name of a network card given one of its ipv4 addresses
        /// </summary>
        /// <param name="ipv4"></param>
        /// <returns></returns>
        public string GetAdapterName4(string ipv4)
        {
            foreach (NativeMethods.NativeNetworkingMethods.NetworkCard card in networkCards)
            {
                // Matches an exact string entry in the card's address list, so the argument must
                // be formatted the way the native layer stores it.
                if (card.IPv4Addresses.Contains(ipv4))
                {
                    return card.FriendlyName;
                }
            }

            return "";
        }

        /// <summary>
        /// Updates the interal ipconfig represenation via system calls
        /// </summary>
        /// <returns>A dict representing the current ipconfig of the machine</returns>
        public Dictionary<string, Dictionary<string, string>> Update()
        {
            // Rebuilds networkCards first, so the WMI pass below only touches cards that already
            // matched a WMI row.
            GetNetworkCards();

            //WMI calls to get interface status, as GetNetworkParams does not do this for some reason
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_NetworkAdapter");

            foreach (ManagementObject mo in searcher.Get())
            {
                string mac = (string)mo["MACAddress"];
                if (!string.IsNullOrEmpty(mac))
                {
                    foreach (NativeMethods.NativeNetworkingMethods.NetworkCard card in networkCards)
                    {
                        // Native MACs use dashes and WMI uses colons, so dashes become colons and
                        // both sides are lowercased; for example "00-1A-2B" becomes "00:1a:2b".
                        if (card.MacAddress.Replace('-', ':').ToLower() == mac.ToLower())
                        {
                            object status = mo["NetConnectionStatus"];
                            // A null status leaves IsConnected as GetNetworkCards set it.
                            if (status == null) break;
                            ushort statusVal = (ushort)status;
                            // Any status other than 0 or 7 counts as connected.
                            card.IsConnected = (statusVal != 0 && statusVal != 7);
                            break;
                        }
                    }
                }
            }

            Dictionary<string, Dictionary<string, string>> returnedValue = new Dictionary<string, Dictionary<string, string>>();
            foreach (NativeMethods.NativeNetworkingMethods.NetworkCard card in networkCards)
            {
                Dictionary<string, string> adapter = new Dictionary<string, string>();

                // Disconnected cards get a media-state entry and, further down, no address, DHCP
                // lease, gateway, DNS or WINS entries.
                if (!card.IsConnected)
                {
                    AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.mediaState"), meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.mediaDisconnected"));
                }
                AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.dnsSuffix"), card.DnsSuffix);
                AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("description"), card.Description);
                AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.physicalAddress"), card.MacAddress);
                AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.dhcpEnabled"), card.DhcpEnabled ? meldanix.models.properties.MeldanixLocalization.GetString("yes") : meldanix.models.properties.MeldanixLocalization.GetString("no"));
                if (card.IsConnected)
                {
                    AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.linkLocalAddress"), card.LinkLocalIPAddress);
                    AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.ip4Address"), GetIPAddressesString(card.IPv4Addresses));
                    AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.ip6Address"), GetIPAddressesString(card.IPv6Addresses));
                    if (card.SubnetMask != null &&
                         card.SubnetMask.Length > 0 &&
                         card.SubnetMask != "0.0.0.0")
                    {
                        adapter.Add(meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.subnetMask"), card.SubnetMask);
                    }
                    if (card.DhcpEnabled &&
                        AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.dhcpServer"), card.Dhcpv4Server))
                    {
                        AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.leaseObtained"), card.LeaseObtained);
                        AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.leaseExpires"), card.LeaseExpires);
                    }
                    AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.defaultGateway"), GetIPAddressesString(card.Gateways));
                    AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.dnsServers"), GetIPAddressesString(card.DnsServers));
                    // The secondary WINS entry depends on the primary one being added, in the same
                    // way as the DHCP lease lines.
                    if (card.HaveWins &&
                        AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.primaryWins"), card.PrimaryWins))
                    {
                        AddValue(adapter, meldanix.models.properties.MeldanixLocalization.GetString("NetworkAppPage.secondaryWins"), card.SecondaryWins);
                    }
                }
                // Friendly names serve as keys, so each card's name must be distinct for
                // Dictionary.Add to succeed.
                returnedValue.Add(card.FriendlyName, adapter);
            }

            return returnedValue;
        }

        private void GetNetworkCards()
        {
            // Clearing first means cards that no longer match a WMI row drop out of the list.
            networkCards.Clear();
            List<NativeMethods.NativeNetworkingMethods.NetworkCard> localCards = NativeMethods.NativeNetworkingMethods.GetNetworkCards();

            //WMI calls to get interface status, as GetNetworkParams does not do this for some reason
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_NetworkAdapter");

            foreach (ManagementObject mo in searcher.Get())
            {
                string mac = (string)mo["MACAddress"];
                if (!string.IsNullOrEmpty(mac))
                {
                    foreach (NativeMethods.NativeNetworkingMethods.NetworkCard card in localCards)
                    {
                        if (card.MacAddress.Replace('-', ':').ToLower() == mac.ToLower())
                        {
                            object status = mo["NetConnectionStatus"];
                            // A matched row without a status skips the card entirely, so it never
                            // enters networkCards.
                            if (status == null) break;
                            ushort statusVal = (ushort)status;
                            card.IsConnected = (statusVal != 0 && statusVal != 7);
                            // A card is added at most once for each WMI row. If several WMI rows
                            // share a MAC address, the card is still added only once.
                            if (!networkCards.Contains(card))
                            {
                                networkCards.Add(card);
                            }
                            break;
                        }
                    }
                }
            }
        }

        private bool AddValue(Dictionary<string, string> adapter, string key, string value)
        {
            if (!string.IsNullOrEmpty(value) && value != "0.0.0.0")
            {
                adapter.Add(key, value);
                return true;
            }
            else
            {
                return false;
            }
        }

        private string GetIPAddressesString(List<string> list)
        {
            string value = "";

            foreach (string address in list)
            {
                value += address;
                // The separator is added after every address whose first position in the list is
                // not the last index.
                if (list.IndexOf(address) != list.Count - 1)
                {
                    value += "\n";
                }
            }

            return value;
        }

        /// <summary>
        /// Access to the currently selected network cards
        /// </summary>
        public List<NativeMethods.NativeNetworkingMethods.NetworkCard> NetworkCards
        {
            // Returns the live list rather than a copy, so callers see each refresh and any change
            // they make is seen by the lookup methods.
            get { return networkCards; }
        }
    }
}
