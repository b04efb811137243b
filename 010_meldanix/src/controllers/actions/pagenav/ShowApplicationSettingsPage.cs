using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.advancedtools;


namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens application settings. The wrapper depends on the style: a curved frame, a care-centre
    /// frame, or the bare page.
    /// </summary>
    public class ShowApplicationSettingsPage : IPageAction
    {
        #region IAction members

        public void Execute()
        {
            // Styles are checked in order. Because tonopah matches here first, it gets the curved
            // frame, and this branch wins over its listing in the next condition.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue< PageStyle>() == PageStyle.lttlite
              )
            {
                MainController.Instance.SetPage(
                    new CurvedCareCenterPage( new ApplicationSettingsPage(), CurvedCareCenterPage.ShowBackButton.Yes ) );
            }
            else if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah )
            {
                MainController.Instance.SetPage(
                    new CareCenterPage( new ApplicationSettingsPage(), CareCenterPage.ShowBackButton.Yes ) );
            }
            else
            {
                // Any other style shows the settings page directly with no frame, so no back
                // button is provided.
                MainController.Instance.SetPage( new ApplicationSettingsPage() );
            }
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            return true;
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public string HeaderString
        {
            get { return MeldanixLocalization.GetString("ApplicationSettings.title" ); }
        }

        public bool NeedsFooterHidden()
        {
            // Only ots and pelvitia hide the footer. Tonopah hides only the link panel.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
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
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
