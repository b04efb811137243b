/*
 * Action that starts the external app updater. It can always run and is never cached.
 */
using PelviMex;
using PelviMex.Actions;
using System.Windows.Forms;

namespace meldanix.controllers.actions.utility
{
    public class ShowUpgradeDialog : ActionForUIElementBase
    {
            public ShowUpgradeDialog()
            {
            HeaderString = "ShowUpgradeDialog";
        }

        /// <summary>The user's own request (help menu, toast); the updater prompts the same way.</summary>
        public ShowUpgradeDialog(bool userRequested) : this()
        {
        }
        public override void Execute()
        {
			// Hands off to the update manager; nothing here waits for or checks the result.
			MainController.Instance.UpdateManager.LaunchExternalAppUpdater();
        }

        public bool CacheAction()
        {
            return false;
        }

        public override bool CanExecute()
        {
            return true;
        }
    }
}
