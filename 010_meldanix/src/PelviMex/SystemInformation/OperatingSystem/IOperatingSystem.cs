namespace PelviMex.SystemInformation.OperatingSystem
{
    using System.Collections.Generic;

    /// <summary>
    /// Facts of the operating system.
    /// </summary>
    public interface IOperatingSystem
    {
        List<IDisabledDevice> DisabledDevices { get; }
        event ExecuteOperationDelegate DisabledDevicesChanged;
        IAlertLog LastCrash { get; }
        bool IsWindows7 { get; }
        bool IsWindows8 { get; }
        bool IsWindows81 { get; }
        bool IsWindows10 { get; }
        bool Is64BitOS { get; }
        bool IsWindowsVista { get; }
        bool IsWindowsXP { get; }
        IStartMenu StartMenu { get; }
        IRegistry Registry { get; }
    }
}
