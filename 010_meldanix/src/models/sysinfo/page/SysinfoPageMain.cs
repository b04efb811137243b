using System;
using System.Collections.Generic;
using System.Xml;
using meldanix.interfaces;
using meldanix.models.properties;
namespace meldanix.models.sysinfo.page
{
	public class SysinfoPageMain : ISysinfoPageItem
	{
		readonly List<SysinfoPageSection> sections = new List<SysinfoPageSection>();

		public SysinfoPageMain(XmlNode mainSysinfoNode, SysinfoIncludesProvider includesProvider, bool useIncludeEmptyItems, bool includeResults, bool includeEvents)
		{
			ProcessNodesFrom(mainSysinfoNode, includesProvider, useIncludeEmptyItems, includeResults, includeEvents, false);
	
		}

		/// <summary>
		/// build the list of sections the report will hold. gets given the list of nodes to process.
		/// </summary>
		/// <param name="mainSysinfoNode"></param>
		/// <param name="includesProvider"></param>
		/// <param name="useIncludeEmptyItems"></param>
		/// <param name="includeResults"></param>
		/// <param name="includeEvents"></param>
		/// <param name="isDetailedInfo"></param>
		private void ProcessNodesFrom(XmlNode mainSysinfoNode, SysinfoIncludesProvider includesProvider, bool useIncludeEmptyItems, bool includeResults, bool includeEvents, bool isDetailedInfo)
        {
			// Nodes with no attributes, such as text and comments, are skipped.
			foreach (XmlNode node in mainSysinfoNode.ChildNodes)
			{
				if (node.Attributes != null)
				{
					switch (node.Name)
					{
						case "section":
							if (node.Attributes["type"] != null && node.Attributes["type"].Value == "results")
							{
								// if we need to include results
								if (includeResults)
								{
									var page = new SysinfoPageResult(node, useIncludeEmptyItems);
									sections.Add(page);
								}
							}
							// This is an else-if, so a "results" section does not
							// fall into the else below and is not added again as a plain section.
							else if (node.Attributes["type"] != null && node.Attributes["type"].Value == "history")
							{
								// if we need to include history
								if (includeEvents)
								{
									var page = new SysinfoPageHistory(node, useIncludeEmptyItems);
									sections.Add(page);
								}
							}
							else
							{
								var page = new SysinfoPageSection(node, includesProvider, useIncludeEmptyItems, isDetailedInfo);
								sections.Add(page);
							}
							break;
						case "include":
							if (node.Attributes["blockid"] != null)
							{
								XmlNode includedNode = includesProvider.GetIncludeBlockById(node.Attributes["blockid"].Value);
								bool details = false;
								if (node.Attributes["details"] != null)
								{
									Boolean.TryParse(node.Attributes["details"].Value, out details);
								}
								// Included blocks are expanded in place, so the order of the
								// report follows the order in the document.
								ProcessNodesFrom(includedNode, includesProvider, useIncludeEmptyItems, includeResults, includeEvents,  isDetailedInfo || details);
							}
							else
							{
								throw new ApplicationException("The include tag of the sysinfo file must have a blockid attribute");
							}
							break;
					}

				}
			}
        }

		/// <summary>
		/// Parses every section in the sysinfoPageSection list of sections. to create the report.
		/// </summary>
		/// <param name="sysinfoPageHandler"></param>
		public void CallHandler(ISysinfoPageHandler sysinfoPageHandler)

		{
			foreach (SysinfoPageSection page in sections)
			{
                if (page.HasContent())
                {
                    page.CallHandler(sysinfoPageHandler);
                }
			 }
			// This is always called, even when no section had content.
			sysinfoPageHandler.IterationCompleted();
		}
	}
}
