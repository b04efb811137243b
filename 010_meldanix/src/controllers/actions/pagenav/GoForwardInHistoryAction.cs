/*
 * Navigation action that moves forward one page in the shared page history and is never recorded
 * in that history itself.
 */
using PelviMex.Actions;

namespace meldanix.controllers.actions.pagenav
{
	public class GoForwardInHistoryAction : ActionForUIElementBase
	{
		public GoForwardInHistoryAction()
		{
			HeaderString = "";
		}

		public override bool CanExecute()
		{
			return true;
		}

		public bool RecordInHistory
		{
			get { return false; }
		}

		public override void Execute()
		{
			MainController.Instance.ActionManager.PageHistory.GotoForwardPage();
		}
	}
}
