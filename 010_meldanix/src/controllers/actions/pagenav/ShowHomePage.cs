/*
 * Picks and shows the application's start page, and reports the header and chrome settings for it.
 * The constructor reads the "helpandsupport" and "systeminformation" command-line options once.
 * Execute can first clear the reboot state, and it always empties the page history. It then walks
 * an if/else chain in which the first match wins: sandbox, a valid helpandsupport capability,
 * systeminformation, touch style, IS_ZALVOLOR, and then the remaining MAIN_PAGE_STYLE values.
 * HeaderString, NeedsFooterHidden and NeedsLinkPanelHidden read the same option and settings on
 * each call, so they stay consistent with the branch Execute took.
 */
namespace meldanix.controllers.actions.pagenav
{
    using log4net;
    using meldanix.models.properties;
    using appupdatercommon.utilities;
    using meldanix.models.scriptlet;
    using meldanix.models.scriptlet.controller;
    using meldanix.models.scriptlet.loader;
    using meldanix.views.custom.controls.carecenter;
    using meldanix.views.pages.device;
    using meldanix.views.pages.harddrive;
    using meldanix.views.pages.home;
    using meldanix.views.pages.home.carecenter;
    using meldanix.views.pages.home.gaming;
    using meldanix.views.pages.home.zalvolor;
    using meldanix.views.pages.home.systemtools;
    using meldanix.views.pages.home.veldarex;
    using meldanix.views.pages.home.touch;
    using meldanix.views.pages.sysinfo;
    using asapi;

    public class ShowHomePage : IPageAction
    {
        /// <summary>
        /// Holds the "helpandsupport" option, or null when it was not given. Execute parses its
        /// Argument into a DeviceCapability.
        /// </summary>
        private CommandLineOption hasOption;
        /// <summary>
        /// Holds the "systeminformation" option, or null when it was not given. When non-null,
        /// Execute chooses SystemInformationPage and HeaderString returns an empty string.
        /// </summary>
        private CommandLineOption sysinfoOption;
        /// <summary>
        /// Defaults to false and is set only through ResetRebootStatus, so a plain `new
        /// ShowHomePage()` never touches the reboot state.
        /// </summary>
        private bool shouldResetRebootStatus_;

        public ShowHomePage()
        {
            // Both options are captured here rather than in Execute, so later calls use the values
            // seen when the action was built. "sandbox", by contrast, is looked up again on every
            // Execute.
            hasOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("helpandsupport");
            sysinfoOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("systeminformation");
        }

        /// <summary>
        /// Creates the <see cref="ShowHomePage"/> action that clears the reboot status when executed.
        /// </summary>
        public static ShowHomePage ResetRebootStatus()
        {
            // The object initializer runs after the constructor, so the flag is set on an instance
            // that already holds both options.
            return new ShowHomePage() { shouldResetRebootStatus_ = true };
        }

        public void Execute()
        {
            // The reboot reset runs before the history clear and before the page choice, so it
            // happens whichever page is shown afterwards.
            if (shouldResetRebootStatus_)
            {
                ApplicationStatus.Instance.ClearRebootState();
                MainController.Instance.ScriptletLoader.ReloadCategory(Category.Information, (a) => null);        // just out of date now so reload

            }

            // Clear out history so that back button from the homepage does nothing
            MainController.Instance.ActionManager.PageHistory.Clear();

            // check for sandbox first. we need to avoid anything that refers to the asapi.
            if (MainController.Instance.CommandLineManager.GetGivenOptionFromString("sandbox") != null)
            {
                MainController.Instance.SetPage(new views.pages.home.SandBoxPage());
            }
            else if (hasOption != null)
            {
                // If the argument parses to DeviceCapability.INVALID, no page is set and none of
                // the later branches is tried either. The history has still been cleared in that
                // case.
                DeviceCapability given = new DeviceCapability(hasOption.Argument);
                // make sure this option is valid, if so
                if (given.operatorNotEquals(DeviceCapability.INVALID()))
                {
                    // then show the has device page
                    MainController.Instance.SetPage(new HASDevicePage(given));
                }
            }
            else if (sysinfoOption != null)
            {
                // This branch is reached only when sandbox and helpandsupport were both absent.
                MainController.Instance.SetPage(new SystemInformationPage());

            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
            {
                // Touch is tested before IS_ZALVOLOR, so a touch style shows the touch home even when
                // IS_ZALVOLOR is set.
                MainController.Instance.SetPage(new TouchHomePage());
            }
            else if (AppSetting.IS_ZALVOLOR.BoolValue)
            {
                // IS_ZALVOLOR takes priority over every style checked after it, so the tool-menu styles
                // below are never reached on an ZALVOLOR setup.
                MainController.Instance.SetPage(new CareCenterPage(new ZalvolorHomePage()));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd)
            {
                // On the hdd style, the landing page is wrapped in CareCenterPage, while plain
                // system_tools uses CareCenterHomePage on its own.
                MainController.Instance.SetPage(new CareCenterPage(new HardDriveLandingPage()));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools)
            {
                MainController.Instance.SetPage(new CareCenterHomePage());
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.gaming)
            {
                MainController.Instance.SetPage(new GamingHomePage());
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.veldarex)
            {
                MainController.Instance.SetPage(new VeldarexHomePage());
            }
            else if ((AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia))
            {
                // When "backgroundmon" is given, the ots and pelvitia styles set no page at all,
                // leaving only the emptied history.
                if (!MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon"))
                    MainController.Instance.SetPage(new SystemToolsHomePage());
            }
            else if ((AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah))
            {
                // Tonopah follows the same "backgroundmon" rule but gets its own home page type.
                if (!MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon"))
                    MainController.Instance.SetPage(new SystemToolsTonopahHomePage());
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
                // The lttlite page is fetched through the PageManager factory rather than
                // constructed. Its "home" link-panel button is then marked as the current one.
                MainController.Instance.SetPage(MainController.Instance.ViewController.PageManager.getPage(views.pages.home.lttlite.JaldalixLiteHomePage.getPageFactory()));
                MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton("home");
            }
            else
            {
                // This is the fallback for every style not tested above, for example classic.
                MainController.Instance.SetPage(new HomePage());
            }      
            
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // Refuses while ScriptRunner reports tests running; in every other case the action may
            // run.
            if (ScriptRunner.instance().areTestsRunning())
            {
                return false;
            }
            return true;
        }


        public string HeaderString
        {
            get
            {
                // Sandbox and helpandsupport still get the localized home header; only the
                // systeminformation case is blanked.
                return sysinfoOption == null ? MeldanixLocalization.GetString("CUIWindow.home") : "";
            }
        }

        public bool RequiresDisablingToRunTests()
        {
            return false;
        }

        public bool NeedsFooterHidden()
        {
            // The footer is hidden only for the ots and pelvitia styles, not for tonopah, unlike
            // several other actions.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        public bool NeedsLinkPanelHidden()
        {
            // All five tool-menu styles hide the link panel, even though the footer is hidden only
            // for ots and pelvitia. IS_ZALVOLOR is not consulted here, so a Zalvolor setup on a
            // tool style still hides the link panel.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah
                )
            {
                return true;
            }
            return false;
        }		
    }
}
