using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.apps.diskutilityapp;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the disk utility app, framed with a back button in every style. Curved or rectangular
    /// depends on the style.
    /// </summary>
    class ShowDiskUtilityAppPage : IPageAction
    {
        #region IAction members

        public void Execute()
        {
            // Tonopah and lttlite both use the curved frame. Every other style, the system_tools
            // ones included, uses the rectangular frame.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                MainController.Instance.SetPage(new CurvedCareCenterPage(new DiskUtilityApp(), CurvedCareCenterPage.ShowBackButton.Yes));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                MainController.Instance.SetPage(new CurvedCareCenterPage(new DiskUtilityApp(), CurvedCareCenterPage.ShowBackButton.Yes));
            }
            else
            {
                MainController.Instance.SetPage(new CareCenterPage(new DiskUtilityApp(), CareCenterPage.ShowBackButton.Yes));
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
            get { return MeldanixLocalization.GetString( "DiskUtilityPage.title" ); }
        }
        public bool NeedsFooterHidden()
        {
            // lttlite hides the footer on this page as well, along with all three care-centre
            // styles.
            if ( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
                )
            {
                return true;
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools &&
                     MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution
                     )
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // The link panel follows the same rule as the footer: the care-centre styles, plain
            // system_tools at netbook resolution, and lttlite.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
            AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
            AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
              )
            {
                return true;
            }
            else if ( AppSetting.MAIN_PAGE_STYLE.EnumValue< PageStyle >() == PageStyle.system_tools &&
                     MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution )
            {
                return true;
            }
            else if ( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
