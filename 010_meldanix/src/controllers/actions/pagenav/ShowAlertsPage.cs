using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.pages.carecenteralerts;
using meldanix.views.pages.alerts;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the alerts view. The flag chooses between all alerts and the default set, but only the
    /// care-centre alerts page receives it.
    /// </summary>
    class ShowAlertsPage : IPageAction
    {
        private bool showAllAlerts;
        /// <summary>
        /// showall is passed on to CareCenterAlertsPage when a system_tools style is active. In
        /// other styles it has no effect.
        /// </summary>
        public ShowAlertsPage( bool showall )
        {
            this.showAllAlerts = showall;
        }

        /// <summary>
        /// Defaults to not showing all alerts.
        /// </summary>
        public ShowAlertsPage()
        {
            this.showAllAlerts = false;
        }

        #region IAction members

        public void Execute()
        {
            // The current page is cleared before the new one is set, so the old page is gone even
            // before the style decides which view to build.
            MainController.Instance.ClearPage();

            // Every system_tools style except system_tools_hdd uses the care-centre alerts page.
            // Every other style, hdd included, uses the plain AlertsPage.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
                )
            {
                MainController.Instance.SetPage(new CareCenterAlertsPage(showAllAlerts));
            }
            else
            {
                MainController.Instance.SetPage( new AlertsPage() );
            }
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // Navigation to alerts is refused while the script runner reports tests running, so
            // this page cannot replace the view mid-run.
            if (asapi.ScriptRunner.instance().areTestsRunning())
            {
                return false;
            }
            return true;
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }


        public string HeaderString
        {
            get { return MeldanixLocalization.GetString("DeviceAlertsPage.title"); }
        }

        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>()  == PageStyle.system_tools_ots ||
            AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
            )
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
                )
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
