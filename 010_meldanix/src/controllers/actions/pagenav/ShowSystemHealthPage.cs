/*
 * Shows the system health page as a page action. Execute clears the current page and then picks a
 * wrapper from MAIN_PAGE_STYLE, while the footer and link-panel checks report what to hide for
 * that same style. For system_tools_ots_tonopah the health page sits in a curved care-center page
 * with a back button. For lttlite the page comes from the PageManager factory for the health
 * action-item category, and the link panel marks its health button. Every other style wraps it in
 * a plain care-center page, and the header text is read from localization on each access.
 */
using System.Text;
using asapi;
using System.Windows.Forms;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.datetime;
using meldanix.models.profiler;
using meldanix.views.pages.profiler;
using meldanix.views.pages.actionitemview;
using meldanix.views.pages.systemhealth;
using meldanix.views.pages;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.controllers.actions.pagenav
{
    public class ShowSystemHealthPage : IPageAction
    {
        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        /// <summary>
        /// Only the system_tools_ots and system_tools_pelvitia styles hide the footer; every other
        /// style, tonopah included, keeps it.
        /// </summary>
        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        public bool NeedsLinkPanelHidden()
        {
            // Tonopah differs from the footer rule above: there the footer stays but the link
            // panel is hidden, so ots, pelvitia and tonopah all return true here.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Execute()
        {
            MainController.Instance.ClearPage();
        // Each branch reads MAIN_PAGE_STYLE again. A style that matches neither of the first two,
        // such as system_tools_ots, falls through to the plain care-center page.
        if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                MainController.Instance.SetPage(new CurvedCareCenterPage(new SystemHealthPage(),
                                                                     CurvedCareCenterPage.ShowBackButton.Yes));
            }
        else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
            MainController.Instance.SetPage(MainController.Instance.ViewController.PageManager.getPage(
              ActionItemView.getPageFactory(Category.HealthActionItem)));
            MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton("health");
            }
        else
            {
                MainController.Instance.SetPage(new CareCenterPage(new SystemHealthPage()));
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
            get
            {
                return MeldanixLocalization.GetString("SystemHealthPage.title");
            }
        }
    }
}
