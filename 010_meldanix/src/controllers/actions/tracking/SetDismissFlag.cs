/*
 * Sets or clears the dismissed flag on the stored data of one add-on, named by its process
 * identifier. Nothing happens in service mode, and when the setting asks for it the user must
 * first confirm in a message box.
 */
using meldanix.models.properties;
using PelviMex;
using PelviMex.Actions;
using PelviMex.View;

namespace meldanix.controllers.actions.tracking
{
	public class SetDismissFlag : ActionForUIElementBase
	{
		private readonly bool value;
		private readonly IProcessUniqueIdentification id;

		public SetDismissFlag(IProcessUniqueIdentification puid, bool value)
		{
			this.value = value;
			id = puid;
			// For example, id "abc" and value true give the header "SetDismissFlag abc True".
			HeaderString = "SetDismissFlag " + id.Id + " " + value;
		}

		public bool CacheAction()
		{
			return false;
		}

		public override bool CanExecute()
		{
			return true;
		}

		public override void Execute()
		{
			// Under the "service" command line option the method returns before any prompt.
			if (PelviMex.Core.Instance.Configuration.HasCommandLineOption("service"))
				return;

			if (AppSetting.ALERTS_PROMPT_ON_DISMISS.BoolValue)
			{
				var dismissAnswer = MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("alerts.delete.prompt"), MeldanixLocalization.GetString("alerts.delete.title"), MELDANIXMessageBoxOption.YES_NO_CANCEL, MELDANIXMessageBoxLook.PLAIN, MELDANIXMessageBoxType.CONFIRM);
				// Only YES continues; both NO and CANCEL leave the flag unchanged. The same prompt
				// is shown whether the flag is being set or cleared.
				if (dismissAnswer != MELDANIXMessageBoxReturn.YES)
					return;
			}
				
			MainController.Instance.Core.DataStore.GetAddOnData(id).IsDismissed = value;
		}
	}
}
