/*
 * Loads script-group definitions from a locale-specific XML configuration file into one shared,
 * lazily created map of ScriptSpecification objects, keyed by device-capability text or by a "key"
 * attribute. Refresh resets the map and starts a low-priority background thread that runs
 * ParseXmlFile; ParseXmlFile builds each top-level group and calls the recursive GetSpecElement
 * for its children. The two lookup methods trigger that refresh when the dirty flag is set and no
 * parse is running. They then poll every 100 ms until the state reads Parsed before searching the
 * map. The map, the parse state and the dirty flag are shared between the calling thread and the
 * worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using meldanix.models.properties;
using meldanix.interfaces;

namespace meldanix.models.script.conditionalscripts
{
    /// <summary>
    /// Process-wide cache of script specifications, reached only through Instance because the
    /// constructor is private.
    /// </summary>
    public class ScriptSpecificationCache
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ScriptSpecificationCache));
        private static ScriptSpecificationCache instance;
        /// <summary>
        /// Filled by the worker thread while a parse runs, and replaced with a new empty map on
        /// every Refresh.
        /// </summary>
        private Dictionary<String, ScriptSpecification> specsMap;

        /**
         * Start out not parsed.
         * 
         * When we have kicked off the worker thread, we are currently Parsing.
         * 
         * When scripts are officially available, we will be Parsed.
         * */
        private enum parseState { Not_Parsed, Parsing, Parsed };
        /// <summary>
        /// Read by the lookup methods to decide whether to start a parse and whether to wait; only
        /// ParseXmlFile sets it to Parsed.
        /// </summary>
        private parseState thisParseState = parseState.Not_Parsed;

        /* 
         * This is a random string of characters that is on the off-chance that someone uses it to mean
         * something else.  This string is likely to be unique enough to both identify the device name uniquely
         * and identify the need to compare unique device names when comparing against a device that is capable
         * of performing the test.
         * */
        private const String unlikelySeperatorString = "%^%";

        /// <summary>
        /// Creates the single instance on first read and returns that same object on every later
        /// read.
        /// </summary>
        public static ScriptSpecificationCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ScriptSpecificationCache();
                }
                return instance;
            }
        }

        /// <summary>
        /// Starts true, so the first lookup always triggers a parse; ParseXmlFile clears it when it
        /// finishes, and callers set it through Dirty to force a reload on the next lookup.
        /// </summary>
        private bool dirty = true;

        private ScriptSpecificationCache()
        {
        }

        /// <summary>
        /// Runs while holding the instance lock, so the lookup methods can call it from inside
        /// their own lock.
        /// </summary>
        public void Refresh()
        {
            lock (this)
            {
                // The state is set before the thread starts, so a lookup that runs right after
                // Refresh waits instead of reading a half-filled map.
                thisParseState = parseState.Parsing;
                specsMap = new Dictionary<string, ScriptSpecification>();
                System.Threading.ThreadStart ts = new System.Threading.ThreadStart(ParseXmlFile);
                System.Threading.Thread t = new System.Threading.Thread(ts);
                // The parse runs at the lowest thread priority, and callers block on the state
                // until it completes.
                t.Priority = System.Threading.ThreadPriority.Lowest;
                t.Start();
            }
        }

        public bool Dirty
        {
            set { dirty = value; }
            get { return dirty; }
        }

        /// <summary>
        /// Runs on the worker thread without taking the lock and fills specsMap in place; the
        /// closing updates of the state and the dirty flag are what release any waiting lookup.
        /// </summary>
        private void ParseXmlFile()
        {
            thisParseState = parseState.Parsing;

            XmlDocument specDocument = new XmlDocument();
            // With no resolver, Load does not fetch external resources referenced by the document.
            specDocument.XmlResolver = null;
            MELDANIXLocale locale = MELDANIXLocale.getGlobalLocale();
            // Picks the configuration file that matches the global locale.
            string filename = MELDANIXLocale.getExistingLocaleBasedFile("Configuration", "conditionalTests", ".xml", locale);
            specDocument.Load(filename);
            // The document's first child node is taken as the scripts root; among its children
            // only ScriptGroup elements are read, and any other node is skipped.
            XmlNode scriptsNode = specDocument.ChildNodes[0];
            foreach (XmlNode scriptGroupNode in scriptsNode.ChildNodes)
            {
                if (scriptGroupNode.Name != "ScriptGroup")
                {
                    continue;
                }
                XmlElement xmlScriptGroup = (XmlElement)scriptGroupNode;
                ScriptSpecification thisSpec = new ScriptSpecification();

                // A "device" attribute takes precedence over "key"; its capability string becomes
                // both the map key and the default display name.
                if ( xmlScriptGroup.Attributes["device"] != null )
                {
                    thisSpec.DeviceCapability = new asapi.DeviceCapability(xmlScriptGroup.Attributes["device"].Value);
                    // Capabilities that compare equal to INVALID are logged and the whole group is
                    // left out of the map.
                    if (thisSpec.DeviceCapability != null && thisSpec.DeviceCapability.operatorEquals(asapi.DeviceCapability.INVALID()))
                    {
                        LOG.Error("Device Capability: (" + xmlScriptGroup.Attributes["device"].Value + ") is invalid.  Skipping group.");
                        continue;
                    }
                    // For example, if two groups name the same capability "C", the second is
                    // stored under "C%^%" followed by a new GUID, so Dictionary.Add below does not
                    // throw on a duplicate key.
                    thisSpec.Key = thisSpec.DeviceCapability.toString();
                    if (specsMap.ContainsKey(thisSpec.Key) )
                    {
                        /* This logic will make sure that we are not going to throw an exception when there are multiple
                         * test suites for a device capability...  When that happens, we need to replace the specsMap entry
                         * with a version that explicitly includes the unlikelySeperatorString, and append a random string to it
                         * such that it now becomes the responsibility of the GetSpecificationByDevice function to distinguish
                         * between the two separate specsMap entries when using Device Capability as input to that function.  
                         * This is functional, since the Device Capability does not contain the same character that normally 
                         * constitutes the second part of the Specification Key.
                         * */
                        thisSpec.Key = thisSpec.Key + unlikelySeperatorString + Guid.NewGuid();
                    }
                    thisSpec.Name = thisSpec.DeviceCapability.toString();
                }
                else if ( xmlScriptGroup.Attributes["key"] != null )
                {
                    thisSpec.Key = xmlScriptGroup.Attributes["key"].Value;
                    // Keyed groups get their default name by localizing the key plus
                    // "_RUNNING_TITLE".
                    thisSpec.Name = MeldanixLocalization.GetString(thisSpec.Key + "_RUNNING_TITLE");
                }
                // A "name" attribute overrides either default name with its localized text.
                if ( xmlScriptGroup.Attributes["name"] != null )
                {
                    thisSpec.Name = MeldanixLocalization.GetString(xmlScriptGroup.Attributes["name"].Value);
                }
                // Only the exact text "true" turns this on; any other value leaves it unset.
                if (xmlScriptGroup.Attributes["showcheckall"] != null && xmlScriptGroup.Attributes["showcheckall"].Value == "true")
                {
                    thisSpec.ShowCheckAll = true;
                }
                if (xmlScriptGroup.Attributes["iconname"] != null )
                {
                    thisSpec.IconName = xmlScriptGroup.Attributes["iconname"].Value;
                }

                /* scriptGroup is the UI element that allows the scripts to be grouped */
                ScriptGroup scriptGroup = new ScriptGroup();
                // A missing or unrecognized "type" value leaves the group as NONE; the matches are
                // case-sensitive, so "SmartGroupBox" must be spelled exactly.
                scriptGroup.Type = ScriptGroup.ScriptGroupType.NONE;
                if (xmlScriptGroup.Attributes["type"] != null)
                {
                    switch (xmlScriptGroup.Attributes["type"].Value)
                    {
                        case "radiobutton":
                            scriptGroup.Type = ScriptGroup.ScriptGroupType.RADIOBUTTON;
                            break;
                        case "checkbox":
                            scriptGroup.Type = ScriptGroup.ScriptGroupType.CHECKBOX;
                            break;
                        case "SmartGroupBox":
                            scriptGroup.Type = ScriptGroup.ScriptGroupType.SmartGroupBox;
                            break;
                        default:
                            break;
                    }
                }
                scriptGroup.Name = thisSpec.Name;
                // Each child element is converted recursively, and property requirements are kept
                // apart from the displayed children.
                foreach (XmlNode scriptNode in xmlScriptGroup.ChildNodes )
                {
                    IScriptSpecificationElement localElement = GetSpecElement(scriptNode);
                    // Requirements are stored on the group and are later checked by
                    // GetSpecificationByDevice through DeviceMeetsRequirements.
                    DevicePropertyRequirement dpr = localElement as DevicePropertyRequirement;
                    if (dpr != null)
                    {
                        scriptGroup.AddPropertyRequirement(dpr);
                    }
                    else
                    {
                        scriptGroup.Children.Add(localElement);
                    }
                }
                // Each specification wraps exactly one ScriptGroup that holds all of its parsed
                // elements.
                thisSpec.Children.Add(scriptGroup);
                specsMap.Add(thisSpec.Key, thisSpec);
            }

            LOG.Debug("Done refreshing the Script Specification cache");
            // Setting Parsed and clearing dirty releases any lookup that is polling the state.
            thisParseState = parseState.Parsed;
            dirty = false;
        }

        /// <summary>
        /// Turns one XML node into a spec element: a ScriptContainer, a nested ScriptGroup
        /// (recursing into its children), or a DevicePropertyRequirement; any other element name
        /// yields null.
        /// </summary>
        private static IScriptSpecificationElement GetSpecElement(XmlNode node)
        {
            if (node.Attributes == null)
            {
                // Something went wrong, this should not happen if the node is in validation
                // against the specification
                return null;
            }

            IScriptSpecificationElement retVal = null;

            switch (node.Name)
            {
                case "ScriptContainer":
                    //the element might be a ScriptContainer...
                    ScriptContainer queElement = new ScriptContainer();

                    // Boolean attributes are set only when they hold the exact text "true";
                    // otherwise the ScriptContainer's own default is kept.
                    if ( node.Attributes["checked"]!=null && node.Attributes["checked"].Value=="true" ) {
                        queElement.Checked = true;
                    }
                    if ( node.Attributes["usefirstdeviceforname"]!=null && node.Attributes["usefirstdeviceforname"].Value=="true" ) {
                        queElement.UseFirstDeviceForName = true;
                    }
                    // This attribute works the other way round: only the exact text "false"
                    // changes the value.
                    if (node.Attributes["locktodevice"] != null && node.Attributes["locktodevice"].Value == "false")
                    {
                        queElement.LockToDevice = false;
                    }
                    if (node.Attributes["timebased"] != null && node.Attributes["timebased"].Value == "true")
                    {
                        queElement.TimeBased = true;
                    }
                    if (node.Attributes["global"] != null && node.Attributes["global"].Value == "true")
                    {
                        queElement.Global = true;
                    }
                    if (node.Attributes["windowed"] != null && node.Attributes["windowed"].Value == "true")
                    {
                        queElement.Windowed = true;
                    }
                    // A "file" attribute names an external script; without one, the element's
                    // inner XML is used as the script, and a failure in either setter is logged
                    // while the container is still returned.
                    if (node.Attributes["file"] != null)
                    {
                        try
                        {
                            queElement.ScriptFile = node.Attributes["file"].Value;
                        }
                        catch
                        {
                            LOG.Error("There was an error trying to load the specified script file: (" + node.Attributes["file"].Value + ")");
                            LOG.Error("An empty script will be included.");
                        }
                    }
                    else
                    {
                        try
                        {
                            queElement.ScriptXml = node.InnerXml;
                        }
                        catch
                        {
                            LOG.Error("There was an error trying to load the inline script: \n" + node.InnerXml);
                            LOG.Error("An empty script will be included.");
                        }
                    }


                    // A key gives the default name through the "_RUNNING_TITLE" lookup, and a name
                    // attribute then overrides it.
                    if ( node.Attributes["key"] != null )
                    {
                        queElement.Key = node.Attributes["key"].Value;

                        queElement.Name = MeldanixLocalization.GetString(queElement.Key + "_RUNNING_TITLE");
                    }
                    if ( node.Attributes["name"] != null )
                    {
                        queElement.Name = MeldanixLocalization.GetString(node.Attributes["name"].Value);
                        // Without a key, the raw name attribute is also used as the container's
                        // key.
                        if (node.Attributes["key"] == null)
                        {
                            queElement.Key = node.Attributes["name"].Value;
                        }
                    }
                    retVal = queElement;
                    break;

                case "ScriptGroup":
                    ScriptGroup thisGroup = new ScriptGroup();

                    // A nested group must carry a "name" attribute, because its value is read
                    // without a null check.
                    thisGroup.Name = MeldanixLocalization.GetString(node.Attributes["name"].Value);

                    foreach (XmlNode n in node.ChildNodes)
                    {
                        IScriptSpecificationElement localElement = GetSpecElement(n);
                        if (localElement is DevicePropertyRequirement)
                        {
                            thisGroup.AddPropertyRequirement((DevicePropertyRequirement)localElement);
                        }
                        else
                        {
                            thisGroup.Children.Add(localElement);
                        }
                    }

                    // Nested groups are always SmartGroupBox, whatever attributes they carry.
                    thisGroup.Type = ScriptGroup.ScriptGroupType.SmartGroupBox;
                    
                    retVal = (IScriptSpecificationElement)thisGroup;
                    break;

                // Both "key" and "value" attributes are read directly into a requirement pair.
                case "PropertyRequirement":
                    String key = node.Attributes["key"].Value;
                    String value = node.Attributes["value"].Value;

                    return new DevicePropertyRequirement(key, value);

                default:
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the first cached specification whose capability the device has and whose groups
        /// all accept the device, or null if none matches.
        /// </summary>
        public ScriptSpecification GetSpecificationByDevice(asapi.Device d)
        {
            lock (this)
            {
                // A reload starts only when the data is stale and no parse is already running, so
                // repeated lookups during a parse do not start more threads.
                if (dirty && thisParseState != parseState.Parsing)
                {
                    Refresh();
                }
                if (specsMap == null)
                {
                    Refresh();
                }
                if (specsMap == null)
                {
                    return null;
                }
                // Sleeps in 100 ms steps while still holding the lock, so other lookups and
                // Refresh calls wait until this one returns.
                if (thisParseState != parseState.Parsed)
                {
                    LOG.Info("Cache access before completed.  Waiting.");
                    do
                    {
                        System.Threading.Thread.Sleep(100);
                    } while (thisParseState != parseState.Parsed);
                }
                // Keys are tried in the dictionary's enumeration order, and the first full match
                // wins.
                foreach (String k in specsMap.Keys)
                {
                    string testString = k;
                    // Duplicate keys such as "C%^%" plus a GUID are cut back to "C", so every
                    // group for that capability is tested against the device.
                    if ( testString.Contains(unlikelySeperatorString) ) {
                        testString = testString.Substring(0, testString.IndexOf(unlikelySeperatorString));
                    }

                    if ( d.capabilities().isCapable( new asapi.DeviceCapability(testString)) )
                    {
                        bool deviceMeetsSGBRequirements = true;
                        // A capable device is still rejected if any ScriptGroup child in the
                        // specification fails its property requirements.
                        foreach ( IScriptSpecificationElement ISSE in specsMap[k].Children )
                        {
                            ScriptGroup SG = ISSE as ScriptGroup;
                            if ( SG != null )
                            {
                                ScriptGroup sgb = SG as ScriptGroup;
                                if ( !sgb.DeviceMeetsRequirements(d) )
                                {
                                    deviceMeetsSGBRequirements = false;
                                }
                            }
                        }
                        if ( deviceMeetsSGBRequirements ) {
                            return specsMap[k];
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Runs the same refresh-and-wait steps as the device lookup, then does an exact key match;
        /// duplicate-capability entries can only be reached by their full generated key.
        /// </summary>
        public ScriptSpecification GetSpecificationByKey(String Key)
        {
            lock (this)
            {
                if (dirty && thisParseState != parseState.Parsing)
                {
                    Refresh();
                }
                if (specsMap == null)
                {
                    Refresh();
                }
                if (specsMap == null)
                {
                    return null;
                }
                if (thisParseState != parseState.Parsed)
                {
                    LOG.Info("Cache access before completed.  Waiting.");
                    do
                    {
                        System.Threading.Thread.Sleep(100);
                    } while (thisParseState != parseState.Parsed);
                }
                return specsMap.ContainsKey(Key) ? specsMap[Key] : null;
            }
        }
    }
}
