/*
 * Shows the test history report. On lttlite it shows PerformanceAndConfigurationHistoryPage with
 * the PerformanceAndConfiguration entry point. Every other style gets a ScanHistoryReportPage
 * opened at TestHistory, wrapped in CareCenterPage with a back button. The header is the localized
 * "HistoryPage.title". The footer is hidden for ots and pelvitia, and the link panel for those two
 * plus tonopah and lttlite.
 */
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.pages.advancedtools;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.controllers.actions.pagenav
{
    internal class ShowScanHistoryReportPage : IPageAction
    {
        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // lttlite hides the link panel here, matching the separate page it gets in Execute.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                return true;
            }
            return false;
        }		

        public void Execute()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                // On lttlite this shows the same page type and entry point as
                // ShowPerformanceAndConfigurationHistoryPage does, so the two actions look alike
                // there.
                MainController.Instance.SetPage(new PerformanceAndConfigurationHistoryPage(ScanHistoryReportPage.EntryPoint.PerformanceAndConfiguration));
            }
            else
            {
                // Classic and touch are wrapped too, unlike in
                // ShowPerformanceAndConfigurationHistoryPage, where they show the report bare.
                MainController.Instance.SetPage(new CareCenterPage(new ScanHistoryReportPage(ScanHistoryReportPage.EntryPoint.TestHistory),
                    CareCenterPage.ShowBackButton.Yes));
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


        public string HeaderString
        {
            get { return MeldanixLocalization.GetString("HistoryPage.title"); }
        }
    }
}
