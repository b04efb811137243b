/*
 * An action that sets or clears the IsIgnored flag of a wrapped action item, according to the
 * doIgnore value fixed at construction.
 */
using PelviMex;
using PelviMex.Actions;
using PelviMex.AddOn;

namespace meldanix.controllers.actions.utility
{
    class IgnoreActionItem : IAction
    {
        IActionItem actionItem;
        bool doIgnore;

        public IgnoreActionItem(IActionItem actionItem, bool doIgnore)
        {
            this.actionItem = actionItem;
            this.doIgnore = doIgnore;
        }

        #region IAction Members

        /// <summary>
        /// Never cached, and CanExecute always allows it to run.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public bool CanExecute()
        {
            return true;
        }

        public void Execute()
        {
            // The item must implement IIgnoreable; otherwise the cast throws InvalidCastException
            // when the action runs.
            if(doIgnore)
                ((IIgnoreable)(actionItem)).IsIgnored = true;
            else
                ((IIgnoreable)(actionItem)).IsIgnored = false;
        }

        public string HeaderString
        {
            get
            {
                return "IgnoreActionItem";
            }
        }

        #endregion
    }
}
