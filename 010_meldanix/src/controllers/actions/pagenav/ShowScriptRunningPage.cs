/*
 * Starts a script run and shows the page that goes with it: Execute picks a running page by
 * option, page style and windowed flag, creates a RunScriptAction for the same container, shows
 * the page, wires the page to the action's finished event and then runs the action. CanExecute is
 * the gate before that, refusing while tests are already running and calling checkHacks. That
 * check may ask the user to close an external process before SMART self-tests and, for full video
 * or stress scripts on listed video chipsets, turns off desktop composition until a static
 * observer sees the script end. Constructors accept a container, a container with a unique name, a
 * script file path or a script object.
 */
using meldanix.helpers;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.Utilities;
using meldanix.controllers.actions.testing;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.views.custom.utilities;
using meldanix.views.windows.dialogs;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using meldanix.views.pages.testing.scriptrunning;
using meldanix.views.pages.testing.scriptrunning.carecenter;
using meldanix.views.pages.testing.scriptrunning.lttlite;
using meldanix.views.pages.testing.scriptrunning.windowed;
using appupdatercommon.utilities;
using meldanix.models;

namespace meldanix.controllers.actions.pagenav
{
    public class ShowScriptRunningPage : IPageAction, ILabeledAction, IActionConstructorParametersAsStrings, IActionChangeType
    {
        private static log4net.ILog __log;
        private static log4net.ILog LOG
        {
            get
            {
                if (__log == null) __log = log4net.LogManager.GetLogger(typeof(ShowScriptRunningPage));
                return __log;
            }
        }

        UIScriptContainer uiScriptContainer;
        asapi.Device device;
        asapi.Script script;

        /// <summary>
        /// Sentinel kept unless the container-and-name constructor is used; Partial reports it
        /// either way.
        /// </summary>
        string uniqueName = "__UniqueNameNotSpecified__";
        /// <summary>
        /// Static, so it is shared by all instances; a later registration replaces the earlier
        /// reference, and the observer clears it when the script ends.
        /// </summary>
        private static ScriptObserverWrapper scriptObserver;
        /// <summary>
        /// Set only while PromptCloseApplication waits; the worker's completion handler disposes
        /// it.
        /// </summary>
        private ProgressDialog progressDialog;
        /// <summary>
        /// Looked up only by the container constructors; the file and script constructors leave it
        /// null, so Execute never picks the help-and-support page for them.
        /// </summary>
        private CommandLineOption hasOption = null;
        /// <summary>
        /// Evaluated by the field initializer for every instance, whichever constructor runs; when
        /// true, cancelling a compatibility prompt ends the process with exit code 0 instead of
        /// returning false.
        /// </summary>
        bool commandLineRunScript = MainController.Instance.CommandLineManager.HasGivenOption("runscript")
                                || MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon")
                                || MainController.Instance.CommandLineManager.HasGivenOption("fh")
                                || MainController.Instance.CommandLineManager.HasGivenOption("burnin");

        public ShowScriptRunningPage(UIScriptContainer uiScriptContainer)
        {
            this.uiScriptContainer = uiScriptContainer;
            this.device = uiScriptContainer.Device;
            this.script = uiScriptContainer.Script;
            this.hasOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("helpandsupport");
            if (hasOption == null)
            {
                this.hasOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("runscriptwithhas");
            }
        }

        public asapi.Script Script
        {
            get
            {
                return script;
            }
            // Replacing the script rebuilds the container from the new script and the stored
            // device, so Execute and RunScriptAction see the new script.
            set
            {
                script = value;
                uiScriptContainer = new meldanix.models.script.UIScriptContainer(script, device);
            }
        }

        public ShowScriptRunningPage(UIScriptContainer container, string uniqueName)
            : this(container)
        {
            this.uniqueName = uniqueName;
        }

        /// <summary>
        /// Used For when the action is called from the command line
        /// To avoid needing to know the AppMode and LaunchMode to create individual queued tests
        /// </summary>
        public ShowScriptRunningPage(string scriptName, string description)
        {
            // This constructor does not chain to the container one, so device stays null and
            // HeaderString uses the script's own data.
            script = new asapi.Script();
            uiScriptContainer = new meldanix.models.script.UIScriptContainer(script);
            // A missing file is only logged; loading is still attempted, and any exception is
            // logged and swallowed, leaving the action with whatever the script holds.
            if (!File.Exists(scriptName))
            {
                LOG.Debug("Script File missing");
            }
            try
            {
                script.loadFromFile(scriptName);
                for (UInt32 i = 0; i < script.testRunSpecCount(); i++)
                {
                    LOG.Debug(script.testRunSpecAtIndex(i).test().localizedName());
                }
                // A given description replaces the one from the file; either way the result is
                // then used as a localization key, e.g. a description of videoKey becomes
                // GetString("videoKey"). checkHacks compares descriptions against localized
                // strings, so this step matters.
                if (!string.IsNullOrEmpty(description))
                    script.setDescription(description);
                script.setDescription(MeldanixLocalization.GetString(script.description()));
            }
            catch (Exception e)
            {
                LOG.Debug(e.StackTrace);
            }
        }

        public ShowScriptRunningPage(string scriptName)
            : this(scriptName, null)
        {
        }

        /// <summary>
        /// Wraps an existing script without a device; like the file constructor it skips the option
        /// lookups.
        /// </summary>
        public ShowScriptRunningPage(asapi.Script script)
        {
            this.script = script;
            this.uiScriptContainer = new meldanix.models.script.UIScriptContainer(script);
        }

        #region IPageAction Members

        /// <summary>
        /// Order matters: the help-and-support option comes before page style, the system_tools
        /// styles come before the windowed flag, and windowed comes before lttlite.
        /// </summary>
        public void Execute()
        {
            UserControl page = null;
            if (hasOption != null)
            {
                page = new meldanix.views.pages.testing.scriptrunning.HASScriptRunningPage(uiScriptContainer);
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_hdd
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_pelvitia 
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                page = new CareCenterScriptRunningPage(this.uiScriptContainer);
            }
            else if (uiScriptContainer.Windowed)
            {
                page = new WindowedScriptRunningPage(this.uiScriptContainer);
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.lttlite)
            {
                // For lttlite a fresh container is built around a new asapi.Script made from the
                // current one, keeping device, category node and windowed flag; both the page and
                // the RunScriptAction below use this new container.
                this.uiScriptContainer = new UIScriptContainer(new asapi.Script(this.uiScriptContainer.Script), this.uiScriptContainer.Device, this.uiScriptContainer.CategoryNode, this.uiScriptContainer.Windowed);
                page = new JaldalixLiteScriptRunningPage(this.uiScriptContainer);
            }
            else
            {
                page = new ScriptRunningPage(this.uiScriptContainer);
            }
            // The action is created before the page is shown, but subscribed and executed after,
            // so the page is in place when the run starts. Every page type chosen above must
            // implement IRunScriptActionObserver, or the cast throws.
            RunScriptAction runScriptAction = new RunScriptAction(uiScriptContainer);
            MainController.Instance.SetPage(page);
            runScriptAction.OnScriptFinishedRunning += new ExecuteOperationDelegate(((IRunScriptActionObserver)page).OnScriptFinishedRunning);
            MainController.Instance.ActionManager.Execute(runScriptAction);
        }

        /// <summary>
        /// Not cached, unlike the results-page and solutions actions.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get
            {
                // Same fallback chain as the results header, but the first-spec branch also
                // requires at least one test spec, so an empty script falls through to its
                // description.
                string ret = MeldanixLocalization.GetString("TestRunningPage.testing") + "... ";
                if (device != null)
                    return ret + device.name();
                else if (ScriptUtility.HasSingleDevice(script) && script.testRunSpecCount() > 0)
                    return ret + script.testRunSpecAtIndex(0).device().name();
                else
                    return ret + script.description();
            }
        }
        public bool CanExecute()
        {
            // Refuses while any script is running, then defers to checkHacks, which may prompt the
            // user or end the process.
            if (asapi.ScriptRunner.instance().areTestsRunning())
                return false;

            if (!checkHacks())
                return false;

            return true;
        }

        private bool checkHacks()
        {
            // The setting skips every check, the SMART prompt included, not only the composition
            // part.
            if (AppSetting.DISABLE_AERO_CHECKS.BoolValue)
                return true;

            LOG.Debug("Checking script application compatibility");
            // SMART self-tests need the external process closed first; a cancelled prompt blocks
            // the run, or exits when run from the command line.
            if (ScriptUtility.HasTestByGuid(script, "pcdrsmart_SMARTShortSelfTest") ||
                ScriptUtility.HasTestByGuid(script, "pcdrsmart_SMARTExtendedSelfTest"))
            {
                if (!PromptCloseApplication())
                {
                    LOG.Debug("Don't run script for cancellled SMART test");
                    if (commandLineRunScript)
                    {
                        Environment.Exit(0);
                    }
                    return false;
                }
            }

            // convert chipset list to List
            List<string[]> chipsetList = new List<string[]>();
            // The setting holds pairs separated by semicolons, each written vendor,device; e.g.
            // A,1;B,2 gives [A,1] and [B,2]. An entry without a comma becomes a one-element array,
            // which findVendorDeviceInList skips.
            if (AppSetting.AERO_CHECK_CHIPSETS.StringValue != null)
            {
                foreach (string pair in AppSetting.AERO_CHECK_CHIPSETS.StringValue.Split(";".ToCharArray()))
                {
                    chipsetList.Add(pair.Split(",".ToCharArray()));
                }
            }

            // detect chipset
            LOG.Debug("Looking for intel chipset");
            bool foundChipset = false;
            for (UInt32 i = 0; i < asapi.asapicsharp.deviceCount(); i++)
            {
                // This local device hides the field. Only video-card devices exposing both PCI id
                // properties are compared, using the string form of each property value.
                asapi.Device device = asapi.asapicsharp.deviceByIndex(i);
                if (device.deviceType().operatorEquals(asapi.DeviceCapability.VideoCard()))
                {
                    asapi.DeviceProperty vendorProperty = device.property("PCIVendorIdReg");
                    if (vendorProperty != null)
                    {
                        string vendorId = vendorProperty.value().toString();
                        asapi.DeviceProperty deviceProperty = device.property("PCIDeviceIdReg");
                        if (deviceProperty != null)
                        {
                            string deviceId = deviceProperty.value().toString();
                            if (findVendorDeviceInList(chipsetList, vendorId, deviceId))
                            {
                                LOG.Info(string.Format("Chipset found: ({0}, {1})", vendorId, deviceId));
                                // No break: every matching card is logged, and one match is
                                // enough.
                                foundChipset = true;
                            }
                        }
                    }
                }
            }

            LOG.Debug("Looking for video stress test");
            // detect graphics tests
            if (foundChipset)
            {
                // Matches scripts by their localized description, which the file constructor
                // prepares by localizing it.
                if (script.description() == MeldanixLocalization.GetString("AbstractTestConfirmationPage.fullVideoTest") ||
                    script.description() == MeldanixLocalization.GetString("systemStressTestKey_RUNNING_TITLE"))
                {
                    // Composition is turned off only when the OS major version is 6 and
                    // composition is currently on, and only after the user agrees to close the
                    // external process.
                    if (System.Environment.OSVersion.Version.Major == 6 && Win32Interop.DwmIsCompositionEnabled())
                    {

                        if (!PromptCloseApplication())
                        {
                            LOG.Debug("Don't run script for cancellled video test");
                            if (commandLineRunScript)
                            {
                                Environment.Exit(0);
                            }
                            return false;
                        }
                        Win32Interop.DwmEnableComposition(false);

                        // The observer is registered on this script so composition is turned back
                        // on when the script aborts or finishes.
                        scriptObserver = new ScriptObserverWrapper();
                        scriptObserver.OnScriptStateChange += new meldanix.models.engine.ScriptObserverEventHandlerDelegate(reEnableCompositionObserver);
                        LOG.Debug("RunningAction Observer registered");

                        script.registerScriptObserver(scriptObserver);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Linear scan returning true if any entry has at least two elements and matches both ids
        /// exactly and case-sensitively; elements after the second are ignored.
        /// </summary>
        private static bool findVendorDeviceInList(List<string[]> list, string vendor, string device)
        {
            bool result = false;
            foreach (string[] pair in list)
            {
                if (pair.Length > 1 && pair[0] == vendor && pair[1] == device)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Static, so it needs no instance; other state changes are ignored, and only abort or
        /// finish restores composition and drops the shared observer reference.
        /// </summary>
        private static void reEnableCompositionObserver(object source, meldanix.interfaces.IScriptStateChangeEvent args)
        {
            LOG.Debug("RunningAction Observer fired");
            if (args.Type == meldanix.interfaces.ScriptEventType.SCRIPT_ABORTED
                || args.Type == meldanix.interfaces.ScriptEventType.SCRIPT_FINISHED)
            {
                LOG.Debug("RunningAction Observer finished");

                Win32Interop.DwmEnableComposition(true);
                scriptObserver = null;
            }
        }

        /// <summary>
        /// Returns true without asking when the named process is not running; otherwise asks with
        /// OK and Cancel and returns false only on Cancel.
        /// </summary>
        private bool PromptCloseApplication()
        {
            bool retval = true;

            if ((Process.GetProcessesByName("smartcenter")).Length > 0)
            {
                LOG.Debug("Process (\"smartcenter\") found");
                DialogResult intel = MeldanixMessageBox.Show(MeldanixLocalization.GetString("AbstractTestConfirmationPage.customCustomerApplicationMessage"),
                    MeldanixLocalization.GetString("title"),
                    MessageBoxButtons.OKCancel);

                // delete hooking file
                try
                {
                    // The file at the configured location, with environment variables expanded, is
                    // deleted whatever the user chose; any failure here is logged and ignored.
                    String backgroundMsgLocation = AppSetting.BACKGROUNDMON_CUSTOM_MESSAGE_LOCATION.StringValue;
                    backgroundMsgLocation = Environment.ExpandEnvironmentVariables(backgroundMsgLocation);
                    System.IO.File.Delete(backgroundMsgLocation);
                }
                catch (Exception e)
                {
                    LOG.Debug("Error in teardown, ignoring: " + e.Message);
                }

                if (intel == DialogResult.Cancel)
                    retval = false;
                else
                {
                    // Reads the App Paths default value for the executable, falling back to the
                    // bare name when that value is absent, and runs it with the cleanup argument.
                    string exe = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\SmartCenter.exe", "", "smartcenter.exe").ToString();
                    MainController.Instance.ActionManager.Execute(new controllers.actions.utility.RunExternalToolAction(exe, "cleanup"));
                    // The modal dialog blocks while the worker sleeps; the completion handler
                    // disposes the dialog, which closes it and lets ShowDialog return about five
                    // seconds later.
                    progressDialog = new ProgressDialog();
                    progressDialog.Text = MeldanixLocalization.GetString("title");
                    progressDialog.Caption = MeldanixLocalization.GetString("ErrorReport.waitForProfiler");
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                    bw.RunWorkerAsync();
                    progressDialog.ShowDialog();

                    Application.DoEvents();
                }
            }
            return retval;
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressDialog.Dispose();
        }

        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Fixed five-second wait; the worker does nothing else.
            Thread.Sleep(5000);
        }

        /// <summary>
        /// Returns true, unlike the results and solutions actions.
        /// </summary>
        public bool RequiresDisablingToRunTests()
        {
            return true;
        }
        /// <summary>
        /// Hidden only for the ots and pelvitia styles, as on the results page.
        /// </summary>
        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same four styles and ZALVOLOR rule as the results-page action.
        /// </summary>
        public bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_hdd ||
                 AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            if (AppSetting.IS_ZALVOLOR.BoolValue)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region ILabeledAction Members

        public string Label
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        #region IActionChangeType Members

        public ActionChangeTypes ActionChangeType
        {
            get
            {
                // Any interactive test makes this a subprocess-spawning change; an empty script
                // counts as a plain page change.
                for (UInt32 i = 0; i < script.testRunSpecCount(); ++i)
                    if (script.testRunSpecAtIndex(i).test().isInteractive())
                        return ActionChangeTypes.SpawnSubprocessAndPageChange;

                return ActionChangeTypes.PageChange;
            }
        }

        #endregion
        #region IActionConstructorParametersAsStrings Members

        /// <summary>
        /// For example, a unique name of run1 yields run1,... and without one the sentinel is used.
        /// </summary>
        public string Partial
        {
            get { return uniqueName + ",..."; }
        }

        public string Full
        {
            get { return null; }
        }

        #endregion
    }
}
