using System;
using System.Windows.Forms;

using PelviMex.Actions;

using meldanix.models.script;

namespace meldanix.controllers.actions.testing
{
    /// <summary>
    /// Shows the message box a running test asks for; the box itself waits for the answer and
    /// hands it back to the engine.
    /// </summary>
    public class ShowMessageBoxAction : IAction
    {
        public enum MessageBoxStyle
        {
            Default,
            Custom
        }

        private readonly asapi.MessageBox messageBox;
        private readonly IWin32Window owner;
        private readonly MessageBoxStyle style;

        public ShowMessageBoxAction(asapi.MessageBox messageBox)
            : this(messageBox, null, MessageBoxStyle.Default)
        {
        }

        public ShowMessageBoxAction(asapi.MessageBox messageBox, IWin32Window owner, MessageBoxStyle style)
        {
            this.messageBox = messageBox;
            this.owner = owner;
            this.style = style;
        }
        //---------------------------------------------//
        //---- START OF THE ACTION INTERFACE CODE -----//
        //---------------------------------------------//
        #region *** ACTION INTERFACE CODE ***

        public void Execute()
        {
            ManagedMessageBox2 managed = messageBox as ManagedMessageBox2;
            if (managed != null)
            {
                managed.ShowMessageBox(owner, style);
            }
        }
        /// <summary>
        /// This fuction returns a boolean if this Mode action is appropriate to be executed when caching actions.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        /// <summary>
        /// This function returns the string that will be outputted to the log file.
        /// </summary>
        public string HeaderString
        {
            get { return "ShowMessageBoxAction"; }
        }

        /// <summary>
        /// This Action's condition to execute.
        /// </summary>
        public bool CanExecute()
        {
            return true;
        }
        #endregion
        //---------------------------------------------//
        //----- END OF THE ACTION INTERFACE CODE ------//
        //---------------------------------------------//

    }
}
