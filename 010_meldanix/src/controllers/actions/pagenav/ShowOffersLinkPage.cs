/*
 * Shows OffersLinkPage, with the localized "Offers.Link" string as its header. The page is the
 * same for every style and is never wrapped in CareCenterPage. Only footer and link-panel
 * visibility depend on MAIN_PAGE_STYLE.
 */
using meldanix.helpers.externalinterfaces;
using log4net;
using meldanix.models.properties;
using meldanix.views.pages.solutions;

namespace meldanix.controllers.actions.pagenav
{
    internal class ShowOffersLinkPage : IPageAction
    {
        public void Execute()
        {
            // The page is built fresh on each Execute, with no style check and no back-button
            // wrapper.
            MainController.Instance.SetPage(new OffersLinkPage());
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // Always allowed, including while tests are running.
            return true;
        }

        public string HeaderString
        {
            get { return MeldanixLocalization.GetString("Offers.Link"); }
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }
        public bool NeedsFooterHidden()
        {
            // The footer is hidden only for ots and pelvitia, while the link panel below is also
            // hidden for tonopah.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // Plain system_tools and system_tools_hdd keep the link panel on this page, unlike on
            // the home page.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
                )
            {
                return true;
            }
            return false;
        }		
    }
}
