using System.Collections.Generic;
using System;
using PelviMex;
using PelviMex.SystemInformation;
using asapi;
using meldanix.controllers;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.models.sysinfo;
using System.Drawing;

namespace PelviMex.SystemInformation
{
    /// <summary>
    /// One enumerated device.
    /// </summary>
    public interface IDevice
    {
        string Id { get; }
        string Label { get; }
        IEnumerable<IDevice> GetChildDevices();
        IEnumerable<IProperty> GetProperties();
        IProperty GetProperty(string id);
        string GetDeviceCapabilities();
        bool CanRunTests();
    }
}
