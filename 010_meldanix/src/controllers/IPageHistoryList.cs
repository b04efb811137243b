/*
 * Contract for back and forward page navigation over an enumerable list of actions with a current
 * index; Push takes page actions, while the list holds any IAction.
 */
using meldanix.controllers.actions;
using System.Collections.Generic;
using PelviMex.Actions;

namespace meldanix.controllers
{
    public interface IPageHistoryList : IEnumerable<IAction>
    {
        void Push(IPageAction action);

        void GotoPreviousPage();

        void GotoForwardPage();

        bool CanGoBack();

        bool CanGoForward();

        void Clear();

        List<IAction> List { get; }

        int Count { get; }

        int CurrentIndex { get; }
    }
}
