/*
 * Postpones another action: Execute starts a timer, and its first tick stops it, runs the wrapped
 * action through the main controller's ActionManager, then queues the optional completion callback
 * as an asynchronous process. CanExecute is passed through to the wrapped action.
 */
using System;
using PelviMex;
using meldanix.interfaces;
using PelviMex.Actions;
using System.Windows.Forms;


namespace meldanix.controllers.actions.utility {
    public class DelayedAction : IAction {
        readonly IAction action;
        /// <summary>
        /// Both constructors assign this, so the caller's value always replaces the 1000
        /// initializer.
        /// </summary>
        readonly int milliseconds = 1000;
        Timer timer;
        readonly ExecuteOperationDelegate onComplete_;
        public DelayedAction(IAction action, int milliseconds) : this(action, milliseconds, null) {
        }
        public DelayedAction(IAction action, int milliseconds, ExecuteOperationDelegate onComplete) {
            this.action = action;
            this.milliseconds = milliseconds;
            this.onComplete_ = onComplete;
        }
        public void Execute() {
            // Each Execute builds a fresh timer and overwrites this field.
            timer = new Timer();
            timer.Interval = milliseconds;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        void timer_Tick(object sender, EventArgs e) {
            ((Timer)sender).Stop();
            MainController.Instance.ActionManager.Execute(action);
            
            // The callback is queued only after the wrapped action has been handed to the
            // ActionManager.
            if(onComplete_ != null)
                MainController.Instance.QueueAsynchronousProcess(onComplete_);
            
        }

        public string HeaderString {
            get {
                return "Delayed Action : " + action.HeaderString;
            }
        }
        
        /// <summary>
        /// Not kept for later replay.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public bool CanExecute() {
            return action.CanExecute();
        }
    }
}
