using System.Text;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.contact;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens the contact page. Only tonopah wraps it in a care-centre frame with a back button.
    /// </summary>
    class ShowContactPage : IPageAction
    {
        #region IAction members

        public void Execute()
        {
            // Every style other than tonopah, including the other system_tools styles, gets the
            // unframed contact page.
            if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                MainController.Instance.SetPage(new CareCenterPage(new ContactUsPage(), CareCenterPage.ShowBackButton.Yes));
            }
            else
            {
            MainController.Instance.SetPage( new ContactUsPage() );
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

        public string HeaderString
        {
            // The header key is "Contact.Us", not a ".title" key like the other pages.
            get { return MeldanixLocalization.GetString( "Contact.Us" ); }
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // Footer is hidden for ots and pelvitia. The link panel rule below adds tonopah.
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

        #endregion
    }
}
