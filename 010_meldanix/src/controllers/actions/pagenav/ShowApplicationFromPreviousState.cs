/*
 * Restores the page history to the state recorded before shutdown by handing the work to the
 * action manager's PageHistoryList. The action holds no state of its own, reports itself as not
 * cacheable and always executable, and uses a fixed header string that is not localized.
 */
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.testing;
using meldanix.helpers.externalinterfaces;
using System.Windows.Forms;
using meldanix.views.pages.actionitemview;
using meldanix.models.properties;
using meldanix.views.pages.testing.scriptconfirmation.veldarex;
using meldanix.models.scriptlet;
using meldanix.views.pages.devicepage;
using meldanix.views.pages.solutions;

namespace meldanix.controllers.actions.pagenav
{
    class ShowApplicationFromPreviousState : IAction
    {
        public void Execute()
        {
            PageHistoryList pageHistory = MainController.Instance.ActionManager.PageHistory;
            pageHistory.GotoStateBeforeShutdown();
        }

        /// <summary>
        /// This is the only action in this group that returns false here; every other action
        /// returns true.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get
            {
                return "ShowApplicationFromPreviousState";
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
