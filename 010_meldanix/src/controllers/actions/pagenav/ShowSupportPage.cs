/*
 * Shows the support page inside a CareCenterPage with a back button, building a new support page
 * on each Execute. The main page style decides whether the footer and link panel are hidden, using
 * the same checks as the other care center actions. The action is cacheable, always executable,
 * does not require disabling to run tests, and uses a localized header.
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
using meldanix.views.pages.support;

namespace meldanix.controllers.actions.pagenav
{
    class ShowSupportPage : IPageAction
    {
        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden only for the ots and pelvitia styles.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                // Returning true here hides the footer for both ots and pelvitia, while tonopah
                // and every other style keep it.
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // The link panel is hidden for ots, pelvitia and tonopah, and every other style keeps
            // both.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }

        public void Execute()
        {
            // The back button is always requested, whatever the page style. The style affects only
            // the hide checks.
            MainController.Instance.SetPage(
                new CareCenterPage(new SupportPage(), CareCenterPage.ShowBackButton.Yes));
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get
            {
                // The header text is looked up through the localization table under the key shown.
                return MeldanixLocalization.GetString("support");
            }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
