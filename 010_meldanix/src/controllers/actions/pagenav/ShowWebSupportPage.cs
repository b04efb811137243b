/*
 * Opens a WebSupportPage inside a care-center page for a URL chosen at construction. The
 * parameterless constructor reads URL_WEB_SUPPORT, and the other constructor takes the URL it is
 * given. Execute clears the current page before setting the new one. Footer and link panel are
 * hidden for ots, pelvitia and tonopah.
 */
using System.Windows.Forms;
using meldanix.views.pages.profiler;
using meldanix.models.profiler;
using meldanix.views.pages.web;
using meldanix.models.properties;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.controllers.actions.pagenav
{
    class ShowWebSupportPage : IPageAction
    {
      /// <summary>
      /// Starts empty and is overwritten by whichever constructor runs, so the value passed to
      /// WebSupportPage is the one fixed at construction.
      /// </summary>
      private string _url = "";

        public ShowWebSupportPage()
        {
          // The setting is read once here, so a later change to URL_WEB_SUPPORT does not reach an
          // action that has already been built.
          _url = AppSetting.URL_WEB_SUPPORT.StringValue;
        }

        public ShowWebSupportPage(string url)
        {
          // The given url is stored as is, with no check for null or empty.
          _url = url;
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }
      
    /// <summary>
    /// The footer is hidden for ots, pelvitia and tonopah.
    /// </summary>
    public bool NeedsFooterHidden()
      {
        if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots||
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

        public void Execute()
        {
            MainController.Instance.ClearPage();
            MainController.Instance.SetPage(new CareCenterPage(new WebSupportPage(_url)));
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// This header is a fixed string and does not go through MeldanixLocalization.
        /// </summary>
        public string HeaderString
        {
            get
            {
                return "Support";
            }
        }    
    }
}
