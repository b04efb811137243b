/*
 * Walks a device, its sub-devices and their property trees, and reports them to an
 * IDeviceSysinfoHandler as nested enter and exit calls. Without filtering, each non-internal
 * property is reported as soon as it is reached. With filtering, DevicePropFilterHelper decides
 * which properties show and at which config positions. The walk then builds
 * DevicePropertyContainer trees keyed by those positions and flushes them in ascending order once
 * a device's properties are done. Sub-devices are visited only when their own filter helper
 * matched a config element.
 */
using System.Collections.Generic;
using asapi;
using meldanix.interfaces;

namespace meldanix.models.device {
    public class DeviceSysinfoIterator {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DeviceSysinfoIterator));
        private readonly Device device;
        private readonly IDeviceSysinfoHandler handler;
        private readonly bool filterProperties;
        /// <summary>
        /// Root containers of the device being walked, keyed by config position; the sorted keys
        /// give output order, and the dictionary is shared across recursion.
        /// </summary>
        private readonly SortedDictionary<int, DevicePropertyContainer> orderedProperties = new SortedDictionary<int, DevicePropertyContainer>();

        public DeviceSysinfoIterator(Device device, IDeviceSysinfoHandler handler, bool filterProperties){
            this.device = device;
            this.filterProperties = filterProperties;
            this.handler = handler;
        }

        public void Start(){
            DevicePropFilterHelper devicePropertyFilter = new DevicePropFilterHelper(device);
            IterateDevice(device, devicePropertyFilter, true);
        }

        /// <summary>
        /// The same condition guards OnDevice and OnExitDevice, and the filter's node does not
        /// change in between, so the calls stay paired; the top level always gets both.
        /// </summary>
        private void IterateDevice(Device dev, DevicePropFilterHelper propertyFilter, bool topLevel)
        {
            // If it's the top level, then we want to display it, even if it doesn't have any properties
            if ((!filterProperties ||
                 ( filterProperties && propertyFilter.DeviceHasProperties() )) || topLevel)
            {
                handler.OnDevice(dev.name(), dev.guid(), dev.deviceType().iconName());
            }

            var topProperties = dev.topProperties();
            foreach (var topProperty in topProperties)
            {
                if (topProperty == null)
                    continue;

                if (filterProperties)
                {
                    // A property not listed directly under the device is still walked with index
                    // -1, creating no container, so listed descendants can be placed.
                    if (propertyFilter.DisplayProperty(topProperty.key(), null, null))
                    {
                        var ranks = propertyFilter.PropertyRank(topProperty.key(), -1, -1);
                        foreach (var rank in ranks)
                        {
                            IteratePropertyTree(-1, rank, topProperty, dev, propertyFilter, null);
                        }
                    }
                    else
                    {
                        IteratePropertyTree(-1, -1, topProperty, dev, propertyFilter, null);
                    }
                }
                else
                {
                    IteratePropertyTree(-1, -1, topProperty, dev, propertyFilter, null);
                }
            }

            if (filterProperties)
            {
                // Flushed before child devices are walked, so this device's properties come first
                // and the shared dictionary starts empty for each child.
                foreach (var property in orderedProperties.Values)
                {
                    property.HandleProperty(handler, propertyFilter);
                }
                orderedProperties.Clear();
            }

            Device_Vector children = dev.children();
            foreach (Device child in children)
            {
                // Child devices without a matching config element are skipped in both filtered and
                // unfiltered mode.
                DevicePropFilterHelper childPropertyFilter = propertyFilter.SubDevicePropFilterHelper(child);
                if (childPropertyFilter.DeviceExists())
                {
                    IterateDevice(child, childPropertyFilter, false);
                }
            }
            if ((!filterProperties ||
                 ( filterProperties && propertyFilter.DeviceHasProperties() )) || topLevel)
            {
                handler.OnExitDevice();
            }
        }

        /// <summary>
        /// parentIndex and addPropertyAtIndex are config positions, -1 meaning none;
        /// parentContainer is the nearest placed ancestor, and addPropertyAtIndex -1 walks without
        /// placing.
        /// </summary>
        private void IteratePropertyTree(int parentIndex, int addPropertyAtIndex, DeviceProperty devProperty, Device parent, DevicePropFilterHelper propertyFilter, DevicePropertyContainer parentContainer)
        {
            // An internal property is dropped together with its whole subtree.
            if (devProperty.category().isCapable(PropertyCategory.Internal()))
            {
                return;
            }

            DevicePropertyContainer newParentContainer = null;

            if (filterProperties)
            {
                if (addPropertyAtIndex != -1)
                {
                    newParentContainer = new DevicePropertyContainer(devProperty);
                    if (parentContainer == null)
                    {
                        // A second property at the same position is logged and left out; checking
                        // first avoids the exception SortedDictionary.Add throws on a duplicate
                        // key.
                        if (!orderedProperties.ContainsKey(addPropertyAtIndex))
                        {
                            orderedProperties.Add(addPropertyAtIndex, newParentContainer);
                        }
                        else
                        {
                            LOG.Warn("Ignoring duplicate property found for key: '" + devProperty.key());
                        }
                    }
                    else
                    {
                        if (!parentContainer.ContainsKey(addPropertyAtIndex))
                        {
                            parentContainer.AddSubProperty(addPropertyAtIndex, newParentContainer);
                        }
                        else
                        {
                            LOG.Warn("Ignoring duplicate property found for key: '" + devProperty.key());
                        }
                    }
                }
            }
            else
            {
                
                // Unfiltered mode reports the value now and calls OnExitProperty after the
                // children, so the handler sees properties nested as on the device.
                if (devProperty.type().stringValue() == "TABLE")
                {
                    handler.OnTableProperty(devProperty.localizedName(), devProperty.value().toTable());
                }
                else
                {
                    handler.OnStringProperty(devProperty.localizedName(), devProperty.value().toString());
                }
            }

            DeviceProperty_Vector children = devProperty.children(parent);
            foreach (DeviceProperty child in children)
            {
                if (child == null)
                    continue;

                // If we are filtering properties
                if (filterProperties)
                {
                    string parentKey = null;
                    if (parentContainer != null)
                        parentKey = parentContainer.PropertyKey;
                    // The grandparent key passed here is the key of the nearest placed container
                    // above devProperty.
                    bool propExists = propertyFilter.DisplayProperty(child.key(), devProperty.key(), parentKey);
                    if (propExists)
                    {
                        // Example: config <property key="cpu"> at position 0 holds <property
                        // key="speed"> at position 1. cpu is placed at orderedProperties[0] with
                        // addPropertyAtIndex 0 and parentIndex -1. For its child speed, the
                        // top-level lookup finds nothing. PropertyRank("speed", 0, -1) then
                        // returns [1], making speed sub-property 1 of the cpu container. The third
                        // lookup, with parentIndex -1, searches the top level again.
                        List<int> ranks = propertyFilter.PropertyRank(child.key(), -1, -1);
                        foreach (int rank in ranks)
                        {
                            IteratePropertyTree(-1, rank, child, parent, propertyFilter, null);
                        }

                        List<int> gparrentRanks = propertyFilter.PropertyRank(child.key(), addPropertyAtIndex, parentIndex);
                        foreach (int rank in gparrentRanks)
                        {
                            IteratePropertyTree(addPropertyAtIndex, rank, child, parent, propertyFilter, newParentContainer);
                        }

                        List<int> parentRanks = propertyFilter.PropertyRank(child.key(), parentIndex, -1);
                        foreach (int rank in parentRanks)
                        {
                            IteratePropertyTree(parentIndex, rank, child, parent, propertyFilter, parentContainer);
                        }
                    }
                    else
                    {
                        // An unlisted child is walked without placing it, carrying down the
                        // nearest container and its position so listed descendants attach there.
                        if (newParentContainer != null)
                        {
                            IteratePropertyTree(addPropertyAtIndex, -1, child, parent, propertyFilter,
                                newParentContainer);
                        }
                        else
                        {
                            IteratePropertyTree(parentIndex, -1, child, parent, propertyFilter, parentContainer);
                        }
                    }
                }
                else
                {
                    IteratePropertyTree(-1, -1, child, parent, propertyFilter, null);
                }
            }

            if (!filterProperties)
            {
                handler.OnExitProperty();
            }
        }
    }
}
