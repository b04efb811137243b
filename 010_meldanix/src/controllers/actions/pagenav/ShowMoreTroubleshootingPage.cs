using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.diagnosticsandtools;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the extra troubleshooting page inside the care-centre frame with a back button. The
    /// footer is hidden in three styles, the link panel in only two.
    /// </summary>
    class ShowMoreTroubleshootingPage : IPageAction
    {
        #region IAction members

        public void Execute()
        {
            // A new page instance is built on every run, so no page state carries over between
            // visits.
            MainController.Instance.SetPage(
                new CareCenterPage(new MoreTroubleshootingPage(), CareCenterPage.ShowBackButton.Yes));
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
            get { return MeldanixLocalization.GetString("Troubleshooting.title"); }
        }

        public bool NeedsFooterHidden()
        {
            // Unlike most actions here, the tonopah style also hides the footer on this page. It
            // does not hide the link panel; see NeedsLinkPanelHidden.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() ==PageStyle.system_tools_ots_tonopah              
            )
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // Only the ots and pelvitia styles hide the link panel here, so tonopah keeps it
            // visible on this page.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
            )
            {
                return true;
            }
            return false;            
        }

        #endregion
    }
}
