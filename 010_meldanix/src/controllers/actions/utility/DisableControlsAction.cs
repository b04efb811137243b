using System;

namespace meldanix.controllers.actions.utility
{
    /// <summary>
    /// An action to disable controls.
    /// 
    /// This happens automatically in ActionManager now when tests
    /// are run.
    /// </summary>
    public class DisableControlsAction : BasicPageAction
    {
        #region Overrides

        /// <summary>
        /// Intentionally empty. Its only effect is the DiagnosticsTestRun flag, which listeners
        /// such as RegistryPageChanger react to.
        /// </summary>
        public override void Execute()
        {
        }

        /// <summary>
        /// There is no expectation for a user to delivberately invoke this action.
        /// </summary>
        public override String HeaderString
        {
            get { return ""; }
        }

        /// <summary>
        /// True marks this page action as a diagnostics run, which turns registry page changes off.
        /// </summary>
        public override bool DiagnosticsTestRun
        {
            get { return true; }
        }
        #endregion
    }
}
