/*
 * Data classes for system history entries. Each log class carries a title, description, timestamp,
 * category and subcategory, and its constructor fixes the category and subcategory for that kind
 * of entry. Type-specific payloads (script and test results, system or service changes, a BSOD
 * record, an alert type) are held in readonly fields. The summary and change classes are immutable
 * value holders that the log classes wrap. Among the classes shown, only the restore point log
 * declares ISystemHistoryLog; it can be built straight from a Device by reading two of its
 * properties, with fallbacks when they are missing.
 */
using System;
using System.Collections.Generic;
using asapi;
using DateTime = System.DateTime;
using AlertType = PelviMex.SystemInformation.AlertType;
using meldanix.controllers;
using meldanix.models.datetime;
using DateTimeUtility = meldanix.models.datetime.DateTimeUtility;
using PelviMex;
using PelviMex.SystemInformation;
using PelviMex.Utilities.Numeric;
using PelviMex.Actions;
using meldanix.models.alerts;
using ChangeType = meldanix.models.eventdatastore.ChangeType;

namespace meldanix.models.systemhistory
{
    public class TestSummary
    {
        public readonly string Name;
        public readonly int ResultValue;
        public readonly string ResultString;

        /// <summary>
        /// The pair's Key becomes ResultValue and its Value becomes ResultString; after
        /// construction nothing can change them.
        /// </summary>
        public TestSummary(string name, KeyValuePair<int, string> result)
        {
            this.Name = name;
            this.ResultValue = result.Key;
            this.ResultString = result.Value;
        }
    }

    public class ScriptSummary
    {
        public readonly string Name;
        public readonly int ResultValue;
        public readonly string ResultString;
        public readonly DateTime Timestamp;
        public readonly IAction RunScriptAction;
        public readonly List<TestSummary> TestSummaries;

        /// <summary>
        /// The result pair is split as in TestSummary. The testSummaries list is stored by
        /// reference, so later changes made through the caller's list show up in TestSummaries.
        /// </summary>
        public ScriptSummary(string name, KeyValuePair<int, string> result, DateTime timestamp, IAction runScriptAction, List<TestSummary> testSummaries)
        {
            this.Name = name;
            this.ResultValue = result.Key;
            this.ResultString = result.Value;
            this.Timestamp = timestamp;
            this.RunScriptAction = runScriptAction;
            this.TestSummaries = testSummaries;
        }
    }

    /// <summary>
    /// Log entry for one script run, filed under SCRIPTS with no subcategory. No constructor here
    /// sets Description, so it stays null unless a subclass assigns it through the protected
    /// setter.
    /// </summary>
    public class SystemHistoryScriptLog
    {
        public readonly ScriptSummary Summary;
        

        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public DateTime Timestamp { get; protected set; }
        public Category Category { get; protected set; }
        public SubCategory SubCategory { get; protected set; }

        /// <summary>
        /// The entry's Timestamp is taken from the argument, not from summary.Timestamp, and the
        /// two are never compared.
        /// </summary>
        public SystemHistoryScriptLog(DateTime timestamp, String title, ScriptSummary summary)
        {
            Timestamp = timestamp;
            Title = title;
            Category = Category.SCRIPTS;
            SubCategory = SubCategory.NONE;
            Summary = summary;
        }

    }

    public class SystemChange
    {
        public readonly String Key;
        public readonly String Name;
        public readonly String OldValue;
        public readonly String NewValue;

        public SystemChange(String key, String name, String oldValue, String newValue)
        {
            Key = key;
            Name = name;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    public class SystemHistorySystemChangeLog
    {
        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public DateTime Timestamp { get; protected set; }
        public Category Category { get; protected set; }
        public SubCategory SubCategory { get; protected set; }

        public readonly ChangeType Type;
        public readonly List<SystemChange> Changes;

        /// <summary>
        /// isSoftware alone picks the subcategory: true gives SOFTWARE and false gives HARDWARE,
        /// and both land under SYSTEM_CHANGES.
        /// </summary>
        public SystemHistorySystemChangeLog(DateTime timestamp, ChangeType changeType, bool isSoftware, String title, List<SystemChange> changes)
        {
            Timestamp = timestamp;
            Title = title;
            Category = Category.SYSTEM_CHANGES;
            SubCategory = isSoftware ? SubCategory.SOFTWARE : SubCategory.HARDWARE;
            Type = changeType;
            Changes = changes;
        }
    }

    public class SystemHistoryBsodLog
    {
        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public DateTime Timestamp { get; protected set; }
        public Category Category { get; protected set; }
        public SubCategory SubCategory { get; protected set; }

        public readonly IBsod Bsod;

        /// <summary>
        /// Title and Description are not assigned and stay null; everything about the crash is
        /// reached through Bsod.
        /// </summary>
        public SystemHistoryBsodLog(DateTime timestamp, IBsod bsod)
        {
            Timestamp = timestamp;
            Category = Category.BSOD;
            SubCategory = SubCategory.NONE;
            Bsod = bsod;
        }
    }

    public class ServiceChange
    {
        public readonly String OldValue;
        public readonly String NewValue;

        public ServiceChange(String oldValue, String newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    public class SystemHistoryServiceLog
    {
        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public DateTime Timestamp { get; protected set; }
        public Category Category { get; protected set; }
        public SubCategory SubCategory { get; protected set; }

        public readonly ChangeType Type;
        public readonly String StartupType;
        public readonly List<ServiceChange> Changes;

        /// <summary>
        /// Filed under SERVICE_PROCESS_CHANGES/SERVICE. It is the only log shown whose constructor
        /// takes a description argument rather than leaving Description null.
        /// </summary>
        public SystemHistoryServiceLog(DateTime timestamp, ChangeType changeType, String title, String description, String startupType, List<ServiceChange> changes)
        {
            Timestamp = timestamp;
            Title = title;
            Description = description;
            Type = changeType;
            Category = Category.SERVICE_PROCESS_CHANGES;
            SubCategory = SubCategory.SERVICE;
            StartupType = startupType;
            Changes = changes;
        }
    }

    public class SystemHistoryStartupProcessLog
    {
        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public DateTime Timestamp { get; protected set; }
        public Category Category { get; protected set; }
        public SubCategory SubCategory { get; protected set; }

        public readonly ChangeType Type;

        /// <summary>
        /// Shares the SERVICE_PROCESS_CHANGES category with service logs and is told apart by the
        /// STARTUP_PROCESS subcategory; Description stays null.
        /// </summary>
        public SystemHistoryStartupProcessLog(DateTime timestamp, String title, ChangeType changeType)
        {
            Timestamp = timestamp;
            Title = title;
            Type = changeType;
            Category = Category.SERVICE_PROCESS_CHANGES;
            SubCategory = SubCategory.STARTUP_PROCESS;
        }
    }

    public class SystemHistoryAlertLog
    {
        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public DateTime Timestamp { get; protected set; }
        public Category Category { get; protected set; }
        public SubCategory SubCategory { get; protected set; }
        
        public readonly AlertType Type;

        /// <summary>
        /// Maps an AlertLog onto the general constructor. Its type code goes through
        /// MeldanixAlert.GetAlertType, its timestamp through AsapiDateTimeUtility.ToSystemDateTime,
        /// its key becomes Title and its message becomes Description.
        /// </summary>
        public SystemHistoryAlertLog(AlertLog alertLog)
            : this(MeldanixAlert.GetAlertType(alertLog.type()),
                AsapiDateTimeUtility.ToSystemDateTime(alertLog.timeStamp()),
                alertLog.key(),
                alertLog.message())
        {
        }

        public SystemHistoryAlertLog(AlertType type, DateTime timestamp, String title, String description)
        {
            Title = title;
            Type = type;
            Description = description;
            Timestamp = timestamp;
            Category = Category.ALERTS;
            SubCategory = SubCategory.NONE;
        }
    }

    public class SystemHistoryRestorePointLog : ISystemHistoryLog
    {
        public string Title { get; protected set; }
        public string Description { get; protected set; }
        public DateTime Timestamp { get; protected set; }
        public Category Category { get; protected set; }
        public SubCategory SubCategory { get; protected set; }

        /// <summary>
        /// Falls back to DateTimeUtility's minimum UTC time in three cases: a null device, a
        /// missing SystemRestorePoint_CreationTime property, or a value that fails US-culture
        /// parsing. For example, a property text that does not parse returns the minimum time
        /// rather than throwing.
        /// </summary>
        private static DateTime GetRestorePointTime(Device restorePointDevice)
        {
            if (restorePointDevice == null)
            {
                return DateTimeUtility.GetMinUtcDateTime();
            }

            DeviceProperty timeProperty = restorePointDevice.property("SystemRestorePoint_CreationTime");
            if (timeProperty == null)
            {
                return DateTimeUtility.GetMinUtcDateTime();
            }

            DateTime dt;

            if (!DateTimeParser.TryParseDateWithUSCulture(timeProperty.value().toString(), out dt))
                return DateTimeUtility.GetMinUtcDateTime();

            return dt;
        }

        /// <summary>
        /// Returns null for a null device or a missing SystemRestorePoint_Description property;
        /// otherwise it returns the property value's text.
        /// </summary>
        private static String GetRestorePointDescription(Device restorePointDevice)
        {
            if (restorePointDevice == null)
            {
                return null;
            }

            DeviceProperty nameProperty = restorePointDevice.property("SystemRestorePoint_Description");
            if (nameProperty == null)
            {
                return null;
            }

            return nameProperty.value().toString();
        }

        /// <summary>
        /// The restore point's description becomes the Title. A null device therefore gives a log
        /// with a null Title and the minimum UTC timestamp.
        /// </summary>
        public SystemHistoryRestorePointLog(Device restorePointDevice)
            : this(GetRestorePointDescription(restorePointDevice),
            GetRestorePointTime(restorePointDevice))
        {
        }

        /// <summary>
        /// Only Title, Timestamp and Category are assigned. Description stays null and SubCategory
        /// keeps its enum type's default value.
        /// </summary>
        public SystemHistoryRestorePointLog(String title, DateTime timestamp)
        {
            Title = title;
            Timestamp = timestamp;
            Category = Category.RESTORE_POINTS;
        }
    }
}
