/*
 * Records visited tree nodes in order with no duplicates and tracks a current node. Next and
 * previous move through that order, wrapping at either end when HELP_ROUNDROBIN_NAVIGATION is true
 * and stopping at the ends otherwise.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using meldanix.models.properties;

namespace meldanix.views.windows.help.contentaccessors
{
	internal class HelpNodeCache
	{
		private readonly List<TreeNode> nodes = new List<TreeNode>();
		private TreeNode current;

		public void Append(TreeNode tn)
		{
			int index = Search(tn);
			// A node whose text is already stored is ignored, and current does not change.
			if (index >= 0) return;

			current = tn;
			nodes.Add(tn);
		}

		public int Search(TreeNode searchNode)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				TreeNode other = nodes[i];
				// Nodes are identified by Text, so two different nodes with the same text count as
				// one.
				if (other.Text == searchNode.Text)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// returns the next node
		/// </summary>
		/// <returns></returns>
		public TreeNode GetNextNode()
		{
			int index = Search(current);
			bool nextNodeVisible = AppSetting.HELP_ROUNDROBIN_NAVIGATION.BoolValue;

			// With three nodes and current at index 2, the index becomes 3, which equals Count. It
			// wraps to index 0 with round-robin on, or stays at index 2 with it off.
			index++;
			if (index == nodes.Count)
			{
				if (nextNodeVisible)
					current = nodes[0];
				else 
					current = nodes[index - 1];
			}
			else
				current = nodes[index];

			return current;
		}

		/// <summary>
		/// Returns the previous node
		/// </summary>
		/// <returns></returns>
		public TreeNode GetPreviousNode()
		{
			bool previousNodeVisible = AppSetting.HELP_ROUNDROBIN_NAVIGATION.BoolValue;
			int index = Search(current);
			// At index 0 the index becomes -1. It goes to the last node with round-robin on, or
			// stays at the first node with it off.
			index--;
			if (index < 0)
			{
				if (previousNodeVisible)
				{
					current = nodes[nodes.Count - 1];
				}
				else
					current = nodes[0];
			}
			else
				current = nodes[index];

			return current;
		}
	}
}
