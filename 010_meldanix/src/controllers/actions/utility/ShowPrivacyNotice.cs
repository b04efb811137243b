/*
 * Shows the privacy notice as a modal dialog, fitted to the main window's screen area, unless the
 * program runs with the service option.
 */
using PelviMex;
using meldanix.interfaces;
using meldanix.views;
using meldanix.views.windows.dialogs.carecenter;
using meldanix.views.custom.utilities;

namespace meldanix.controllers.actions.utility
{
    public class ShowPrivacyNotice : ActionForUIElementBase
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ShowPrivacyNotice));
        private readonly bool onlyShowPrivacyInfo;
        /// <summary>
        /// False when a constructor without this argument is used.
        /// </summary>
        private readonly bool allowUserToCancel;

        public ShowPrivacyNotice(bool onlyShowPrivacyInfo)
		{
            this.HeaderString = "ShowPrivacyNotice";
            this.onlyShowPrivacyInfo = onlyShowPrivacyInfo;
        }

        public ShowPrivacyNotice(bool onlyShowPrivacyInfo, bool allowUserToCancel)
            : this(onlyShowPrivacyInfo)
        {
            this.allowUserToCancel = allowUserToCancel;
        }

        public ShowPrivacyNotice()
        {
        }
		
        public override void Execute()
        {
            if (Core.Instance.Configuration.HasCommandLineOption("service"))
            {
                LOG.Debug("Suppressing showing a privacy notice when the UI is running in service mode");
                return;
            }
            var privacyNotice = new PrivacyNotice(onlyShowPrivacyInfo, allowUserToCancel);
            // Manual placement lets the fitted bounds set below take effect instead of the form's
            // default position.
            privacyNotice.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            privacyNotice.Bounds = FormCenterSize.FitFormToScreen(privacyNotice.Bounds, privacyNotice.Margin,
                new System.Drawing.Rectangle(MainController.Instance.ViewController.MainWindowLocation(),
                   MainController.Instance.ViewController.MainWindowSize()));
            // Blocks until the user closes the dialog.
            privacyNotice.ShowDialog();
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
