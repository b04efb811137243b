/*
 * Handler signature for ping replies, passing a sender and PingReplyEventArgs.
 */
using System;
using meldanix.apps.networkapp;

namespace meldanix.apps.networkapp
{
	public delegate void PingReplyHandler(Object sender, PingReplyEventArgs e);
}
