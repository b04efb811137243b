using System.Diagnostics;
using System.Windows.Forms;
using PelviMex.Actions;

namespace meldanix.controllers.actions.utility
{
    /// <summary>
    /// Starts the program's UI again with -dmic, so the new instance is not stopped by this one,
    /// which its callers then exit.
    /// </summary>
    public class LaunchUINoMultipleInstanceCheckAction : IAction
    {
        public void Execute()
        {
            Process.Start(Application.ExecutablePath, "-dmic");
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get { return "LaunchUINoMultipleInstanceCheckAction"; }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
