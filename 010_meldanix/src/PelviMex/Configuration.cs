/*
 * Answers configuration questions from four places: app settings, command-line options, persisted
 * install settings and the locale. The three locale values are fetched lazily, once per instance.
 * The green-period decision is computed once and cached, false included. Every other check is
 * re-evaluated on each call. Several methods go through Core.Instance.Configuration rather than
 * this instance, so they consult whichever IConfiguration the core currently holds.
 */
namespace PelviMex
{
    using PelviMex.DataStore;
    using System;

    /// <summary>
    /// The PelviMex.Configuration interface defines the portions of configuration useful to Tonopah's Powershell scripts.
    /// </summary>
    public sealed class Configuration : IConfiguration
    {
        private static readonly meldanix.interfaces.MeldanixLog LOG = meldanix.interfaces.MeldanixLog.GetLogger(typeof(Configuration));
        private bool? _shouldEnforceGreenPeriod;
        /// <summary>
        /// Each Lazy runs its locale query on first read and keeps the result for the life of the
        /// instance.
        /// </summary>
        private readonly Lazy<string> _customer = new Lazy<string>(() => asapi.asapicsharp.locale().customer());
        private readonly Lazy<string> _variant = new Lazy<string>(() => asapi.asapicsharp.locale().variant());
        private readonly Lazy<string> _language = new Lazy<string>(() => asapi.asapicsharp.locale().language());

        public string Customer { get { return _customer.Value; } }

        /// <summary>
        /// A null or empty variant is reported as "default".
        /// </summary>
        public string Variant { get { return !String.IsNullOrEmpty(_variant.Value) ? _variant.Value : "default"; } }

        public string Language { get { return _language.Value; } }

        public bool ShouldEnforceGreenPeriod()
        {
            // After the first call the cached answer is returned, so later changes to the settings
            // or the date are not seen by this instance.
            if (_shouldEnforceGreenPeriod.HasValue) return _shouldEnforceGreenPeriod.Value;

            bool result;
            // TryParse leaves result false when the setting is missing or unparseable, so only a
            // value that parses as true goes on to the later checks.
            bool.TryParse(Core.Instance.Configuration.GetSetting("observe.green.period.for.factory.only"), out result);
            if (!result)
            {
                LOG.Debug("The value for observe.green.period.for.factory.only was false");
                _shouldEnforceGreenPeriod = false;
                return false;
            }

            if (Core.Instance.DataStore.GetOriginalInstallMethod() != InstallMode.Factory)
            {
                LOG.Debug("The original install method was not factory, not enforcing seven day green period");
                _shouldEnforceGreenPeriod = false;
                return false;
            }

            // TotalDays is fractional, because DateTime.Today is midnight and the first-run date
            // may carry a time.
            var daysSinceFirstRun = (DateTime.Today - Core.Instance.DataStore.GetFirstRunDate()).TotalDays;
            int daysToForceGreenPeriod;
            // A missing or non-integer setting falls back to 7 days. With 7, a first run exactly
            // 7.0 days ago still enforces (7 > 7 is false), while 7.5 days does not.
            var daysRunningGreen = !int.TryParse(Core.Instance.Configuration.GetSetting("number.of.days.force.pass"), out daysToForceGreenPeriod) ? 7 : daysToForceGreenPeriod;
            if (daysSinceFirstRun > daysRunningGreen)
            {
                LOG.Debug("Number of days since first run is greater than the green period, not enforcing seven day green period");
                _shouldEnforceGreenPeriod = false;
                return false;
            }

            LOG.Debug("Enforcing seven day green period");
            _shouldEnforceGreenPeriod = true;
            return true;
        }

        /// <summary>
        /// True only when a launchlocation argument equals "bci", compared after lowercasing, so
        /// "BCI" also matches.
        /// </summary>
        public bool IsODERun()
        {
            var hasOption = Core.Instance.Configuration.HasCommandLineOption("launchlocation");

            if (!hasOption)
            {
                LOG.Debug("Not an ODE run - launchlocation argument was not supplied");
                return false;
            }

            var launchLocationString = Core.Instance.Configuration.GetCommandLineOptionArgument("launchlocation");
            launchLocationString = launchLocationString.ToLower();
            if (launchLocationString != "bci")
            {
                LOG.Debug("Not an ODE run - launchlocation was not specified as bci: " + launchLocationString);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same shape as IsODERun, but the expected launchlocation value is "koala".
        /// </summary>
        public bool IsKOALARun()
        {
            var hasOption = Core.Instance.Configuration.HasCommandLineOption("launchlocation");

            if (!hasOption)
            {
                LOG.Debug("Not a KOALA run - launchlocation argument was not supplied");
                return false;
            }

            var launchLocationString = Core.Instance.Configuration.GetCommandLineOptionArgument("launchlocation");
            launchLocationString = launchLocationString.ToLower();
            if (launchLocationString != "koala")
            {
                LOG.Debug("Not a KOALA run - launchlocation was not specified as koala: " + launchLocationString);
                return false;
            }

            return true;
        }

        public bool IsInServiceMode()
        {
            // Service mode needs the "service" option. It is always off on Windows XP and for the
            // "veldarex" customer.
            return (Core.Instance.Configuration.HasCommandLineOption("service")
                && !Core.Instance.SystemInformation.OS.IsWindowsXP && _customer.Value!="veldarex");
        }

        /// <summary>
        /// Read from the persisted install settings on every call, not cached here.
        /// </summary>
        public bool IsOneToManyEnvironment()
        {
            return meldanix.models.initialization.PersistentInstallConfigSettings.ConfiguredUsingAnswersFile;
        }

        /// <summary>
        /// Whether or not the current user is not allowed to execute the application based on the install configuration.
        /// </summary>
        public bool IsUncredentialedUserInOneToManyEnvironment()
        {
            // Outside a one-to-many environment or in service mode they're always allowed.
            if (!Core.Instance.Configuration.IsOneToManyEnvironment() || Core.Instance.Configuration.IsInServiceMode())
            {
                LOG.Debug("App not configured for one-to-many environment");
                return false;
            }

            // Returns true only for a one-to-many install that is not in service mode, where the
            // current Windows account differs from the configured scheduled-task user.
            var windowsIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
            if (windowsIdentity == null)
            {
                LOG.Debug("The WindowsIdentity for the current user could not be retrieved");
                return false;
            }
            var scheduledTaskUser = meldanix.models.initialization.PersistentInstallConfigSettings.ScheduledTaskUser;
            // The SYSTEM account is allowed only when the scheduled-task user is configured
            // literally as "SYSTEM".
            if (windowsIdentity.IsSystem && scheduledTaskUser == "SYSTEM")
            {
                LOG.Debug("The current user is the SYSTEM user (and is allowed)");
                return false;
            }

            var indexOfSeparator = windowsIdentity.Name.IndexOf("\\", StringComparison.InvariantCulture);
            var currentUserWithoutDomain = (indexOfSeparator == -1 || scheduledTaskUser.Contains("\\")) ? windowsIdentity.Name : windowsIdentity.Name.Substring(indexOfSeparator + 1);

            var isDifferentUser = scheduledTaskUser != currentUserWithoutDomain;
            LOG.Debug(String.Format("Matching {0} to {1}, with not allowed: {2}", scheduledTaskUser, currentUserWithoutDomain, isDifferentUser));
            return isDifferentUser;

        }

        public bool IsFirstRun()
        {
            return meldanix.models.properties.FirstRun.IsFirstRun();
        }

        public bool IsDailySync()
        {
            // All three conditions must hold, and the st argument must match the configured task
            // name exactly.
            var dailySyncTaskName = Core.Instance.Configuration.GetSetting("systemtoolsdailytest.schtask.name");
            return (Core.Instance.Configuration.HasCommandLineOption("silentenumeration")
                && Core.Instance.Configuration.HasCommandLineOption("st")
                && Core.Instance.Configuration.GetCommandLineOptionArgument("st") == dailySyncTaskName);
        }

        public bool IsScheduledScan()
        {
            // Same pattern as IsDailySync, using the backgroundmon option and the monitor task's
            // name.
            var scanTaskName = Core.Instance.Configuration.GetSetting("pelvimexbackgroundmonitortask.schtask.name");
            return (Core.Instance.Configuration.HasCommandLineOption("backgroundmon") && Core.Instance.Configuration.HasCommandLineOption("st") && Core.Instance.Configuration.GetCommandLineOptionArgument("st") == scanTaskName);
        }

        public string GetSetting(string settingKey)
        {
            // Passes null as the default value for a missing setting.
            return meldanix.models.properties.AppSetting.GetSetting(settingKey, null);
        }

        public string GetAlternateSetting(string resourceName, string key)
        {
            return meldanix.models.properties.MeldanixLocalization.GetAlternateSetting(resourceName, key);
        }

        public bool HasCommandLineOption(string option)
        {
            return meldanix.controllers.MainController.Instance.CommandLineManager.HasGivenOption(option);
        }

        public string GetCommandLineOptionArgument(string option)
        {
            var clo = meldanix.controllers.MainController.Instance.CommandLineManager.GetGivenOptionFromString(option);
            // An option that was not given yields an empty string rather than null.
            return clo != null ? clo.Argument : "";
        }
    }
}
