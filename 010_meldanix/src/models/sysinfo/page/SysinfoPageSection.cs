/*
 * Builds a sysinfo page section from a section XML element and replays it into a page handler. The
 * constructor requires a title, reads the optional description, image and UI-compatibility
 * attributes, and then walks the child nodes. Device children enumerate every device of the named
 * capability and wrap each one in a SysinfoPageDevice. A device is kept unless it is empty, and a
 * shared guid list stops the same device from being added twice. Include children expand shared
 * blocks recursively, and tool children become SysinfoPageTool entries. CallHandler emits the
 * section, its devices and its tools, then EndSection, or emits nothing when the handler cannot
 * show a non-UI section.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using asapi;

using meldanix.models.properties;
using meldanix.models.sysinfo.page.items;
using meldanix.interfaces;

namespace meldanix.models.sysinfo.page {
    class SysinfoPageSection : ISysinfoPageItem {

        readonly bool m_bIncludeEmptyItems;
        readonly List<SysinfoPageDevice> devices;
        readonly List<SysinfoPageTool> tools;
        readonly string title = "";
        readonly string imageName = "";
        readonly string description = "";
        readonly bool isUICompatible = true;
        readonly string _trackingTitle = "";
        /// <summary>
        /// Guids of the devices already added, shared across included blocks, so a device named by
        /// several device nodes appears only once.
        /// </summary>
        readonly List<string> deviceGuids;

        #region public
        public SysinfoPageSection() {
            devices = new List<SysinfoPageDevice>();
            deviceGuids = new List<string>();
            tools = new List<SysinfoPageTool>();
        }

        public SysinfoPageSection(XmlNode sectionNode, SysinfoIncludesProvider includesProvider, bool includeEmptyItems, bool isDetailedInfo)
            : this() 
        {
            m_bIncludeEmptyItems = includeEmptyItems;
            if(sectionNode.Attributes == null) {
                throw new ApplicationException("attributes are required of a section node");
            }
            if(sectionNode.Attributes["title"] != null) {
                title = MeldanixLocalization.GetString(sectionNode.Attributes["title"].Value);
                // The raw, unlocalized title attribute is what the handler later receives as the
                // tracking title.
                this._trackingTitle = sectionNode.Attributes["title"].Value;
            } else {
                throw new ApplicationException("title is a required attribute of a section node");
            }
            if(sectionNode.Attributes["description"] != null) {
                description = MeldanixLocalization.GetString(sectionNode.Attributes["description"].Value);
            }
            if(sectionNode.Attributes["image"] != null) {
                imageName = sectionNode.Attributes["image"].Value;
            }
            if(sectionNode.Attributes["isUICompatible"] != null) {
                string compatibility = sectionNode.Attributes["isUICompatible"].Value;
                // TryParse writes false for text it cannot parse, so isUICompatible="yes" makes
                // this a non-UI section.
                Boolean.TryParse(compatibility, out isUICompatible);
            }

            ProcessNodesFrom(sectionNode, includesProvider, includeEmptyItems, isDetailedInfo);

        }

        /// <summary>
        /// The IncludeEmptyItems parameter shadows the property of the same name, so this method
        /// uses the raw constructor flag without the title check.
        /// </summary>
        void ProcessNodesFrom(XmlNode sectionNode, SysinfoIncludesProvider includesProvider, bool IncludeEmptyItems, bool isDetailedInfo) {
            foreach(XmlNode subNode in sectionNode.ChildNodes) {
                if(subNode.Attributes == null) {
                    continue;
                }
                switch(subNode.Name) {
                    case "device":
                        //parse all the devices of the section
                        if(subNode.Attributes["type"] == null) {
                            throw new ApplicationException("type is a required attribute of a device node");
                        }
                        var deviceType = new DeviceCapability(subNode.Attributes["type"].Value);
                        // Unknown type names map to INVALID and abort building the whole section.
                        if(deviceType.operatorEquals(DeviceCapability.INVALID())) {
                            throw new ApplicationException("Invalid device type " + subNode.Attributes["type"].Value);
                        }
                        LOG.Debug("Handling section with title " + title + " and image name " + imageName);
                        Device_Vector vDev = asapicsharp.getDevices(deviceType);
                        foreach(Device foundDevice in vDev) {
                            if(!deviceGuids.Contains(foundDevice.guid())) {
                                var device = new SysinfoPageDevice(subNode, foundDevice, includesProvider, isDetailedInfo);
                                // A device dropped as empty is not recorded in deviceGuids, so a
                                // later device node can rebuild it and may keep it.
                                if(device.HasPropertiesOrSubDevices() || IncludeEmptyItems) {
                                    deviceGuids.Add(foundDevice.guid());
                                    devices.Add(device);
                                }
                            }
                        }
                        break;
                    case "include":
                        if(subNode.Attributes["blockid"] == null) {
                            throw new ApplicationException("The include tag of the sysinfo file must have a blockid attribute");
                        }
                        var blockNode = includesProvider.GetIncludeBlockById(subNode.Attributes["blockid"].Value);
                        bool detail = false;
                        if(subNode.Attributes["details"] != null) {
                            Boolean.TryParse(subNode.Attributes["details"].Value, out detail);
                        }
                        // The included block is processed as if inline, and its details flag is
                        // ORed into the inherited one.
                        ProcessNodesFrom(blockNode, includesProvider, IncludeEmptyItems, isDetailedInfo | detail);
                        break;
                    case "tool":
                        // Tools without a name are skipped here; a named tool whose action cannot
                        // be resolved is dropped later, in its own CallHandler.
                        if(subNode.Attributes["name"] != null) {
                            SysinfoPageTool tool = new SysinfoPageTool(subNode, includesProvider);
                            tools.Add(tool);
                        }
                        break;
                }
            }
        }

        public virtual bool HasContent() {
            // Tools alone do not count. A section with no devices has content only when empty
            // items were requested and the localized title is non-empty.
            return devices.Count > 0 || IncludeEmptyItems;
        }

        public virtual bool IncludeEmptyItems {
            get { return (m_bIncludeEmptyItems && !String.IsNullOrEmpty(title)); }
        }

        public virtual void CallHandler(ISysinfoPageHandler sysinfoPageHandler) {
            // Non-UI sections are skipped entirely, including their devices and tools, unless the
            // handler declares it can show them.
            if(isUICompatible || sysinfoPageHandler.CanHandleNonUISection) {
                sysinfoPageHandler.HandleSection(title, description, imageName, _trackingTitle);

                foreach(var device in devices) {
                    device.CallHandler(sysinfoPageHandler);
                }
                foreach(var tool in tools) {
                    tool.CallHandler(sysinfoPageHandler);
                }
                sysinfoPageHandler.EndSection();
            }
        }

        #endregion

        #region private members

        static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SysinfoPageSection));

        #endregion
    }
}
