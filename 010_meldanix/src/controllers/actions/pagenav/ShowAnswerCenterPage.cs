using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.answercenter;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the answer centre (help) page in the care-centre frame without a back-button argument.
    /// </summary>
    class ShowAnswerCenterPage : IPageAction
    {
        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden only for ots and pelvitia. The link panel is also hidden for
            // tonopah.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
                )
            {
                return true;
            }
            return false;            
        }

        public void Execute()
        {
            MainController.Instance.SetPage(new CareCenterPage(new AnswerCenterPage()));
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get { return MeldanixLocalization.GetString("AnswerCenter.title"); }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
