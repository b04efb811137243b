using System;
using System.Xml;
using System.Diagnostics;
using meldanix.controllers;
using asapi;
using meldanix.models.properties;
using meldanix.interfaces;

namespace meldanix.models.device
{
    /// <summary>
    /// Finds the troubleshooter markup for a device type in the locale's troubleshooters
    /// configuration file, which is loaded once and shared across instances.
    /// </summary>
    public class DeviceTroubleshooterHelper
    {
        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DeviceTroubleshooterHelper));
        private static XmlDocument xmlDocument = null;
        private static string confFile = null;

        public DeviceTroubleshooterHelper()
        {
            if (confFile == null)
            {
                MELDANIXLocale locale = MELDANIXLocale.getGlobalLocale();
                // get an existing localized version of the config file
                confFile = MELDANIXLocale.getExistingLocaleBasedFile("Configuration", "troubleshooters", ".xml", locale);
            
                // Throws when no localized configuration file exists; the file name stays null, so
                // the next construction tries again.
                if (string.IsNullOrEmpty(confFile))
                {
                    // no troubleshooter configuration file exists
                    throw new System.ApplicationException("Error opening configuration file.");
                }
            }
            
            if (xmlDocument == null)
            {
                // Open for reading.
                xmlDocument = new XmlDocument();
                xmlDocument.Load(confFile);
            }
        }

        public string DisplayTroubleshooter(Device device)
        {
            LOG.Debug("DeviceTroubleshooterHelper.ctor(Device): Device={" + device.name() + "}");
            return parseConfFile(device, xmlDocument.DocumentElement);
        }

        private string parseConfFile(Device device, XmlNode root)
        {
            string returnVal = null;
            if (root == null)
            {
                // If the node doesn't exist, just return
                LOG.Error("Cannot parse node, does not exist.");
                return returnVal;
            }

            // iterate through the device nodes
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name != "device")
                {
                    continue;
                }
                
                // TYPE values that do not name a valid capability give INVALID and never match a
                // device.
                DeviceCapability capability = DeviceCapability.INVALID();
                
                // We need to account for invalid values in the conf file
                if (node.Attributes != null && node.Attributes["TYPE"] != null)
                {
                    // try to figure out which Device type the capability applies to
                    capability = new DeviceCapability(node.Attributes["TYPE"].Value);

                    // if we have a matching node, take its value
                    if (capability.operatorNotEquals(DeviceCapability.INVALID()) && device.deviceType().operatorEquals(capability))
                    {
                        // Later matching device nodes overwrite earlier ones, so the last match
                        // wins; null means no match.
                        returnVal = parseTroubleshooter(node);
                    }
                }
            }

            return returnVal;
        }

        private string parseTroubleshooter(XmlNode root)
        {
            string returnVal = null;
            if (root == null)
            {
                // If the node doesn't exist, just return
                LOG.Error("Cannot parse node, does not exist.");
                return returnVal;
            }

            // iterate through the troubleshooter nodes
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name != "troubleshooter")
                {
                    continue;
                }
                // With several troubleshooter children only the last one's inner XML is returned.
                returnVal = node.InnerXml;
                LOG.Info("Returning value " + returnVal);
            }

            return returnVal;
        }
    }
}
