/*
 * Builds a CommandLineManager for a requested program type, registers the switches that program
 * accepts, and parses the process arguments against them. Get creates a fresh manager and hands it
 * to one or more Init methods. InitMyTorritixCLM registers its options, may append -nonadmin to
 * the arguments, calls InitializeArguments, and then acts on -h and on a -b/-f clash before
 * returning. A parse error, a help request or that clash ends the process through
 * Environment.Exit, after HandleMessage logs the text and, outside session 0, shows it in a
 * message box. A static lock object serializes the MyTorritix work, and MainController.Instance
 * supplies the burn-in setting, the view controller and the stopwatch logger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using appupdatercommon.utilities;
using PelviMex.View;

namespace meldanix.controllers.commandline
{
    /// <summary>
    /// Keeps no per-call state in static fields: the only statics are the logger and the lock
    /// object, so each Get call fills its own manager and shares nothing with other calls.
    /// </summary>
    public static class CommandLineManagerFactory
    {
        /// <summary>
        /// Shared by every method here. Parse errors are logged at Info. The help text and the
        /// -b/-f clash are logged at Error. Text shown to a user in an interactive session is
        /// logged at Warn by HandleMessage.
        /// </summary>
        private static readonly interfaces.MeldanixLog LOG = interfaces.MeldanixLog.GetLogger(typeof(CommandLineManagerFactory));
        /// <summary>
        /// Lock target for InitMyTorritixCLM. Because it is static, two threads calling Get at once
        /// register and parse one after the other, even though each thread works on a manager of
        /// its own.
        /// </summary>
        private static readonly object clmInitilizedSync = new object();

        /// <summary>
        /// Returns a manager configured for the given type. For a type that matches no case, the
        /// switch does nothing, and the manager comes back with no registered options and the args
        /// never parsed. If parsing fails, help is asked for or -b and -f clash, this call never
        /// returns, because the process exits inside InitMyTorritixCLM.
        /// </summary>
        public static CommandLineManager Get(CommandLineManagerType type, string[] args)
        {
            // A new manager on every call with nothing cached, so calling Get twice registers
            // every option and parses the args twice.
            var clm = new CommandLineManager();

            switch (type)
            {
                case CommandLineManagerType.MyTorritix:
                {
                    // Registration and parsing both happen here, so once this returns, the given
                    // options can be queried on clm.
                    InitMyTorritixCLM(clm, args);
                    break;
                }
                // The Toolbox registration runs first and the MyTorritix one second. Parsing
                // happens at the end of InitMyTorritixCLM, so any Toolbox specifications are
                // already in place when args are checked.
                case CommandLineManagerType.Toolbox:
                {
                    // InitToolboxCLM has an empty body, so this branch ends with exactly the
                    // option set and parse result of the MyTorritix branch.
                    InitToolboxCLM(clm, args);
                    InitMyTorritixCLM(clm, args);
                    break;
                }
                case CommandLineManagerType.AppUpdater:
                {
                    // InitAppUpdaterCLM has an empty body, so the manager returned for AppUpdater
                    // has no options and InitializeArguments is never called on it.
                    InitAppUpdaterCLM(clm, args);
                    break;
                }
            }

            // The same instance the Init methods received; they fill it in place rather than
            // returning a new one.
            return clm;
        }

        /// <summary>
        /// Registers every MyTorritix switch, then parses args. Each option is given a short name,
        /// a long name and a description. ArgumentRequirement states whether a value must, may or
        /// must not follow the switch. ShowInHelp set to false keeps a switch usable but leaves it
        /// out of the help listing. Registration has to finish before InitializeArguments, because
        /// a switch added later would not be known when args are parsed.
        /// </summary>
        private static void InitMyTorritixCLM(CommandLineManager commandLineManager, string[] args)
        {
            // Registration, the optional -nonadmin append, parsing and the exit checks all run
            // under this lock, so Environment.Exit can be called while the lock is still held.
            lock (clmInitilizedSync)
            {
                // -h is the only option left with the default ArgumentRequirement. It is checked
                // after parsing by its short name, and when present, the process prints help and
                // exits with 0.
                var optHelp = new CommandLineOption("h", "help", "displays command line options help and exit");
                commandLineManager.AddOptionToSpecifications(optHelp);
                // optHelp is reused for every option. Each new CommandLineOption replaces it only
                // after AddOptionToSpecifications has taken the previous one, so any property has
                // to be set between the constructor and the add that follows it.
                optHelp = new CommandLineOption("f", "runscript", "runs the specified script");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                // Burn-in is registered only when the customization allows it. Otherwise -b is not
                // in the specification, and the -b/-f check after parsing stops at
                // IsOptionInSpecification.
                if (MainController.Instance.CustomizationManager.AllowBurnin)
                {
                    optHelp = new CommandLineOption("b", "burnin", "runs ui in burn-in mode - it quits after running the given script");
                    optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                    commandLineManager.AddOptionToSpecifications(optHelp);
                }
                // testrunoutput is always registered, but it is listed in help only when burn-in
                // is allowed, the same condition that decides whether -b exists.
                optHelp = new CommandLineOption("i", "testrunoutput", "specifies the file to write the output from the script run")
                {
                    ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required,
                    ShowInHelp = MainController.Instance.CustomizationManager.AllowBurnin
                };
                commandLineManager.AddOptionToSpecifications(optHelp);
                // This option and every one after it set ShowInHelp to false. The help listing
                // built by GetHelpString, which is used for -h and for parse errors, therefore
                // shows only -h, -f, -b when it is registered, and -i when burn-in is allowed.
                optHelp = new CommandLineOption("lloc", "launchlocation", "indicates that location from which the ui was laucnhed");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("db", "dashboard", "runs the system monitor dashboard after ui has loaded. The argument is the executable for the dashboard");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                // Prohibited makes this a bare flag: no value may follow it. Here, as for many
                // options below, the short and long names are the same string.
                optHelp = new CommandLineOption("skipupdate", "skipupdate", "Skips downloading an update");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                // Optional lets -r appear with or without a value. It is one of six options given
                // this requirement; the others are internalactionarg, fixissues, sandbox, qamode
                // and enumeratenotifications.
                optHelp = new CommandLineOption("r", "runprofiler", "Runs profiler and exits");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Optional;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                // Of the three background monitor switches, only backgroundmon takes a value;
                // backgroundmonsetup and backgroundmonteardown, which follow, are bare flags.
                optHelp = new CommandLineOption("backgroundmon", "backgroundmon", "Runs the background monitor process");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("backgroundmonsetup", "backgroundmonsetup", "Runs the background monitor setup process");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("backgroundmonteardown", "backgroundmonteardown", "Runs the background monitor teardown process");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("st", "scheduled-task", "Requires a task name in order to possibly reschedule the task in case of a conflict");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("lang", "language", "Override the language set in pcdroverrides*.p5i");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("tbr", "toolbox-remote-setup", "Connect to Toolbox Remote using the provided Device Token");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("v", "variant", "Override the variant set in pcdroverrides*.p5i");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("quit", "quit", "Closes all running instances");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("netbookresolution", "netbookresolution", "Simulates running at netbook resolution");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("portraitmode", "portraitmode", "Simulates running in portrait mode");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("nativelaunch", "nativelaunch", "Indicates the UI was started through the native splash program.");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("silentenumeration", "silentenumeration", "Runs silent enumeration and processes scriptlets");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("startingpage", "startingpage", "Specifies which page should load after the UI loads");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("nonadmin", "nonadmin", "Allows the UI to start in a limited account.");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("enabledebuglogs", "enabledebuglogs", "Modifies necessary files to setup debug logs");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("disabledebuglogs", "disabledebuglogs", "Modifies necessary files to disable debug logs");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("loglevel", "loglevel", "Modifies necessary files to the specified log level.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("testscriptlet", "testscriptlet", "Opens a page to test scriptlets");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                // configuresetting and value are registered as two separate Required options. This
                // method checks neither that they come together nor that any other pair does; the
                // only combination it tests is -b with -f.
                optHelp = new CommandLineOption("configuresetting", "configuresetting", "Configure a given setting. Must be paired with the -value argument to specify value to assing to setting.");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("value", "value", "Must be paired with the -configuresetting argument. Specifies the value to assing to a given setting.");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("silentmode", "silentmode", "Constructs the entire UI And acts as normal app launch would, except it hides the window and the taskbar icon.");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("testglobalexceptionhandler", "dereferenceanullpointer", "Generate an unhandled exception to test global exception handler");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("addon", "addon", "Specifies which addon should be displayed on launch");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("showhardcodedstrings", "showhardcodedstrings", "Makes hardcoded strings on the UI highly visible");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("forcetoast", "forcetoast", "Forced toast to launch regardless of weekly / timeout status");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("skiptoast", "skiptoast", "Skips toast launch.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("nochrome", "nochrome", "Loads the UI with a chromeless window.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("parentid", "parentid", "Specifies the parent process id that the UI should be modal to.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("service", "service", "Starts the service mode UI");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("processlog", "processlog", "Indicates that the diaglogger xml should be preprocessed before saving.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("exitoncomplete", "exitoncomplete", "Exits the UI after the script run completes.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("esg", "exitonsysinfogathered", "Exits the UI after sysinfo has been gathered.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("loadcachedsysinfo", "loadcachedsysinfo", "Specifies that the UI is not to enumerate, but load sysinfo from the specified cache location.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("savecachedsysinfo", "savecachedsysinfo", "Specifies that the UI should save the sysinfo cache to the specified cache file.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("notesthelp", "noth", "Ensures that help links are not available on testing pages");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("rundiags", "rundiags", "Runs diagnostics on the specified category.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("specificdiags", "specificdiags", "Runs the diagnostics in the specified tests, modules, or device capabilities");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("notasks", "notasks", "Does not add the scheduled tasks during backgroundmonsetup");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("dc", "diagconfig", "Specifies the diaglog filter to use.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("savesysinfo", "savesysinfo", "Saves the enumeration diaglogger output to the specified file.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("mode", "mode", "Specifies the uninstall mode.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("launchtool", "launchtool", "Launches the external tool with the given key.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("internalactionarg", "internalactionarg", "Specifies additional arguments for an internal action.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Optional;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("launchinternalaction", "launchinternalaction", "Launches the internal action with the given key.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("savenotifications", "savenotifications", "Saves alert type addons to the specified XML file");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("gacd", "getappcrashdata", "Saves APPLICATION_CRASH data (must be used in conjunction with -savenotifications)");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("sf", "sysinfofilter", "Specfy a sysinfo filter file to use with diaglogger output");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                // The sub-option is named by the long name savesysinfo, registered earlier in this
                // list. sysinfofilter is the only option here given RequiredSubOptions.
                optHelp.RequiredSubOptions = new List<string> { "savesysinfo" };
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("vsys", "verbosesysinfo", "Specifies that we should pass the verbose flag when enumerating devices");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("savequicksysinfo", "savequicksysinfo", "Specifies that we should only gather pre-enumeration sysinfo and save it to a file");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("sd", "softwarediags", "Specifies a comma-separated list of software diagnostics to run");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("fi", "fixissues", "Runs a software diagnostic fix session. If no parameter is specified then all fixes are run, otherwise parameter shuold be a comma-separated list of fixes to run.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Optional;
                // The incompatible options are listed by long name: runscript is -f and
                // softwarediags is -sd, while rundiags and specificdiags use the same string for
                // both names. The list is set on fixissues alone and not on those four options.
                // Optional lets -fi stand without a value, which by its description runs every
                // fix.
                optHelp.IncompatibleOptions = new List<string>{ "rundiags", "runscript", "softwarediags", "specificdiags" };
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("qb", "querybackend", "Specifies that we should ignore download settings for the current run and query the backend for appropriate content. This should be executed via ODE.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("sid", "sessionid", "Specifies the session id for the software diagnostic run from which to generate a fix session");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("odeversion", "odeversion", "Specifies the version of the ode exe that called the application. This is used to determine feature availability for backwards compatibility.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("get", "get", "Returns a specified value.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("runtool", "runtool", "Runs a tool from our externaltools.xml file.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("answerfilepath", "answerfilepath", "Loads initial app configuration settings from a file.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("saainstall", "saainstall", "Initiates a download of the SupportAssist Agent installer.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("relaunch", "relaunch", "Metadata indicating that the app has relaunched itself.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("ksif", "koalasysinfofilter", "Specfy a sysinfo filter file to use when saving sysinfo via KOALA.");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("kppid", "koalaparentpid", "Specifies the process ID of KOALA's parent process");
                optHelp.ShowInHelp = false;
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("sandbox", "sandbox", "Shows the sandbox page as the home page");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Optional;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("qamode", "qamode", "Screws scriptlets up impressively by displaying lots of text that shouldn't be displayed.");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Optional;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("hs", "helpstandalone", "Launch the help standalone");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("dmic", "disablemultipleinstancecheck", "runs ui allowing more than one instance");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("debugpause", "debugpause", "Not used in the UI, Used to pause the UI at startup in program.cs for attaching debuggers");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("debugdisablecatchall", "debugdisablecatchall ", "Not used in the UI, Used to bypass catchall exception in program.main");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("testpanel", "testpanel", "Opens a page to test panels");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("ProfilingSession", "ProfilingSession", "Specifies which portion of the UI to gather profiling for");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Required;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("fontretry", "fontretry", "If we've failed to launch because of the font issue, this denotes the second launch after repair");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("runvalidationchecks", "runvalidationchecks", "Runs validation checks and exits the UI");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("iip", "includeinternalprops", "Include internal properties");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Prohibited;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                optHelp = new CommandLineOption("enumeratenotifications", "enumeratenotifications", "Typically passed in from KOALA, this will allow a user to enumerate notifications");
                optHelp.ArgumentRequirement = CommandLineOption.ArgumentRequirements.Optional;
                optHelp.ShowInHelp = false;
                commandLineManager.AddOptionToSpecifications(optHelp);
                // When the executable path itself contains -nonadmin, the switch is appended to
                // args as if it had been typed, so a later HasGivenOption("nonadmin") sees it. It
                // is registered above as a bare flag, so the appended token carries no value. The
                // list copy builds a new array, so only the local args changes and the caller's
                // array is untouched. Example: {"-f", "a.txt"} becomes {"-f", "a.txt",
                // "-nonadmin"}.
                if (System.Windows.Forms.Application.ExecutablePath.Contains("-nonadmin"))
                {
                    var list = new List<string>(args);
                    list.Add("-nonadmin");
                    args = list.ToArray();
                }
                try
                {
                    // Parses args against every option registered above. It has to come after the
                    // last AddOptionToSpecifications and before any HasGivenOption,
                    // GetGivenOptionFromString or IsOptionInSpecification query. Only
                    // CommandLineException is caught here, so any other exception from the parse
                    // propagates out of Get.
                    commandLineManager.InitializeArguments(args);
                }
                catch (CommandLineException ex)
                {
                    // Logged at Info only, because the report the user sees is built and shown
                    // just below.
                    LOG.Info($"Swallowed exception: {ex}");

                    // The message holds the parser's error text, then the help listing. The
                    // listing omits every option with ShowInHelp false, so most switches accepted
                    // above are never named in it. The layout is a header line, the error indented
                    // by a tab, a blank line, "Available options:" and then the help string.
                    var errorMessage = new StringBuilder();
                    errorMessage.Append($"There was an error with the command line arguments: \r\n\t{ex.Message}\r\n\r\n");
                    errorMessage.Append($"Available options:\r\n");
                    errorMessage.Append(commandLineManager.GetHelpString());

                    // Shown without the view controller, so an interactive session gets a plain
                    // WinForms message box that also logs the full command line. In session 0 the
                    // text is only logged.
                    HandleMessage(errorMessage.ToString());

                    // Exit code -7 marks a command line error; the -b/-f clash below uses the same
                    // code. Because the box shown above is modal, the exit happens only after the
                    // user closes it.
                    Environment.Exit(-7);
                }

                // Help is looked up by its short name h, while the checks below use the long names
                // runscript and burnin. Because this branch exits first, -h wins over every other
                // switch, including a -b/-f clash on the same line.
                if (commandLineManager.GetGivenOptionFromString("h") != null)
                {
                    string helpMessage = commandLineManager.GetHelpString();
                    HandleMessage(helpMessage);
                    // Logged at Error after being shown. In session 0, HandleMessage has already
                    // logged the same text at Error, so it appears twice in the log. Exit code 0
                    // treats a help request as a normal outcome.
                    LOG.Error(helpMessage);
                    Environment.Exit(0);
                }
                else if (commandLineManager.HasGivenOption("runscript") && commandLineManager.IsOptionInSpecification("burnin") && commandLineManager.HasGivenOption("burnin"))
                {
                    // The only message routed through the view controller, so it appears in the
                    // application's own message box rather than a WinForms one, and the command
                    // line is not logged for it.
                    HandleMessage("Options -b and -f cannot be grouped together.", true);
                    LOG.Error("Options -b and -f cannot be grouped together.");
                    Environment.Exit(-7);
                }
                // Reached only when none of the exits above ran. It records the point at which
                // command line setup finished.
                MainController.Instance.StopWatchLogger.AddTimeMark("Initialized Command Line Manager");
            }
        }

        /// <summary>
        /// Puts a message where a user can see it. Session 0 is the Windows services session with
        /// no interactive desktop, so there the text is only logged at Error. In any other session
        /// it is logged at Warn and then shown either in the application's message box through the
        /// view controller or in a WinForms message box.
        /// </summary>
        private static void HandleMessage(string message, bool useViewController = false)
        {
            // The session of the current process alone decides whether any UI may be shown; no
            // other check is made.
            var sessionId = Process.GetCurrentProcess().SessionId;
            if (sessionId == 0)
            {
                LOG.Error(message);
            }
            else
            {
                if (useViewController)
                {
                    LOG.Warn(message);
                    // Depends on MainController.Instance.ViewController being available; only the
                    // -b/-f clash passes useViewController as true.
                    MainController.Instance.ViewController.ShowMessageBox(message, "Command Line Options Help", MELDANIXMessageBoxOption.OK);
                }
                else
                {
                    LOG.Warn(message);
                    // The raw process command line is logged only on this branch. Parse errors and
                    // help requests in an interactive session therefore record exactly what was
                    // passed.
                    LOG.Warn("Command line used: " + Environment.CommandLine);
                    // With a null owner the box has no parent window. Show blocks until the box is
                    // closed, so the Environment.Exit that follows in the caller waits for the
                    // user.
                    System.Windows.Forms.MessageBox.Show(null, message, "Command Line Options Help");
                }
            }
        }

        /// <summary>
        /// Has an empty body, so it neither registers options nor parses args, and it runs outside
        /// the lock. In the Toolbox branch of Get, every option and the parse come from
        /// InitMyTorritixCLM.
        /// </summary>
        private static void InitToolboxCLM(CommandLineManager commandLineManager, string[] args)
        {
        }

        /// <summary>
        /// Has an empty body, so the manager Get returns for AppUpdater holds no options and its
        /// args are never parsed.
        /// </summary>
        private static void InitAppUpdaterCLM(CommandLineManager commandLineManager, string[] args)
        {
        }

    }
}
