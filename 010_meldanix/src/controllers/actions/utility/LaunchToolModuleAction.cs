/*
 * Launches a tool module through an external launcher executable. The command line carries the
 * module name, a run command, the tool-module flag, the current process id and the language, plus
 * the customer and variant when set. It is run through RunExternalToolAction and the action
 * manager rather than started directly.
 */
using System;
using System.Diagnostics;
using PelviMex.Actions;

namespace meldanix.controllers.actions.utility 
{
    public class LaunchToolModuleAction : IAction
    {
        readonly string _toolModuleName = "";

        public LaunchToolModuleAction(string toolModuleName)
        {
            _toolModuleName = toolModuleName;
        }

        public void Execute()
        {
            string pathToExecutable = "applauncher.exe";
            // '-toolmodule' was added to the command line due to the fact that some Controllers in these modules run Repair audits
            string arguments = _toolModuleName + " run " + "-toolmodule" + " -ePid " + Process.GetCurrentProcess().Id;
            // Example: module "X", process id 42, language "en" and no customer or variant give "X
            // run -toolmodule -ePid 42 -lang en". Values are joined unquoted.
            arguments += " -lang " + MainController.Instance.Core.Configuration.Language;

            if (!String.IsNullOrEmpty(MainController.Instance.Core.Configuration.Customer))
            {
                arguments += " -cust " + MainController.Instance.Core.Configuration.Customer;
            }

            if (!String.IsNullOrEmpty(MainController.Instance.Core.Configuration.Variant))
            {
                arguments += " -var " + MainController.Instance.Core.Configuration.Variant;
            }

            IAction action = new RunExternalToolAction(pathToExecutable, arguments);
            MainController.Instance.ActionManager.Execute(action);

        }

		public bool CacheAction() {
			return false;
		}

        public string HeaderString
        {
            get { return ""; }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
