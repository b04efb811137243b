/*
 * Handler signature for events carrying a sender and TcpConnectionEventArgs.
 */
using meldanix.apps.networkapp;

namespace meldanix.apps.networkapp
{
	public delegate void TcpConnectionEventHandler(object sender, TcpConnectionEventArgs e);
}
