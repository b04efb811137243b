using System.Collections.Generic;
using asapi;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using PelviMex.SystemInformation;
using PelviMex.SystemInformation.OperatingSystem;
using System;

namespace PelviMex.SystemInformation.OperatingSystem
{
    /// <summary>
    /// A device Windows has disabled.
    /// </summary>
    public interface IDisabledDevice
    {
        int Index { get; }
        string Label { get; }
        List<IAlertTip> Tips { get; }
    }
}
