/*
 * Decides which properties of a device and its sub-devices are shown, and where, using a
 * locale-specific deviceinfo XML file and a shared file of include blocks. Constructing from a
 * Device loads the XML once into static state. It then picks the first matching <device> element
 * and copies it, with includes expanded, into specificDeviceNode. SubDevicePropFilterHelper
 * repeats the match for a child device inside that copy, so the XML nesting mirrors the device
 * tree. The query methods read only specificDeviceNode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using asapi;
using meldanix.interfaces;
using meldanix.models.sysinfo.page;

namespace meldanix.models.device {
    public class DevicePropFilterHelper {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof (DevicePropFilterHelper));
        /// <summary>
        /// Parsed deviceinfo document, loaded once and shared by every instance; AppendChildren's
        /// fallback imports clones into it.
        /// </summary>
        private static XmlDocument xmlDocument;
        private const string dir = "Configuration\\";
        private const string includesFile = "sysinfoincludes.xml";
        /// <summary>
        /// Resolves include blockid values to blocks from Configuration\sysinfoincludes.xml, both
        /// while scanning for a device and while copying a matched one.
        /// </summary>
        private static readonly SysinfoIncludesProvider includesProvider = new SysinfoIncludesProvider(dir + includesFile);

        /// <summary>
        /// Resolved on first construction and reused by every later instance.
        /// </summary>
        private static string confFile;

        /// <summary>
        /// Copy of the matched &lt;device&gt; element with includes expanded; stays null when
        /// nothing matched, and every query then answers false, null or an empty list.
        /// </summary>
        private XmlNode specificDeviceNode = null;

        /// <summary>
        /// Neither static is ever reset, so once confFile is set a later change of global locale is
        /// not picked up; a failed lookup throws before xmlDocument is touched.
        /// </summary>
        private DevicePropFilterHelper() {
            if (confFile == null) {
                var locale = MELDANIXLocale.getGlobalLocale();
                confFile = MELDANIXLocale.getExistingLocaleBasedFile("Configuration", "deviceinfo", ".xml", locale);
                if (string.IsNullOrEmpty(confFile)) {
                    throw new ApplicationException("Error opening configuration file");
                }
            }
            if (xmlDocument == null) {
                xmlDocument = new XmlDocument();
                xmlDocument.Load(confFile);
            }
        }

        public DevicePropFilterHelper(Device device) : this() {
            LOG.Debug("DevicePropFilterHelper.ctor(Device): Device={" + device.name() + "}");
            parseConfFile(device, xmlDocument.DocumentElement);
        }

        /// <summary>
        /// Does not chain to the parameterless constructor; the static document is already loaded,
        /// because this is only reached through an existing instance.
        /// </summary>
        private DevicePropFilterHelper(Device child, XmlNode parent){
            parseConfFile(child, parent);
        }

        /// <summary>
        /// When this helper matched nothing, specificDeviceNode is null and the child's helper ends
        /// up with no match too.
        /// </summary>
        public DevicePropFilterHelper SubDevicePropFilterHelper(Device child){
			return new DevicePropFilterHelper(child, specificDeviceNode);
		}

        /// <summary>
        /// Scans root's children in document order and stops at the first match, so an earlier,
        /// broader entry shadows later, more specific ones. Returns false when nothing matched,
        /// including when root is null.
        /// </summary>
        private bool parseConfFile(Device device, XmlNode root) {
            if (root == null) {
                LOG.Debug("Cannot parse node, does not exist.");
                return false;
            }
            foreach (XmlNode node in root.ChildNodes){
				switch (node.Name){
				    case "device":
				        if (node.Attributes != null){
				            if (node.Attributes["type"] != null){
				                // A type attribute matches either the exact device type or,
				                // failing that, any capability the device has; INVALID values
				                // never match.
				                DeviceCapability deviceTypeMatch = new DeviceCapability(node.Attributes["type"].Value);
				                if (deviceTypeMatch.operatorNotEquals(DeviceCapability.INVALID()) &&
				                    device.deviceType().operatorEquals(deviceTypeMatch)){
                                    specificDeviceNode = node.CloneNode(false);    // Get a shallow copy of the node
                                    AppendChildren(specificDeviceNode, node);
				                    LOG.Debug("Device: " + device.name() + " was matched by type: " +
				                              deviceTypeMatch.toString());
				                    return true;
				                }
				                else if (deviceTypeMatch.operatorNotEquals(DeviceCapability.INVALID()) &&
				                         device.capabilities().isCapable(deviceTypeMatch)){
				                    specificDeviceNode = node.CloneNode(false);    // Get a shallow copy of the node
				                    AppendChildren(specificDeviceNode, node);
				                    LOG.Debug("Device: " + device.name() + " matched capability: " +
				                              deviceTypeMatch.toString() + " for a type-specified device filter");
				                    return true;
				                }
				            }
				            // Checked even when the same element had a non-matching type
				            // attribute, so either attribute can select it.
				            if (node.Attributes["capability"] != null){
				                DeviceCapability deviceCapabilityMatch =
				                    new DeviceCapability(node.Attributes["capability"].Value);
				                if (deviceCapabilityMatch.operatorNotEquals(DeviceCapability.INVALID()) &&
				                    device.capabilities().isCapable(deviceCapabilityMatch)){
                                    specificDeviceNode = node.CloneNode(false);    // Get a shallow copy of the node
                                    AppendChildren(specificDeviceNode, node);
									LOG.Debug("Device: " + device.name() + " was matched by capability: " +
									          deviceCapabilityMatch.toString());
									return true;
								}
							}
						}
						break;
					case "include":
					    // A missing blockid is fatal here, while AppendChildren skips such an
					    // include silently.
					    if (node.Attributes == null || node.Attributes["blockid"] == null){
					        throw new ApplicationException("The include tag of the deviceinfo file must have a blockid attribute");
					    }

						XmlNode include = includesProvider.GetIncludeBlockById(node.Attributes["blockid"].Value);
						// The included block is scanned in place of the include element, and a
						// match there ends the scan.
						if (parseConfFile(device, include)){
						    return true;
						}
						break;
				}
			}
			LOG.Debug("Device: " + device.name() + " Type: " + device.deviceType().toString() + " Caps: " +
			          device.capabilities().toString() + " is not a top level member of the device info. Using XML: " +
			          confFile);
			return false;
		}

        /// <summary>
        /// Copies deviceNode's children under node one level at a time. CloneNode(false) keeps an
        /// element's attributes but not its children, and the recursion on the appended copy brings
        /// the children across. An include child is replaced by the children of its block, so the
        /// copy keeps no include elements.
        /// </summary>
        private static void AppendChildren(XmlNode node, XmlNode deviceNode)
        {
            foreach (XmlNode child in deviceNode.ChildNodes)
            {
                if (child.Name == "include")
                {
                    if (child.Attributes == null || child.Attributes["blockid"] == null)
                    {
                        continue;
                    }

                    XmlNode include = includesProvider.GetIncludeBlockById(child.Attributes["blockid"].Value);
                    AppendChildren(node, include);
                }
                else
                {
                    var cloned = child.CloneNode(false);
                    XmlNode xmlNode;
                    try
                    {
                        // AppendChild throws ArgumentException when the clone belongs to a
                        // different XmlDocument than node; the clone is then imported into
                        // xmlDocument and that import is appended.
                        xmlNode = node.AppendChild(cloned);
                    }
                    catch (ArgumentException e)
                    {
                        LOG.Info("Swallowed exception: " + e);
                        xmlNode = node.AppendChild(xmlDocument.ImportNode(cloned, false));
                    }
                    AppendChildren(xmlNode, child);
                }
            }
        }

        public bool DeviceExists(){
			return specificDeviceNode != null;
		}

		public bool DisplayDevice(){
			return specificDeviceNode != null;
		}

		public bool DeviceHasProperties(){
			return DeviceHasProperties(specificDeviceNode);
		}

		/// <summary>
		/// True when any descendant at any depth, not just a direct child, is named property.
		/// </summary>
		private static bool DeviceHasProperties(XmlNode node){
			if (node != null){
                return Enumerable.Any(node.ChildNodes.Cast<XmlNode>(), child => child.Name == "property" || DeviceHasProperties(child)
                );
            }
			return false;
		}

        /// <summary>
        /// Looks only at direct children and compares the key attribute with ordinal,
        /// case-sensitive equality.
        /// </summary>
        private static bool PropertyExistsInChildren(XmlNode node, string propertyKey){
            foreach (XmlNode child in node.ChildNodes){
                if (child.Name == "property" && child.Attributes != null && child.Attributes["key"] != null &&
                    child.Attributes["key"].Value == propertyKey){
                    return true;
                }
            }
            return false;
		}

		/// <summary>
		/// Allows a key found directly under the device, under a top-level property keyed
		/// grandparentKey or that one's child keyed parentKey, or under a top-level property keyed
		/// parentKey. For example, with &lt;property key="cpu"&gt;&lt;property
		/// key="speed"/&gt;&lt;/property&gt;, DisplayProperty("speed", "cpu", null) is true through
		/// the parent check. Deeper nesting is not searched.
		/// </summary>
		public bool DisplayProperty(string propertyKey, string parentKey, string grandparentKey){
			if (specificDeviceNode == null){
				return false;
			}
            if (PropertyExistsInChildren(specificDeviceNode, propertyKey))
                return true;
			foreach (XmlNode topChild in specificDeviceNode){
				if (grandparentKey != null && topChild.Name == "property" && topChild.Attributes != null &&
				    topChild.Attributes["key"] != null && topChild.Attributes["key"].Value == grandparentKey){
					// Check children of the grandparent
                    if (PropertyExistsInChildren(topChild, propertyKey))
                        return true;
					// Check grandchildren of the grandparent
					foreach (XmlNode childChild in topChild.ChildNodes){
						if (parentKey != null && childChild.Name == "property" && childChild.Attributes != null &&
						    childChild.Attributes["key"] != null && childChild.Attributes["key"].Value == parentKey){
							// Check children of the parent
                            if (PropertyExistsInChildren(childChild, propertyKey))
                                return true;
						}
					}
				}
				// Check parent
				if (parentKey != null && topChild.Name == "property" && topChild.Attributes != null &&
				    topChild.Attributes["key"] != null && topChild.Attributes["key"].Value == parentKey){
					// Check children of the parent
                    if (PropertyExistsInChildren(topChild, propertyKey))
                        return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the externalString of the first direct child property with this key that has
		/// one; a same-key property without the attribute is passed over.
		/// </summary>
		public string PropertyExternalStringKey(string propertyKey){
			if (specificDeviceNode == null){
				return null;
			}
			foreach (XmlNode child in specificDeviceNode.ChildNodes){
				if (child.Name == "property" && child.Attributes != null && child.Attributes["key"] != null &&
				    child.Attributes["key"].Value == propertyKey && child.Attributes["externalString"] != null){
					return child.Attributes["externalString"].Value;
				}
			}
			return null; // We found no match
		}

		/// <summary>
		/// Looks up positions of propertyKey among the children of a config node chosen by index.
		/// Index -1 for parentIndex means the device node itself. Index -1 for grandparentIndex
		/// means the device node's child at parentIndex. Otherwise it means the grandparent's child
		/// at parentIndex. An index past the end yields an empty list.
		/// </summary>
		public List<int> PropertyRank(string propertyKey, int parentIndex, int grandparentIndex){
			if (specificDeviceNode == null){
				return new List<int>();
			}
			if (parentIndex == -1){
                return ChildPropertyRank(specificDeviceNode, propertyKey);
			}
            else if (grandparentIndex == -1){
                // search the children of the parent
                XmlNode parent = null;
                int i = 0;
                // Counts every child node, property or not, the same way ChildPropertyRank numbers
                // positions.
                foreach (XmlNode child in specificDeviceNode.ChildNodes){
                    if (i == parentIndex){
                        parent = child;
                        break;
                    }
                    ++i;
                }
                if (parent != null)
                    return ChildPropertyRank(parent, propertyKey);
            }
            else{
                // Search the grandparent's child
                XmlNode grandparent = null;
                int i = 0;
                foreach (XmlNode child in specificDeviceNode.ChildNodes){
                    if (i == grandparentIndex){
                        grandparent = child;
                        break;
                    }
                    ++i;
                }
                if (grandparent != null){
                    XmlNode parent = null;
                    i = 0;
                    foreach (XmlNode child in grandparent.ChildNodes){
                        if (i == parentIndex){
                            parent = child;
                            break;
                        }
                        ++i;
                    }
                    if (parent != null)
                        return ChildPropertyRank(parent, propertyKey);
                }
            }
			return new List<int>();
        }

		/// <summary>
		/// Numbers every child node, so with children [property a, property b, property a] a lookup
		/// of "a" yields [0, 2]; each repeated position is returned.
		/// </summary>
		private static List<int> ChildPropertyRank(XmlNode node, string propertyKey){
            List<int> ranks = new List<int>();
            if (node == null)
                return ranks;
            int childCount = 0;
            // Iterate over all direct children for properties
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == "property" && child.Attributes != null &&
                    child.Attributes["key"] != null && child.Attributes["key"].Value == propertyKey)
                {
                    ranks.Add(childCount);
                }
                ++childCount;
            }
            return ranks;
		}
	}
}
