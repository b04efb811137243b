using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.advancedtools;
using System.Windows.Forms;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the advanced tools page wrapped in a care-centre frame. This call passes no
    /// back-button argument, unlike the sibling actions.
    /// </summary>
    class ShowAdvancedToolsPage : IPageAction
    {

        #region IAction members

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // Only ots and pelvitia hide the footer; tonopah keeps it.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || 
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
                AppSetting.MAIN_PAGE_STYLE.EnumValue< PageStyle >() == PageStyle.system_tools_ots_tonopah
                )
            {
                return true;
            }
            return false;            
        }

        public string HeaderString
        {
            get { return MeldanixLocalization.GetString( "AdvancedToolsPage.title" ); }
        }

        public void Execute()
        {
            // The wrapper is docked to fill its host, so it takes up the whole content area
            // whatever the host's size.
            CareCenterPage page = new CareCenterPage( new AdvancedToolsPage( ) );
            page.Dock = DockStyle.Fill;
            MainController.Instance.SetPage( page );
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            return true;
        }

        #endregion
    }
}
