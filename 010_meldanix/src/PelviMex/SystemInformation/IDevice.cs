namespace PelviMex.SystemInformation
{
    using System.Collections.Generic;

    /// <summary>
    /// One enumerated device.
    /// </summary>
    public interface IDevice
    {
        string Label { get; }
        IEnumerable<IDevice> GetChildDevices();
        IEnumerable<IProperty> GetProperties();
        IProperty GetProperty(string id);
        string GetDeviceCapabilities();
        bool CanRunTests();
    }
}
