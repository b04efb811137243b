/*
 * Stands in for a missing action: it can always execute, has an empty header, is never cached, and
 * executing it logs an error with its message and the current stack trace.
 */
using PelviMex;
using meldanix.interfaces;
using PelviMex.Actions;

namespace meldanix.controllers.actions.utility {
    public class ErrorAction : IAction{
        static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ErrorAction));
        
        readonly string message;
        public ErrorAction(string message) {
            this.message = message;
        }
        /// <summary>
        /// With no message, the log holds just the fixed text and the stack trace.
        /// </summary>
        public ErrorAction() : this("") {
        }
        /// <summary>
        /// Not kept for later replay.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public bool CanExecute() {
            return true;
        }
        public void Execute() {
            LOG.Error("Executing NULL action. "+message+ new System.Diagnostics.StackTrace(true));
        }
        public string HeaderString {
            get { return ""; }
        }
    }
}
