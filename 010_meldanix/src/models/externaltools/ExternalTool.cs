/*
 * Reads external tool entries from an XML file, one for each xmlToolScripts element, and tests
 * them against a key and an OS string. LoadTools builds the list. Each entry's constructor copies
 * the text of four child elements, and Matches compares two of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using meldanix.interfaces;

namespace meldanix.models.externaltools
{
    internal class ExternalTool
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(ExternalTool));

        #region Static Methods

        private static string GetStringValue(XmlNode parent, String name)
        {
            XmlNode node = parent[name];
            // A missing child element gives "" rather than null, so every field of a tool holds a
            // string.
            if (node == null) return "";
            return node.InnerText;
        }

        public static List<ExternalTool> LoadTools(string file)
        {
            List<ExternalTool> tools = new List<ExternalTool>();
            // Backslashes become the platform separator only for this existence test. A missing
            // file returns an empty list without logging.
            if(File.Exists(file.Replace('\\', Path.DirectorySeparatorChar)))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no XmlResolver, Load does not fetch external entities or DTDs that the
                    // file references.
                    doc.XmlResolver = null;
                    doc.Load(file);
                    foreach (XmlNode node in doc.GetElementsByTagName("xmlToolScripts"))
                    {
                        if (node.Name == "xmlToolScripts")
                        {
                            tools.Add(new ExternalTool(node));
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Any exception is logged, not thrown, and the list holds whatever was added
                    // before it.
                    Log.Error("Failed to open the external tools xml: " + ex);
                }
            }
            return tools;
        }

        public readonly String Key;
        public readonly String OperatingSystem;
        public readonly String Command;
        public readonly String Argument;

        #endregion Static Methods

        #region Public Constructors

        public ExternalTool(XmlNode node)
        {
            Key = GetStringValue(node, "key");
            OperatingSystem = GetStringValue(node, "OS");
            Command = GetStringValue(node, "strCommand");
            Argument = GetStringValue(node, "strAgument");
        }
        #endregion
        #region

        public bool Matches(string key, string os)
        {
            // Both values use exact, case-sensitive comparison. An entry with an empty key or OS
            // matches only empty input.
            return key == Key && os == OperatingSystem;
        }

        #endregion
    }
}
