namespace PelviMex.SystemInformation
{
    using System.Collections.Generic;

    /// <summary>
    /// The enumerated devices and their properties.
    /// </summary>
    public interface IDevices
    {
        void Accumulate(string capability, ICollection<string> requiredProperties, DeviceAccumulatorCallback callback, ICollection<string> optionalProperties);
        string GetFirstProperty(string capability, string property, bool throwOnNotAvailable);
        IValue GetFirstPropertyValue(string capability, string property);
        void RegisterForUpdatesToProperties(string capability, ICollection<string> properties, ExecuteOperationDelegate onUpdate, string addOn);
        void UnregisterForUpdates(string capability, string addOn);
        IEnumerable<IDevice> GetAllDevices();
        IEnumerable<IDevice> GetTestableDevices();
        IEnumerable<IDevice> GetDevicesByCapability(string capability);
        IDevice GetDeviceByGuid(string guid);
    }
}
