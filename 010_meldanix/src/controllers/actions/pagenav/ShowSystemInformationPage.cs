/*
 * Shows the system information page, choosing its wrapper from MAIN_PAGE_STYLE, and tells the host
 * which footer and link panel to hide. Execute checks the styles in order. Tonopah gets a curved
 * care-center page with a back button. System_tools, ots and pelvitia get a plain care-center page
 * with a back button. Lttlite gets the page from the PageManager factory, and any other style
 * shows the bare page. CanExecute refuses while ScriptRunner reports tests running.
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
using meldanix.views.pages.sysinfo;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.controllers.actions.pagenav
{
    class ShowSystemInformationPage : IPageAction
    {
        public void Execute()
        {
        // Tonopah is tested first, so its curved wrapper wins even though it is a system-tools
        // style. The next branch names the three other system-tools styles explicitly.
        if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                MainController.Instance.SetPage(new CurvedCareCenterPage(new SystemInformationPage(),
                                                                         CurvedCareCenterPage.ShowBackButton.Yes));
            }
        else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                        AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                        AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                MainController.Instance.SetPage(new CareCenterPage(new SystemInformationPage(),
                                                                   CareCenterPage.ShowBackButton.Yes));
            }
        else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
        {
          // In lttlite the page comes through the PageManager lookup on the page's factory rather
          // than a new instance, so whatever getPage returns for that factory is the page that
          // gets set.
          MainController.Instance.SetPage(MainController.Instance.ViewController.PageManager.getPage(
            SystemInformationPage.getPageFactory()));
        }
            else
            {
                MainController.Instance.SetPage(new SystemInformationPage());
            }
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // Returns false while the ScriptRunner singleton reports tests running, so the action
            // reports itself unavailable during a test run.
            if (ScriptRunner.instance().areTestsRunning())
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        public string HeaderString
        {
            get
            {
                return MeldanixLocalization.GetString("systemInformation");
            }
        }

        public bool NeedsFooterHidden()
        {
            // This rule is the reverse of the others: the footer stays only for system_tools and
            // tonopah. For example, lttlite or ots both reach the final return true and hide it.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
               AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The link panel is hidden for the listed styles and also whenever IS_ZALVOLOR is set,
        /// whatever the style.
        /// </summary>
        public bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
          AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite ||
          AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            if (AppSetting.IS_ZALVOLOR.BoolValue)
            {
                return true;
            }
            return false;
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }
    }
}
