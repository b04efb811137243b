// Stand-in for the diagnostic engine (asapi), not this program's code: hands a device's property
// events to an observer of one property key.
namespace asapi
{
    internal class PropertyKeyObserver : DeviceObserver
    {
        private readonly string key;
        private readonly DeviceObserver observer;

        public PropertyKeyObserver(string key, DeviceObserver observer)
        {
            this.key = key;
            this.observer = observer;
        }

        public override void handleNewProperty(Device device, DeviceProperty property)
        {
            if (property.key() == key)
            {
                observer.handleNewProperty(device, property);
            }
        }

        public override void handlePropertyChanged(Device device, DeviceProperty newProperty)
        {
            if (newProperty.key() == key)
            {
                observer.handlePropertyChanged(device, newProperty);
            }
        }
    }
}
