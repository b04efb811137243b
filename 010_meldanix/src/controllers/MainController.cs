using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using appupdatercommon.utilities;
using asapi;
using PelviMex;
using PelviMex.Actions;
using PelviMex.Loader;
using meldanix.controllers.actions;
using meldanix.controllers.actions.utility;
using meldanix.controllers.commandline;
using meldanix.controllers.view;
using meldanix.controllers.simplerequest;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.engine;
using meldanix.models.eventdatastore;
using meldanix.models.externaltools;
using meldanix.models.initialization;
using meldanix.models.taskscheduler;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.tonopah;
using meldanix.views;
using meldanix.views.windows.splash;

namespace meldanix.controllers
{
    /// <summary>
    /// The application's one controller: it starts the program (Start), holds the managers the
    /// rest of the program reaches through MainController.Instance, and marshals work onto the UI
    /// thread.
    /// </summary>
    public class MainController : MainControllerInterface, IDisposable
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(MainController));

        private static readonly object instanceLock = new object();
        private static MainController instance;

        public static MainController Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new MainController();
                        }
                    }
                }
                return instance;
            }
        }

        public delegate void AllScriptletsFinishedLoadingEvent();

        private readonly Dictionary<string, AllScriptletsFinishedLoadingEvent> allScriptletsLoadedEvents = new Dictionary<string, AllScriptletsFinishedLoadingEvent>();
        private readonly Dictionary<string, ExecuteOperationWithArg> allOffersLoadedEvents = new Dictionary<string, ExecuteOperationWithArg>();
        private Thread mainUIThread;
        private bool exitInitiated;
        private bool deferredStarted;
        private bool enumerationStarted;
        private bool postUILaunchProcessesStarted;

        public event Action<bool> OnEnableNavigation;
        public event Action InitiatedExit;

        public ActionManager ActionManager { get; private set; }
        public ActionRegistry ActionRegistry { get; private set; }
        public ViewController ViewController { get; private set; }
        public CommandLineManager CommandLineManager { get; private set; }
        public CustomizationManager CustomizationManager { get; private set; }
        public IEnumerationManager EnumerationManager { get; private set; }
        public StopWatchLogger StopWatchLogger { get; private set; }
        public InitializationManager InitializationManager { get; private set; }
        public DownloadUtility DownloadUtility { get; private set; }
        public UpdateManager UpdateManager { get; private set; }
        public DiskScannerManager DiskScannerManager { get; private set; }
        public AddonDownloadManager AddOnDownloadManager { get; private set; }
        public AddonDownloadManager AddonDownloadManager { get { return AddOnDownloadManager; } }
        public meldanix.controllers.tonopah.TonopahController TonopahController { get; private set; }
        public meldanix.controllers.TonopahController Tonopah { get { return meldanix.controllers.TonopahController.Instance; } }
        public meldanix.tonopah.tracking.TrackingManager TrackingManager { get; private set; }
        public EventDataStoreUtility EventDataStoreUtility { get; private set; }
        public ScriptAppender ScriptLogAppender { get; private set; }
        public AssemblyAndAddonLoader AssemblyAndAddonLoader { get; private set; }
        public Categorizer LinkPanelCategorizer { get; private set; }
        public ScheduledMaintenance BackgroundScanChoice { get; set; }
        public bool DiskScannerRunning { get; set; }

        public ICore Core
        {
            get { return global::PelviMex.Core.Instance; }
        }

        public ScriptletLoader ScriptletLoader
        {
            get { return ScriptletLoader.Instance; }
        }

        /// <summary>
        /// The first scriptlet system is not part of this version; the current loader is always
        /// used.
        /// </summary>
        public bool UseScriptlets1
        {
            get { return false; }
        }

        /// <summary>
        /// Set once by the shutdown sequence; the first set raises InitiatedExit.
        /// </summary>
        public bool ExitInitiated
        {
            get { return exitInitiated; }
            set
            {
                bool raise = value && !exitInitiated;
                exitInitiated = value;
                if (raise && InitiatedExit != null)
                {
                    InitiatedExit();
                }
            }
        }

        public static bool KoalaRun
        {
            get { return global::PelviMex.Core.Instance.Configuration.IsKOALARun(); }
        }

        public static bool KoalaEnabled
        {
            get
            {
                bool enabled;
                return bool.TryParse(global::PelviMex.Core.Instance.Configuration.GetSetting(SimpleRequestHandler.APP_KOALA_ENABLED), out enabled) && enabled;
            }
        }

        protected MainController()
        {
        }

        #region threading

        public bool IsMainUIThread
        {
            get { return mainUIThread == null || Thread.CurrentThread == mainUIThread; }
        }

        public void AssertIsMainUIThread()
        {
            if (!IsMainUIThread)
            {
                LOG.Error("Not on the main UI thread: " + Environment.StackTrace);
            }
        }

        public bool InvokeRequired
        {
            get { return ViewController != null && ViewController.InvokeRequired(); }
        }

        public void Invoke(ExecuteOperationDelegate eod)
        {
            if (InvokeRequired)
            {
                ViewController.Invoke(eod);
            }
            else
            {
                eod();
            }
        }

        public void BeginInvoke(AsyncInvokeDelegate method, object[] args)
        {
            ViewController.BeginInvoke(method, args);
        }

        public void QueueAsynchronousProcess(ExecuteOperationDelegate eod)
        {
            ViewController.QueueAsynchronousProcess(eod);
        }

        #endregion

        #region MainControllerInterface

        public object DynamicCodeRunnerAsObject()
        {
            return null;
        }

        public object ScriptletLoaderAsObject()
        {
            return ScriptletLoader;
        }

        public void RegisterAllOffersLoadedEventUnsafe(string source, ExecuteOperationWithArg evt)
        {
            lock (allOffersLoadedEvents)
            {
                allOffersLoadedEvents[source] = evt;
            }
        }

        public bool GetCommandLineOptionFromString(string option)
        {
            return CommandLineManager.HasGivenOption(option);
        }

        /// <summary>
        /// True for the modes that run without the main window.
        /// </summary>
        public bool IsAppRunningInBackground()
        {
            return CommandLineManager.HasGivenOption("silentenumeration")
                || CommandLineManager.HasGivenOption("backgroundmon")
                || CommandLineManager.HasGivenOption("service")
                || CommandLineManager.HasGivenOption("scheduled-task");
        }

        #endregion

        #region page and navigation

        public void SetPage(object newPage)
        {
            ViewController.SetPage(newPage);
        }

        public void ClearPage()
        {
            ViewController.ClearPage();
        }

        public void KeyboardIterateLinkPanelTabs(int i)
        {
            ViewController.KeyboardIterateLinkPanelTabs(i);
        }

        public void EnableNavigation(bool enabled)
        {
            if (OnEnableNavigation != null)
            {
                OnEnableNavigation(enabled);
            }
        }

        #endregion

        #region scriptlet loading

        /// <summary>
        /// One handler per id: registering the same id again replaces the handler.
        /// </summary>
        public void RegisterAllScriptletLoadingComplete(string id, AllScriptletsFinishedLoadingEvent evt)
        {
            lock (allScriptletsLoadedEvents)
            {
                allScriptletsLoadedEvents[id] = evt;
            }
        }

        public void UnregisterAllScriptletLoadingComplete(string id)
        {
            lock (allScriptletsLoadedEvents)
            {
                allScriptletsLoadedEvents.Remove(id);
            }
        }

        /// <summary>
        /// Loads the scriptlet categories the program ships, then tells those waiting for all of
        /// them.
        /// </summary>
        public void LoadAllScriptlets()
        {
            foreach (Category category in new[] { Category.Information, Category.HealthActionItem, Category.SecurityActionItem, Category.Diagnostics, Category.NewsAndInformation })
            {
                ScriptletLoader.LoadCategory(category, null);
            }
            FireAllScriptletsFinishedLoading();
        }

        private void FireAllScriptletsFinishedLoading()
        {
            List<AllScriptletsFinishedLoadingEvent> handlers;
            lock (allScriptletsLoadedEvents)
            {
                handlers = new List<AllScriptletsFinishedLoadingEvent>(allScriptletsLoadedEvents.Values);
            }
            foreach (AllScriptletsFinishedLoadingEvent handler in handlers)
            {
                Invoke(delegate() { handler(); });
            }
        }

        #endregion

        #region start

        /// <summary>
        /// Starts the program. Each step is its own member, in the order the start takes them;
        /// the engine's licence authentication (ConnectToEngine) throws AuthenticationFailed back
        /// to Program when the licence is not valid.
        /// </summary>
        public void Start(string[] args)
        {
            mainUIThread = Thread.CurrentThread;
            StopWatchLogger = new StopWatchLogger();
            StopWatchLogger.NoteClock(StopWatchLogger.noteProgramMain, StopWatchLogger.Clock());
            CrashManager.AttachExceptionHandlers();

            InitializeCommandLine(args);
            InitializeLogging();
            if (CommandLineManager.HasGivenOption("quit"))
            {
                UtilSingleInstanceApplication.CloseAllRunningInstances();
            }
            InitializeActionsAndViews();
            InitializeCore();
            ConnectToEngine();
            if (!EnforceSingleInstance())
            {
                Environment.Exit((int)MeldanixExitCode.EXIT_FAILURE);
            }

            HandleRunAndExitOptions();
            InitializeManagers();
            RunUILessModes();
            LaunchUI();
        }

        /// <summary>
        /// Customization first: the command line factory reads AllowBurnin from it.
        /// </summary>
        public void InitializeCommandLine(string[] args)
        {
            CustomizationManager = new CustomizationManager();
            CommandLineManager = CommandLineManagerFactory.Get(CommandLineManagerType.MyTorritix, args);
            StopWatchLogger.AddTimeMark("Command line parsed");
        }

        public void InitializeLogging()
        {
            ConfigureLogging();
            UtilEnableDebugLogs.ProcessCommandLine();
            MeldanixLog.FlushCachedLogs();
            StopWatchLogger.DumpPreLogMessages();
        }

        public void ConfigureLogging()
        {
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo("log4netcfg.xml"));
        }

        /// <summary>
        /// KOALA runs and -dmic may run beside another instance; everything else leaves when one
        /// is already running.
        /// </summary>
        public bool EnforceSingleInstance()
        {
            if (CommandLineManager.HasGivenOption("dmic"))
            {
                return true;
            }
            if (CommandLineManager.HasGivenOption("launchlocation") && CommandLineManager.GetGivenOptionFromString("launchlocation").Argument.ToLower() == "koala")
            {
                if (MultiInstanceLock.CheckIfLocked(MultiInstanceLock.Keys.KOALA_RUN))
                {
                    return false;
                }
                MultiInstanceLock.SetLock(MultiInstanceLock.Keys.KOALA_RUN, true);
                return true;
            }
            if (IsAppRunningInBackground())
            {
                return UtilSingleInstanceApplication.AmITheSingleInstance();
            }
            return UtilSingleInstanceApplication.EnforceSingleApplication(null, AppSetting.SHOW_SINGLE_INSTANCE_MESSAGE.BoolValue, true);
        }

        /// <summary>
        /// The action manager, the registry of actions and the view controller (with its action
        /// factory) come before the Core, whose initializer hands them on.
        /// </summary>
        public void InitializeActionsAndViews()
        {
            ActionManager = new ActionManager();
            ActionRegistry = new ActionRegistry();
            ViewController = new ViewController(new ActionFactory());
            EnumerationManager = new EnumerationManagerStandIn();
            InitializationManager = new InitializationManager();
            StopWatchLogger.AddTimeMark("Action manager and view controller created");
        }

        public void InitializeCore()
        {
            global::PelviMex.Core.Initialize(new CoreInitializer());
            InitializationManager.SettingsInitialized();
            StopWatchLogger.AddTimeMark("Core initialized");
        }

        /// <summary>
        /// The licence check: the engine tells the authentication observer and throws
        /// AuthenticationFailed when the licence is not valid.
        /// </summary>
        public void ConnectToEngine()
        {
            asapicsharp.registerAuthenticationObserver(authenticationObserver);
            asapicsharp.checkAuthentication();
            StopWatchLogger.AddTimeMark("Engine authenticated");
        }

        private readonly ManagedAuthenticationObserver authenticationObserver = new ManagedAuthenticationObserver();

        /// <summary>
        /// The options that do their one job and end the process, once the licence check has
        /// passed.
        /// </summary>
        public void HandleRunAndExitOptions()
        {
            if (CommandLineManager.HasGivenOption("get") || CommandLineManager.HasGivenOption("configuresetting"))
            {
                Console.Out.Write(HandleSimpleRequest());
                Environment.Exit((int)MeldanixExitCode.EXIT_SUCCESS);
            }
            if (CommandLineManager.HasGivenOption("answerfilepath"))
            {
                Console.Out.Write(ConfigureAppFromConfigXml(CommandLineManager.GetGivenOptionFromString("answerfilepath").Argument));
                Environment.Exit((int)MeldanixExitCode.EXIT_SUCCESS);
            }
            if (CommandLineManager.HasGivenOption("backgroundmonsetup"))
            {
                ConfigureScheduledTasks(true, true);
            }
            if (CommandLineManager.HasGivenOption("backgroundmonteardown"))
            {
                ConfigureScheduledTasks(true, false);
            }
            if (CommandLineManager.HasGivenOption("launchinternalaction"))
            {
                Environment.Exit((int)LaunchInternalAction(CommandLineManager.GetGivenOptionFromString("launchinternalaction").Argument,
                    CommandLineManager.HasGivenOption("internalactionarg") ? CommandLineManager.GetGivenOptionFromString("internalactionarg").Argument : null));
            }
            if (CommandLineManager.HasGivenOption("launchtool") || CommandLineManager.HasGivenOption("runtool"))
            {
                Environment.Exit((int)LaunchTool(CommandLineManager.HasGivenOption("launchtool") ? CommandLineManager.GetGivenOptionFromString("launchtool").Argument : CommandLineManager.GetGivenOptionFromString("runtool").Argument));
            }
            if (CommandLineManager.HasGivenOption("testglobalexceptionhandler"))
            {
                object nothing = null;
                nothing.ToString();
            }
        }

        /// <summary>
        /// The answer to -get (a setting's value) or -configuresetting with -value (null when the
        /// change was made, else the error).
        /// </summary>
        public string HandleSimpleRequest()
        {
            if (CommandLineManager.HasGivenOption("get"))
            {
                return SimpleRequestHandler.GetValue(CommandLineManager.GetGivenOptionFromString("get").Argument);
            }
            if (CommandLineManager.HasGivenOption("configuresetting"))
            {
                string value = CommandLineManager.HasGivenOption("value") ? CommandLineManager.GetGivenOptionFromString("value").Argument : null;
                return SimpleRequestHandler.ConfigureSetting(Core, CommandLineManager.GetGivenOptionFromString("configuresetting").Argument, value);
            }
            return null;
        }

        /// <summary>
        /// Runs the public action the key names with its argument; its result is the exit code.
        /// </summary>
        public MeldanixExitCode LaunchInternalAction(string key, string argument)
        {
            IPublicAction action = ((ActionFactory)ViewController.ActionFactory).CreatePublicAction(key, argument);
            if (action == null)
            {
                return MeldanixExitCode.EXIT_FAILURE;
            }
            ActionManager.ExecuteWithoutTracking(action);
            return action.GetLastResult();
        }

        /// <summary>
        /// Starts the external tool of that name from the external tools configuration.
        /// </summary>
        public MeldanixExitCode LaunchTool(string toolName)
        {
            IAction tool = ExternalToolsUtility.tryLoadTool(toolName);
            if (tool == null || !tool.CanExecute())
            {
                return MeldanixExitCode.EXIT_FAILURE;
            }
            ActionManager.ExecuteWithoutTracking(tool);
            return MeldanixExitCode.EXIT_SUCCESS;
        }

        public void InitializeManagers()
        {
            EventDataStoreUtility = new EventDataStoreUtility();
            DownloadUtility = new DownloadUtility();
            UpdateManager = new UpdateManager();
            DiskScannerManager = new DiskScannerManager();
            AddOnDownloadManager = new AddonDownloadManager();
            TonopahController = new meldanix.controllers.tonopah.TonopahController();
            ScriptLogAppender = new ScriptAppender();
            InitXmlAppenders(false);
            AssemblyAndAddonLoader = new AssemblyAndAddonLoader();
            // Created here, the results writer follows the add-on and scriptlet statuses from now on.
            meldanix.helpers.Utilities.RegistryWriter resultsWriter = meldanix.helpers.Utilities.RegistryWriter.Instance;
            InitializationManager.ApplicationInitialized();
            StopWatchLogger.AddTimeMark("Managers created");
        }

        /// <summary>
        /// Sets up the engine's XML appenders: the system information appenders for an
        /// enumeration, the script log appenders for a script run. The -sysinfofilter and
        /// -diagconfig options filter them.
        /// </summary>
        public void InitXmlAppenders(bool forScriptRun)
        {
            string sysInfoFilter = CommandLineManager.HasGivenOption("sysinfofilter") ? CommandLineManager.GetGivenOptionFromString("sysinfofilter").Argument : null;
            string diagConfig = CommandLineManager.HasGivenOption("diagconfig") ? CommandLineManager.GetGivenOptionFromString("diagconfig").Argument : null;
            if (forScriptRun)
            {
                ScriptLogAppender.InitializeAppender(global::PelviMex.ScriptLogAppender.UnfilteredScriptLog, null, null);
                if (diagConfig != null || sysInfoFilter != null)
                {
                    ScriptLogAppender.InitializeAppender(global::PelviMex.ScriptLogAppender.FilteredScriptLog, diagConfig, sysInfoFilter);
                }
            }
            else
            {
                ScriptLogAppender.InitializeAppender(global::PelviMex.ScriptLogAppender.UnfilteredSysinfo, null, null);
                if (sysInfoFilter != null)
                {
                    ScriptLogAppender.InitializeAppender(global::PelviMex.ScriptLogAppender.FilteredSysinfo, null, sysInfoFilter);
                }
            }
        }

        /// <summary>
        /// The modes that run without the main window: each enumerates, does its work and exits.
        /// </summary>
        public void RunUILessModes()
        {
            if (CommandLineManager.HasGivenOption("silentenumeration")
                || CommandLineManager.HasGivenOption("savesysinfo")
                || CommandLineManager.HasGivenOption("savequicksysinfo")
                || CommandLineManager.HasGivenOption("savecachedsysinfo")
                || CommandLineManager.HasGivenOption("savenotifications"))
            {
                PreEnumerate();
                EnumerationManager.ConnectAndEnumerate(DeviceCapability.ALL(), false);
                if (CommandLineManager.HasGivenOption("silentenumeration"))
                {
                    meldanix.helpers.Utilities.RegistryWriter.Instance.WriteThenLaunchSysTrayAndQuit();
                }
                else
                {
                    if (CommandLineManager.HasGivenOption("savequicksysinfo"))
                    {
                        global::PelviMex.Utilities.IO.StreamWriterUtility.Write(ScriptLogAppender.GetContent(global::PelviMex.ScriptLogAppender.UnfilteredSysinfo), false, CommandLineManager.GetGivenOptionFromString("savequicksysinfo").Argument);
                    }
                    if (CommandLineManager.HasGivenOption("savenotifications"))
                    {
                        // The checks' statuses come with their scriptlets, loaded once the devices are listed.
                        LoadAllScriptlets();
                        UtilSaveScriptResult.SaveAddonsXMLFile(CommandLineManager.GetGivenOptionFromString("savenotifications").Argument);
                    }
                    ActionManager.ExecuteWithoutTracking(new ExitAction(false, EnumerationManager.FoundErrorDuringEnumeration ? MeldanixExitCode.EXIT_FAILURE : MeldanixExitCode.EXIT_SUCCESS));
                }
            }
        }

        /// <summary>
        /// Splash, main window in the page style's layout, the start page, then the UI loop. The
        /// headers, home pages and alerts read the devices when they are built, so the devices are
        /// listed first while the splash shows the enumeration's progress; lttlite's link panel
        /// follows the enumeration itself and starts it with StartDeferred.
        /// </summary>
        public void LaunchUI()
        {
            // A mode that ended the run (RunUILessModes) leaves its exit to finish without a window.
            if (ExitInitiated)
            {
                return;
            }
            // The splash follows the real enumeration manager's progress.
            PreEnumerate();
            SplashScreen.ShowForm();
            bool lttlite = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite;
            if (!lttlite)
            {
                StartEnumeration(true);
            }
            CreateUI();
            ShowStartPage();
            SplashScreen.CloseForm();
            // A start page that ended the run (a -rundiags without scripts) starts nothing more.
            if (!lttlite && !ExitInitiated)
            {
                StartDeferred();
                PostUILaunchProcesses();
            }
            ViewController.StartUILoop();
        }

        public void CreateUI()
        {
            ViewController.CreateUI();
            InitializationManager.GUIInitialized();
            ViewController.AddOnMainWindowLoad(delegate(object sender, EventArgs e)
            {
                InitializationManager.GUIDisplayed();
                // The first frame is drawn once the load has been handled.
                QueueAsynchronousProcess(InitializationManager.GUIFrameRenderedAMomentAgo);
            });
            StopWatchLogger.AddTimeMark("UI created");
        }

        /// <summary>
        /// The home page of the page style, or the page the command line asks for.
        /// </summary>
        public void ShowStartPage()
        {
            if (CommandLineManager.HasGivenOption("testscriptlet"))
            {
                ActionManager.Execute(new meldanix.controllers.actions.testing.RunModeScriptletTesting());
            }
            else if (CommandLineManager.HasGivenOption("runscript") || CommandLineManager.HasGivenOption("rundiags") || CommandLineManager.HasGivenOption("specificdiags"))
            {
                if (CommandLineManager.HasGivenOption("exitoncomplete"))
                {
                    // The exit code tells the caller whether the script passed. The exit runs on the
                    // UI thread after the results page the script's end shows (and saves).
                    ScriptFinishedObserver.AddObserver(delegate(Script script)
                    {
                        MeldanixExitCode code = script.result().operatorEquals(TestResult.PASS()) ? MeldanixExitCode.SUCCESS : MeldanixExitCode.TEST_FAILURE;
                        QueueAsynchronousProcess(delegate { ActionManager.Execute(new ExitAction(false, code)); });
                    });
                }
                ActionManager.Execute(GetStartScriptPage());
            }
            else
            {
                ActionManager.Execute(ViewController.ActionFactory.CreateShowHomePage());
            }
            ViewController.OnStartPageShown();
        }

        /// <summary>
        /// The running page of the script the command line names: -rundiags names categories of the
        /// link panel's categorizer (keys, comma-separated), -specificdiags tests (GUIDs of tests or
        /// modules, module names or device capabilities, comma-separated), -runscript a script file.
        /// When no category has a script, the exit with the code the categorizer set.
        /// </summary>
        private IAction GetStartScriptPage()
        {
            if (CommandLineManager.HasGivenOption("rundiags"))
            {
                if (LinkPanelCategorizer == null)
                {
                    RefreshCategorizers();
                }
                Script categories = meldanix.models.categorizer.CategorizerUtility.GetScriptForCategories(LinkPanelCategorizer, CommandLineManager.GetGivenOptionFromString("rundiags").Argument);
                return categories == null ? (IAction)new ExitAction(false, ExitAction.ExitCode) : new meldanix.controllers.actions.pagenav.ShowScriptRunningPage(categories);
            }
            if (CommandLineManager.HasGivenOption("specificdiags"))
            {
                string[] unknownTests;
                Script tests = ScriptUtility.GenerateScriptFromTokens(CommandLineManager.GetGivenOptionFromString("specificdiags").Argument, out unknownTests);
                foreach (string unknown in unknownTests)
                {
                    LOG.Error("Could not recognize Id " + unknown);
                }
                return new meldanix.controllers.actions.pagenav.ShowScriptRunningPage(tests);
            }
            return ViewController.ActionFactory.CreateShowScriptRunningPage(GetRunScriptName());
        }

        /// <summary>
        /// The -runscript file; the default script when it names none.
        /// </summary>
        private string GetRunScriptName()
        {
            string file = CommandLineManager.GetGivenOptionFromString("runscript").Argument;
            return string.IsNullOrEmpty(file) ? DefaultScriptFile() : file;
        }

        /// <summary>
        /// The file of the first default script: the setting names scripts ("a|b"), which live in
        /// scripts\&lt;name&gt;.xml.
        /// </summary>
        private static string DefaultScriptFile()
        {
            return @"scripts\" + AppSetting.DEFAULT_SCRIPT_NAME.StringValue.Split('|')[0] + ".xml";
        }

        /// <summary>
        /// Enumeration, add-on download and the cloud content; runs once.
        /// </summary>
        public void StartDeferred()
        {
            if (deferredStarted)
            {
                return;
            }
            deferredStarted = true;
            EnumerationFinishedHandler onEnumerated = delegate(object source, EnumerationFinishedEventArgs args)
            {
                LoadAllScriptlets();
                ActionManager.ExecuteAsBackgroundWork(new GenerateProfilerHistoryDiffs(true));
            };
            EnumerationManager.OnEnumerationFinished += onEnumerated;
            if (EnumerationManager.HasFirstEnumerationHappened)
            {
                // Listed before the window: the views built since wait for all the scriptlets.
                ThreadPool.QueueUserWorkItem(delegate { onEnumerated(EnumerationManager, new EnumerationFinishedEventArgs()); });
            }
            StartEnumeration(false);
            TonopahController.Start();
            AddOnDownloadManager.Start();
            TrackingManager = new meldanix.tonopah.tracking.TrackingManager(true, true);
        }

        /// <summary>
        /// The messages of the value and accessories categories (they load their scriptlets when
        /// the enumeration begins) and the enumeration in the background, once; with wait, the
        /// UI thread handles its messages (the splash's progress) until the devices are listed.
        /// </summary>
        public void StartEnumeration(bool wait)
        {
            if (!enumerationStarted)
            {
                enumerationStarted = true;
                meldanix.models.messages.MessageCollection.Instance.LoadCategory(Category.Value, null);
                meldanix.models.messages.MessageCollection.Instance.LoadCategory(Category.Accessories, null);
                ActionManager.ExecuteAsBackgroundWork(new EnumerateHardwareAction(true, false));
            }
            while (wait && !EnumerationManager.HasFirstEnumerationHappened && !ExitInitiated)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The update check (unless -skipupdate) and the dashboard (-db); runs once.
        /// </summary>
        public void PostUILaunchProcesses()
        {
            if (postUILaunchProcessesStarted)
            {
                return;
            }
            postUILaunchProcessesStarted = true;
            if (!CommandLineManager.HasGivenOption("skipupdate") && UpdateManager.IsTimeForNextCheck)
            {
                UpdateManager.CheckForUpdatesAsBackgroundProcess(false);
            }
            if (CommandLineManager.HasGivenOption("dashboard"))
            {
                ActionManager.ExecuteWithoutTracking(new RunExternalToolAction(CommandLineManager.GetGivenOptionFromString("dashboard").Argument, ""));
            }
        }

        #endregion

        /// <summary>
        /// Swaps the stand-in, which gathered the subscribers, for the real enumeration manager;
        /// later calls do nothing.
        /// </summary>
        public static void PreEnumerate()
        {
            lock (instanceLock)
            {
                EnumerationManagerStandIn standIn = Instance.EnumerationManager as EnumerationManagerStandIn;
                if (standIn != null)
                {
                    Instance.EnumerationManager = new meldanix.models.engine.EnumerationManager(standIn);
                }
            }
        }

        /// <summary>
        /// Starts the program again from the given launch location and exits this run.
        /// </summary>
        public void RelaunchAfterSilentEnumeration(string launchLocation)
        {
            System.Diagnostics.Process.Start(Application.ExecutablePath, "-launchlocation " + launchLocation);
            ActionManager.ExecuteWithoutTracking(new ExitAction(false, MeldanixExitCode.EXIT_SUCCESS));
        }

        public void RefreshCategorizers()
        {
            LinkPanelCategorizer = new Categorizer("diagnosticcategories", "sharpuicategorizer", asapicsharp.locale(), "Configuration");
        }

        public void StopDiskScanner()
        {
            if (DiskScannerManager != null && DiskScannerManager.IsScanningInternal)
            {
                DiskScannerManager.Stop();
            }
            DiskScannerRunning = false;
        }

        /// <summary>
        /// Creates (or, with overwriteTasks, replaces) the background scan task named by the
        /// scheduled tasks setting; -backgroundmonteardown removes it instead.
        /// </summary>
        public void ConfigureScheduledTasks(bool exitOnCompletion, bool overwriteTasks)
        {
            IMeldanixTask task = Core.DataStore.Settings.ScheduledTask;
            bool result = task != null;
            if (result && CommandLineManager.HasGivenOption("backgroundmonteardown"))
            {
                result = MeldanixTask.DeleteIfExists(task);
            }
            else if (result && (overwriteTasks || !task.Exists()))
            {
                MeldanixTask.TaskFeatures features = AppSetting.ENABLE_SCHEDULED_TASK_BY_DEFAULT.BoolValue ? MeldanixTask.TaskFeatures.None : MeldanixTask.TaskFeatures.Disabled;
                if (!CustomizationManager.IsHP)
                {
                    features |= MeldanixTask.TaskFeatures.RunOnAC;
                }
                System.DateTime nextRun = System.DateTime.Now.AddDays(7);
                result = task.Exists()
                    ? task.ChangeExisting(nextRun, MeldanixTask.TaskFrequency.Weekly, features)
                    : task.CreateNew(nextRun, MeldanixTask.TaskFrequency.Weekly, features);
            }
            if (exitOnCompletion)
            {
                Environment.Exit((int)(result ? MeldanixExitCode.EXIT_SUCCESS : MeldanixExitCode.EXIT_FAILURE));
            }
        }

        private const string AnswersFileXmlKey = "AnswersFile.Xml";

        /// <summary>
        /// Applies an installer's answers file: its scheduled task type and scheduled scan, and
        /// keeps its XML for ExtractInstallConfigXml.
        /// </summary>
        public static string ConfigureAppFromConfigXml(string configXmlFile)
        {
            InstallConfig config = InstallConfigFactory.Build(configXmlFile);
            if (config == null)
            {
                return bool.FalseString;
            }
            PersistentInstallConfigSettings.ConfiguredUsingAnswersFile = true;
            if (config.ScheduledTasks != null)
            {
                PersistentInstallConfigSettings.ScheduledTaskType = config.ScheduledTasks.Type;
                PersistentInstallConfigSettings.ScheduledTaskCredentials = config.ScheduledTasks.EncodedProxyUri;
            }
            PersistentInstallConfigSettings.PersistenceProvider.Set(AnswersFileXmlKey, config.ToXml("installConfig").ToString());
            return bool.TrueString;
        }

        public static string ExtractInstallConfigXml()
        {
            return PersistentInstallConfigSettings.ConfiguredUsingAnswersFile ? PersistentInstallConfigSettings.PersistenceProvider.Get(AnswersFileXmlKey) : null;
        }

        private bool customerVariantChecked;

        /// <summary>
        /// Runs before every string and setting lookup, so it reads no setting itself: once the
        /// command line is known, a -variant override that the resource layer's locale does not
        /// carry is reported.
        /// </summary>
        public void EnsureProperCustomerVariant()
        {
            if (customerVariantChecked || CommandLineManager == null)
            {
                return;
            }
            customerVariantChecked = true;
            if (CommandLineManager.HasGivenOption("variant")
                && CommandLineManager.GetGivenOptionFromString("variant").Argument != MELDANIXLocale.getGlobalLocale().getVariant())
            {
                LOG.Warn("Variant override not carried by the locale: " + CommandLineManager.GetGivenOptionFromString("variant").Argument);
            }
        }

        public void Dispose()
        {
            if (DiskScannerManager != null)
            {
                DiskScannerManager.SignalRelease();
            }
            if (EnumerationManager != null)
            {
                EnumerationManager.UnregisterEnumerationObservers();
            }
        }
    }
}
