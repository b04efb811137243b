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
    /// Results of the hardware scans.
    /// </summary>
    public interface IHardware
    {
        IHardwareScanInfo HardwareScan(PropertyUpdateDelegate onReload);
        IHardwareScanInfo LastResultForDevice(string deviceGuid, ExecuteOperationDelegate onReload);
        IEnumerable<ITestRunInfo> LastFailingResultsForDevice(string deviceGuid, ExecuteOperationDelegate onReload);
        IHardwareScanInfo LastDiagnosticResult();
        IHardwareScanInfo GetMostRecentScan(DateTime fromTime, DateTime toTime, string scriptName);
    }
}
