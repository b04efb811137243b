using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// One network adapter of this machine, with its IPv4 settings and a timer that samples the
	/// bytes it sent and received.
	/// </summary>
	internal class NetworkAdapterInfo
	{
		public delegate void UpdateBytesTransferred(object source, BytesTransferredEventArgs e);
		public event UpdateBytesTransferred UpdateBytesTransferredEvent;

		public NetworkInterface nic;
		private Timer timerBytesTransferred;
		private long bytesSent;
		private long bytesReceived;

		public NetworkAdapterInfo(NetworkInterface nic)
		{
			this.nic = nic;
		}

		public bool IsNicMatch(string nicID)
		{
			return nic.Id == nicID;
		}

		public string GetIP4Address()
		{
			UnicastIPAddressInformation address = GetIP4UnicastAddress();
			return address == null ? null : address.Address.ToString();
		}

		public string GetIP4Subnet()
		{
			UnicastIPAddressInformation address = GetIP4UnicastAddress();
			return address == null || address.IPv4Mask == null ? null : address.IPv4Mask.ToString();
		}

		public string GetGateway()
		{
			foreach (GatewayIPAddressInformation gateway in nic.GetIPProperties().GatewayAddresses)
			{
				if (gateway.Address.AddressFamily == AddressFamily.InterNetwork)
				{
					return gateway.Address.ToString();
				}
			}
			return null;
		}

		private UnicastIPAddressInformation GetIP4UnicastAddress()
		{
			foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
			{
				if (address.Address.AddressFamily == AddressFamily.InterNetwork)
				{
					return address;
				}
			}
			return null;
		}

		public void StartTimerBytesTransferred()
		{
			IPv4InterfaceStatistics stats = nic.GetIPv4Statistics();
			bytesSent = stats.BytesSent;
			bytesReceived = stats.BytesReceived;
			timerBytesTransferred = new Timer(SampleBytesTransferred, null, 1000, 1000);
		}

		public void StopTimerBytesTransferred()
		{
			if (timerBytesTransferred != null)
			{
				timerBytesTransferred.Dispose();
				timerBytesTransferred = null;
			}
		}

		private void SampleBytesTransferred(object state)
		{
			IPv4InterfaceStatistics stats = nic.GetIPv4Statistics();
			BytesTransferredEventArgs e = new BytesTransferredEventArgs();
			e.oldBytesSent = bytesSent;
			e.oldBytesReceived = bytesReceived;
			e.newBytesSent = stats.BytesSent;
			e.newBytesReceived = stats.BytesReceived;
			e.deltaSent = e.newBytesSent - e.oldBytesSent;
			e.deltaReceived = e.newBytesReceived - e.oldBytesReceived;
			e.adapterID = nic.Id;
			e.adapterName = nic.Name;
			e.OperationStatusValue = nic.OperationalStatus;
			e.NetworkConnectivity = nic.OperationalStatus == OperationalStatus.Up;
			bytesSent = e.newBytesSent;
			bytesReceived = e.newBytesReceived;

			UpdateBytesTransferred handler = UpdateBytesTransferredEvent;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
