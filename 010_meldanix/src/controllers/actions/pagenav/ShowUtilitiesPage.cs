/*
 * Opens the utilities page, with the configured main page style choosing both the inner page and
 * its wrapper. Tonopah gets a reports and utility support page inside a CurvedCareCenterPage.
 * Every other style gets UtilitiesPage inside a CareCenterPage. Both paths show a back button and
 * share one localized header. The hide checks read the same style setting, and the action is
 * cacheable and always executable.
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
using meldanix.views.pages.tonopah;

namespace meldanix.controllers.actions.pagenav
{
    class ShowUtilitiesPage : IPageAction
    {
        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden for ots and pelvitia only.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // The link panel is hidden for ots, pelvitia and tonopah.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }

        public void Execute()
        {
            // Only tonopah takes the curved wrapper. Ots and pelvitia use the standard wrapper
            // here, even though they hide more of the frame below.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {

                // The back button choice uses CurvedCareCenterPage's own ShowBackButton type, not
                // the one from CareCenterPage.
                MainController.Instance.SetPage(
                    new CurvedCareCenterPage(new ReportsUtilitySupportPage(), CurvedCareCenterPage.ShowBackButton.Yes));
            }
            else
            {
                MainController.Instance.SetPage(
                    new CareCenterPage(new UtilitiesPage(), CareCenterPage.ShowBackButton.Yes));
            }
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get
            {
                // The header does not depend on the style, so both wrappers show the same
                // utilities title.
                return MeldanixLocalization.GetString("Systemtoolsheader.label.utilities");
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
