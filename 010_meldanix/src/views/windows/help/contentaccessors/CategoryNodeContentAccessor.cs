/*
 * Builds help HTML for a category node. It derives a resource id from the node's key, looks up
 * localized content in the generichelp module, puts the node's title on top, and runs the shared
 * preparation. A missing key, a short key or missing content gives null.
 */
using System;
using asapi;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.views.windows.help.contentaccessors
{
	// Implementation of HTML access for CategoryNodes
	public class CategoryNodeContentAccessor : IHelpContentAccessor
	{
		private readonly CategoryNode catNode;

        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CategoryNodeContentAccessor));

		public CategoryNodeContentAccessor(CategoryNode catNode)
		{
			this.catNode = catNode;
		}

        public string GetHelpContent()
		{
            string key = catNode.key();

            // Keys shorter than two characters give null. Otherwise the first letter is
            // uppercased: the key "network" becomes "Help.DiagnosticsNetworkNode.Content".
            if (String.IsNullOrEmpty(key) || key.Length < 2)
            {
                return null;
            }

            string capitalizedKey;
            capitalizedKey = key.Substring(0, 1).ToUpper() + key.Substring(1);
            string scriptId = "Help.Diagnostics" + capitalizedKey + "Node.Content";

            string content = MeldanixLocalization.GetAlternateString("generichelp", scriptId);
            if (String.IsNullOrEmpty(content))
            {
                LOG.Warn("Localized content in generichelp module is missing: " + capitalizedKey);
                return null;
            }

            content = HelpContentUtility.AddTitle(content, catNode.title());

			return HelpContentUtility.PrepareAndCorrectContent(content);
		}

		/// <summary>
		/// Matches only another CategoryNode with an equal name().
		/// </summary>
		public bool IsObjectSource(object otherSource)
		{
			if (otherSource is CategoryNode)
			{
				var other = (CategoryNode) otherSource;
				return other.name() == catNode.name();
			}

			return false;
		}
	}
}
