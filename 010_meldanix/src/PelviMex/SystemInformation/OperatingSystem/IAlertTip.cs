using asapi;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using PelviMex.SystemInformation;
using PelviMex.SystemInformation.OperatingSystem;
using System.Collections.Generic;
using System;

namespace PelviMex.SystemInformation.OperatingSystem
{
    /// <summary>
    /// A tip that helps with an alert.
    /// </summary>
    public interface IAlertTip
    {
        string ActionName { get; }
        string ActionText { get; }
    }
}
