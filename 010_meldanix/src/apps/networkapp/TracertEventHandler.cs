/*
 * Handler signature for trace-route events, passing a sender and TracertEventArgs.
 */
using meldanix.apps.networkapp;

namespace meldanix.apps.networkapp
{
	public delegate void TracertEventHandler(object sender, TracertEventArgs e);
}
