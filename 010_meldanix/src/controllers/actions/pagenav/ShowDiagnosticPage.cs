using System.Text;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.views.pages.devicepage;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.actionitemview;
using meldanix.models.scriptlet;
using System.Windows.Forms;
using asapi;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the diagnostics view, whose form depends strongly on the page style.
    /// </summary>
    public class ShowDiagnosticPage : IPageAction
    {
        #region IAction members

        public void Execute()
        {
            // Tonopah is tested first and uses the curved frame, unlike ots and pelvitia below,
            // which use the rectangular frame.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                MainController.Instance.SetPage(new CurvedCareCenterPage(new SystemToolsDiagnosticPage(), CurvedCareCenterPage.ShowBackButton.Yes));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd
            )
            {
                MainController.Instance.SetPage( new DeviceLandingPage() );
            }
            else if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
            )
            {
                MainController.Instance.SetPage( new CareCenterPage( new SystemToolsDiagnosticPage(), CareCenterPage.ShowBackButton.Yes ) );
            }
            else if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite )
            {
                // lttlite reuses the diagnostics page through the page manager's factory instead
                // of building a new one. It then highlights the "diagntools" link-panel button so
                // the panel matches the page shown.
                MainController.Instance.SetPage(MainController.Instance.ViewController.PageManager.getPage(ActionItemView.getPageFactory(Category.Diagnostics)));
                MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton("diagntools");
            }
            else
            {
                // Any style not listed falls back to the home page, so this action never shows
                // diagnostics there.
                MainController.Instance.SetPage( new views.pages.home.HomePage() );
            }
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
            get { return MeldanixLocalization.GetString( "Homebutton.diagntools.title" ); }
        }

        public bool NeedsFooterHidden()
        {
            if ( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
            AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
            )
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // Tonopah hides the link panel but not the footer.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
