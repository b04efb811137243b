/*
 * Wraps an action under a GUID created at construction. ToString renders a script call that
 * carries that GUID. Execute hands the action to the main controller's action manager.
 */
using System;
using PelviMex.Actions;
namespace meldanix.views.htmltemplate {
    public class ContextAction : IContextVariable, ICloneable {
        private string guid;
        private IAction action;

        public ContextAction(IAction action) {
            this.action = action;
            guid = Guid.NewGuid().ToString();
        }

        public void Execute() {
            meldanix.controllers.MainController.Instance.ActionManager.Execute(action);
        }

        public string GUID {
            get { return guid; }
        }

        #region IContextVariable Members

        public string DebugString(string indentation) {
            return "[ACTION: \"" + action.HeaderString + "\" ]";
        }

        #endregion ContextVariable Members

        private string GetPrefix() {
            return "window.external.ExecuteAction('";
        }

        private string GetSuffix() {
            return "');";
        }

        /// <summary>
        /// Returns the same instance, so cloned contexts keep the same GUID and a rendered script
        /// call still reaches this action.
        /// </summary>
        public object Clone() {
            return this;
        }

        /// <summary>
        /// For example, a GUID g renders as window.external.ExecuteAction('g');
        /// </summary>
        public override string ToString() {
            return GetPrefix() + GUID + GetSuffix();
        }
    }
}
