/*
 * Navigation action that returns to the previous page in the page history, or opens the home page
 * when there is no earlier page.
 */
using PelviMex.Actions;

namespace meldanix.controllers.actions.pagenav
{
	public class GoBackInHistoryAction : ActionForUIElementBase
	{
		public GoBackInHistoryAction()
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
			// With no earlier page, going back falls through to a new show-home-page action run
			// through the ActionManager.
			if (MainController.Instance.ActionManager.PageHistory.CanGoBack())
			{
				MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
			}
			else
			{
				MainController.Instance.ActionManager.Execute(MainController.Instance.ViewController.ActionFactory.CreateShowHomePage());
			}
		}
	}
}
