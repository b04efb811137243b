/*
 * Keeps a back-only history as a stack of page actions, where the last entry is the current page
 * and CurrentIndex is always the last index. Going back takes the second-to-last action and, only
 * if it can execute, removes both it and the current entry, then runs it through the action
 * manager without tracking. Forward navigation is not supported and throws ApplicationException.
 * When the app setting for persisting actions is on, the constructor points the app-state data
 * store at the application's data directory.
 */
using meldanix.controllers.actions;
using System.Collections.Generic;
using PelviMex.Actions;
using Meldanix.DataStore;
using meldanix.models.properties;


namespace meldanix.controllers
{
    public class PageHistoryList : IPageHistoryList
    {
        protected List<IAction> actionsList = new List<IAction>();

        public PageHistoryList()
        {
            // Change the path for DataStore Dictionary at runtime so that it does not
            // use the path specified in the build-properties.xml configured by EngBuilds. 
            if (AppSetting.PERSIST_ACTIONS.BoolValue)
            {
                // No separator is added, so the resulting path depends on how DataDirectory ends.
                DataStoreSettings.setAppStateDataStorePath(MainController.Instance.Core.Application.DataDirectory + "datastore");
            }
        }

        public void Push(IPageAction action)
        {
            // Only the page actions built on BasicPageAction say whether they are recorded.
            if (action is BasicPageAction && !((BasicPageAction)action).RecordInHistory)
            {
                return;
            }

            actionsList.Add(action);
        }

        public void GotoPreviousPage()
        {
            if (actionsList.Count > 1)
            {
                IAction action = actionsList[actionsList.Count - 2];

                // If the previous action cannot execute, nothing is removed and the call has no
                // effect.
                if (action.CanExecute())
                {
                    // Removes the target and the current entry. For example, with 4 entries,
                    // RemoveRange(2, 2) leaves 2.
                    actionsList.RemoveRange(actionsList.Count - 2, 2);
                    MainController.Instance.ActionManager.ExecuteWithoutTracking(action);
                }
            }
        }

        public IEnumerator<IAction> GetEnumerator()
        {
            return (IEnumerator<IAction>)actionsList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)actionsList.GetEnumerator();
        }

        public void Clear()
        {
            actionsList.Clear();
        }

        public int Count
        {
            get { return actionsList.Count; }
        }

        public List<IAction> List
        {
            // Returns the live internal list, so changes made by callers alter the history itself.
            get { return actionsList; }
        }


        public bool CanGoBack()
        {
            return actionsList.Count > 1;
        }

        public bool CanGoForward()
        {
            throw new System.ApplicationException("This implementation of IPageHistoryList does not support going forward");
        }

        public void GotoForwardPage()
        {
            throw new System.ApplicationException("This implementation of IPageHistoryList does not support going forward");
        }

        public int CurrentIndex 
        {
            // Yields -1 when the history is empty.
            get { return actionsList.Count - 1; } 
        }
    }

}
