/*
 * Asks the user to confirm a restart. On OK it runs an optional callback, then either exits with a
 * reboot-required code or reboots silently with relaunch arguments. Cancelling runs an optional
 * cancel callback.
 */
using PelviMex;
using PelviMex.Actions;
using meldanix.models.properties;
using PelviMex.View;

namespace meldanix.controllers.actions.utility
{
	public class RebootAndRelaunchAction : ActionForUIElementBase
	{
		/// <summary>
		/// Holds a localization key, not display text; the key is looked up when Execute runs.
		/// </summary>
		public string Message { get; set; }

		public string RelaunchArguments { get; set; }

		private readonly ExecuteOperationDelegate OnReboot;
		/// <summary>
		/// Public and writable, so the cancel callback can be replaced after construction.
		/// </summary>
		public ExecuteOperationDelegate OnRebootCancelled;

		public RebootAndRelaunchAction(ExecuteOperationDelegate onReboot, ExecuteOperationDelegate onRebootCancelled = null)
		{
			OnReboot = onReboot;
			OnRebootCancelled = onRebootCancelled;
			Message = "messagebox.prompt.restart";
            RelaunchArguments = "-startingpage bsod";
		}

		public override void Execute()
		{
			var msgBoxResult = MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString(Message),
			                                                   MeldanixLocalization.GetString("title"),
			                                                   MELDANIXMessageBoxOption.OK_CANCEL,
			                                                   MELDANIXMessageBoxLook.INFO, MELDANIXMessageBoxType.CONFIRM);
			if (msgBoxResult == MELDANIXMessageBoxReturn.OK)
			{
				// This configuration exits with OdeRebootRequired instead of rebooting, so
				// RelaunchArguments play no part on this path.
				if (Core.Instance.Configuration.IsODERun())
				{
					if (OnReboot != null)
					{
						OnReboot();
					}
					Core.Instance.ActionFactory.CreateExitAction(false, MeldanixExitCode.OdeRebootRequired).Execute();
				}
				else
				{
					if (OnReboot != null)
					{
						OnReboot();
					}
					Core.Instance.ActionFactory.CreateSilentRebootComputer(RelaunchArguments).Execute();
				}
			}
			else
			{
				if (OnRebootCancelled != null)
				{
					OnRebootCancelled();
				}
			}
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
