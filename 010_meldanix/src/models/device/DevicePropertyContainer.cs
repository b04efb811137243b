/*
 * Holds one device property and its numbered child containers as a tree, and replays that tree
 * into an IDeviceSysinfoHandler. Each node reports itself, recurses into its children by ascending
 * index, then calls OnExitProperty, so the handler receives nested enter/exit pairs.
 */
using System.Collections.Generic;
using asapi;

namespace meldanix.models.device
{
    internal class DevicePropertyContainer
    {
        private readonly DeviceProperty property;
        /// <summary>
        /// Sorted by index, so the visit order does not depend on the order in which children were
        /// added.
        /// </summary>
        private readonly SortedDictionary<int, DevicePropertyContainer> subproperties = new SortedDictionary<int, DevicePropertyContainer>();

        /// <summary>
        /// Leaves property null, so HandleProperty and PropertyKey throw NullReferenceException on
        /// a container built this way.
        /// </summary>
        public DevicePropertyContainer()
        {
            property = null;
        }

        public DevicePropertyContainer(DeviceProperty property)
        {
            this.property = property;
        }

        public void HandleProperty(IDeviceSysinfoHandler handler, DevicePropFilterHelper propertyFilter)
        {
            // A non-null key from the filter replaces the property's own localized name with a
            // string from MeldanixLocalization.
            var keyToUse = propertyFilter.PropertyExternalStringKey(property.key());
            var originalKey = property.localizedName();
            if (keyToUse != null)
            {
                originalKey = meldanix.models.properties.MeldanixLocalization.GetString(keyToUse);
            }

            if (property.type().stringValue() == "TABLE")
            {
                handler.OnTableProperty(originalKey, property.value().toTable());
            }
            else
            {
                handler.OnStringProperty(originalKey, property.value().toString());
            }

            foreach (DevicePropertyContainer subProp in subproperties.Values)
            {
                subProp.HandleProperty(handler, propertyFilter);
            }

            handler.OnExitProperty();
        }

        public void AddSubProperty(int index, DevicePropertyContainer subproperty)
        {
            // Throws ArgumentException on a duplicate index; callers can use ContainsKey to check
            // first.
            subproperties.Add(index, subproperty);
        }

        public string PropertyKey
        {
            get { return property.key(); }
        }

        public bool ContainsKey(int key)
        {
            return subproperties.ContainsKey(key);
        }
    }
}
