/*
 * Builds the program's IAction objects from typed factory calls. It also lets outside callers
 * reach a small set of them through string keys. The constructor fills _publicActions with
 * key-to-(Type, PublicActionID) entries. CreatePublicAction looks a key up there and switches on
 * its PublicActionID, then calls the matching typed Create method, and DefinesPublicAction answers
 * whether a (Type, ID) pair is registered. Most other methods either construct a new action from
 * their arguments or return an action held by ExternalToolsUtility. Many are virtual, so a derived
 * factory can replace what the base returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using meldanix.controllers.actions.addon;
using meldanix.controllers.actions.systemmodification;
using meldanix.views.pages.advancedtools;
using meldanix.controllers.actions.utility;
using meldanix.controllers.actions.testing;
using meldanix.models.externaltools;
using meldanix.interfaces;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.View;
using meldanix.controllers.actions.pagenav;
using PelviMex.Actions;
using meldanix.controllers.actions.tracking;
using meldanix.controllers.actions.driver;
using meldanix.models.script;


namespace meldanix.controllers.actions
{
    /// <summary>
    /// Holds no per-call state apart from the public action table and the drivers-and-downloads
    /// action, so one instance can serve every Create call.
    /// </summary>
    public class ActionFactory : IActionFactory
    {
        /// <summary>
        /// One logger shared by every ActionFactory instance; CreatePublicAction uses it to report
        /// each case where it returns null.
        /// </summary>
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ActionFactory));
        /// <summary>
        /// Backing field for DriverAndDownloadsAction. It stays null until a caller assigns the
        /// property; nothing in this class assigns it.
        /// </summary>
        private IAction actionForDriversAndDownloadsTile;


        /// <summary>
        /// Maps a public key string to the action Type and PublicActionID it stands for. It is
        /// protected, so a derived factory can add entries to it. Any new entry also needs a case
        /// in CreatePublicAction's switch; without one, lookups of that key fall into the default
        /// branch and return null.
        /// </summary>
        protected Dictionary<string, KeyValuePair<Type, PublicActionID>> _publicActions = new Dictionary<string, KeyValuePair<Type, PublicActionID>>();

        /// <summary>
        /// This area contains the registration for Action Items that can be launched by public action calls.
        /// </summary>
        public ActionFactory()
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so each key registered
            // here must be distinct or construction fails.
            this._publicActions.Add( "network.share-remove", new KeyValuePair<System.Type, PublicActionID>( typeof( RemoveNetworkShare ), PublicActionID.Network_Share_Remove ) );			// remove an existing network share
            // Keys are matched with the dictionary's default string comparer, so
            // "Network.Share-Settings" would not find this entry.
            this._publicActions.Add( "network.share-settings", new KeyValuePair<System.Type, PublicActionID>( typeof( ShowNetworkSharePropertySheet ), PublicActionID.Network_Share_Settings ) );				// launch the share management control panel, that is the network share settings dialog
        }

        /// <summary>
        /// This method determines if an item is actually defined for public use
        /// </summary>
        /// <param name="type">Type of the object to ensure is public actionable</param>
        /// <param name="publicActionId">The Public Action ID assigned to the item to ensure it is public actionable</param>
        /// <returns>A boolean is returned indicating if the item is public actionable</returns>
        public virtual bool DefinesPublicAction( Type type, PublicActionID publicActionId )
        {
            // Only the values are scanned. The key strings play no part, so the answer is the same
            // whatever key the pair was registered under.
            Dictionary<string, KeyValuePair<Type, PublicActionID>>.ValueCollection values = this._publicActions.Values;
            foreach ( KeyValuePair<Type, PublicActionID> value in values )
            {
                // Both halves must match. For example, typeof(RemoveNetworkShare) with
                // Network_Share_Settings returns false, because that pair was never registered
                // together.
                if ( value.Key == type && value.Value == publicActionId )
                {
                    return true;
                }
            }
            // Reached when the table is empty or no entry matches; the scan is linear in the
            // number of entries.
            return false;
        }


        /// <summary>
        /// This method is used to create public actions that can be called externally via the API
        /// </summary>
        /// <param name="key">The key is a case sensitive string identifying the name of the item being created. This was established in the constructor of this factory</param>
        /// <param name="arguments">Arguments is a string that is passed to the Action Item being created.  The value will be different based on what option was selected.</param>
        /// <returns>If a matching item is found, it will return the action created.  Otherwise it will retrun null</returns>
        public virtual IPublicAction CreatePublicAction( string key, string arguments )
        {
            // An unknown key is logged and yields null rather than an exception, so callers must
            // check the result for null.
            if ( this._publicActions.ContainsKey( key ) == false )
            {
                LOG.Debug( "Public action not found: " + key );
                return null;
            }
            
            // The switch below goes by the stored PublicActionID; the stored Type is not used to
            // build the action.
            IAction act;
            KeyValuePair<Type, PublicActionID> item = this._publicActions[key];
            switch ( item.Value )
            {
                case PublicActionID.Network_Share_Remove:
                    // Both public actions need a share name, so null or "" yields null. For
                    // example, key "network.share-remove" with arguments "Docs" passes this check
                    // and builds a remover for "Docs".
                    if ( string.IsNullOrEmpty( arguments ) )
                    {
                        LOG.Debug( "Network_Share_Remove public action requires argument" );
                        return null;
                    }
                    // The public path passes suppressUI true, while the one-argument
                    // CreateRemoveNetworkShare overload passes false.
                    act = this.CreateRemoveNetworkShare( arguments, true );
                    // The type test comes before the conversion so that a result without
                    // IPublicAction is logged and returns null instead of reaching the caller.
                    if ( act is IPublicAction == false )
                    {
                        LOG.Debug( "CreateRemoveNetworkShare() result does not implement IPublicAction" );
                        return null;
                    }
                    return act as IPublicAction;
                case PublicActionID.Network_Share_Settings:
                    if ( string.IsNullOrEmpty( arguments ) )
                    {
                        LOG.Debug( "Network_Share_Settings public action requires argument" );
                        return null;
                    }
                    // Here the flag passed is runOnBackgroundThread false; the one-argument
                    // overload of CreateShowNetworkSharePropertySheet picks its own default inside
                    // ShowNetworkSharePropertySheet.
                    act = this.CreateShowNetworkSharePropertySheet( arguments, false );
                    if ( act is IPublicAction == false )
                    {
                        LOG.Debug( "CreateShowNetworkSharePropertySheet() result does not implement IPublicAction" );
                        return null;
                    }
                    return act as IPublicAction;
                // Reached when a key is registered but its PublicActionID has no case above, for
                // example an entry added by a derived factory without a matching case.
                default:
                    LOG.Debug( "No compatible public action was found: " + key + " with arguments " + arguments );
                    return null;
            }
        }

        /// <summary>
        /// This method creates a generic modal prompt.  The title, message and buttons are passed in to the method.
        /// </summary>
        /// <param name="title">Title is the title of the modal dialog that is about to be launched</param>
        /// <param name="message">Message is the message inside of the modal dialog that is about to be launched</param>
        /// <param name="buttons">The buttons passed in will represent the list of buttons to be displayed in the modal in the order of the list.</param>
        /// <param name="callbacks">Callbacks is an Enumerable list of callbacks that correspond to the buttons that are passed.  Note, the function pointed to by the delegate accepts no arguments and returns void</param>
        /// <param name="selectedButtonIndex">A zero bases index indicating the default slected button when the modal is launched</param>
        /// <returns>Created action for modal prompt</returns>
        public virtual IAction CreateModalPrompt( string title, string message, IEnumerable<KeyValuePair<String, String>> buttons, IEnumerable<ExecuteOperationDelegate> callbacks, int selectedButtonIndex = 0 )
        {
            // The base class ignores all five arguments and returns a new ErrorAction; the method
            // is virtual so a derived factory can supply a real prompt.
            return new ErrorAction();
        }

        /// <summary>
        /// Creates a LaunchWebPage action. This action will launch the default web browser the user would normally use to browse the web with a specific url
        /// </summary>
        /// <param name="url">A string url that will be launched on the web browser</param>
        /// <returns>Created action for launching browser</returns>
        public virtual IAction CreateLaunchWebPage( String url )
        {
            // Each call builds a fresh LaunchWebPage; the URL is passed through unchanged.
            return new LaunchWebPage( url );
        }

        /// <summary>
        /// Creates a LaunchWebPage action. This action will launch the default web browser the user would normally use to browse the web with a specific url
        /// </summary>
        /// <param name="url">A string url that will be launched on the web browser</param>
        /// <returns>Created action for launching browser</returns>
        public virtual IAction CreateLaunchWebPage( String url, bool suppressDialogs )
        {
            // Same as the one-argument overload, but it forwards suppressDialogs to LaunchWebPage.
            return new LaunchWebPage( url, suppressDialogs );
        }

        /// <summary>
        /// Creates a LaunchWebPage action. This action will launch the default web browser the user would normally use to browse the web with a specific url
        /// passing down a coupon code string that is placed in the clipboard.
        /// </summary>
        /// <param name="url">A string url that will be launched on the web browser</param>
        /// <param name="couponCode">A string containing the system coupon code that will be copied into the clipboard</param>
        /// <returns>Created action for lunching browser</returns>
        public virtual IAction CreateLaunchWebPageAndCopyToClipboard( String url, String couponCode )
        {
            // A new DefaultLaunchWebpagePrivacyHandler is created for each action, so no handler
            // state carries over between launches.
            return new LaunchWebPageAndCopyToClipboard( url, couponCode, new DefaultLaunchWebpagePrivacyHandler() );
        }

        /// <summary>
        /// Not virtual, so derived factories cannot change what this returns; all three arguments
        /// go to LaunchWebPageOrLocalResource as given.
        /// </summary>
        public IAction CreateLaunchWebPageOrLocalResource( string url, string pathToLocal, bool onExternalMedia )
        {
            return new LaunchWebPageOrLocalResource( url, pathToLocal, onExternalMedia );
        }

        public IAction CreateRunExternalToolAction( string name, string args )
        {
            // The name is used as given; callers that pass a path with spaces quote it themselves,
            // as CreateZalneRiaRescueAndRecovery does.
            return new RunExternalToolAction( name, args );
        }

        public IAction CreateRunExternalToolAction( string name, string args, string startInDirectory )
        {
            // Adds a start directory to the two-argument form.
            return new RunExternalToolAction( name, args, startInDirectory );
        }

        public IAction CreateDiskDefragmentationGui()
        {
            // Returns the action held by ExternalToolsUtility rather than building a new one; the
            // other ExternalToolsUtility-backed methods below do the same.
            return ExternalToolsUtility.DiskDefragmentationGui;
        }

        public IAction CreateLaunchZalneRiaSystemUpdate()
        {
            // Returns an ErrorAction tagged with this method's name, which lets the result be
            // traced back to its caller.
            return new ErrorAction( "CreateLaunchZalneRiaSystemUpdate" );
        }

        public IAction CreateZalneRiaRescueAndRecovery( string path )
        {
            // A non-empty path is wrapped in double quotes and run with empty arguments. For
            // example, C:\Tools\My App\run.exe becomes "C:\Tools\My App\run.exe", so the space
            // does not split it into two tokens.
            if ( string.IsNullOrEmpty( path ) == false )
            {
                return CreateRunExternalToolAction( "\"" + path + "\"", "" );
            }
            else
            {
                // A null or empty path yields an ErrorAction tagged with this method's name
                // instead of an attempt to run nothing.
                return new ErrorAction( "CreateZalneRiaRescueAndRecovery" );
            }
        }

        public IAction CreateIdeaOneKeyRecovery( string path )
        {
            if ( string.IsNullOrEmpty( path ) == false )
            {
                // This quotes the path the same way as CreateZalneRiaRescueAndRecovery, so a
                // path with spaces runs as one command.
                return CreateRunExternalToolAction( "\"" + path + "\"", "" );
            }
            else
            {
                // As in the method above, a null or empty path gives an ErrorAction carrying the
                // method name.
                return new ErrorAction( "CreateIdeaOneKeyRecovery" );
            }
        }

        public IAction CreateDeviceManager()
        {
            return ExternalToolsUtility.DEVICE_MANAGER;
        }


        public IAction CreateRemoveNetworkShare( string shareName )
        {
            // The UI-visible default: suppressUI is false here, unlike the true passed from the
            // public action path.
            return this.CreateRemoveNetworkShare( shareName, false );
        }

        public IAction CreateRemoveNetworkShare( string shareName, bool suppressUI )
        {
            // Both arguments go to RemoveNetworkShare unchanged.
            return new RemoveNetworkShare( shareName, suppressUI );
        }

        public IAction CreateShowNetworkSharePropertySheet( string shareName )
        {
            return new ShowNetworkSharePropertySheet( shareName );
        }

        /// <summary>
        /// The public action path calls this with runOnBackgroundThread false.
        /// </summary>
        public IAction CreateShowNetworkSharePropertySheet( string shareName, bool runOnBackgroundThread )
        {
            return new ShowNetworkSharePropertySheet( shareName, runOnBackgroundThread );
        }


        public IAction CreateWindowsFirewall()
        {
            return ExternalToolsUtility.WINDOWS_FIREWALL;
        }

        public IAction CreateUserAccountControlPanel()
        {
            return ExternalToolsUtility.UserAccountControlPanel;
        }

        public IAction CreateWindowsExperienceControlPanel()
        {
            return ExternalToolsUtility.WindowsExperienceControlPanel;
        }

        public IAction CreateNetworkSharingCenter()
        {
            return ExternalToolsUtility.NETWORK_SHARING_CENTER;
        }

        public IAction CreatePhoneAndModemOptions()
        {
            return ExternalToolsUtility.PHONE_AND_MODEM_OPTIONS;
        }

        public IAction CreateDefaultPrograms()
        {
            return ExternalToolsUtility.DEFAULT_PROGRAMS;
        }

        public IAction CreateShareFolderWizard()
        {
            return ExternalToolsUtility.SHARE_FOLDER_WIZARD;
        }

        /// <summary>
        /// Builds the same parameterless ShowDiskUtilityAppPage as the overload without a drive
        /// argument.
        /// </summary>
        public virtual IAction CreateShowDiskUtilityAppPage( string driveToSelect)
        {
            return new ShowDiskUtilityAppPage();
        }

        public IAction CreateDiskCleanup()
        {
            return ExternalToolsUtility.DISK_CLEANUP;
        }

        public IAction CreateWindowsUpdate()
        {
            return ExternalToolsUtility.WindowsUpdate;
        }

        public IAction CreateWindowsUpdateSettings()
        {
            return ExternalToolsUtility.WindowsUpdateSettings;
        }

        public IAction CreateUpdateEvritraWarrantyInfoAction()
        {
            // Built without a reload callback; the overload below takes one.
            return new UpdateEvritraWarrantyInfoAction();
        }

        public IAction CreateUpdateEvritraWarrantyInfoAction( ExecuteOperationDelegate onReload )
        {
            // onReload is handed to UpdateEvritraWarrantyInfoAction for it to call.
            return new UpdateEvritraWarrantyInfoAction( onReload );
        }

        public IAction CreatePrintersAndFaxesFolder()
        {
            return ExternalToolsUtility.PrintersAndFaxesFolder;
        }

        public IAction CreateShowWindowOSHelp( string searchTerms )
        {
            // The search terms go to ShowWindowsOSHelp unchanged.
            return new ShowWindowsOSHelp( searchTerms );
        }

        public IAction CreateRunStartMenuLink( string path, string link )
        {
            // Passes "" for the executable, so this is equal to calling the three-argument
            // overload with exe "".
            return new RunStartMenuLink( path, link, "" );
        }

        public IAction CreateRunStartMenuLink( string path, string link, string exe )
        {
            return new RunStartMenuLink( path, link, exe );
        }

        public IAction CreateShowHelpWindow()
        {
            return new ShowHelpWindow();
        }

        public IAction CreateRunScreenSaver()
        {
            // The check runs on each call through MainController.Instance, so the shared
            // controller and its CustomizationManager must exist before this factory method is
            // used.
            if ( MainController.Instance.CustomizationManager.IsXP )
            {
                // On XP, control.exe gets a different desk.cpl argument string than on later
                // systems. The %WINDIR% path is passed as a literal string; this method does not
                // expand it.
                return CreateRunExternalToolAction( @"%WINDIR%\System32\control.exe", "desk.cpl,@0,1" );
            }
            else
            {
                return CreateRunExternalToolAction( @"%WINDIR%\System32\control.exe", "desk.cpl,screensaver,@screensaver" );
            }
        }

        public virtual IAction CreateShowScriptConfirmationPage()
        {
            return new ShowScriptConfirmationPage();
        }

        public virtual IAction CreateShowScriptEditorConfirmationPage()
        {
            return new ShowScriptEditorPage();
        }

        public IAction CreateShowPageAddOn( IProcessUniqueIdentification pageId, string linkPanelButton, string subLinkPanelButton )
        {
            return new ShowPageAddOn( pageId, linkPanelButton, subLinkPanelButton );
        }

        public IAction CreateShowPageAddOnWithAddOn( IProcessUniqueIdentification pageId, IProcessUniqueIdentification addonId, string linkPanelButton )
        {
            // Built with an empty sub-link panel button; the add-on id is then set as a property,
            // since the constructor used here has no parameter for it.
            ShowPageAddOn addOn = new ShowPageAddOn( pageId, linkPanelButton, "" );
            addOn.AddOnId = addonId;
            return addOn;
        }

        public IAction CreateShowPageAddOn( IContextUniqueIdentification pageId, IContextUniqueIdentification headerContentId, object headerOverlayImage, bool hideHeaderButtons, string linkPanelButton )
        {
            // Both ids are cast with an explicit cast to IProcessUniqueIdentification. An object
            // that does not implement that interface throws InvalidCastException here, while null
            // passes through the cast as null.
            return new ShowPageAddOn( (IProcessUniqueIdentification)pageId, (IProcessUniqueIdentification)headerContentId, headerOverlayImage, hideHeaderButtons, linkPanelButton );
        }

        public virtual IAction CreateShowApplicationSettingsPage()
        {
            return new ShowApplicationSettingsPage();
        }

        public virtual IAction CreateShowApplicationSettingsPageAtIMS()
        {
            // The base class returns an ErrorAction tagged with the method name; being virtual, a
            // derived factory can override it.
            return new ErrorAction( "CreateShowApplicationSettingsPageAtIMS" );
        }

        public virtual IAction CreateShowDiskUtilityAppPage()
        {
            return new ShowDiskUtilityAppPage();
        }

        public virtual IAction CreateShowPerformanceAndConfigurationHistoryPage()
        {
            return new ShowPerformanceAndConfigurationHistoryPage();
        }

        public virtual IAction CreateShowPerformanceAndConfigurationHistoryPage( bool goToRecentHardwareScan )
        {
            // The flag chooses the entry point: true opens the report at TestHistory, false at
            // PerformanceAndConfiguration.
            return new ShowPerformanceAndConfigurationHistoryPage( goToRecentHardwareScan ? ScanHistoryReportPage.EntryPoint.TestHistory : ScanHistoryReportPage.EntryPoint.PerformanceAndConfiguration );
        }

        public virtual IAction CreateShowPerformanceAndConfigurationHistoryPage( DateTime timeStamp )
        {
            // The base class returns an ErrorAction tagged with the method name whatever the
            // timestamp.
            return new ErrorAction( "CreateShowPerformanceAndConfigurationHistoryPage" );
        }

        public virtual IAction CreateShowAlertsPage( bool showAll )
        {
            return new ShowAlertsPage( showAll );
        }

        public virtual IAction CreateShowCategoryAddOnPage( IProcessUniqueIdentification addOnId )
        {
            // addOnId.Id is read to build the message, so addOnId must not be null.
            return new ErrorAction( "CreateShowCategoryAddOnPage " + addOnId.Id );
        }

        public IAction CreateSystemRestoreWizard()
        {
            return ExternalToolsUtility.MicrosoftSystemRestoreWizard;
        }

        public IAction CreateSystemRestoreSettings()
        {
            return ExternalToolsUtility.MicrosoftSystemRestoreControlPanel;
        }

        public IAction CreateSystemRestoreCreateRestorePoint()
        {
            return ExternalToolsUtility.MicrosoftSystemRestoreCreateRestorePoint;
        }

        public IAction CreateSetCurrentIndex<TIndexType>( IProcessUniqueIdentification id, TIndexType currentIndex )
        {
            // The type argument is inferred from currentIndex; for example, passing 3 builds
            // SetCurrentIndex<int>.
            return new SetCurrentIndex<TIndexType>( id, currentIndex );
        }

        public IAction CreateRebootComputer()
        {
            return ExternalToolsUtility.RebootComputer;
        }

        public IAction CreatePromptRebootComputer()
        {
            // Both constructor arguments are null, and Message and RelaunchArguments are left at
            // whatever RebootAndRelaunchAction sets by default.
            return new RebootAndRelaunchAction( null, null );
        }

        public IAction CreateSilentRebootComputer( string relaunchArguments )
        {
            // Unlike the prompt variants, this builds a SilentRebootAction carrying only the
            // relaunch arguments.
            return new SilentRebootAction( relaunchArguments );
        }

        public IAction CreatePromptRebootComputer( string message, string relaunchArguments )
        {
            // Built the same way as the parameterless overload, then message and relaunch
            // arguments are set through properties after construction.
            var action = new RebootAndRelaunchAction( null, null );
            action.Message = message;
            action.RelaunchArguments = relaunchArguments;
            return action;
        }

        public virtual IAction CreateShowSystemInformationPage()
        {
            return new ShowSystemInformationPage();
        }

        public virtual IAction CreateShowSystemInformationPage( string section )
        {
            // Builds the same page action as the parameterless overload.
            return new ShowSystemInformationPage();
        }

        public virtual IAction CreateShowScriptRunningPageFromDeviceGuid( string deviceGuid )
        {
            return new ErrorAction( "CreateShowScriptRunningPageFromDeviceGuid" );
        }

        public virtual IAction CreateShowScanHistoryReportPage()
        {
            return new ShowScanHistoryReportPage();
        }

        public virtual IAction CreateShowHomePage()
        {
            return new ShowHomePage();
        }

        public IAction CreateShowPageAddOn( IProcessUniqueIdentification pageId )
        {
            // The null is typed as IProcessUniqueIdentification, so it binds to the two-argument
            // overload and no header content is passed.
            return this.CreateShowPageAddOn( pageId, (IProcessUniqueIdentification)null );
        }

        public IAction CreateShowPageAddOn( IProcessUniqueIdentification pageId, IProcessUniqueIdentification headerContentId )
        {
            // headerContentId may be null, as the one-argument overload passes it.
            return new ShowPageAddOn( pageId, headerContentId );
        }

        public IAction CreateShowPageAddOn( IProcessUniqueIdentification pageId, IProcessUniqueIdentification headerContentId, object headerOverlayImage, bool hideHeaderButtons )
        {
            return new ShowPageAddOn( pageId, headerContentId, headerOverlayImage, hideHeaderButtons );
        }

        public IAction CreateShowPageAddOn( IProcessUniqueIdentification pageId, IProcessUniqueIdentification headerContentId, object headerOverlayImage, bool hideHeaderButtons, string linkPanelButton )
        {
            return new ShowPageAddOn( pageId, headerContentId, headerOverlayImage, hideHeaderButtons, linkPanelButton );
        }

        /// <summary>
        /// The category and scriptlet name go to ShowScriptletOnPage unchanged.
        /// </summary>
        public virtual IAction CreateShowScriptlet( meldanix.models.scriptlet.Category category, string scriptletName ) { return new ShowScriptletOnPage( category, scriptletName ); }

        /// <summary>
        /// The URL goes to LaunchScriptletUrl without any change or check here.
        /// </summary>
        public virtual IAction CreateExecuteScriptletUrl( string url ) { return new LaunchScriptletUrl( url ); }

        public virtual IAction CreateShowDiagnosticPage()
        {
            return new ShowDiagnosticPage();
        }

        public IAction CreateLaunchAccessConnections()
        {
            return new ErrorAction( "CreateLaunchAccessConnections" );
        }

        public IAction CreateLaunchMobileBroadbandConnect()
        {
            return new LaunchMobileBroadbandConnect();
        }

        public virtual IAction CreateShowSettingsDialog( IProcessUniqueIdentification opentoTab, string scrollToSection )
        {
            // The base class returns a plain ErrorAction; the other two CreateShowSettingsDialog
            // overloads below do the same.
            return new ErrorAction();
        }

        public IAction CreateInternetOptions()
        {
            return ExternalToolsUtility.INTERNET_PROPERTIES;
        }

        public IAction CreateNetworkConnections()
        {
            return ExternalToolsUtility.NETWORK_CONNECTIONS;
        }

        public IAction CreatePowerOptions()
        {
            return ExternalToolsUtility.POWER_OPTIONS;
        }

        public IAction CreateSecurityCenter()
        {
            return ExternalToolsUtility.WINDOWS_SECURITY_CENTER;
        }

        public IAction CreateShowRMAAction( string hardwareGuid, string scriptletName )
        {
            return new ShowRMAAction( hardwareGuid, scriptletName );
        }

        public virtual IAction CreateShowScriptRunningPage( string scriptName )
        {
            // No second argument is given to ShowScriptRunningPage; null is passed.
            return new ShowScriptRunningPage( scriptName, null );
        }

        public IAction CreateShowEvritraFingerprintSoftware( string path )
        {
            return new ErrorAction( "CreateShowEvritraFingerprintSoftware" );
        }

        public IAction CreateShowEvritraPowerManager()
        {
            return new LaunchEvritraPowerManager();
        }

        public IAction CreateShowActiveProtectionControlPanel()
        {
            // Builds RunExternalToolAction directly with only a control panel file name, rather
            // than going through CreateRunExternalToolAction.
            return new RunExternalToolAction( "tpshcpl.cpl" );
        }

        public virtual IAction CreateShowAboutDialog()
        {
            return new ShowAboutDialog();
        }

        public virtual IAction CreateShowPrivacyDialog( bool enableInternetAccess )
        {
            // The first ShowPrivacyNotice argument is always true here; only the second comes from
            // the caller.
            return new ShowPrivacyNotice( true, enableInternetAccess );
        }

        public virtual IAction CreateShowActionItemAddOn( string category, string addOnName )
        {
            // The category and add-on name are joined with spaces into the ErrorAction message;
            // for example "Tools" and "Clean" give "CreateShowActionItemAddOn Tools Clean".
            return new ErrorAction( "CreateShowActionItemAddOn " + category + " " + addOnName );
        }

        public virtual IAction CreateShowPanel( string category, string name )
        {
            return new ErrorAction( "CreateShowPanel " + category + " " + name );
        }

        public IAction CreateSetMessageViewed( string messageName, bool setViewFlag )
        {
            // The message name fills both parts of the identification; for example, "welcome"
            // becomes an id built from ("welcome", "welcome").
            return this.CreateSetMessageViewed( new StringsToIContextUniqueIdentification(messageName, messageName), setViewFlag );
        }

        public IAction CreateSetMessageViewed( IContextUniqueIdentification id, bool setViewFlag )
        {
            return new SetMessageViewed( id, setViewFlag );
        }

        public IAction CreateSetDismissFlag( IProcessUniqueIdentification id, bool value )
        {
            return new SetDismissFlag( id, value );
        }

        public IAction CreateSetIsIgnored( IProcessUniqueIdentification id, bool value )
        {
            return new SetIsIgnored( id, value );
        }

        public IAction CreateSetIsIgnored( IIgnoreable ignoreable, bool value )
        {
            // This overload targets an IIgnoreable object directly instead of looking it up by id.
            return new SetIsIgnored( ignoreable, value );
        }

        public IAction CreateSetAddOnIgnoreProperty( IProcessUniqueIdentification id, bool value )
        {
            // Builds the same SetIsIgnored as CreateSetIsIgnored(id, value); no add-on-specific
            // action is used.
            return new SetIsIgnored( id, value );
        }

        public IAction CreateIgnoreActionItem( IActionItem actionItem, bool doIgnore )
        {
            // doIgnore goes to IgnoreActionItem unchanged, so the same factory call can both set
            // and clear the ignore state.
            return new IgnoreActionItem( actionItem, doIgnore );
        }

        public virtual IAction CreateShowPCCheckupWithAction( IPageAction pageAction )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowSubHeaderWithAction( IPageAction pageAction, string headerString )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowPCCheckupPage()
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowSystemFixesPage()
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowSystemFixesPage( Dictionary<string, object> arguments )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowPCCheckupToolsPage()
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowUpgradePage()
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowSupportPage()
        {
            return new ShowSupportPage();
        }

        public IAction CreateSubPageSimple( string name, SubpageUpdates update, string header )
        {
            // The name, update and header go to SubpageSimple unchanged.
            return new SubpageSimple( name, update, header );
        }

        public IAction CreateRequestFingerprintInfoUpdate( ExecuteOperationDelegate onReload )
        {
            return new ErrorAction( "CreateRequestFingerprintInfoUpdate" );
        }

        public IAction CreateLaunchWindowsBackup()
        {
            return ExternalToolsUtility.BACKUP_WIZARD;
        }

        public IAction CreateLaunchWindowsFileHistory()
        {
            return ExternalToolsUtility.FILEHISTORY_WIZARD;
        }

        public IAction CreateErrorAction(string message)
        {
            // Gives callers outside this class a way to build the same ErrorAction that many
            // methods here return.
            return new ErrorAction(message);
        }

        public virtual IAction CreateCheckForUpdates()
        {
            // As with the clipboard web launch, each call gets its own
            // DefaultLaunchWebpagePrivacyHandler.
            return new CheckForUpdates(new DefaultLaunchWebpagePrivacyHandler());
        }

        public virtual IAction CreateCheckForUpdates( ExecuteOperationDelegate onUpdateCancelled )
        {
            // The cancel callback is handed to CheckForUpdates with the privacy handler.
            return new CheckForUpdates( new DefaultLaunchWebpagePrivacyHandler(), onUpdateCancelled );
        }

        public virtual IAction CreateShowSettingsDialog( IProcessUniqueIdentification opentoTab, bool onlyShowOkButton )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowSettingsDialog(IProcessUniqueIdentification opentoTab, bool onlyShowOkButton, ExecuteOperationDelegate closeAction)
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowConfirmationForAction( string title, string message, IAction action )
        {
            // The base returns the given action itself, so no confirmation step is added and title
            // and message have no effect; a derived factory can override this to wrap the action.
            return action;
        }

        public IAction CreateExitAction(bool showPrompt, MeldanixExitCode exitCode)
        {
            // Show-prompt flag and exit code both go to ExitAction.
            return new ExitAction(showPrompt, exitCode);
        }

        /// <summary>
        /// Prefer the overload that takes a MeldanixExitCode. This one leaves the exit code to
        /// ExitAction.
        /// </summary>
        [Obsolete( "Use the overridden method that requires a MeldanixExitCode" )]
        public IAction CreateExitAction(bool showPrompt)
        {
            return new ExitAction(showPrompt);
        }

        public IAction CreateShowUpgradeDialog()
        {
            return new ShowUpgradeDialog();
        }

        public IAction CreateRunUpdate()
        {
            // CreateRunUpdate builds a ShowAvailableUpdate action.
            return new ShowAvailableUpdate();
        }

        public virtual IAction CreateShowBSODTroubleShooterPage()
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowSymptomTroubleShooterPage()
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowSupportPage( IProcessUniqueIdentification subPageId, string subLinkPanelId )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowBackupPage( IProcessUniqueIdentification subPageId, string subLinkPanelId )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowBackupPage( IPageAction pageAction )
        {
            return new ErrorAction();
        }

        public IAction CreateVirtualMemorySettings()
        {
            return ExternalToolsUtility.VirtualMemorySettings;
        }

        public IAction CreateGoBackInHistoryAction()
        {
            // Each call builds a new GoBackInHistoryAction.
            return new GoBackInHistoryAction();
        }

        public virtual IAction CreateShowFixActionPage( IEnumerable<ISoftwareDiagResult> results, IEnumerable<string> issuesToFix )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateShowFixActionResultsPage( IEnumerable<ISoftwareDiagResult> results )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateModalPrompt( ExecuteOperationDelegate actionToExecute, string accessDirection )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateModalPrompt( ExecuteOperationDelegate onUpdateCancelled, ExecuteOperationDelegate actionToExecute, string accessDirection )
        {
            return new ErrorAction();
        }

        public virtual IAction CreateModalPrompt( string title, string message, MELDANIXMessageBoxOption options, IEnumerable<ExecuteOperationDelegate> callbacks )
        {
            // Like the other CreateModalPrompt overloads in this base class, this returns a plain
            // ErrorAction.
            return new ErrorAction();
        }

        /// <summary>
        /// The value is stored and returned as is, per factory instance; a reader before any
        /// assignment gets null.
        /// </summary>
        public IAction DriverAndDownloadsAction
        {
            get
            {
                return this.actionForDriversAndDownloadsTile;
            }
            set
            {
                this.actionForDriversAndDownloadsTile = value;
            }
        }

        public virtual IAction CreateShowSubPageWithLinkPanel( IProcessUniqueIdentification subPageId, IProcessUniqueIdentification linkPanelId, string linkPanelButton, string subLinkPanelButton, IProcessUniqueIdentification addOnId )
        {
            return new ErrorAction();
        }

        public IAction CreateRunExternalToolAction(string command, string arguments, string changedirectory, bool exit, bool useShellExecute, bool useTaskUacLaunch, Action<int> executeAction = null)
        {
            // The fullest overload; every flag and the optional executeAction callback, null by
            // default, go to RunExternalToolAction unchanged.
            return new RunExternalToolAction(command, arguments, changedirectory, exit, useShellExecute, useTaskUacLaunch, executeAction);
        }

        public ISoftwareTweak CreateRunScriptTweak(string scriptTokenString)
        {
            // Returns an ISoftwareTweak rather than an IAction, wrapping the script token string.
            return new RunScriptTweak(scriptTokenString);
        }

        public virtual IAction CreateShowScriptRunningPage( Dictionary<string, object> arguments )
        {
            // Lists the arguments in the ErrorAction message. For example, {"name": "scan", "id":
            // 7} gives "CreateShowScriptRunningPage: name: scan, id: 7". Because
            // x.Value.ToString() is called, a null arguments dictionary or any null value throws.
            return new ErrorAction( "CreateShowScriptRunningPage: " + String.Join( ", ", (from x in arguments select x.Key + ": " + x.Value.ToString() ).ToArray() ) );
        }

        public virtual IAction CreateInformationModal( bool maximizeButtonVisible, string title, string name, string cancelButtonText, System.Windows.UIElement content )
        {
            // The base class returns an ErrorAction tagged with the method name; the content
            // element is not shown.
            return new ErrorAction( "CreateInformationModal" );
        }

        [Obsolete]
        public virtual IAction CreateInstallDriversAction( IDriverInstallConfig config )
        {
            // Marked obsolete; the base class returns a plain ErrorAction.
            return new ErrorAction();
        }

        [Obsolete]
        public virtual IAction CreateScanDriversAction( bool refreshCatalog, bool toastDriven )
        {
            // Also obsolete, returning a plain ErrorAction whatever the two flags are.
            return new ErrorAction();
        }

        [Obsolete]
        public virtual IAction CreateShowActionItemPage(string viewCategoryId)
        {
            // Each of the three obsolete CreateShowActionItemPage overloads returns an ErrorAction
            // with the same fixed message.
            return new ErrorAction( "CreateShowActionItemPage" );
        }
        [Obsolete]
        public virtual IAction CreateShowActionItemPage(string viewCategoryId, string viewCategoryName)
        {
            // Same message as the one-argument form; the category name does not appear in it.
            return new ErrorAction( "CreateShowActionItemPage" );
        }
        [Obsolete]
        public virtual IAction CreateShowActionItemPage(string viewCategoryId, string viewCategoryName, string addonToExpand)
        {
            // The add-on name is likewise left out of the message.
            return new ErrorAction( "CreateShowActionItemPage" );
        }
    }
}
