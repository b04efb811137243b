using System.Windows.Forms;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// Summary description for Network.
	/// </summary>
	public class NetworkItems
	{
		/// <summary>
		/// Starts false, so the network counts as unavailable until set.
		/// </summary>
		public bool IsNetworkAvailable = false;
	}
}
