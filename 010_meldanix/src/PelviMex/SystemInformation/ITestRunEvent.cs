namespace PelviMex.SystemInformation
{
    using System;

    /// <summary>
    /// An event of a test run.
    /// </summary>
    public interface ITestRunEvent
    {
        DateTime TimeStamp { get; }
        string EventCode { get; }
        System.Collections.Generic.IEnumerable<ITestRunTip> Tips { get; }
        string Label { get; }
    }
}
