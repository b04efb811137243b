/*
 * Opens the operating system help for a search string. XP uses the help pane external tool action;
 * every other system calls LaunchVistaHelp.
 */
using System;
using meldanix.models.externaltools;
using PelviMex.SystemInformation;

namespace meldanix.controllers.actions.utility
{
	public class ShowWindowsOSHelp : ActionForUIElementBase
	{

		public string searchString_ = "";

		public ShowWindowsOSHelp(string searchString)
		{
			searchString_ = searchString;
			this.HeaderString = "ShowWindowsOSHelp";
		}

		public override void Execute()
		{
			if (MainController.Instance.CustomizationManager.IsXP)
			{
				MainController.Instance.ActionManager.Execute(ExternalToolsUtility.HELP_PANE(searchString_));
			}
			else if (MainController.Instance.CustomizationManager.IsWindows10)
			{
				if (String.IsNullOrEmpty(searchString_))
				{
					// The "home" default is written back into the field, so later runs of this
					// instance keep "home".
					searchString_ = "home";
				}

				oswindowscsharp.LaunchVistaHelp(searchString_);
			}
			else
			{
				oswindowscsharp.LaunchVistaHelp(searchString_);
			}
		}

		public bool CacheAction()
		{
			return false;
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
