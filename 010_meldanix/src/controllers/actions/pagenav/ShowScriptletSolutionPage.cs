/*
 * Shows the scriptlet solution page for the name given at construction. Execute builds the page
 * once, then wraps it in a CareCenterPage with a back button for the five tool-menu styles, or
 * shows it directly for every other style. The header is always the localized "Solution.title",
 * independent of the name. The footer is hidden for ots and pelvitia, and the link panel for those
 * two plus tonopah, so system_tools and system_tools_hdd show the wrapper with both still visible.
 */
using log4net;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.scriptletsolutionpage;

namespace meldanix.controllers.actions.pagenav
{
    internal class ShowScriptletSolutionPage : IPageAction
    {
        /// <summary>
        /// Set only by the constructor and passed unchanged to ScriptletSolutionPage; this class
        /// does not check it.
        /// </summary>
        private string solutionName;

        public ShowScriptletSolutionPage(string solutionName)
        {
            this.solutionName = solutionName;
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden only for ots and pelvitia; tonopah keeps it but hides the link
            // panel.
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
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }		

        public void Execute()
        {
            // A new page is built on every Execute, before the style check, so both branches
            // receive this same instance.
            var page = new ScriptletSolutionPage(solutionName);

             // These are the same five tool-menu styles that ShowScriptConfirmationPage checks.
             if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools || 
                 AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd || 
                 AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || 
                 AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                 AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
             {
                MainController.Instance.SetPage(new CareCenterPage(
                    page,
                    CareCenterPage.ShowBackButton.Yes));
             }
             else
             {
                // Classic, touch, lttlite, gaming and any other non-tool style show the page
                // without a back-button wrapper.
                MainController.Instance.SetPage(page);
             }
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // Always allowed, including while tests run.
            return true;
        }


        public string HeaderString
        {
            // The solution name is not part of the header, so every solution shows the same title.
            get { return MeldanixLocalization.GetString("Solution.title"); }
        }
    }
}
