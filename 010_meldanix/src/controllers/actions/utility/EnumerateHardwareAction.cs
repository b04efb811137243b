/*
 * Starts hardware enumeration on a named background thread so that Execute returns at once. The
 * thread runs the pre-enumeration step and then connects and enumerates with all device
 * capabilities.
 */
using System.Threading;
using asapi;
using PelviMex.Actions;
using meldanix.models.engine;

namespace meldanix.controllers.actions.utility
{
    public class EnumerateHardwareAction : IAction
    {
        readonly EnumerationManager enumerationManager;
        Thread enumerationThread;

        public EnumerateHardwareAction(bool showSplash, bool resetViews)
        {
            // The manager is captured here, so the run uses the instance that was current when the
            // action was created.
            this.enumerationManager = (EnumerationManager)MainController.Instance.EnumerationManager;
        }

        public void Execute()
        {
            this.enumerationThread = new Thread ( EnumerateAndShowSplash );
            this.enumerationThread.Name = "EnumerationThread";
            // As a background thread it does not keep the process alive while the app exits.
            this.enumerationThread.IsBackground = true;
            this.enumerationThread.Start ();
        }

        public void EnumerateAndShowSplash()
        {
            MainController.PreEnumerate();
            this.enumerationManager.ConnectAndEnumerate(DeviceCapability.ALL(), false);
        }

		public bool CacheAction() {
			return false;
		}

        public string HeaderString
        {
            get {
                return "EnumerateHardwareAction";
            }
        }
        
        public bool CanExecute()
        {
            return true;
        }
    }
}
