/*
 * Shows the critical message update history inside a CareCenterPage with a back button. Its footer
 * and link panel rules depend on the main page style, exactly as in the other care center actions.
 * The action is cacheable, always executable, never asks for disabling to run tests, and uses a
 * localized header.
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
    class ShowCriticalMessageUpdateHistoryPage : IPageAction
    {
        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden for the ots and pelvitia styles only.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // Tonopah is added here but not in the footer check. Under tonopah the link panel is
            // hidden and the footer stays visible.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }

        public void Execute()
        {
            // Each call wraps a freshly built history page, and the back button is always shown.
            MainController.Instance.SetPage(
                new CareCenterPage(new CriticalMessageUpdateHistoryPage(), CareCenterPage.ShowBackButton.Yes));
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
                // The header comes from the localization table under the key shown, so the header
                // text changes only through that table entry.
                return MeldanixLocalization.GetString("CriticalMesssagePage.title");
            }
        }

    }
}
