/*
 * Handler signature for events carrying a sender and NetServerEnumEventArgs.
 */
using meldanix.apps.networkapp;

namespace meldanix.apps.networkapp
{
	public delegate void NetServerEnumEventHandler(object sender, NetServerEnumEventArgs e);
}
