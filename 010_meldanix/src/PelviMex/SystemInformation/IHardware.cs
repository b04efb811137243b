namespace PelviMex.SystemInformation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Results of the hardware scans.
    /// </summary>
    public interface IHardware
    {
        IHardwareScanInfo HardwareScan(ExecuteOperationDelegate onReload);
        IHardwareScanInfo LastResultForDevice(string deviceGuid, ExecuteOperationDelegate onReload);
        IEnumerable<ITestRunInfo> LastFailingResultsForDevice(string deviceGuid, ExecuteOperationDelegate onReload);
        IHardwareScanInfo LastDiagnosticResult();
        IHardwareScanInfo GetMostRecentScan(DateTime fromTime, DateTime toTime, string scriptName);
    }
}
