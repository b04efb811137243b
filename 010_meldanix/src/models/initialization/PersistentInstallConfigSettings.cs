using System.Globalization;
using PelviMex;
using meldanix.interfaces;

namespace meldanix.models.initialization
{
    /// <summary>
    /// Class to store settings for repeated launches of the application. For instance, we need to know if we
    /// were configured with a one-to-many answers file so we know to use the configured scheduled task
    /// user/type and scheduled scan type/day/hour during the release page's repeated launches
    /// </summary>
    internal static class PersistentInstallConfigSettings
    {
        private const string ConfiguredUsingAnswersFileKey = "ConfiguredUsingAnswersFile";
        private const string AnswersFileScheduledTasksUserKey = "AnswersFile.ScheduledTasks.User";
        private const string AnswersFileScheduledTasksTypeKey = "AnswersFile.ScheduledTasks.Type";
        private const string AnswersFileScheduledScanDisabledKey = "AnswersFile.ScheduledScan.Disabled";
        private const string AnswersFileScheduledScanTypeKey = "AnswersFile.ScheduledScan.Type";
        private const string AnswersFileScheduledScanDayKey = "AnswersFile.ScheduledScan.Day";
        private const string AnswersFileScheduledScanHourKey = "AnswersFile.ScheduledScan.Hour";

        private static readonly ILog LOG = MeldanixLog.GetLogger(typeof(PersistentInstallConfigSettings));

        /// <summary>
        /// Instance of the persistence provider - allows tests to mock out the PersistenceProvider (which
        /// is static and can't otherwise be well mocked out)
        /// </summary>
        internal static IPersistenceProvider PersistenceProvider = new PersistenceProvider();

        /// <summary>
        /// Credentials for the credentialed scheduled task, held in memory only and never persisted
        /// </summary>
        private static string _scheduledTaskCredentials;

        /// <summary>
        /// True if the application ran with a one-to-many mode answers file at least once
        /// </summary>
        public static bool ConfiguredUsingAnswersFile
        {
            get
            {
                // A null or empty stored value counts as "false", so a setting that was never
                // written reads the same as one that was cleared.
                string configuredUsingAnswersFileString = PersistenceProvider.Get(ConfiguredUsingAnswersFileKey);
                if (string.IsNullOrEmpty(configuredUsingAnswersFileString))
                {
                    configuredUsingAnswersFileString = "false";
                }

                bool configuredUsingAnswersFile;
                // On a parse failure the out value is left at false, so a corrupted entry falls
                // back to not configured and is logged rather than thrown.
                if (!bool.TryParse(configuredUsingAnswersFileString, out configuredUsingAnswersFile))
                {
                    LOG.Error("Could not parse ConfiguredUsingAnswersFile value: " + configuredUsingAnswersFileString);
                }

                return configuredUsingAnswersFile;
            }
            set
            {
                // bool.ToString() writes "True" or "False", which bool.TryParse reads back without
                // regard to case.
                PersistenceProvider.Set(ConfiguredUsingAnswersFileKey, value.ToString());
            }
        }

        /// <summary>
        /// Configured scheduled task user
        /// </summary>
        public static string ScheduledTaskUser
        {
            get
            {
                // An absent key reads as an empty string rather than null, matching the empty
                // value written when the configuration is cleared.
                return PersistenceProvider.Get(AnswersFileScheduledTasksUserKey) ?? "";
            }
            set
            {
                PersistenceProvider.Set(AnswersFileScheduledTasksUserKey, value);
            }
        }

        /// <summary>
        /// Configured scheduled task type
        /// </summary>
        public static InstallConfigScheduledTaskType? ScheduledTaskType
        {
            get
            {
                string scheduledTasksTypeString = PersistenceProvider.Get(AnswersFileScheduledTasksTypeKey) ?? "";
                // The cases must match the lower-cased enum names written by the setter, so
                // "Installer" is stored as "installer"; renaming an enum member would stop old
                // stored values from matching here.
                switch (scheduledTasksTypeString)
                {
                    case "installer":
                        return InstallConfigScheduledTaskType.Installer;
                    case "system":
                        return InstallConfigScheduledTaskType.System;
                    case "credentialed":
                        return InstallConfigScheduledTaskType.Credentialed;
                    default:
                        // An empty value means nothing was ever stored, or it was cleared, so only
                        // non-empty unknown values are logged.
                        if (!string.IsNullOrEmpty(scheduledTasksTypeString))
                        {
                            LOG.Error("Unexpected AnswersFile.ScheduledTasks.Type: " + scheduledTasksTypeString);
                        }

                        break;
                }

                // Null here means no scheduled task type is configured; callers must allow for
                // that rather than assume a default type.
                return null;
            }
            set
            {
                // Assigning null leaves the stored value as it is; only
                // ClearOneToManyConfiguration empties the entry.
                if (value == null)
                {
                    return;
                }

                PersistenceProvider.Set(AnswersFileScheduledTasksTypeKey, value.ToString().ToLowerInvariant());
            }
        }

        /// <summary>
        /// Configured scheduled task credentials (the UI sets this to null)
        /// </summary>
        public static string ScheduledTaskCredentials
        {
            get
            {
                return _scheduledTaskCredentials;
            }
            set
            {
                // Credentials are kept only while the stored task type is Credentialed, so
                // ScheduledTaskType must be persisted before this is assigned or the value is
                // silently dropped.
                InstallConfigScheduledTaskType? scheduledTaskType = ScheduledTaskType;
                if (!scheduledTaskType.HasValue || scheduledTaskType.Value != InstallConfigScheduledTaskType.Credentialed)
                {
                    return;
                }

                _scheduledTaskCredentials = value;
            }
        }

        /// <summary>
        /// True if the scheduled scan has been explicitly disabled
        /// </summary>
        public static bool ScheduledScanDisabled
        {
            get
            {
                // A missing key falls back to "false", so the scan counts as enabled unless it was
                // explicitly turned off.
                string scheduledScanDisabledString = PersistenceProvider.Get(AnswersFileScheduledScanDisabledKey) ?? "false";
                bool scheduledScanDisabled;
                if (!bool.TryParse(scheduledScanDisabledString, out scheduledScanDisabled))
                {
                    LOG.Error("Unexpected AnswersFile.ScheduledScan.Disabled: " + scheduledScanDisabledString);
                }

                return scheduledScanDisabled;
            }
            set
            {
                // Stored lower-case ("true"/"false"), the same form ClearOneToManyConfiguration
                // writes.
                PersistenceProvider.Set(AnswersFileScheduledScanDisabledKey, value.ToString().ToLowerInvariant());
            }
        }

        /// <summary>
        /// The product's configured scheduled scan type
        /// </summary>
        public static InstallConfigScheduledScanType ScheduledScanType
        {
            get
            {
                string scheduledScanTypeString = PersistenceProvider.Get(AnswersFileScheduledScanTypeKey) ?? "";
                switch (scheduledScanTypeString)
                {
                    case "weekly":
                        return InstallConfigScheduledScanType.Weekly;
                    case "monthly":
                        return InstallConfigScheduledScanType.Monthly;
                    case "quarterly":
                        return InstallConfigScheduledScanType.Quarterly;
                    default:
                        // "randommonthly" is the stored form of RandomMonthly, so it is not
                        // logged; an empty or unknown value also falls back to RandomMonthly
                        // rather than Invalid.
                        if (!string.IsNullOrEmpty(scheduledScanTypeString) && scheduledScanTypeString != "randommonthly")
                        {
                            LOG.Error("Unexpected AnswersFile.ScheduledScan.Type: " + scheduledScanTypeString);
                        }

                        return InstallConfigScheduledScanType.RandomMonthly;
                }
            }
            set
            {
                // Invalid is never persisted, so the getter can never return it.
                if (value == InstallConfigScheduledScanType.NotSet)
                {
                    return;
                }

                PersistenceProvider.Set(AnswersFileScheduledScanTypeKey, value.ToString().ToLowerInvariant());
            }
        }

        /// <summary>
        /// The product's configured scheduled scan day
        /// </summary>
        public static int? ScheduledScanDay
        {
            get
            {
                string scheduledScanDayString = PersistenceProvider.Get(AnswersFileScheduledScanDayKey) ?? "";
                int scheduledScanDay;
                // No range check is made: any integer stored here is returned unchanged.
                if (int.TryParse(scheduledScanDayString, out scheduledScanDay))
                {
                    return scheduledScanDay;
                }

                if (!string.IsNullOrEmpty(scheduledScanDayString))
                {
                    LOG.Error("Could not retrieve day of the scheduled scan, given: " + scheduledScanDayString);
                }

                return null;
            }
            set
            {
                // Null leaves the stored day as it is.
                if (value == null)
                {
                    return;
                }

                // For an int the invariant-culture formatting gives plain digits, for example 15
                // becomes "15", which int.TryParse reads back.
                PersistenceProvider.Set(AnswersFileScheduledScanDayKey, value.ToString().ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The product's configured scheduled scan hour of the day
        /// </summary>
        public static int? ScheduledScanHourOfDay
        {
            get
            {
                string scheduledScanHourOfDayString = PersistenceProvider.Get(AnswersFileScheduledScanHourKey) ?? "";
                int scheduledScanHourOfDay;
                // No range check is made: any stored integer is returned as the hour unchanged.
                if (int.TryParse(scheduledScanHourOfDayString, out scheduledScanHourOfDay))
                {
                    return scheduledScanHourOfDay;
                }

                if (!string.IsNullOrEmpty(scheduledScanHourOfDayString))
                {
                    LOG.Error("Could not retrieve hour of the scheduled scan, given: " + scheduledScanHourOfDayString);
                }

                return null;
            }
            set
            {
                // Null leaves the stored hour as it is.
                if (value == null)
                {
                    return;
                }

                PersistenceProvider.Set(AnswersFileScheduledScanHourKey, value.ToString().ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Clear any persisted one-to-many configuration
        /// </summary>
        public static void ClearOneToManyConfiguration()
        {
            LOG.Debug("Clearing persistent settings for one-to-many configuration");

            // Clear all the values that we persist after a one-to-many configuration
            PersistenceProvider.Set(ConfiguredUsingAnswersFileKey, "false");
            // Empty strings make the nullable getters return null and ScheduledScanType fall back
            // to RandomMonthly, all without logging errors.
            PersistenceProvider.Set(AnswersFileScheduledTasksUserKey, "");
            PersistenceProvider.Set(AnswersFileScheduledTasksTypeKey, "");
            PersistenceProvider.Set(AnswersFileScheduledScanDisabledKey, "false");
            PersistenceProvider.Set(AnswersFileScheduledScanTypeKey, "");
            PersistenceProvider.Set(AnswersFileScheduledScanDayKey, "");
            PersistenceProvider.Set(AnswersFileScheduledScanHourKey, "");

            // The credentialed scheduled task credentials are only held in memory, so clear them too
            _scheduledTaskCredentials = null;
        }
    }
}
