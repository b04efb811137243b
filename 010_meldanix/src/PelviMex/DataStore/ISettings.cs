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
    /// <summary>
    /// The user's settings.
    /// </summary>
    public interface ISettings
    {
        List<string> DisabledCategories { get; set; }
        void RegisterForDisabledCategoriesChanged(ExecuteOperationDelegate onChanged);
        bool DriveSpaceManagerPieView { get; set; }
        void RegisterForDriveSpaceManagerViewChanged(ExecuteOperationDelegate onChanged);
        void UnregisterForDriveSpaceManagerViewChanged(ExecuteOperationDelegate onChanged);
        IProxyInfo ProxyInfo { get; }
        List<ActionItemStatus> EnabledNotificationAlertLevels { get; set; }
        bool SystemTrayEnabled { get; set; }
        bool PlaySoundOnNewContent { get; set; }
        bool ShowToolbarOnLaunch { get; set; }
        IDriveSpaceManagerInfo DriveSpaceManagerInfo { get; }
        IMeldanixTask ScheduledTask { get; }
        Nullable<bool> TrackUsageData { get; set; }
        void RegisterForTrackUsageDataChanged(ExecuteOperationDelegate onChanged);
        bool ToolbarEnabled { get; set; }
    }
}
