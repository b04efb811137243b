/*
 * Keeps a browser-style back and forward history: a list of page actions, a parallel list of
 * navigation states captured as each action is pushed, and a cursor marking the current entry.
 * Push drops every entry after the cursor before appending, so going back and then opening a new
 * page discards the forward pages. Going back or forward moves the cursor, runs the stored action
 * again through the action manager without changing history, then restores the stored navigation
 * state. Every method here changes the two lists together, so the same index reads an action and
 * its state.
 */
using meldanix.controllers.actions;
using System.Collections.Generic;
using PelviMex.Actions;

namespace meldanix.controllers
{
    public class ForwardSupportPageHistoryList : IPageHistoryList
    {
        protected List<IAction> actionsList = new List<IAction>();
        protected List<object> navigationStateList = new List<object>();
        /// <summary>
        /// Set to -1 when the history is empty, as on construction and after Clear; otherwise it
        /// indexes the current entry in both lists.
        /// </summary>
        private int currentActionIndex = -1;

        public int CurrentIndex
        {
            get
            {
                return currentActionIndex;
            }

            protected set
            {
                currentActionIndex = value;
            }
        }

        public void Push(IPageAction action)
        {
            // Only the page actions built on BasicPageAction say whether they are recorded.
            if (action is BasicPageAction && !((BasicPageAction)action).RecordInHistory)
            {
                return;
            }

            // Truncates the forward branch. For example, with 5 entries and the cursor at 2, index
            // is 3 and count is 5 - 2 - 1 = 2, so entries 3 and 4 are removed before the new one
            // is added.
            if (currentActionIndex != actionsList.Count - 1 && actionsList.Count > 0)
            {
                int index = currentActionIndex + 1;
                int count = actionsList.Count - currentActionIndex - 1;
                actionsList.RemoveRange(index, count);
                navigationStateList.RemoveRange(index, count);
            }

            if (action is System.ICloneable) // Prevent MeldanixActionManager from changing our history lists
            {
                action = (IPageAction)(action as System.ICloneable).Clone();
            }

            actionsList.Add(action);
            // The state is captured at push time, after the action has run, so it is the state of
            // the page that action shows.
            navigationStateList.Add(MainController.Instance.ViewController.NavigationManager.GetCurrentState());
            // The new entry is always the last one, so the cursor points at it and CanGoForward
            // becomes false.
            currentActionIndex = actionsList.Count - 1;
        }

        public void GotoPreviousPage()
        {
            if (!CanGoBack())
            {
                return;
            }

            IAction actionToRevertback = actionsList[currentActionIndex - 1];
            object navigationStateToRevertback = navigationStateList[currentActionIndex - 1];
            currentActionIndex--;
            MainController.Instance.ActionManager.ExecuteWithoutChangingHistory(actionToRevertback);
            MainController.Instance.ViewController.NavigationManager.SetCurrentState(navigationStateToRevertback);
        }

        public void GotoForwardPage()
        {
            if (!CanGoForward())
            {
                return;
            }

            IAction actionToRevertback = actionsList[currentActionIndex + 1];
            object navigationStateToRevertback = navigationStateList[currentActionIndex + 1];
            currentActionIndex++;
            MainController.Instance.ActionManager.ExecuteWithoutChangingHistory(actionToRevertback);
            MainController.Instance.ViewController.NavigationManager.SetCurrentState(navigationStateToRevertback);
        }

        public bool CanGoBack()
        {
            // Index 0 is the oldest page, so going back needs the cursor at 1 or higher; an empty
            // history (-1) also fails.
            return currentActionIndex > 0;
        }

        public bool CanGoForward()
        {
            return currentActionIndex < actionsList.Count - 1;
        }

        public void Clear()
        {
            actionsList.Clear();
            navigationStateList.Clear();
            currentActionIndex = -1;
        }


        public int Count
        {
            get { return actionsList.Count; }
        }

        public List<IAction> List
        {
            // This class does not expose its internal list; callers must enumerate it instead.
            get { throw new System.NotSupportedException(); }
        }


        public IEnumerator<IAction> GetEnumerator()
        {
            return (IEnumerator<IAction>)actionsList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (System.Collections.IEnumerator)actionsList.GetEnumerator();
        }
    }
}
