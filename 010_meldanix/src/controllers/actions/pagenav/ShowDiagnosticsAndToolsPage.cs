using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.diagnosticsandtools;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the diagnostics-and-tools page in the care-centre frame without a back-button
    /// argument.
    /// </summary>
    class ShowDiagnosticsAndToolsPage : IPageAction
    {
        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // All three care-centre styles hide the footer here, tonopah included.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
                )
            {
                return true;
            }
            else if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools &&
                     MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution
                     )
            {
                    return true;
            }

            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // Only ots and pelvitia hide the link panel; tonopah and netbook layouts keep it.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
                )
            {
                return true;
            }
            return false;            
        }

        public void Execute()
        {
            MainController.Instance.SetPage(new CareCenterPage(new DiagnosticsAndToolsPage()));
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            return true;
        }
        public string HeaderString
        {
            get { return MeldanixLocalization.GetString( "DiagnToolsPage.title" ); }
        }
    }
}
