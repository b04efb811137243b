/*
 * Builds one node of the sysinfo page tree from an XML property element and the device property it
 * describes, then replays that tree into a page handler. The constructor sets the title and detail
 * flag and then walks the child nodes. A property child is resolved by key against a dictionary
 * that flattens all descendants of this device property, and it becomes a nested
 * SysinfoPageProperty. Include children pull in a shared block from the includes provider and
 * process it as if it were inline. CallHandler emits this property, then its children, then
 * EndProperty, so the handler sees properly nested begin and end calls.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using asapi;

using meldanix.interfaces;
using meldanix.models.properties;
using asapi;
using meldanix.models.sysinfo.page.items;

namespace meldanix.models.sysinfo.page {
    class SysinfoPageProperty : ISysinfoPageItem {

        readonly List<ISysinfoPageItem> subProperties = new List<ISysinfoPageItem>();
        readonly string title = "";
        private readonly Device device;
        private readonly DeviceProperty property;
        /// <summary>
        /// True when this node's detail attribute parses to true or when the caller asked for
        /// detailed info.
        /// </summary>
        internal bool isDetailedInfo;

        #region public
        public SysinfoPageProperty(XmlNode node, Device device, DeviceProperty property, SysinfoIncludesProvider includesProvider, bool detailedInfo) {
            this.device = device;
            this.property = property;

            // A label attribute overrides the property's own localized name; an empty label gives
            // an empty title rather than the default.
            if(node.Attributes != null && node.Attributes["label"] != null)
                title = string.IsNullOrEmpty(node.Attributes["label"].Value)?"": MeldanixLocalization.GetString(node.Attributes["label"].Value);
            else
                title = property.localizedName();

            // TryParse writes false for text it cannot parse, such as detail="yes"; the OR below
            // then restores true when the caller requested detail.
            if(node.Attributes != null && node.Attributes["detail"] != null && !String.IsNullOrEmpty(node.Attributes["detail"].Value))
                Boolean.TryParse(node.Attributes["detail"].Value, out isDetailedInfo);
            // Children get the detailedInfo argument, not this node's own detail attribute, so a
            // detail flag on a property does not pass down to its nested properties.
            isDetailedInfo |= detailedInfo;
            //if this node has child nodes, handle them
            HandlePropertyNode(node, includesProvider, detailedInfo);
        }

        public void CallHandler(ISysinfoPageHandler sysinfoPageHandler) {
            // TABLE properties pass their value as a table, and every other type passes it as a
            // string.
            if(property.type().stringValue() == "TABLE")
                sysinfoPageHandler.HandleProperty(property.key(), title, property.value().toTable(), device.guid(), isDetailedInfo);
            else
                sysinfoPageHandler.HandleProperty(property.key(), title, property.value().toString(), device.guid(), isDetailedInfo);
            // Children are reported between this property and EndProperty so the handler can nest
            // them under it.
            foreach(var subProperty in subProperties) {
                subProperty.CallHandler(sysinfoPageHandler);
            }
            sysinfoPageHandler.EndProperty();
        }
        #endregion

        #region private

        void HandlePropertyNode(XmlNode node, SysinfoIncludesProvider includesProvider, bool detailedInfo) {
            LOG.Debug("On HandlePropertyNode for device " + title);
            // Child keys resolve only among this property's own descendants.
            var propertiesDictionary = GetDevicePropertiesDictionary();
            ProcessNodesFrom(node, includesProvider, propertiesDictionary, detailedInfo);
        }

        void ProcessNodesFrom(XmlNode node, SysinfoIncludesProvider includesProvider, Dictionary<string, DeviceProperty> propertiesDictionary, bool detailedInfo) {
            foreach(XmlNode subNode in node.ChildNodes) {
                if(subNode.Attributes == null) {
                    continue;
                }
                switch(subNode.Name) {
                    case "property":
                        try {
                            // A missing key attribute, or a key that is not among the descendants,
                            // throws here. The catch logs it and drops only that child.
                            DeviceProperty subDeviceProperty = propertiesDictionary[subNode.Attributes["key"].Value];
                            SysinfoPageProperty item = new SysinfoPageProperty(subNode, device, subDeviceProperty, includesProvider, detailedInfo);
                            subProperties.Add(item);
                        } catch(Exception e) {
                            LOG.Info("Swallowed exception: " + e);
                        }
                        break;
                    case "include":
                        // A missing blockid escapes the constructor, unlike a bad property child,
                        // which is only logged.
                        if(subNode.Attributes["blockid"] == null) {
                            throw new ApplicationException("The include tag of the sysinfo file must have a blockid attribute");
                        }
                        var blockNode = includesProvider.GetIncludeBlockById(subNode.Attributes["blockid"].Value);
                        bool detail = false;
                        if(subNode.Attributes["details"] != null) {
                            Boolean.TryParse(subNode.Attributes["details"].Value, out detail);
                        }
                        // The block's details flag is ORed into the inherited one, so false with
                        // details="true" gives detailed children.
                        ProcessNodesFrom(blockNode, includesProvider, propertiesDictionary, detailedInfo | detail);
                        break;
                }
            }

        }

        void AddPropertiesRecursively(Dictionary<string, DeviceProperty> dict, DeviceProperty dp) {
            // The walk is depth-first, so for duplicate keys the property found first keeps the
            // entry.
            if(!dict.ContainsKey(dp.key())) {
                dict.Add(dp.key(), dp);
            } else {
                LOG.Debug("A duplicate device property key already exists: " + dp.key());
            }
            
            var children = dp.children(device);
            foreach(var childProperty in children) {
                if (childProperty != null) {
                    AddPropertiesRecursively(dict, childProperty);
                }
            }
        }

        Dictionary<string, DeviceProperty> GetDevicePropertiesDictionary() {
            Dictionary<string, DeviceProperty> devicePropertiesDictionary = new Dictionary<string, DeviceProperty>();

            DeviceProperty_Vector v = property.children(device);
            foreach(DeviceProperty dp in v) {
                if (dp != null) {
                    AddPropertiesRecursively(devicePropertiesDictionary, dp);
                }
            }

            return devicePropertiesDictionary;
        }


        #endregion

        #region private members

        static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SysinfoPageProperty));

        #endregion
    }
}
