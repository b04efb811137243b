using System.Text;
using meldanix.helpers.externalinterfaces;
using meldanix.views.pages.device;
using asapi;
using meldanix.models.properties;
using meldanix.views.pages.device.carecenter;
using meldanix.views.pages.device.touch;

namespace meldanix.controllers.actions.pagenav
{
    /// <summary>
    /// Opens a device page for either a single capability or a whole category. Each constructor
    /// sets only one of the two fields; the other stays null.
    /// </summary>
    class ShowDevicePage : IPageAction
    {
        DeviceCapability capability;
        CategoryNode category;

        /// <summary>
        /// Targets one device capability; category stays null.
        /// </summary>
        public ShowDevicePage( DeviceCapability cap )
        {
            this.capability = cap;
        }

        /// <summary>
        /// Targets a category node; capability stays null.
        /// </summary>
        public ShowDevicePage( CategoryNode catNode )
        {
            this.category = catNode;
        }

        #region IAction members

        public void Execute()
        {
            // The help-and-support customisation is checked before any page style, so it overrides
            // the style setting. It always builds from capability.
            if( MainController.Instance.CustomizationManager.IsHelpAndSupport )
            {		
                MainController.Instance.SetPage( new HASDevicePage( capability ) );
            }
            else if ( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch )
            {
                TouchDevicePage page = new TouchDevicePage( category );
                MainController.Instance.SetPage( page );
            }
        
            else if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                     AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                // Capability is checked first. If neither field is set, no page is set and the
                // current view stays.
                if( capability != null )
                {
                    CareCenterDevicePage page = new CareCenterDevicePage( capability );
                    MainController.Instance.SetPage( page );
                }
                else if( category != null )
                {
                    CareCenterDevicePage page = new CareCenterDevicePage( category );
                    MainController.Instance.SetPage( page );
                }
            }
            else
            {
                // Other styles use the plain DevicePage, with the same capability-first order.
                if( capability != null )
                {
                    DevicePage page = new DevicePage( capability );
                    MainController.Instance.SetPage( page );
                }
                else if( category != null )
                {
                    DevicePage page = new DevicePage( category );
                    MainController.Instance.SetPage( page );
                }
            }
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // Navigation is refused while the script runner reports tests running.
            if (asapi.ScriptRunner.instance().areTestsRunning())
            {
                return false;
            }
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
                // Capability takes priority: the header is the localized "findADevice" label, ":
                // ", then the capability description. The category name is used otherwise; with
                // neither, the header is empty.
                if( capability != null ) return MeldanixLocalization.GetString( "findADevice" ) + ": " + capability.localizedDescription();
                if( category != null ) return category.name();
                return string.Empty;
            }
        }

        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
            AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
            )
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
            // The IS_ZALVOLOR setting hides the link panel in any style, even where no system_tools
            // style applies.
            if ( AppSetting.IS_ZALVOLOR.BoolValue )
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
