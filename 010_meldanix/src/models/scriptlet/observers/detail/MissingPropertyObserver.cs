using System.Collections.Generic;
using asapi;

namespace meldanix.models.scriptlet.observers.detail
{
    /// <summary>
    /// Called with the device and the property when a property the engine watches for appears.
    /// </summary>
    public delegate void PropertyEventDelegate(Device device, DeviceProperty property);

    /// <summary>
    /// Waits for a property that a device does not have yet, and runs its delegates when the
    /// engine reports it.
    /// </summary>
    public class MissingPropertyObserver : DeviceObserver
    {
        private readonly List<PropertyEventDelegate> delegates = new List<PropertyEventDelegate>();

        public MissingPropertyObserver(Device device)
        {
        }

        public void AddDelegate(PropertyEventDelegate onPropertyFound)
        {
            lock (delegates)
            {
                delegates.Add(onPropertyFound);
            }
        }

        public override void handleNewProperty(Device device, DeviceProperty property)
        {
            PropertyEventDelegate[] list;
            lock (delegates)
            {
                list = delegates.ToArray();
            }
            foreach (PropertyEventDelegate d in list)
            {
                d(device, property);
            }
        }
    }
}
