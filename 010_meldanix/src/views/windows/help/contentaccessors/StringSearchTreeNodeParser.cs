/*
 * Finds tree nodes whose text or rendered help content contains a search string, ignoring case, in
 * depth-first preorder over the root nodes. Calling again with the same word resumes after the
 * previous match, and a different word starts over from the top. The last match, the last word and
 * the IsLastNodeFound flag are kept between calls and shared across the recursive searches.
 */
using System;
using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.views.windows.help.contentaccessors
{
	internal class StringSearchTreeNodeParser
	{
        private readonly SmartTreeView myTree;
        private TreeNode tnLastNode;
        private bool bLastNodeFound;
        private string strLastSearch = "";

        public StringSearchTreeNodeParser(SmartTreeView tree)
        {
            myTree = tree;
        }

        /// <summary>
        /// A null or whitespace-only search never matches. Each check fetches the node's full help
        /// content, so a search prepares the content of every node it visits.
        /// </summary>
        private static bool StringInNode(string strSearch, TreeNode tn)
        {
            if (strSearch == null || tn == null)
                return false;

            strSearch = strSearch.Trim();
            if (strSearch.Length == 0)
                return false;

            // treat a null string as an empty string
            String lowerSearchString = strSearch.ToLowerInvariant();
            String nodeText = (tn.Text ?? "").ToLowerInvariant();
            String contentText = (HelpMainWindow.GetHelpContentFromTreeNode(tn) ?? "").ToLowerInvariant();

            return nodeText.Contains(lowerSearchString) || contentText.Contains(lowerSearchString);
        }

        private static bool LastNodeFound(TreeNode tn, TreeNode tnLastNode)
        {
            // Reference identity, not text equality, marks the previous match.
            if ((object) tn == (object) tnLastNode)
                return true;
            else
                return false;
        }

        public bool IsLastNodeFound
        {
            get { return bLastNodeFound; }
            set { bLastNodeFound = value; }
        }

        public String CurSearchString
        {
            get { return strLastSearch; }
        }

        /// <summary>
        /// Clearing the word makes the next ParseTree start over, even with the same word, because
        /// the differing-word branch then clears tnLastNode.
        /// </summary>
        public void Reset()
        {
            strLastSearch = "";
        }

        /// <summary>
        /// Example: if nodes A and B match in that order, the first call returns A and the second
        /// returns B. Once no further match exists, repeated calls with the same word keep
        /// returning null until the word changes or Reset is called.
        /// </summary>
        public TreeNode ParseTree(string strSearchWord)
        {
            TreeNode tnResult = null;

            if (myTree == null)
            {
                return tnResult;
            }

            // The flag is reset per call but shared across roots, so once the previous match has
            // been passed in one root, later roots are searched normally.
            IsLastNodeFound = false;

            foreach (TreeNode tn in myTree.Nodes)
            {
                if (strSearchWord != strLastSearch)
                {
                    tnLastNode = null;
                    strLastSearch = "";
                    tnResult = this.SearchNodes(tn, strSearchWord);
                }
                else
                {
                    tnResult = this.SearchNodesFromLastNode(tn, strSearchWord, tnLastNode);
                }

                if (tnResult != null)
                {
                    tnLastNode = tnResult;
                    strLastSearch = strSearchWord;
                    break;
                }
                else if (tnResult == null && tnLastNode != null)
                {
                    tnResult = null;
                }
            }

            return tnResult;
        }

        private TreeNode SearchNodes(TreeNode tn, string strSearch)
        {
            TreeNode tnResult = null;

            if (StringInNode(strSearch, tn))
            {
                tnResult = tn;
            }
            else
            {
                foreach (TreeNode tnChildNode in tn.Nodes)
                {
                    tnResult = this.SearchNodes(tnChildNode, strSearch);

                    if (tnResult != null)
                        break;
                }
            }

            return tnResult;
        }

        /// <summary>
        /// The flag is tested before it is set, so the previous match itself is skipped and its
        /// first descendants are the first candidates. Nodes before it in preorder never match.
        /// </summary>
        private TreeNode SearchNodesFromLastNode(TreeNode tn, string strSearch, TreeNode tnLastNode)
        {
            TreeNode tnResult = null;

            if (StringInNode(strSearch, tn) && IsLastNodeFound)
            {
                tnResult = tn;
            }
            else
            {
                if (!IsLastNodeFound)
                {
                    IsLastNodeFound = LastNodeFound(tn, tnLastNode);
                }

                foreach (TreeNode tnChildNode in tn.Nodes)
                {
                    tnResult = this.SearchNodesFromLastNode(tnChildNode, strSearch, tnLastNode);

                    if (tnResult != null)
                        break;
                }
            }

            return tnResult;
        }
    }
}
