namespace PelviMex.SystemInformation
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The result of one hardware scan.
    /// </summary>
    public interface IHardwareScanInfo
    {
        DateTime TimeStamp { get; }
        IEnumerable<string> Results { get; }
        string OverallResult { get; }
    }
}
