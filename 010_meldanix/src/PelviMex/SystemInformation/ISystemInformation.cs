using System;
using System.Collections.Generic;
using meldanix.controllers;
using meldanix.models.alerts;
using meldanix.models.datetime;
using meldanix.models.device;
using meldanix.models.script;
using meldanix.models.sysinfo;
using meldanix.models.sysinfo.custom;
using meldanix.models.test;
using asapi;
using DateTime = System.DateTime;

namespace PelviMex.SystemInformation
{
    /// <summary>
    /// The machine's system information: devices, hardware scans, alerts, blue screens, operating system.
    /// </summary>
    public interface ISystemInformation
    {
        IDevices Devices { get; }
        IHardware Hardware { get; }
        IAlerts Alerts { get; }
        IBlueScreens Bsod { get; }
        OperatingSystem.IOperatingSystem OS { get; }
        string GetProperty(string property, PropertyUpdateDelegate onValueRetrieved = null, bool throwOnNotAvailable = false);
        string GetCustomProperty(string property, ExecuteOperationDelegate onValueRetrieved = null, bool throwOnNotAvailable = false);
        void RegisterForUpdatesToProperties(ICollection<string> properties, PropertyUpdateDelegate onUpdate);
        void RegisterForUpdatesToCustomProperties(ICollection<string> properties, ExecuteOperationDelegate onUpdate);
        void RequestRefreshOfDevices(string deviceCapabilities);
    }
}
