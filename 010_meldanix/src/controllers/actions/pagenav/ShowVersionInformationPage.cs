/*
 * Shows a new VersionInformationPage on each Execute, with no style-dependent wrapper and no page
 * clearing. Its header is the localized VersionInformationPage.title, and it is available at all
 * times. Of the two chrome answers, MAIN_PAGE_STYLE affects only the link-panel one.
 */
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.version;

namespace meldanix.controllers.actions.pagenav
{
    class ShowVersionInformationPage : IPageAction
    {
        public void Execute()
        {
                // The page is not wrapped in a care-center page for any style, so tonopah and
                // lttlite get the same bare page.
                MainController.Instance.SetPage(new VersionInformationPage());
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
                return MeldanixLocalization.GetString("VersionInformationPage.title");
            }
        }

        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
            AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
            AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return true;

        }

        /// <summary>
        /// The link panel is hidden for ots, pelvitia and tonopah only.
        /// </summary>
        public bool NeedsLinkPanelHidden()
        {
            // For example, lttlite or system_tools reach the final return and keep the link panel.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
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
