/*
 * Opens a non-modal information dialog for one device each time it runs, so repeated runs open
 * more dialogs. The action implements IAction directly rather than the UI element base class.
 */
using asapi;
using PelviMex.Actions;
using meldanix.views.pages.sysinfo;

namespace meldanix.controllers.actions.utility
{
	public class ShowDeviceInfoDialog : IAction
	{
		private readonly Device device;
		public ShowDeviceInfoDialog(Device device)
		{
			this.device = device;
		}

		/// <summary>
		/// Executes this action, which displays the device info dialog.
		/// </summary>
		public void Execute()
		{
			var dialog = new DeviceInfoDialog(device);
			dialog.Show();
		}

		public bool CacheAction()
		{
			return false;
		}

		public string HeaderString
		{
			// The header calls the device's description each time it is read.
			get { return "Device info dialog for " + device.description(); }
		}

		public bool CanExecute()
		{
			return true;
		}
	}

}
