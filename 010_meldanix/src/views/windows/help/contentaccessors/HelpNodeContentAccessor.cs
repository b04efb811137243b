/*
 * Serves a help node's own content with the node's name added as the title, then runs the shared
 * preparation. A source matches by name.
 */
using System;
using asapi;

namespace meldanix.views.windows.help.contentaccessors
{
	public class HelpNodeContentAccessor : IHelpContentAccessor
	{
		private readonly HelpNode helpNode;

		public HelpNodeContentAccessor(HelpNode helpNode)
		{
			this.helpNode = helpNode;
		}

		public string GetHelpContent()
		{
			string helpContent = helpNode.content();

			// The literal text "NULL" means the node has no help, so null is returned.
			if (helpContent == "NULL")
			{
				return null;
			}

			helpContent = HelpContentUtility.AddTitle(helpContent, helpNode.name());

			return HelpContentUtility.PrepareAndCorrectContent(helpContent);
		}

		public bool IsObjectSource(Object otherSource)
		{
			if (otherSource is HelpNode)
			{
				var other = (HelpNode) otherSource;
				return other.name() == helpNode.name();
			}

			return false;
		}
	}
}
