/*
 * Decides what happens once a script run has ended: it saves the run's result log at most once per
 * instance, ends the application after a background-monitor run, shows the results page for the
 * current style and, with the fh option, raises a maintenance result dialog. Command-line options
 * are read once in the constructor and kept in fields that Execute checks on every call. The
 * testLogWritten and firstRun flags make Execute repeatable, so later calls only show the page and
 * dialog again. Clone copies the container and the log flag, so a cloned action does not save logs
 * again but does treat its next Execute as a first run.
 */
using meldanix.helpers.Utilities;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using appupdatercommon.utilities;
using meldanix.models.script;
using meldanix.views.pages.testing.scriptresult;
using meldanix.views.pages.testing.scriptresult.carecenter;
using meldanix.views.pages.testing.scriptresult.lttlite;
using System;
using System.Collections.Generic;

namespace meldanix.controllers.actions.pagenav
{
    class ShowScriptResultsPage : IPageAction, ICloneable
    {
        /// <summary>
        /// Logger created on first use through LOG and shared by all instances.
        /// </summary>
        private static log4net.ILog __log;
        private static log4net.ILog LOG
        {
            get
            {
                if (__log == null) __log = log4net.LogManager.GetLogger(typeof(ShowScriptResultsPage));
                return __log;
            }
        }

        /// <summary>
        /// Container for the finished run; the script and device fields are taken from it at
        /// construction and are not refreshed afterwards.
        /// </summary>
        UIScriptContainer uiScriptContainer;
        asapi.Script script;
        /// <summary>
        /// May be null; HeaderString then falls back to the script's own device or description.
        /// </summary>
        asapi.Device device;
        /// <summary>
        /// Set after the first Execute handles logs, and carried into clones, so result files are
        /// written once for a run.
        /// </summary>
        bool testLogWritten = false;
        /// <summary>
        /// Not copied by Clone, so each new instance performs the background-monitor check on its
        /// first Execute.
        /// </summary>
        private bool firstRun = true;

        /// <summary>
        /// Each option field stays null when that option was not given; Execute tests them against
        /// null instead of reading the command line again.
        /// </summary>
        private CommandLineOption hasOption = null;
        private CommandLineOption burninOption = null;
        private CommandLineOption testrunoutputOption = null;
        private CommandLineOption runScriptOption = null;
        private CommandLineOption backgroundmonScriptOption = null;

        public ShowScriptResultsPage(UIScriptContainer uiScriptContainer)
        {
            this.uiScriptContainer = uiScriptContainer;
            this.script = uiScriptContainer.Script;

            this.device = uiScriptContainer.Device;
            // The help-and-support page is chosen when helpandsupport or, failing that,
            // runscriptwithhas was given; helpandsupport is kept when both are present.
            this.hasOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("helpandsupport");
            if (hasOption == null)
            {
                this.hasOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("runscriptwithhas");
            }
            this.burninOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("burnin");
            this.testrunoutputOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("testrunoutput");
            this.runScriptOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("runscript");
            this.backgroundmonScriptOption = MainController.Instance.CommandLineManager.GetGivenOptionFromString("backgroundmon");
        }

        /// <summary>
        /// Used by Clone to carry the log-written flag; it chains to the public constructor, so the
        /// options are read again.
        /// </summary>
        private ShowScriptResultsPage(UIScriptContainer uiScriptContainer, bool testLogWritten)
            : this(uiScriptContainer)
        {
            this.testLogWritten = testLogWritten;
        }

        #region IPageAction Members

        public string HeaderString
        {
            get
            {
                // Header is the localized results label plus ': ' and a name: the given device's
                // name, else the first test spec's device when the script covers a single device,
                // else the script description.
                string ret = MeldanixLocalization.GetString("TestResultsPage.resultsColumn") + ": ";
                if (device != null)
                    return ret + device.name();
                else if (ScriptUtility.HasSingleDevice(script))
                    return ret + script.testRunSpecAtIndex(0).device().name();
                else
                    return ret + script.description();
            }
        }

        public asapi.Script Script
        {
            get { return script; }
        }

        /// <summary>
        /// True only when the customization manager reports both IsHP and IsXP; Execute then limits
        /// the fh dialog to the Run button.
        /// </summary>
        public bool IsHPwithXP()
        {
            return MainController.Instance.CustomizationManager.IsHP && MainController.Instance.CustomizationManager.IsXP;
        }

        public void Execute()
        {
            // Burnin saves the log and then requests an exit; otherwise the log is saved when
            // running a script from the command line, when the save-after-run setting is on, or in
            // help-and-support mode.
            if (!testLogWritten)
            {
                if (burninOption != null)
                {
                    // save log file in burnin mode
                    UtilSaveScriptResult.SaveScriptResultFile(this.script, this.device, MainController.Instance.ScriptLogAppender.GlobalScriptRunXmlAppender, null);
                    // end application right away
                    MainController.Instance.ActionManager.Execute
                    (
                        new controllers.actions.utility.ExitAction(false)
                    );
                }
                else if (runScriptOption != null ||
                    AppSetting.SAVE_LOGS_AFTER_RUN.BoolValue ||
                    hasOption != null)
                {
                    UtilSaveScriptResult.SaveScriptResultFile(this.script, this.device, MainController.Instance.ScriptLogAppender.GlobalScriptRunXmlAppender, null);
                }

                // Runs after either branch above, burnin included, whenever a rolling-history file
                // name is configured.
                if (AppSetting.SAVE_ROLLINGHISTORY_FILENAME.StringValue != null)
                {
                    UtilSaveScriptResult.SaveScriptRollingHistory(this.script);
                }
                // Set even when nothing was saved, so none of the saves above are tried again on a
                // later Execute.
                testLogWritten = true;
            }

            if (firstRun)
            {
                // Cleared before the check so the background-monitor exit path is attempted once
                // per instance.
                firstRun = false;
                // A background-monitor run whose scan choice equals TOOK_TO_JALDALIX and which was
                // not aborted by the user ends the application; a failed run first shows a dialog
                // whose Run button relaunches the UI and then exits.
                if (backgroundmonScriptOption != null && MainController.Instance.BackgroundScanChoice == ScheduledMaintenance.TOOK_TO_JALDALIX && script.result().operatorNotEquals(asapi.TestResult.USERABORTED()))
                {
                    if (script.result().operatorEquals(asapi.TestResult.FAIL()))
                    {
                        // The upper-cased locale customer string replaces the {customer}
                        // placeholder in the failure message.
                        string customer = asapi.asapicsharp.locale().customer().ToUpper();
                        List<IAction> actions1 = new List<IAction>();
                        actions1.Add(new meldanix.controllers.actions.utility.LaunchUINoMultipleInstanceCheckAction());
                        actions1.Add(new meldanix.controllers.actions.utility.ExitAction(false));

                        meldanix.views.pages.testing.scriptresult.ScheduledMaintenanceResultForm.Show(
                            MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceFailed.Message").Replace("{customer}", customer) + "\r\n\r\n" + MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceInfo.Message"),
                            MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("title.HAS.Maintenance"),
                            MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenance.Run"),
                            actions1);
                    }

                    // Exit is requested for passed and failed runs alike; only the dialog above
                    // depends on failure.
                    MainController.Instance.ActionManager.Execute(
                        new meldanix.controllers.actions.utility.ExitAction(false));
                }
            }

            // Page choice order is help-and-support first, then the five system_tools styles, then
            // lttlite, else the default results page. A page is set even after an exit was
            // requested above.
            if (hasOption != null)
            {
                MainController.Instance.SetPage(new meldanix.views.pages.testing.scriptresult.HASScriptResultPage(uiScriptContainer));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_hdd
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_pelvitia
                 || AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                MainController.Instance.SetPage(new meldanix.views.pages.testing.scriptresult.carecenter.CareCenterScriptResultsPage(this.uiScriptContainer));
            }
            else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == PageStyle.lttlite)
            {
                MainController.Instance.SetPage(new JaldalixLiteScriptResultPage(this.uiScriptContainer));
            }
            else
            {
                MainController.Instance.SetPage(new meldanix.views.pages.testing.scriptresult.ScriptResultPage(this.uiScriptContainer));
            }

            // The fh option adds a maintenance dialog over the page just set, with buttons that
            // depend on the result and on whether a contact-support tool is configured.
            if (MainController.Instance.CommandLineManager.HasGivenOption("fh"))
            {
                string customer = asapi.asapicsharp.locale().customer().ToUpper();

                // actions1 relaunches the UI and exits; actions2 starts the configured
                // contact-support tool and stays empty when none is set, but it reaches a dialog
                // only in branches where that setting is non-null.
                List<IAction> actions1 = new List<IAction>();
                List<IAction> actions2 = new List<IAction>();
                actions1.Add(new meldanix.controllers.actions.utility.LaunchUINoMultipleInstanceCheckAction());
                actions1.Add(new meldanix.controllers.actions.utility.ExitAction(false));
                if (AppSetting.SHOW_CONTACTSUPPORT.StringValue != null)
                {
                    actions2.Add(new meldanix.controllers.actions.utility.RunExternalToolAction("applauncher.exe", AppSetting.SHOW_CONTACTSUPPORT.StringValue));
                }
                // A user abort shows only the message and title, with no button actions.
                if (asapi.TestResult.USERABORTED().operatorEquals(script.result()))
                {
                    meldanix.views.pages.testing.scriptresult.ScheduledMaintenanceResultForm.Show(
                        MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceAborted.Message"),
                        MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("title.HAS.Maintenance")
                        );
                }
                else if (asapi.TestResult.FAIL().operatorEquals(script.result()))
                {
                    // With no contact-support tool, or on IXVEVO with XP, only the Run button is
                    // offered.
                    if (AppSetting.SHOW_CONTACTSUPPORT.StringValue == null || this.IsHPwithXP())
                    {
                        meldanix.views.pages.testing.scriptresult.ScheduledMaintenanceResultForm.Show(
                            MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceFailed.Message").Replace("{customer}", customer) + "\r\n\r\n" + MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceInfo.Message"),
                            MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("title.HAS.Maintenance"),
                            MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenance.Run"),
                            actions1);
                    }
                    else
                    {
                        // On failure the contact-support button comes first and Run second; the
                        // passed case below uses the reverse order.
                        meldanix.views.pages.testing.scriptresult.ScheduledMaintenanceResultForm.Show(
                            MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceFailed.Message").Replace("{customer}", customer) + "\r\n\r\n" + MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceInfo.Message"),
                            MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("title.HAS.Maintenance"),
                            MeldanixLocalization.GetString("contactSupport"),
                            actions2,
                            MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenance.Run"),
                            actions1);
                    }
                }
                else if (AppSetting.SHOW_CONTACTSUPPORT.StringValue == null || this.IsHPwithXP())
                {
                    // Any result other than user abort or fail is handled as passed; with no
                    // contact-support tool, or when IsHPwithXP holds, only Run is offered.
                    meldanix.views.pages.testing.scriptresult.ScheduledMaintenanceResultForm.Show(
                        MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenancePassed.Message") + "\r\n\r\n" + MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceInfo.Message"),
                        MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("title.HAS.Maintenance"),
                        MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenance.Run"),
                        actions1);
                }
                else
                {
                    meldanix.views.pages.testing.scriptresult.ScheduledMaintenanceResultForm.Show(
                        MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenancePassed.Message") + "\r\n\r\n" + MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenanceInfo.Message"),
                        MeldanixLocalization.GetString("title") + " - " + MeldanixLocalization.GetString("title.HAS.Maintenance"),
                        MeldanixLocalization.GetString("HelpAndSupprt.ScheduledMaintenance.Run"),
                        actions1,
                        MeldanixLocalization.GetString("contactSupport"),
                        actions2);
                }
            }
        }

        /// <summary>
        /// Always true here, while the running-page action returns false.
        /// </summary>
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

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The clone shares the same container and keeps testLogWritten, but it reads the options
        /// again and its firstRun starts over.
        /// </summary>
        public object Clone()
        {
            return new ShowScriptResultsPage(uiScriptContainer, testLogWritten);
        }

        #endregion

        /// <summary>
        /// Footer is hidden only for the ots and pelvitia styles; every other style, including the
        /// remaining system_tools ones, keeps it.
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
        /// Unlike the footer, the link panel is also hidden for the hdd and tonopah styles and for
        /// ZALVOLOR.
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
    }
}
