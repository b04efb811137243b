using asapi;

namespace meldanix.models.scriptlet.observers.detail
{
    /// <summary>
    /// Runs one delegate when the watched property changes and another when the engine reports it
    /// anew.
    /// </summary>
    public class PropertyObserver : DeviceObserver
    {
        private readonly PropertyEventDelegate onChanged;
        private readonly PropertyEventDelegate onNew;

        public PropertyObserver(Device device, DeviceProperty property, PropertyEventDelegate onChanged, PropertyEventDelegate onNew)
        {
            this.onChanged = onChanged;
            this.onNew = onNew;
        }

        public override void handlePropertyChanged(Device device, DeviceProperty newProperty)
        {
            onChanged(device, newProperty);
        }

        public override void handleNewProperty(Device device, DeviceProperty property)
        {
            onNew(device, property);
        }
    }
}
