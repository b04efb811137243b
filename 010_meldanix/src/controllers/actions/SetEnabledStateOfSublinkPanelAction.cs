/*
 * Action that enables or disables the sub link panel through the main view controller. The state
 * is fixed when the action is built, and the action can always execute and is never cached.
 */
using PelviMex.Actions;
using meldanix.interfaces;

namespace meldanix.controllers.actions
{
    public class SetEnabledStateOfSublinkPanelAction : IAction
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(SetEnabledStateOfSublinkPanelAction));

        private readonly bool _enabledState;

        public SetEnabledStateOfSublinkPanelAction(bool enabledState)
        {
            _enabledState = enabledState;
        }

        public void Execute()
        {
            Log.Debug("Setting the sublink panel enabled state to: " + _enabledState);

            MainController.Instance.ViewController.SetEnabledStateOfSublinkPanel(_enabledState);
        }

        /// <summary>
        /// Nothing in this class assigns it, so it always reads null.
        /// </summary>
        public string HeaderString { get; private set; }

        /// <summary>
        /// Not kept for later replay.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
