/*
 * Loads an XML file once and returns direct children of its first "includes" element by their id
 * attribute, so layouts can reuse named blocks.
 */
using System;
using System.Xml;

namespace meldanix.models.sysinfo.page
{
	public class SysinfoIncludesProvider
	{
		private readonly XmlNode mainNode;

		public SysinfoIncludesProvider(string confFile)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(confFile);
			mainNode = doc.GetElementsByTagName("includes")[0];
		}
		public XmlNode GetIncludeBlockById(string id){
			foreach (XmlNode node in mainNode.ChildNodes)
			{
				if (node.Attributes != null && node.Attributes["id"] != null && node.Attributes["id"].Value == id)
				{
					return node;
				}
			}
			// The first matching child wins; no match throws.
			throw new ApplicationException("Could not find the block id " + id + " on the sysinfo includes file");
		}
	}
}
