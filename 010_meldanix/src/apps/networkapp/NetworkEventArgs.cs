using System;

namespace meldanix.apps.networkapp
{
	public class PingReplyEventArgs : EventArgs
	{
	}

	public class TracertEventArgs : EventArgs
	{
	}

	public class TracertErrorEventArgs : EventArgs
	{
	}

	public class TcpConnectionEventArgs : EventArgs
	{
	}

	public class NetServerEnumEventArgs : EventArgs
	{
	}
}
