/*
 * Shows the performance-and-configuration scan history, with the page type chosen by
 * MAIN_PAGE_STYLE. Tonopah wraps a ScanHistoryReportPage in CurvedCareCenterPage. Classic and
 * touch show it bare, and lttlite uses PerformanceAndConfigurationHistoryPage. Every other style
 * wraps it in CareCenterPage with a back button. The entryPoint field, which can be set by the
 * second constructor, is passed only in that last branch; the other branches always use
 * PerformanceAndConfiguration.
 */
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.advancedtools;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

namespace meldanix.controllers.actions.pagenav
{
    public class ShowPerformanceAndConfigurationHistoryPage : IPageAction
    {
        /// <summary>
        /// Starts as PerformanceAndConfiguration, so the parameterless constructor behaves the same
        /// as passing that value.
        /// </summary>
        private ScanHistoryReportPage.EntryPoint entryPoint = ScanHistoryReportPage.EntryPoint.PerformanceAndConfiguration;

        public ShowPerformanceAndConfigurationHistoryPage()
        {
        }

        public ShowPerformanceAndConfigurationHistoryPage(ScanHistoryReportPage.EntryPoint entryPoint)
        {
            // The value given here reaches the page only in the final else branch of Execute.
            this.entryPoint = entryPoint;
        }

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
            // Classic and lttlite also hide the link panel here. Touch is not in the list, so it
            // keeps its link panel even though it shows the same bare page as classic.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.classic ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                return true;
            }
            return false;
        }		

        public void Execute()
        {
            // Tonopah is the only style that gets the curved wrapper; all the others use
            // CareCenterPage or no wrapper.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                MainController.Instance.SetPage(new CurvedCareCenterPage(
                    new ScanHistoryReportPage(ScanHistoryReportPage.EntryPoint.PerformanceAndConfiguration),
                    CurvedCareCenterPage.ShowBackButton.Yes));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.classic ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
            {
                // Classic and touch show the report directly, without a back-button wrapper.
                MainController.Instance.SetPage(new ScanHistoryReportPage(ScanHistoryReportPage.EntryPoint.PerformanceAndConfiguration));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                // lttlite uses a separate page class but still passes the
                // PerformanceAndConfiguration entry point.
                MainController.Instance.SetPage(new PerformanceAndConfigurationHistoryPage(ScanHistoryReportPage.EntryPoint.PerformanceAndConfiguration));
            }
            else
            {
                // Covers system_tools, system_tools_hdd, ots, pelvitia, gaming, veldarex and any
                // other style not matched above.
                MainController.Instance.SetPage(new CareCenterPage(
                    new ScanHistoryReportPage(entryPoint),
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
            get { return MeldanixLocalization.GetString("PerformancePage.title"); }
        }
    }
}
