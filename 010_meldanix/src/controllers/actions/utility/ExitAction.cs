/*
 * Shuts the application down, letting it through only once per process. ExitAction asks for
 * confirmation when that applies, then sets a static flag under a lock so that only the first
 * confirmed exit goes on, and hands off to ApplicationShutdownHandler. The handler aborts any
 * running test script and starts the engine-closing thread when the script reports an end state,
 * or starts it at once when no tests run; meanwhile it shows a progress dialog or hides the main
 * window. The closing thread stops background work, waits for profiling and engine access to
 * finish, closes the engine connection, disposes the controller, signals datastores and pipes, and
 * exits the process.
 */
using System;
using System.Threading;
using asapi;
using PelviMex.Actions;
using PelviMex.DataStore;
using meldanix.controllers.actions.testing;
using meldanix.helpers.namedpipes;
using meldanix.interfaces;
using meldanix.models.engine;
using meldanix.models.eventdatastore;
using meldanix.models.profiler;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.sysinfo;
using meldanix.tonopah.tracking;
using meldanix.views;
using meldanix.views.windows.dialogs;
using Meldanix.DataStore;
using appupdatercommon.utilities;
using PelviMex.View;
using System.Windows.Forms;

namespace meldanix.controllers.actions.utility
{
    public class ExitAction : ActionForUIElementBase
    {
        /// <summary>
        /// Guards exitInitiated and the exit-code writes that depend on it.
        /// </summary>
        static readonly object lockObject = new object();
        /// <summary>
        /// Static, so it is shared by every ExitAction: once true, later Execute calls return, and
        /// new exit codes from the setter or constructors are ignored.
        /// </summary>
        private static bool exitInitiated;
        private static ApplicationShutdownHandler shutdownHandler;
        /// <summary>
        /// Writes after exit has begun are dropped. The flag is checked once without the lock and
        /// again inside it, where a flag set in Execute's locked block is seen.
        /// </summary>
        public static MeldanixExitCode ExitCode
        {
            get { return ApplicationShutdownHandler.ExitCode; }
            set
            {
                if (exitInitiated)
                {
                    return;
                }
                lock (lockObject)
                {
                    if (exitInitiated)
                    {
                        return;
                    }
                    ApplicationShutdownHandler.ExitCode = value;
                }
            }
        }
        /// <summary>
        /// Not readonly because DefaultExitPrompt overwrites it; the handler receives the updated
        /// value.
        /// </summary>
        bool showPrompt = true;
        private readonly bool hideWindowWhileExiting;
        /// <summary>
        /// Null makes the handler exit with the static ApplicationShutdownHandler.ExitCode instead.
        /// </summary>
        private readonly MeldanixExitCode? providedExitCode;

        [Obsolete("Use the overridden constructor that requires a MeldanixExitCode")]
        public ExitAction(bool showPrompt)
        {
            this.showPrompt = showPrompt;
            HeaderString = "ExitAction";
        }

        public ExitAction(bool showPrompt, MeldanixExitCode exitCode)
        {
            this.showPrompt = showPrompt;
            HeaderString = "ExitAction";
            // Once exit has begun, the code given here is not recorded.
            if (exitInitiated)
            {
                return;
            }
            lock (lockObject)
            {
                if (exitInitiated)
                {
                    return;
                }
                providedExitCode = exitCode;
            }
        }

        /// <summary>
        /// The window is hidden only when no prompt was shown, because the handler checks
        /// _showPrompt first.
        /// </summary>
        public ExitAction(bool showPrompt, MeldanixExitCode exitCode, bool hideWindowWhileExiting)
            : this(showPrompt, exitCode)
        {
            this.hideWindowWhileExiting = hideWindowWhileExiting;
        }

        public override void Execute()
        {
            // The prompt comes before the flag, so a cancelled exit leaves exitInitiated false and
            // a later ExitAction can still exit.
            bool shouldShutdown = DefaultExitPrompt() == MELDANIXMessageBoxReturn.YES;
            if (!shouldShutdown)
            {
                return;
            }
            if (exitInitiated)
            {
                return;
            }
            lock (lockObject)
            {
                if (exitInitiated)
                {
                    return;
                }
                // Set before the handler is created, so a second Execute running at the same time
                // returns instead of starting another shutdown.
                exitInitiated = true;
            }
            TrackingManager.EventApplicationExiting.Set();
            // The handler gets showPrompt as DefaultExitPrompt left it, so the progress dialog
            // appears only when the confirmation was actually shown.
            shutdownHandler = new ApplicationShutdownHandler(hideWindowWhileExiting, showPrompt, providedExitCode);
            shutdownHandler.Shutdown();
        }

        public override bool CanExecute()
        {
            return true;
        }

        private MELDANIXMessageBoxReturn DefaultExitPrompt()
        {
            // The prompt is shown only when requested, there is no kill command, the service
            // option is absent, and the exit setting, running tests or the disk scanner call for
            // it. Example: requested, setting off, no tests, no scanner gives no prompt and
            // returns YES. Because && short-circuits, the kill key is checked and deleted only
            // when a prompt was requested.
            showPrompt = showPrompt
                         && !killCommandPresent()
                         && !MainController.Instance.CommandLineManager.HasGivenOption("service")
                         && (AppSetting.PROMPT_ON_EXIT.BoolValue || ScriptRunner.instance().areTestsRunning() || MainController.Instance.DiskScannerRunning);
            if (!showPrompt)
                return MELDANIXMessageBoxReturn.YES;

            // OK maps to YES and any other result maps to NO. Right-to-left options apply only for
            // RTL languages; otherwise no options (0) are passed.
            DialogResult result = System.Windows.Forms.MessageBox.Show(MeldanixLocalization.GetString("CUIWindow.exitConfirmation"), MeldanixLocalization.GetString("title"), MessageBoxButtons.OKCancel, MessageBoxIcon.None,
                                                  MessageBoxDefaultButton.Button1,
                                                  MeldanixLocalization.IsRTLLanguage ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : 0);
            if (result == DialogResult.OK)
                return MELDANIXMessageBoxReturn.YES;
            else
                return MELDANIXMessageBoxReturn.NO;
        }

        /// <summary>
        /// Finding the quitnoquestions key under the registry base key counts as a kill command;
        /// the quitnoquestions key is deleted so the next exit prompts normally again.
        /// </summary>
        private static bool killCommandPresent()
        {
            RegistryWriter writer = RegistryWriter.Open(Registry.Hive.LocalMachine, AppSetting.REGISTRY_BASEDIRECTORY.StringValue);
            // If the base key can't be opened or the subkey is absent, it returns false and
            // deletes nothing.
            if (writer == null
                || !appupdatercommon.utilities.RegistryReader.Exists(Registry.Hive.LocalMachine, AppSetting.REGISTRY_BASEDIRECTORY.StringValue + @"\quitnoquestions"))
            {
                return false;
            }

            writer.DeleteKey("quitnoquestions");

            return true;
        }

        
    }

    internal class ApplicationShutdownHandler
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof (ApplicationShutdownHandler));
        /// <summary>
        /// Used at exit when no code was passed to the ExitAction.
        /// </summary>
        public static MeldanixExitCode ExitCode = MeldanixExitCode.Shutdown;
        private readonly bool _hideWindowWhileExiting;
        private readonly MeldanixExitCode? _providedExitCode;
        private readonly bool _showPrompt;
        private ProgressDialog progressDialog;
        private ScriptObserverWrapper scriptObserverWrapper;
        private Thread closeEngineThread;
        /// <summary>
        /// Null means no debug delay before exiting.
        /// </summary>
        private int? sleepTimeBeforeExit;

        public ApplicationShutdownHandler(bool hideWindowWhileExiting, bool showPrompt, MeldanixExitCode? providedExitCode)
        {
            _hideWindowWhileExiting = hideWindowWhileExiting;
            _showPrompt = showPrompt;
            _providedExitCode = providedExitCode;
        }

        public void Shutdown()
        {
            // If the override is missing it reads as "0". Non-numeric, zero or negative values
            // disable the delay. Example: "1500" makes the process sleep 1500 ms before exiting.
            string setting = MainController.Instance.Core.Configuration.GetAlternateSetting("pcdroverrides", "app.debug.sleep_time_millis_before_exit")
                             ?? "0";
            int sleepValue;
            if (int.TryParse(setting, out sleepValue) && sleepValue > 0)
            {
                sleepTimeBeforeExit = sleepValue;
            }
            else
            {
                sleepTimeBeforeExit = null;
            }
            double clock = StopWatchLogger.Clock();
            StopWatchLogger.NoteClock("ExitAction.Execute entered", clock);
            MainController.Instance.ExitInitiated = true;
            MainController.Instance.StopWatchLogger.AddTimeMark("After exit initiated is set to true");
            // The thread is created here but started on exactly one path: below when no tests run,
            // or from OnScriptStateChange after the abort.
            closeEngineThread = new Thread (asapiCloser_DoWork);
            
            MainController.Instance.StopWatchLogger.AddTimeMark("Created engine-closing background worker");
            ScriptRunner sr = ScriptRunner.instance();
            if (sr.areTestsRunning())
            {
                LOG.Debug("Tests are running, calling abort");
                MainController.Instance.StopWatchLogger.AddTimeMark("Tests running - sign up for script change events");
                Script script = sr.currentScript();
                scriptObserverWrapper = new ScriptObserverWrapper();
                // The observer is registered before the abort so the end-of-script event reaches
                // OnScriptStateChange.
                scriptObserverWrapper.OnScriptStateChange += OnScriptStateChange;
                script.registerScriptObserver(scriptObserverWrapper);
                MainController.Instance.StopWatchLogger.AddTimeMark("Tests running - before abort script");
                MainController.Instance.ActionManager.ExecuteWithoutTracking(new AbortScriptAction(script));
                MainController.Instance.StopWatchLogger.AddTimeMark("Tests running - after abort script");
            }
            else
            {
                MainController.Instance.StopWatchLogger.AddTimeMark("No tests running - before calling engine closer.");
                closeEngineThread.Start ();
            }
            // The dialog is shown on the calling thread and closed later from the closing thread
            // through ThreadSafeCloseProgressDialog. The window is hidden only when no prompt was
            // shown.
            if (_showPrompt)
            {
                progressDialog = new ProgressDialog();
                progressDialog.Text = MeldanixLocalization.GetString("title");
                progressDialog.Caption = MeldanixLocalization.GetString("WaitingToExitPage.applicationClosing");
                progressDialog.Show();
            }
            else if (_hideWindowWhileExiting)
            {
                MainController.Instance.StopWatchLogger.AddTimeMark("Before hiding window.");
                MainController.Instance.ViewController.HideMainWindow();
            }
        }

        /// <summary>
        /// Signals shutdown to each store in a fixed order. It is called after the main controller
        /// has been disposed.
        /// </summary>
        private static void CloseAccessToDatastores()
        {
            StopWatchLogger.NoteClock("Before closing access to datastores", StopWatchLogger.Clock());
            SoftwareDiagDataStore.SignalShutdown();
            AddOnData.SignalShutdown();
            TrackingManager.SignalShutdown();
            EventDataStoreUtility.SignalShutdown();
            MeldanixLocalization.SignalShutdown();
            AppStateDataStoreAccessor.SignalShutdown();
            AppSetting.SignalShutdown();
            StopWatchLogger.NoteClock("After closing access to datastores", StopWatchLogger.Clock());
        }

        /// <summary>
        /// If the pipe can't be connected, nothing is written and it returns quietly.
        /// </summary>
        private static void AttemptToCloseNamedPipe(NamedPipeClient client)
        {
            if (!client.ConnectToPipe())
            {
                return;
            }
            client.WritePipe("close");
            client.DisconnectPipe();
        }

        private static void SignalCloseNamedPipes(bool closeMeldanixPipe)
        {
            StopWatchLogger.NoteClock("Before closing named pipes", StopWatchLogger.Clock());
            if (closeMeldanixPipe)
            {
                AttemptToCloseNamedPipe(new NamedPipeClient(@"\\.\pipe\PipeMELDANIXIsRunning"));
            }
            AttemptToCloseNamedPipe(new NamedPipeClient(@"\\.\pipe\MeldanixBringToFrontPipe"));
        }

        /// <summary>
        /// Runs on closeEngineThread. Locks, tray icon, observers, the disk scanner and downloads
        /// are stopped before the engine connection closes, and the controller is disposed only
        /// after that.
        /// </summary>
        protected virtual void asapiCloser_DoWork()
        {
            MultiInstanceLock.ReleaseLocksFromExitAction();
            MainController.Instance.Core.UIFramework.TrayIcon.Hide();
            MainController.Instance.EnumerationManager.UnregisterEnumerationObservers();
            MainController.Instance.StopWatchLogger.AddTimeMark("After unregistering enumeration observers");
            // If we're scanning for slow disk access, we need to close that up as well
            MainController.Instance.StopWatchLogger.AddTimeMark("Asapi closer: stopping disk scanner.");
            MainController.Instance.StopDiskScanner();

            DownloadInstallerAction.StopBackgroundWork();
            MainController.Instance.AddOnDownloadManager.AbortDownloadThread();
            // Started with the cloud content; a run that never started it has nothing to upload.
            MainController.Instance.TrackingManager?.PushNow();

            MainController.Instance.StopWatchLogger.AddTimeMark("Before waiting for profiler in progress...");
            // Polls every 100 ms with no timeout, so the exit waits as long as profiling lasts;
            // the engine-access loop below works the same way.
            while (Profiler.ProfileInProgress)
            {
                Thread.Sleep(100);
            }
            MainController.Instance.StopWatchLogger.AddTimeMark("After waiting for profiler in progress...");

            MainController.Instance.StopWatchLogger.AddTimeMark("Before waiting for PropertyUtility in progress...");
            while (PropertyUtility.IsAsapiAccessInProgress())
            {
                Thread.Sleep(100);
            }
            MainController.Instance.StopWatchLogger.AddTimeMark("After waiting for PropertyUtility in progress...");

            MainController.Instance.StopWatchLogger.AddTimeMark("Before close connection");
            asapicsharp.closeConnection(true);
            MainController.Instance.StopWatchLogger.AddTimeMark("After close connection");

            MainController.Instance.StopWatchLogger.AddTimeMark("Running engine closer completed");
            // A progress dialog exists only when the prompt was shown.
            if (_showPrompt)
            {
                ThreadSafeCloseProgressDialog(null);
            }
            MainController.Instance.StopWatchLogger.AddTimeMark("About to dispose of main controller.");
            MainController.Instance.Dispose ();

            var clock = StopWatchLogger.Clock();
            StopWatchLogger.NoteFinalClock(clock);
            // The setting is read here, before CloseAccessToDatastores signals settings shutdown.
            bool closeMeldanixPipe = AppSetting.PIPE_OPEN_PCDISRUNNING.BoolValue;
            CloseAccessToDatastores();
            SignalCloseNamedPipes(closeMeldanixPipe);
            StopWatchLogger.NoteClock("About to exit", StopWatchLogger.Clock());

            if (sleepTimeBeforeExit.HasValue)
            {
                MainController.Instance.StopWatchLogger.AddTimeMark("Debug sleeping for " + sleepTimeBeforeExit.Value + " milliseconds");
                Thread.Sleep(sleepTimeBeforeExit.Value);
                MainController.Instance.StopWatchLogger.AddTimeMark("Debug sleep finished");
            }

            // A provided code takes precedence. Environment.Exit does not return, so the last line
            // runs only when none was provided.
            if (_providedExitCode.HasValue)
            {
                Environment.Exit((int) _providedExitCode);
            }

            Environment.Exit((int) ExitCode);
        }

        /// <summary>
        /// Any of these four end states starts the closing thread; other event types are ignored.
        /// Observers are cleared and this wrapper is unregistered first.
        /// </summary>
        private void OnScriptStateChange(object source, IScriptStateChangeEvent args)
        {
            switch (args.Type)
            {
                case ScriptEventType.SCRIPT_FINISHED:
                case ScriptEventType.SCRIPT_ABORTED:
                case ScriptEventType.ENGINE_SHUTDOWN:
                case ScriptEventType.SCRIPT_COMPLETED:
                    ScriptFinishedObserver.ClearObservers();
                    Script script = ScriptRunner.instance().currentScript();
                    script.unregisterScriptObserver(source as ScriptObserverWrapper);
                    MainController.Instance.StopWatchLogger.AddTimeMark("Script completed: running engine closer");
                    closeEngineThread.Start ();
                    break;
            }
        }

        /// <summary>
        /// When called off the dialog's thread, Invoke re-enters this method on that thread, where
        /// the else branch closes the dialog. With no dialog (no prompt shown) it does nothing.
        /// </summary>
        private void ThreadSafeCloseProgressDialog(object[] args)
        {
            if (progressDialog == null)
            {
                return;
            }

            if (progressDialog.InvokeRequired)
            {
                progressDialog.Invoke(new AsyncInvokeDelegate(ThreadSafeCloseProgressDialog), new object[] {args});
            }
            else
            {
                MainController.Instance.AssertIsMainUIThread();
                progressDialog.Close();
            }
        }
    }
}
