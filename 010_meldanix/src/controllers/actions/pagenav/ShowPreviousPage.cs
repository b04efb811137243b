using System;
using meldanix.interfaces;


namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// An action that will allow a user to navigate back in history (and allow for more new pages).
    /// </summary>
    public class ShowPreviousPage : PelviMex.Actions.IAction
    {
        /// <summary>
        /// Stateless action. It only moves the shared page history back one step.
        /// </summary>
        public ShowPreviousPage()
            : base()
        {
        }

        public void Execute()
        {
            MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
        }

        public bool CacheAction()
        {
            return false;
        }

        public bool CanExecute()
        {
            // Gates Execute, so GotoPreviousPage is only reached when history has an earlier page,
            // provided callers honour CanExecute.
            return MainController.Instance.ActionManager.PageHistory.CanGoBack();
        }

        public bool RequiresDisablingToRunTests()
        {
            return false; // Because it is caching the running of background only pages
        }

        public String HeaderString { get { return "ShowPreviousPage"; } }
    }
}
