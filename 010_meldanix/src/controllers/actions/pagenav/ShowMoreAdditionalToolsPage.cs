using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.diagnosticsandtools;


namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the additional tools page in the care-centre frame with a back button. Its footer and
    /// link-panel rules are the reverse of the troubleshooting page for the tonopah style.
    /// </summary>
    class ShowMoreAdditionalToolsPage : IPageAction
    {
        #region IAction members

        public void Execute()
        {
            MainController.Instance.SetPage(
                new CareCenterPage(new MoreAdditionalToolsPage(), CareCenterPage.ShowBackButton.Yes));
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
            get { return MeldanixLocalization.GetString("AdditionalTools.title"); }
        }

        public bool NeedsFooterHidden()
        {
            // The tonopah style keeps the footer here, unlike the troubleshooting page. Only ots
            // and pelvitia hide it.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // All three care-centre styles hide the link panel, tonopah included.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
            )
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
