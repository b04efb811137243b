/*
 * Action that only carries a message box button type; Execute does nothing, and the type appears
 * only in the Partial text.
 */
using PelviMex.Actions;

namespace meldanix.controllers.actions.gapi
{
	class MessageBoxButtonIdAction : IActionConstructorParametersAsStrings
	{
		public enum ButtonType { OK, CANCEL, RETRY, YES, NO };

		MessageBoxButtonIdAction.ButtonType buttonType;

		public MessageBoxButtonIdAction(MessageBoxButtonIdAction.ButtonType buttonType)
		{
			this.buttonType = buttonType;
		}

		public void Execute()
		{
		}

		public string HeaderString
		{
			get { return ""; }
		}

		public bool CacheAction()
		{
			return false;
		}

		public bool CanExecute()
		{
			return true;
		}

		public string Partial
		{
			// For ButtonType.YES this yields "YES,...".
			get { return buttonType + ",...";  }
		}

		public string Full
		{
			get { return null;  }
		}
	}
}
