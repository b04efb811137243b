/*
 * Handler signature for trace-route errors, passing a sender and TracertErrorEventArgs.
 */
using meldanix.apps.networkapp;

namespace meldanix.apps.networkapp
{
	public delegate void TracertErrorEventHandler(object sender, TracertErrorEventArgs e);
}
