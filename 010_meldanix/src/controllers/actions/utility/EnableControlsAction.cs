using System;

namespace meldanix.controllers.actions.utility
{
    /// <summary>
    /// An action to enable controls.    
    /// 
    /// This happens automatically in ActionManager now when tests
    /// are run.
    /// </summary>
    public class EnableControlsAction : BasicPageAction
    {
        #region Overrides

        /// <summary>
        /// Intentionally empty. Its DiagnosticsTestRun of false is what re-enables listeners such
        /// as RegistryPageChanger.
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

        public override bool DiagnosticsTestRun
        {
            get { return false; }
        }
        #endregion
    }
}
