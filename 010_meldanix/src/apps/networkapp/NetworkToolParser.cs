using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using meldanix.interfaces;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// A network tool of the network app: its key, the string key of its name, and the
	/// ExternalToolsUtility property that launches it.
	/// </summary>
	internal class NetworkToolData
	{
		public string Key;
		public string Name;
		public string KeyExternalTool;
	}

	/// <summary>
	/// Reads the network app's tools from Configuration\networkTools.xml.
	/// </summary>
	internal class NetworkToolParser
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(NetworkToolParser));
		private const string FILE = "Configuration\\networkTools.xml";

		/// <summary>
		/// The tools whose OS is the given filter or "default", in file order.
		/// </summary>
		public List<NetworkToolData> GetToolList(string osFilter)
		{
			List<NetworkToolData> tools = new List<NetworkToolData>();
			if (!File.Exists(FILE))
			{
				return tools;
			}
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(FILE);
				foreach (XmlNode node in doc.GetElementsByTagName("xmlNetworkTools"))
				{
					string os = node["OS"] == null ? "default" : node["OS"].InnerText;
					if (os != osFilter && os != "default")
					{
						continue;
					}
					NetworkToolData ntd = new NetworkToolData();
					ntd.Key = node["key"].InnerText;
					ntd.Name = node["strName"].InnerText;
					ntd.KeyExternalTool = node["strExternalTool"].InnerText;
					tools.Add(ntd);
				}
			}
			catch (Exception ex)
			{
				LOG.Error("Failed to read the network tools xml: " + ex);
			}
			return tools;
		}
	}
}
