namespace PelviMex.SystemInformation.OperatingSystem
{
    using System.Collections.Generic;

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
