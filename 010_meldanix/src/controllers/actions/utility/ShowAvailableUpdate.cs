/*
 * Starts the updater download, and allows it only when the daily scan has reported an available
 * update.
 */
using PelviMex;
using PelviMex.Actions;

namespace meldanix.controllers.actions.utility
{
    public class ShowAvailableUpdate : ActionForUIElementBase
    {
        public override void Execute()
        {
			MainController.Instance.UpdateManager.LaunchAppUpdaterToDownload();
        }

        public override bool CanExecute()
        {
            return MainController.Instance.UpdateManager.IsUpdateAvailableFromDailyScan;
        }
        
        public override string HeaderString => "ShowAvailableUpdate";
    }
}
