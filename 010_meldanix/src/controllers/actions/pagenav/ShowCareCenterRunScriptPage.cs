/*
 * Shows the run-script page inside a CareCenterPage with a back button. It tells the host which
 * parts of the surrounding frame to hide, based on the configured main page style. The style is
 * looked up again in each hide check. The action is cacheable and always executable, does not ask
 * for disabling to run tests, and takes its header from a localized string.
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


namespace meldanix.controllers.actions.pagenav
{
    class ShowCareCenterRunScriptPage : IPageAction
    {

        public void Execute()
        {
            // A new inner page and a new wrapper are built on each Execute, so no page instance is
            // carried over between navigations.
            MainController.Instance.SetPage(
                new CareCenterPage(new CareCenterRunScriptPage(), CareCenterPage.ShowBackButton.Yes));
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
                return MeldanixLocalization.GetString("RunScriptPage.title");
            }
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden only for the ots and pelvitia styles.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // This check also covers the tonopah style, unlike the footer check above. Tonopah
            // therefore hides the link panel but keeps the footer.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }


    }
}
