/*
 * Opens the device page. The configured main page style decides which page is used and whether it
 * is wrapped. Under the tonopah style, a tonopah-specific device page is placed in a
 * CareCenterPage with a back button and a transparent content panel. Every other style gets the
 * plain DeviceLandingPage with no wrapper. The hide checks read the same style setting, and the
 * action is cacheable and always executable.
 */
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.testing;
using meldanix.helpers.externalinterfaces;
using System.Windows.Forms;
using meldanix.views.pages.actionitemview;
using meldanix.models.properties;
using meldanix.views.pages.testing.scriptconfirmation.veldarex;
using meldanix.models.scriptlet;
using meldanix.views.pages.devicepage;
using meldanix.views.pages.solutions;
using meldanix.views.pages.diagnosticsandtools;
using meldanix.views.pages.device.Tonopah;

namespace meldanix.controllers.actions.pagenav
{
    class ShowDeviceLandingPage : IPageAction
    {
        public void Execute()
        {
            // Only tonopah takes the wrapped path. The ots and pelvitia styles fall to the else
            // branch, even though they hide the footer and link panel below.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {

                var systemToolsTonopahDevicePage = new SystemToolsTonopahDevicePage();

                CareCenterPage careCenterPage = new CareCenterPage(systemToolsTonopahDevicePage, CareCenterPage.ShowBackButton.Yes);

                // The content panel's background is set before the page is shown, so the wrapped
                // device page is displayed over a transparent panel rather than the wrapper's own
                // color.
                careCenterPage.ContentPanel.BackColor = System.Drawing.Color.Transparent;
                MainController.Instance.SetPage(careCenterPage);

            }
            else
            {
                // Without the CareCenterPage wrapper, this path has no back button from this
                // action.
                MainController.Instance.SetPage(new DeviceLandingPage());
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
            get
            {
                return MeldanixLocalization.GetString("Device");
            }
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden only for the ots and pelvitia styles. Tonopah keeps the footer
            // but still hides the link panel below.
            if(AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;   
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // The link panel is hidden for ots, pelvitia and tonopah, and kept for every other
            // style.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }

    }
}
