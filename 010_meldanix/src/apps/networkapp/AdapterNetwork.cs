/*
 * Defines event-argument carriers for the network app: one reports an adapter's identity, status,
 * connectivity and old, new and delta sent and received byte counts; the other reports a ping's
 * success, target and reply.
 */
using System;
using log4net;
using System.Windows.Forms;

namespace meldanix.apps.networkapp
{
	internal class BytesTransferredEventArgs : System.EventArgs
	{
		public long newBytesSent=0;
		public long newBytesReceived=0;
		public long oldBytesSent=0;
		public long oldBytesReceived=0;
		/// <summary>
		/// Nothing here derives the deltas from the old and new counts, so whoever raises the event
		/// must fill them.
		/// </summary>
		public long deltaSent=0;
		public long deltaReceived=0;
		public bool NetworkConnectivity = false;
		public string adapterID="";
		public string adapterName="";
		public System.Net.NetworkInformation.OperationalStatus OperationStatusValue = System.Net.NetworkInformation.OperationalStatus.NotPresent;
        
		public BytesTransferredEventArgs() : base()
		{
		}
	}

	internal class InternetPingEventArgs : System.EventArgs
	{
		public bool pingSuccess = false;      
		public string internetURL = "";
        public System.Net.NetworkInformation.PingReply reply = null;
        
        public InternetPingEventArgs() : base()
		{
		}
	}
}
