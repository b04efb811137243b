using System;

namespace meldanix.models.script.conditionalscripts
{
    /// <summary>
    /// A device property that must hold a given value for a script group to apply to the device.
    /// </summary>
    public class DevicePropertyRequirement : IScriptSpecificationElement
    {
        private readonly String key;
        private readonly String value;

        public DevicePropertyRequirement(String key, String value)
        {
            this.key = key;
            this.value = value;
        }

        public bool IsMetBy(asapi.Device device)
        {
            asapi.DeviceProperty property = device.property(key);
            return property != null && property.value().toString() == value;
        }
    }
}
