using System;
using System.Security.Principal;
using System.Windows.Threading;
using Microsoft.Win32;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.interfaces;
using meldanix.models.properties;

using appupdatercommon.utilities;

namespace meldanix.controllers.actions.utility
{
	/// <summary>
	/// This class will allow various code locations to elevate the privileges
	/// of the executable being launched.  After pursuing this route to show the wireless dialog 
    /// this action was created.
	/// </summary>
	public class ElevatePrivilegesAction : PelviMex.Actions.IAction
	{
		private string adminAction = "";
		private string adminParam = "";
		/// <summary>
		/// The action and the parameter are each optional. An empty value omits its switch from the
		/// relaunch command line.
		/// </summary>
		public ElevatePrivilegesAction(string action, string param)
		{
			adminAction = action;
			adminParam = param;
		}
		#region Public Methods

		public void Execute()
		{
            string additionalParams = "";
            if (!string.IsNullOrEmpty(adminAction))
            {
                // Values are appended unquoted, so a value that contains spaces splits into
                // several arguments.
                additionalParams += "-adminaction " + adminAction;
            }            
            if (!string.IsNullOrEmpty(adminParam))
            {
                additionalParams += " -adminparam " + adminParam;
            }
			//The internet connection test is what causes this action to elevate the privilege of the launched UI.
            MainController.Instance.ActionManager.Execute(new ExitAction(false, true, new LaunchUINoMultipleInstanceCheckAction(LaunchUINoMultipleInstanceCheckAction.LaunchConfiguration.UseRegistrySettings, additionalParams)));
		}

		public bool CacheAction()
		{
			return false;
		}

        public String HeaderString { get { return "ElevatePrivilegesAction"; } }

		public bool CanExecute()
		{
			return true;
		}
        #endregion
    }
}
