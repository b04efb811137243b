/*
 * Factory contract that returns IAction objects for the home page, a script-running page,
 * launching a web page with or without dialogs, a reboot, the about and privacy dialogs, a
 * scriptlet by category and name, and a scriptlet URL.
 */
using System.Windows.Forms;
using PelviMex.Actions;
namespace meldanix.interfaces
{
   public interface IActionFactory
   {
      IAction CreateShowHomePage();

      IAction CreateShowScriptRunningPage(string scriptName);

      IAction CreateLaunchWebPage(string url);

      IAction CreateLaunchWebPage(string url, bool suppressDialogs);

      IAction CreateRebootComputer();

      IAction CreateShowAboutDialog();

      IAction CreateShowPrivacyDialog(bool enableInternetAccess);

      IAction CreateShowScriptlet(meldanix.models.scriptlet.Category category, string scriptletName);

      IAction CreateExecuteScriptletUrl(string url);
   }
}
