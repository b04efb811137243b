/*
 * Shows the network troubleshooting app. NetworkApp is wrapped in a CareCenterPage with a back
 * button for every page style. The action can always execute, even during tests, and its header is
 * a fixed English string. The footer and link panel are both hidden for exactly the same three
 * styles: ots, pelvitia and tonopah.
 */
using asapi;
using meldanix.views.pages.home.touch;
using meldanix.apps.networkapp;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.controllers.actions.pagenav
{
    internal class ShowNetworkAppPage : IPageAction
    {
        public void Execute()
        {
            // There is no MAIN_PAGE_STYLE check here, so classic or touch setups also get the
            // CareCenterPage wrapper.
            MainController.Instance.SetPage(new CareCenterPage(new NetworkApp(), CareCenterPage.ShowBackButton.Yes));
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // Unlike ShowHomePage, this does not check ScriptRunner, so it stays executable while
            // tests run.
            return true;
        }


        public string HeaderString
        {
            get
            {
                // This literal does not go through MeldanixLocalization, so the header reads the
                // same in every language.
                return "Network Troubleshooting";
            }
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // Tonopah hides the footer here as well, whereas ShowHomePage keeps it visible for
            // tonopah.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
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
    }
}
