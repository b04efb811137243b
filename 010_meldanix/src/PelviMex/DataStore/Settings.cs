/*
 * Gathers user preferences stored as strings in the application data store: comma-separated lists,
 * booleans with defaults, and nested proxy, drive-space and scheduled-task objects created on
 * first access. Setters for disabled categories, the pie view and usage tracking run their
 * registered handlers right after writing; the other setters only write. Usage tracking is kept in
 * CacheSettings rather than the data store, and each change is also submitted to the data
 * redistributor. The toolbar flag is not stored here; it is read from and written to
 * ToolbarHelper.
 */
using System;
using System.Collections.Generic;

using PelviMex;
using PelviMex.AddOn;
using PelviMex.Utilities;

using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.models.taskscheduler;

using tonopahclient;


namespace PelviMex.DataStore
{
    sealed class Settings : ISettings
    {
        #region Constants
        private const string DISABLED_CATEGORIES_KEY = "DisabledViewCategories";
        private const string DSM_PIE_VIEW_KEY = "DriveSpaceManagerPieView";
        private const string ALERTS_LEVELS_KEY = "EnabledAlertNotificationLevels";
        private const string SYSTEM_TRAY_ENABLED_KEY = "SystemTrayEnabled";
        private const string PLAY_SOUND_KEY = "SoundNotificationEnabled";
        private const string SHOW_TOOLBAR_ON_LAUNCH = "ShowToolbarOnLaunch";
        #endregion

        #region Data Members
        #region Change Operations
        private readonly ExecuteOperationCollection onDisabledCategoriesChangeCollection = new ExecuteOperationCollection();
        private readonly ExecuteOperationCollection onDsmViewChangeCollection = new ExecuteOperationCollection();
        private readonly ExecuteOperationCollection onTrackChangeCollection = new ExecuteOperationCollection();
        #endregion

        #region Contained Settings Objects
        private IProxyInfo proxyInfo;
        private IDriveSpaceManagerInfo dsmInfo;
        private IMeldanixTask scheduledTask;
        #endregion

        private CacheSettings cacheSettings;

        #endregion

        #region Properties
        public List<string> DisabledCategories
        {
            get { return GetStringListValue(DISABLED_CATEGORIES_KEY); }
            set
            {
                WriteListValue(DISABLED_CATEGORIES_KEY, value);
                onDisabledCategoriesChangeCollection.Execute();
            }
        }
        public void RegisterForDisabledCategoriesChanged(ExecuteOperationDelegate onChanged)
        {
            onDisabledCategoriesChangeCollection.Add(onChanged);
        }

        public bool DriveSpaceManagerPieView
        {
            get { return GetBoolValue(DSM_PIE_VIEW_KEY, true); }
            set
            {
                Core.Instance.DataStore.WriteValue(DSM_PIE_VIEW_KEY, value.ToString());
                onDsmViewChangeCollection.Execute();
            }
        }
        public void RegisterForDriveSpaceManagerViewChanged(ExecuteOperationDelegate onChanged)
        {
            onDsmViewChangeCollection.Add(onChanged);
        }
        public void UnregisterForDriveSpaceManagerViewChanged(ExecuteOperationDelegate onChanged)
        {
            onDsmViewChangeCollection.Remove(onChanged);
        }

        public IProxyInfo ProxyInfo
        {
            get { return proxyInfo ?? (proxyInfo = new ProxyInfo()); }
        }

        public List<ActionItemStatus> EnabledNotificationAlertLevels
        {
            get
            {
                if (!Core.Instance.DataStore.ContainsKey(ALERTS_LEVELS_KEY))
                {
                    // Only a missing key gives this default; a stored empty list reads back as an
                    // empty list, because ContainsKey is then true.
                    return new List<ActionItemStatus> { ActionItemStatus.CriticalOnly };
                }

                List<ActionItemStatus> retList = new List<ActionItemStatus>();
                List<string> storedStrLevels = GetStringListValue(ALERTS_LEVELS_KEY);
                foreach (string strLevel in storedStrLevels)
                {
                    // Names are matched ignoring case; a stored name that is not an
                    // ActionItemStatus member makes Enum.Parse throw.
                    retList.Add((ActionItemStatus)Enum.Parse(typeof(ActionItemStatus), strLevel, true));
                }
                return retList;
            }
            // Enum values are written by name, the form Enum.Parse reads back; no handlers run for
            // this key.
            set { WriteListValue(ALERTS_LEVELS_KEY, value); }
        }

        public bool SystemTrayEnabled
        {
            get { return GetBoolValue(SYSTEM_TRAY_ENABLED_KEY, AppSetting.ENABLE_TRAY_BY_DEFAULT.BoolValue); }
            set { Core.Instance.DataStore.WriteValue(SYSTEM_TRAY_ENABLED_KEY, value.ToString()); }
        }

        public bool PlaySoundOnNewContent
        {
            get { return GetBoolValue(PLAY_SOUND_KEY, true); }
            set { Core.Instance.DataStore.WriteValue(PLAY_SOUND_KEY, value.ToString()); }
        }

        public bool ShowToolbarOnLaunch
        {
            get { return GetBoolValue(SHOW_TOOLBAR_ON_LAUNCH, AppSetting.TOOLBAR_SHOW_ON_LAUNCH.BoolValue); }
            set { Core.Instance.DataStore.WriteValue(SHOW_TOOLBAR_ON_LAUNCH, value.ToString()); }
        }

        public IDriveSpaceManagerInfo DriveSpaceManagerInfo
        {
            get { return dsmInfo ?? (dsmInfo = new DriveSpaceManagerInfo(Core.Instance.Application.DataDirectory + "\\datastore\\")); }
        }
        public IMeldanixTask ScheduledTask
        {
            get
            {
                if (scheduledTask == null)
                {
                    string taskAppStr = AppSetting.SCHEDULED_TASKS.StringValue;
                    // Built once from the application setting string and reused for the life of
                    // this object.
                    scheduledTask = MeldanixTask.TaskFromAppSettingString(taskAppStr);
                }
                return scheduledTask;
            }
        }

        private CacheSettings CacheSettings
        {
            get { return cacheSettings ?? (cacheSettings = new CacheSettings()); }
        }
        public Nullable<bool> TrackUsageData
        {
            get
            {
                // null means no preference has been stored yet.
                if (!CacheSettings.allowUsageDataExists())
                {
                    return null;
                }
                return CacheSettings.getAllowUsageData();
            }
            set
            {
                Nullable<bool> previousState = TrackUsageData;
                // Assigning null is treated as false.
                bool trackState = value.GetValueOrDefault();
                // Nothing happens when a stored state already equals the new one. For example,
                // assigning true with nothing stored proceeds, while assigning false with false
                // stored does nothing.
                if (!previousState.HasValue || trackState != previousState.GetValueOrDefault())
                {
                    CacheSettings.setAllowUsageData(trackState);

                    // The third argument is the previous state when one existed (it must differ,
                    // hence !trackState) and the new state otherwise: false to true gives false,
                    // while nothing stored to true gives true.
                    Core.Instance.DataRedistributor.SubmitData(new UserSettingData("TrackUsageData",
                                                                                    trackState,
                                                                                    previousState.HasValue ? !trackState : trackState));
                    // Handlers run after the cache and the report are updated.
                    onTrackChangeCollection.Execute();
                }
            }
        }
        public void RegisterForTrackUsageDataChanged(ExecuteOperationDelegate onChanged)
        {
            onTrackChangeCollection.Add(onChanged);
        }

        public bool ToolbarEnabled
        {
            get { return ToolbarHelper.IsToolbarVisible(); }
            set { ToolbarHelper.SetToolbarVisible(value); }
        }
        #endregion

        #region Grabbing Settings Helper
        private static List<string> GetStringListValue(string key)
        {
            string listString = Core.Instance.DataStore.GetValue(key);
            List<string> returnList = new List<string>();
            // Empty entries are dropped, so the trailing comma from WriteListValue adds no item;
            // an entry containing a comma comes back as two entries.
            string[] stringArray = listString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string temp in stringArray)
            {
                returnList.Add(temp);
            }
            return returnList;
        }
        private static void WriteListValue<T>(string key, IEnumerable<T> value)
        {
            string listString = "";
            foreach (T thisT in value)
            {
                // Each item is followed by a comma: ["a","b"] becomes "a,b," and an empty list
                // becomes "".
                listString += thisT + ",";
            }
            Core.Instance.DataStore.WriteValue(key, listString);
        }

        internal static bool GetBoolValue(string key, bool defaultValue)
        {
            string str = Core.Instance.DataStore.GetValue(key);
            bool returnVal = defaultValue;
            // An empty or missing value gives the default. Non-empty text that is not a boolean
            // gives false, because TryParse sets its output to false on failure.
            if (!String.IsNullOrEmpty(str))
            {
                bool.TryParse(str, out returnVal);
            }
            return returnVal;
        }
        #endregion
    }
}
