/*
 * Action that deletes a Windows network share through a WMI query on Win32_Share, optionally after
 * a confirmation dialog, and records an exit code for the caller.
 */
using System;
using System.Management;
using PelviMex;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.controllers.actions.systemmodification
{
	internal class RemoveNetworkShare : ActionForUIElementBase, IPublicAction
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RemoveNetworkShare));

		private readonly string shareName;
		private readonly string shareNameEscaped;
		private readonly bool suppressUI;
		private MeldanixExitCode lastResult;

		public RemoveNetworkShare(string shareName, bool suppressUI)
		{
			// In service mode no dialog is shown, whatever the caller passed.
			if (Core.Instance.Configuration.HasCommandLineOption("service"))
			{
				LOG.Debug("RemoveNetworkShare created while app is in service mode; force suppressUI=true");
				suppressUI = true;
			}

			this.shareName = shareName;
			// Backslashes are doubled and apostrophes backslash-escaped for the WQL string
			// literal; a share named a'b becomes a\'b.
			shareNameEscaped = shareName.Replace("\\", "\\\\").Replace("'", "\\'");
			this.suppressUI = suppressUI;
			lastResult = MeldanixExitCode.SUCCESS;
		}

		#region Overrides of ActionForUIElementBase

		public override void Execute()
		{
			// Failure is assumed first, so a cancelled confirmation or a query with no matching
			// share leaves TEST_FAILURE; only a deletion sets SUCCESS.
			lastResult = MeldanixExitCode.TEST_FAILURE;

			if (!suppressUI &&
				!GetUserAcknowledgement())
			{
				return;
			}

			ManagementObjectSearcher query = new ManagementObjectSearcher("select * from Win32_Share where Name = '" + shareNameEscaped + "'");
			ManagementObjectCollection moCollection = query.Get();

			foreach (ManagementObject mo in moCollection)
			{
				// The returned name is compared exactly with the unescaped name before that share
				// is deleted.
				if (mo["Name"].ToString() == shareName)
				{
					mo.Delete();
					lastResult = MeldanixExitCode.SUCCESS;
				}
			}
		}

		public bool CacheAction()
		{
			return false;
		}

		public override string HeaderString
		{
			get { return "RemoveNetworkShare"; }
		}

		public override bool CanExecute()
		{
			return true;
		}

		public string GetExecuteArguments()
		{
			// The share name is wrapped in double quotes so it is passed as one argument.
			return "-launchinternalaction network.share-remove -internalactionarg \"" + shareName + "\"";
		}

		public MeldanixExitCode GetLastResult()
		{
			return lastResult;
		}

		#endregion

		private bool GetUserAcknowledgement()
		{
			String caption = MeldanixLocalization.GetString("RemoveNetworkShare.ConfirmationTitle");
			String message = MeldanixLocalization.GetString("RemoveNetworkShare.ConfirmationText");
			// Replaces the {share_name} placeholder in the localized text.
			message = message.Replace("{share_name}", shareName);

			// Only an OK answer counts as consent.
			return MainController.Instance.ViewController.ShowMessageBox(message, caption, MELDANIXMessageBoxOption.OK_CANCEL, MELDANIXMessageBoxLook.PLAIN, MELDANIXMessageBoxType.CONFIRM)
				== MELDANIXMessageBoxReturn.OK;
		}
	}
}
