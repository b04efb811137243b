/*
 * Bridges core code to the UI thread through MainController's view controller. It offers a thread
 * check, a queued asynchronous run and a run-now Invoke. Invoke runs the delegate directly when
 * already on the UI thread, and marshals it through MainController otherwise.
 */
namespace PelviMex
{
    using meldanix.controllers;
    using PelviMex.View;


    #region UISynchronization

    sealed class UISynchronization : IUISynchronization
    {
        public bool IsCurrentThreadNotTheUIThread
        {
            // True when the caller is on a thread other than the UI thread and must marshal.
            get { return MainController.Instance.ViewController.InvokeRequired(); }
        }

        public void QueueTask(UITaskDelegate uitaskdelegate)
        {
            // Returns right away; the delegate runs later on the UI thread.
            MainController.Instance.ViewController.QueueAsynchronousProcess(() => uitaskdelegate());       
        }


        public void Invoke(UITaskDelegate uitaskdelegate)
        {
            // On the UI thread the delegate runs inline instead of being marshalled.
            if (!this.IsCurrentThreadNotTheUIThread)
            {
                const string CommentIfYouAreHereYouAreApparentlyInvokingAsynchronousProcessesThatChangeTheUIOffQueuetaskHookIntoTheUIThread = "IUISynchronization.Invoke should not be called from the UI thread, check IsCurrentThreadNotTheUIThread prior to calling.";
                uitaskdelegate();
                return;
            }
            MainController.Instance.Invoke(() => uitaskdelegate());
        }
    }
    #endregion
}
