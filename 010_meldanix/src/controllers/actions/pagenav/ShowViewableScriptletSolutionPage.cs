/*
 * Wraps an HtmlView supplied by the caller in a ViewableScriptletPage inside a care-center page
 * with a back button. The constructor docks the view to fill before any Execute. Each Execute
 * builds a new wrapper around that same view instance. The header is an empty string, and both
 * footer and link panel are hidden for ots, pelvitia and tonopah.
 */
using System.Windows.Forms;
using meldanix.models.scriptlet.views;
using meldanix.views.pages.viewablescriptlets;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.controllers.actions.pagenav
{
    class ShowViewableScriptletSolutionPage : IPageAction
    {
        /// <summary>
        /// The caller's view, kept for every Execute; this action sets its Dock but neither creates
        /// nor disposes it.
        /// </summary>
        private HtmlView m_childControl;

        public ShowViewableScriptletSolutionPage(HtmlView childControl)
        {
            m_childControl = childControl;
            // Because Dock is set here, a null childControl throws in the constructor rather than
            // later in Execute.
            m_childControl.Dock = DockStyle.Fill;
        }

        public void Execute()
        {
            MainController.Instance.SetPage(new CareCenterPage(
              new ViewableScriptletPage(m_childControl), CareCenterPage.ShowBackButton.Yes));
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
                return "";
            }
        }

        /// <summary>
        /// The footer is hidden for ots, pelvitia and tonopah.
        /// </summary>
        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
