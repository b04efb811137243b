using System;
using System.Diagnostics;

namespace meldanix.apps.networkapp
{
	internal class NetworkUtils
	{
		/// <summary>
		/// Opens Windows's status dialog of the adapter with the given id.
		/// </summary>
		public static void displayNetworkPropertiesDialog(string nicID)
		{
			Process.Start("explorer.exe", "::{7007ACC7-3202-11D1-AAD2-00805FC1270E}\\" + nicID);
		}
	}
}
