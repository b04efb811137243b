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
    /// The cached alerts.
    /// </summary>
    public interface IAlerts
    {
        IEnumerable<IAlert> CachedAlerts();
        void RegisterForUpdates(string addOn, ExecuteOperationDelegate onUpdate);
        void UnregisterForUpdates(string addOn);
    }
}
