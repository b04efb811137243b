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
using System;
using DateTime = System.DateTime;

namespace PelviMex.SystemInformation
{
    /// <summary>
    /// The enumerated devices and their properties.
    /// </summary>
    public interface IDevices
    {
        void Accumulate(string capability, ICollection<string> requiredProperties, DeviceAccumulatorCallback callback, ICollection<string> optionalProperties);
        string GetFirstProperty(string capability, string property, bool throwOnNotAvailable = false);
        IValue GetFirstPropertyValue(string capability, string property);
        void RegisterForUpdatesToProperties(string capability, ICollection<string> properties, PropertyUpdateDelegate onUpdate);
        void UnregisterForUpdates(string capability, string addOn);
        IEnumerable<IDevice> GetAllDevices();
        IEnumerable<IDevice> GetTestableDevices();
        IEnumerable<IDevice> GetDevicesByCapability(string capability);
        IDevice GetDeviceByGuid(string guid);
    }
}
