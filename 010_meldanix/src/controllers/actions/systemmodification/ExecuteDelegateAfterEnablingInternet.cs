/*
 * Asks the user to turn on internet downloading, then runs the stored delegate, but only if the
 * download level is All once the prompt is done. Which prompt appears depends on the main page
 * style setting. The final check rereads the live level, so the delegate also runs when
 * downloading was already fully allowed, and is skipped when the user declined.
 */
using System;
using meldanix.views.windows.dialogs.carecenter;
using meldanix.models.properties;
using PelviMex;
using PelviMex.Internet;
using PelviMex.Actions;
using PelviMex.View;

using appupdatercommon.utilities;

namespace meldanix.controllers.actions.systemmodification
{
    /// <summary>
    /// This class will prompt the user if he/she wants to enable downloading, if so, it will execute the
    /// Operation passed into the constructor.
    /// </summary>
    public class ExecuteDelegateAfterEnablingInternet : PelviMex.Actions.IAction
    {
        #region Private Member Variables
        /// <summary>
        /// May be null, in which case Execute only shows the prompt.
        /// </summary>
        private ExecuteOperationDelegate onEnabledOperation_;
        #endregion

        #region Constructors
        public ExecuteDelegateAfterEnablingInternet(ExecuteOperationDelegate onEnabledOperation)
        {
            onEnabledOperation_ = onEnabledOperation;
        }
        #endregion

        #region Public Methods

        public void Execute()
        {
            // In these two styles the privacy notice dialog is shown instead. This method does not
            // change the download level on that path, so the delegate runs only if the level is
            // All after the dialog closes.
            if ((AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_wpf) ||
                (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite))
            {
                //Throw a pop up saying that you have turned on the online communication and you will be directed to the
                //Privacy Notice page.
                PrivacyNotice page = new PrivacyNotice(true, true);
                page.ShowDialog();  
            }
            else
            {
                if (PelviMex.View.MELDANIXMessageBoxReturn.OK ==
                    MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("ExecuteDelegateAfterEnablingInternet.body"),
                        MeldanixLocalization.GetString("ExecuteDelegateAfterEnablingInternet.title"),
                        PelviMex.View.MELDANIXMessageBoxOption.OK_CANCEL,
                        PelviMex.View.MELDANIXMessageBoxLook.QUESTION))
                {
                    // IsAllowedChanged follows the assignment so listeners learn of the new level;
                    // choosing Cancel leaves the level as it was.
                    MainController.Instance.Core.Internet.Access.DownloadLevelAllowed = InternetAccessDownloadLevel.All;
                    MainController.Instance.Core.Internet.Access.IsAllowedChanged();
                }
            }
            // The null check comes first, so a missing delegate never reaches the level
            // comparison's call.
            if (null != onEnabledOperation_ &&
                MainController.Instance.Core.Internet.Access.DownloadLevelAllowed == InternetAccessDownloadLevel.All)
            {
                onEnabledOperation_();
            }
        }

        public bool CacheAction()
        {
            return false;
        }

        public String HeaderString { get { return "ExecuteDelegateAfterEnablingInternet"; } }

        public bool CanExecute()
        {
            return true;
        }
        #endregion
    }
}
