/*
 * Opens a solutions link page for a single solution name given at construction. Execute shows a
 * new SolutionsLinkPage on each call, the header is a fixed localized string, and the footer and
 * link-panel flags follow the main page style.
 */
using meldanix.helpers.externalinterfaces;
using meldanix.models.script;
using meldanix.views.pages.solutions;
using meldanix.models.properties;
namespace meldanix.controllers.actions.pagenav
{
    class ShowSolutionsLinkPage : IPageWithSolutionsAction
    {
        /// <summary>
        /// The name is stored unchecked and passed as is to every page Execute creates.
        /// </summary>
        public ShowSolutionsLinkPage(string solutionName) {
            solutionName_ = solutionName;
        }

        public void Execute()
        {
            MainController.Instance.SetPage(new SolutionsLinkPage(solutionName_));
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
            get { return MeldanixLocalization.GetString("Solutions.Link"); }
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        /// <summary>
        /// Hidden only for the ots and pelvitia styles, as on the script pages.
        /// </summary>
        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This list differs from the script pages: the hdd style and ZALVOLOR do not hide the link
        /// panel here.
        /// </summary>
        public bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_pelvitia ||
                 AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }

        private string solutionName_;
    }
}
