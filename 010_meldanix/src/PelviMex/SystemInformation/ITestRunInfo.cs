namespace PelviMex.SystemInformation
{
    using System;

    /// <summary>
    /// One test run.
    /// </summary>
    public interface ITestRunInfo
    {
        string Result { get; }
        string DeviceType { get; }
        string LocalizedDeviceType { get; }
        string DeviceName { get; }
        DateTime TimeStamp { get; }
        System.Collections.Generic.IEnumerable<ITestRunEvent> Events { get; }
        string ErrorCode { get; }
        int Id { get; }
        string TestName { get; }
        string TestGuid { get; }
    }
}
