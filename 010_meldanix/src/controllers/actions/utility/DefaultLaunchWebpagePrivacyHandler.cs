/*
 * Decides whether a webpage may open. When the allowed download level is anything other than
 * showing webpages directly and the privacy-dialog-on-proxy setting is on, it runs the privacy
 * dialog action and refuses the launch; otherwise it permits it. Action launches reuse the same
 * check.
 */
using meldanix.models.properties;
using PelviMex.Internet;

namespace meldanix.controllers.actions.utility
{
    public class DefaultLaunchWebpagePrivacyHandler : ILaunchWebpagePrivacyConsentHandler
    {
        public bool ShouldLaunchWebpage()
        {
            InternetAccessDownloadLevel level = MainController.Instance.Core.Internet.Access.DownloadLevelAllowed;
            // Both conditions must hold: a restricted level with the setting off still returns
            // true.
            if (level != InternetAccessDownloadLevel.AllowAnyDownloadsAndShowWebpagesDirectly
                && AppSetting.SHOW_PRIVACY_DIALOG_ON_PROXY.BoolValue)
            {
                var showPrivacyDialog = MainController.Instance.Core.ActionFactory.CreateShowPrivacyDialog(true);
                MainController.Instance.ActionManager.Execute(showPrivacyDialog);
                // False tells the caller to skip this launch.
                return false;
            }

            return true;
        }

        public bool ShouldLaunchAction(string accessDirection, PelviMex.ExecuteOperationDelegate action)
        {
            return ShouldLaunchWebpage();
        }

        public bool IsTemporaryOptIn()
        {
            return false;
        }
    }
}
