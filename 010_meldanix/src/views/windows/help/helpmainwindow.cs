/*
 * Builds and runs a help window with a tree of help topics on the left and an embedded browser on
 * the right that shows the selected topic's HTML, plus a toolbar for search, clear, print and
 * highlighting. The constructor calls InitializeHelpTree, which fills the tree from the generic
 * help provider, the categorizer's categories with their modules and tests, and any registered
 * external help files. Each node's tag carries an IHelpContentAccessor that later yields its HTML.
 * Tree selection, search hits and back/forward history all end in SetWebBrowserContent, and
 * nodeCache records visited nodes for Alt+Left and Alt+Right. Key presses reach HandleKeyEvent
 * both through the form's KeyDown (KeyPreview) and through PreFilterMessage, an application-wide
 * message filter that is registered in the constructor and removed in Dispose.
 */
using asapi;
using meldanix.controllers;
using meldanix.views.helpers;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.categorizer;
using meldanix.models.externalhelp;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.windows.help.contentaccessors;
using PelviMex.Utilities;
using PelviMex.Utilities.Ui;
using PelviMex.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace meldanix.views.windows.help
{
    /// <summary>
    /// Implements IMessageFilter so key presses can be looked at before any child control,
    /// including the WebBrowser, receives them.
    /// </summary>
    public sealed class HelpMainWindow : Form, IMessageFilter
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(HelpMainWindow));

        /// <summary>
        /// Keyed by HelpNode.key(). GetHelpNodeTreeNode fills it with Dictionary.Add, so a second
        /// help node with the same key throws ArgumentException while the tree is being built.
        /// </summary>
        public readonly Dictionary<string, HelpNode> GenericHelpNodes = new Dictionary<string, HelpNode>();
        /// <summary>
        /// History of visited nodes. It is appended on the initial selection, on user selections
        /// and on search hits, and read by ReverseNavigation and ForwardNavigation.
        /// </summary>
        private readonly HelpNodeCache nodeCache = new HelpNodeCache();
        private readonly HighContrastManager hcm = new HighContrastManager();
        /// <summary>
        /// Maps each node built through CreateNode to its content accessor. InitializeHelpTree
        /// copies every accessor into its node's tag, and IsNodeOrSubNodesDiagnostics looks here
        /// for the diagnostics node. External help nodes are never entered here; they get their
        /// accessor in their tag directly.
        /// </summary>
        private readonly Dictionary<TreeNode, IHelpContentAccessor> treeNodeTags = new Dictionary<TreeNode, IHelpContentAccessor>();
        private readonly Categorizer helpCategorizer = new Categorizer("helpcategories", "sharpuicategorizer", asapicsharp.locale(), "Configuration");
        /// <summary>
        /// Assigned by AddGenericHelpNode or GetGenericHelpTreeNode, whichever branch runs, and
        /// holds the last provider fetched.
        /// </summary>
        private asapi.HelpProvider helpProvider;
        /// <summary>
        /// Created at the end of InitializeHelpTree, after every node exists, so SearchTree always
        /// searches the finished tree.
        /// </summary>
        private StringSearchTreeNodeParser ssTreeParser;
        /// <summary>
        /// Current toolbar position for keyboard navigation, shared by
        /// HandleToolStripArrowNavigation and HandleTabbing.
        /// </summary>
        private ToolStripItem selectedItem;

        public HelpMainWindow()
        {
            // Must run first: the tree view, toolbar and browser fields it creates are used by
            // InitializeHelpTree and by every line below.
            InitializeComponent();
            Name = "HelpWindow";
            Tag = ElementTagHelper.CreateFromElement(this, UIElementSignificance.PageCrucialCustomization);
            InitializeHelpTree();

            Text = MeldanixLocalization.GetString("CUIWindow.helpLabel");
            Font = SmartFont.DefaultFont;
            toolStripButtonSearch.Text = MeldanixLocalization.GetString("HelpWindow.Search");
            toolStripButtonClear.Text = MeldanixLocalization.GetString("HelpWindow.Clear");
            toolStripButtonPrint.Text = MeldanixLocalization.GetString("Printer.printButton");
            toolStripButtonViewHighlights.Text = MeldanixLocalization.GetString("HelpWindow.searchWindow.highlight");

            // Each toolbar button gets a tag with an action named after the button, which its
            // click handler runs through ExecuteActionOfTaggedElement before doing its own work.
            toolStripButtonSearch.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(toolStripButtonSearch.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), toolStripButtonSearch);
            toolStripButtonClear.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(toolStripButtonClear.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), toolStripButtonClear);
            toolStripButtonPrint.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(toolStripButtonPrint.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), toolStripButtonPrint);
            toolStripButtonViewHighlights.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(toolStripButtonViewHighlights.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), toolStripButtonViewHighlights);
            CloseButton.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(CloseButton.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), CloseButton);

            textBox1.AccessibleName = MeldanixLocalization.GetString("HelpWindow.Keyword.Search.Field");
            helpTreeView.AccessibleName = MeldanixLocalization.GetString("HelpWindow.Help.Table.Contents");
            DoubleBufferedSplitContainer1.TabStop = false;

            // With KeyPreview on, the form's KeyDown handler (helpTreeView_KeyPressDown) sees key
            // events before the focused control does.
            KeyPreview = true;
            // The filter is application-wide. PreFilterMessage checks ContainsFocus, so keys meant
            // for other windows pass through, and Dispose removes the filter again.
            Application.AddMessageFilter(this);

            webBrowser1.GotFocus += SetWebBroswerFocus;

            // The click handler is attached only if a document already exists at construction
            // time; otherwise none is attached here.
            if (webBrowser1.Document != null)
            {
                webBrowser1.Document.Click += (clickSender, clickArgs) => DoubleBufferedSplitContainer1.Panel2.Focus();
            }

            // Every navigation inside the browser is routed to webBrowser1_Navigating, so links
            // are never loaded by the embedded control itself.
            webBrowser1.Navigating += webBrowser1_Navigating;
           
            custom.utilities.DialogStyle.DialogStyleUtility.SetDialogStyleRec(this, true);
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // RightToLeft is switched to Yes only for RTL languages; otherwise its current value
            // is kept.
            RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : RightToLeft;
            RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;

            // Subscribes to a handler owned by the main controller; Dispose unsubscribes.
            MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged += MessageFilter_DisplaySettingsChanged;
	        // Applies the high-contrast color scheme to the toolbar once now;
	        // MessageFilter_DisplaySettingsChanged applies it again whenever display settings
	        // change.
	        hcm.DisplayColorScheme(toolStrip1);
        }

        private void MessageFilter_DisplaySettingsChanged(object sender, EventArgs e)
        {
            hcm.DisplayColorScheme(toolStrip1);
        }

        /// <summary>
        /// Sets Cancel before running the launch-web-page action, so the target URL is handed to
        /// the application's action instead of being loaded in place.
        /// </summary>
        private static void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            e.Cancel = true;
            MainController.Instance.ActionManager.Execute(MainController.Instance.ViewController.ActionFactory.CreateLaunchWebPage(e.Url.ToString()));
        }

        /// <summary>
        /// The message filter is removed on both paths, including finalization. The categorizer and
        /// the DisplaySettingsChanged subscription are released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                helpCategorizer.Dispose();
                MainController.Instance.ViewController.MessageFilter.DisplaySettingsChanged -= MessageFilter_DisplaySettingsChanged;
            }

            Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        #region Help tree, Web pages etc

        /// <summary>
        /// Moves focus from the browser to its host panel, which is the element the F6, Tab and
        /// arrow-scroll code tests with Panel2.Focused.
        /// </summary>
        private void SetWebBroswerFocus(object source, EventArgs e)
        {
            DoubleBufferedSplitContainer1.Panel2.Focus();
        }

        /// <summary>
        /// Replaces the whole page with htmlString and then updates the panel's accessible name.
        /// The list-tag rewrite below runs only when the customization manager reports Windows 8.1
        /// and the language is RTL.
        /// </summary>
        private void SetWebBrowserContent(string htmlString)
        {
              /* Implementation of <li> tag break in RTL langauges. Windows 8.1 and nextgen: We need to replace <li> and </li> with <p> and </p> in RightToLeft language mode at WebBrowser1 control. 
              Because Windows 8.1 and nextgen has bug where bullet(.) is visible at RTLLanguages for <LI> tag.
              This issue is not fixed yet by microsoft.*/

              if (MainController.Instance.CustomizationManager.IsWindows8Dot1 && MeldanixLocalization.IsRTLLanguage)
              {
                  // Escaped and literal forms are both rewritten. For example "<li>Step</li>"
                  // becomes "<p>Step</p>", and "&lt;li&gt;" becomes "&lt;p&gt;".
                  htmlString = htmlString.Replace("&lt;li&gt;", "&lt;p&gt;");
                  htmlString = htmlString.Replace("&lt;/li&gt;", "&lt;/p&gt;");
                  htmlString = htmlString.Replace("<li>", "<p>");
                  htmlString = htmlString.Replace("</li>", "</p>");
              }

            // If a document exists, it is reopened and written in place; with no document yet,
            // DocumentText is assigned instead.
            if (webBrowser1.Document != null)
            {
                webBrowser1.Document.OpenNew(true);
                webBrowser1.Document.Write(htmlString);
            }
            else
            {
                webBrowser1.DocumentText = htmlString;
            }

            if (webBrowser1.Document != null)
            {
                // Walks every element and keeps the inner text of the last body element found. If
                // there is none, the accessible name becomes the empty string.
                var elems = webBrowser1.Document.All;
                string strtxt = "";
                foreach (HtmlElement elem in elems)
                {
                    if (elem.TagName.ToLowerInvariant() == "body")
                    {
                        strtxt = elem.InnerText;
                    }
                }

                //Set this property to fix MELDANIX6-22999 - webBrowser1 HTML body content is not read by AT technologies
                DoubleBufferedSplitContainer1.Panel2.AccessibleName = strtxt;
            }
        }

        /// <summary>
        /// Node overload. It does nothing when the node's tag has no accessor or the accessor
        /// returns null content.
        /// </summary>
        private void SetWebBrowserContent(TreeNode tn)
        {
            var help = GetHelpContentFromTreeNode(tn);

            if (help == null)
            {
                return;
            }
            
            SetWebBrowserContent(help);
        }

        /// <summary>
        /// Depth-first search. The first node whose accessor claims source is selected, expanded
        /// and focused, and its content is shown when it is not null. Any() stops at the first
        /// match, so later siblings and their subtrees are not visited.
        /// </summary>
        private bool SelectTreeNodeForRecursive(TreeNode node, object source)
        {
            var selected = false;

            IHelpContentAccessor content = node.FromTaggedElement<IHelpContentAccessor>();

            if (content.IsObjectSource(source))
            {
                helpTreeView.SelectedNode = node;
                node.Expand();
                helpTreeView.Focus();
                if (content.GetHelpContent() != null)
                {
                    SetWebBrowserContent(content.GetHelpContent());
                }

                selected = true;
            }
            else if (node.Nodes.Cast<TreeNode>().Any(tn => SelectTreeNodeForRecursive(tn, source)))
            {
                return true;
            }

            return selected;
        }

        /// <summary>
        /// Roots are tried in order and the search stops at the first match. Returns false when no
        /// node in the tree claims source.
        /// </summary>
        public bool SelectTreeNodeFor(Object source)
        {
            return helpTreeView.Nodes.Cast<TreeNode>().Any(tn => SelectTreeNodeForRecursive(tn, source));
        }

        /// <summary>
        /// Build order matters here. Generic help nodes go first so that AddCategoryNodes can find
        /// the diagnostics node among them as the parent for categories. Tags are then assigned
        /// from treeNodeTags, external help roots are appended, a start node is selected, and the
        /// search parser is built over the finished tree.
        /// </summary>
        private void InitializeHelpTree()
        {
            // The image list must exist before any node is created, because CreateNode and
            // AddGenericHelpNode check it for existing image keys.
            helpTreeView.ImageList = new ImageList {ColorDepth = ColorDepth.Depth32Bit};

            AddGenericHelpNode();
            AddCategoryNodes();

            // Each node's tag gets an action named after the node, plus its accessor;
            // GetHelpContentFromTreeNode and SelectTreeNodeForRecursive read the accessor back
            // through FromTaggedElement.
            foreach (KeyValuePair<TreeNode, IHelpContentAccessor> kvp in treeNodeTags)
            {
                ElementTagHelper tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(kvp.Key.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), kvp.Key);
                kvp.Key.Tag = tag;
                tag.AddTag(kvp.Value);

                LOG.Debug("InitializeHelpTree - " + kvp.Key.Name);
            }

            //Load Ext helps
            var ext = new ExternalHelp();
            // Every registered structure file is loaded into the same ExternalHelp object. Its
            // topic tree becomes new root nodes when the load succeeds, or when the only failures
            // are missing localizations that have English fallbacks. Any other status is skipped
            // silently.
            foreach (string fileUri in ext.GetRegisteredStructureFiles())
            {
                ExternalHelpStatus loadRes = ext.LoadStructureFile(fileUri);
                if (loadRes == ExternalHelpStatus.Success)
                {
                    var extHelpTree = ext.GetLoadedHelpTopicTree();
                    helpTreeView.Nodes.AddRange(CreateTreeNodesFromExternalHelpTopics(extHelpTree).ToArray());
                }
                else if (loadRes == ExternalHelpStatus.ErrorMissingLocalizations && ext.OnlyFailuresAreLocalization() && ext.AreEnglishFallbacksAvailableForMissingLocalization())
                {
                    var extHelpTree = ext.GetLoadedHelpTopicTree();
                    helpTreeView.Nodes.AddRange(CreateTreeNodesFromExternalHelpTopics(extHelpTree).ToArray());
                }
            }

            //Select the first child of the first root node, or the first root node itself when it has no children.
            if (helpTreeView.Nodes[0].Nodes.Count > 0)
            {
                // Requires at least one root node. When the first root has children, its first
                // child is selected and shown; otherwise the root itself is.
                helpTreeView.Nodes[0].Nodes[0].Expand();
                helpTreeView.SelectedNode = helpTreeView.Nodes[0].Nodes[0];
                SetWebBrowserContent(helpTreeView.Nodes[0].Nodes[0]);
            }
            else
            {
                helpTreeView.Nodes[0].Expand();
                helpTreeView.SelectedNode = helpTreeView.Nodes[0];
                SetWebBrowserContent(helpTreeView.Nodes[0]);
            }

            // Seeds the history with the initial selection so back navigation has a starting
            // point.
            nodeCache.Append(helpTreeView.SelectedNode);

            // Built last so the parser covers the completed tree, external help nodes included.
            ssTreeParser = new StringSearchTreeNodeParser(helpTreeView);
        }

        //Helper function to convert HelpTopic tree into standard windows tree
        private List<TreeNode> CreateTreeNodesFromExternalHelpTopics(appupdatercommon.CoreLanguage.Collections.Generic.ITree<HelpTopic> helpTree)
        {
            // Returns one level of nodes with their descendants nested below. Children come from
            // calling this method on the topic itself, so a topic with no children yields an empty
            // list and ends the recursion.
            var treeNodes = new List<TreeNode>();

            foreach (var htNode in helpTree.Nodes)
            {
                string nodeText = htNode.Value.Title;
                // Non-empty titles are trimmed; a null or empty title is passed to TreeNode
                // unchanged.
                if(!String.IsNullOrEmpty(nodeText)) 
                {
                    nodeText = nodeText.Trim(); 
                }

                var wfNode = new TreeNode(nodeText) { Name = htNode.Value.FilenameTemplate };

                // These nodes bypass CreateNode, so they get no image key and are not in
                // treeNodeTags. As a result the diagnostics lookup never finds them.
                ElementTagHelper tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(wfNode.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), wfNode);
                wfNode.Tag = tag;
                tag.AddTag(new ExternalHelpContentAccessor(wfNode.Name, htNode.Value.Html, nodeText));
                
                treeNodes.Add(wfNode);

                wfNode.Nodes.AddRange(CreateTreeNodesFromExternalHelpTopics(htNode).ToArray());
            }

            return treeNodes;
        }
        /// <summary>
        /// With the rootless setting off, all provider entries sit under one "Help" root. With it
        /// on, each top-level entry becomes its own root, and the "help" image is added up front
        /// because GetHelpNodeTreeNode passes no image loader.
        /// </summary>
        private void AddGenericHelpNode()
        {
            if (!AppSetting.HELP_USE_ROOTLESS_GENERICHELP.BoolValue)
            {
                helpTreeView.Nodes.Add(GetGenericHelpTreeNode());
            }
            else
            {
                if (!helpTreeView.ImageList.Images.ContainsKey("help"))
                {
                    AddGenericHelpImages();
                }

                helpProvider = asapicsharp.getHelpProvider();

                for (uint help = 0; help < helpProvider.numChildren(); help++)
                {
                    helpTreeView.Nodes.Add(GetHelpNodeTreeNode(helpProvider.childAt(help)));
                }
            }
        }

        /// <summary>
        /// Returns the first diagnostics node found depth-first among nodes and their descendants,
        /// or null if there is none.
        /// </summary>
        private TreeNode SelectNode(IEnumerable nodes)
        {
            return nodes.Cast<TreeNode>().Select(tn => IsNodeOrSubNodesDiagnostics(tn)).FirstOrDefault(diagnosticsNode => diagnosticsNode != null);
        }

        private TreeNode GetDiagnosticsParent()
        {
            return SelectNode(helpTreeView.Nodes);
        }

        /// <summary>
        /// Mutually recursive with SelectNode. A node matches when its accessor in treeNodeTags is
        /// a DiagnosticNodeContentAccessor, which GetHelpNodeTreeNode creates only for the key
        /// "DiagnosticsNode".
        /// </summary>
        private TreeNode IsNodeOrSubNodesDiagnostics(TreeNode node)
        {
            if (treeNodeTags.ContainsKey(node) &&
                treeNodeTags[node] is DiagnosticNodeContentAccessor)
            {
                return node;
            }

            return SelectNode(node.Nodes);
        }

        /// <summary>
        /// The image loader runs only when imageKey is not yet in the image list, so nodes that
        /// share an icon load it once. Passing null skips loading, and the node then relies on an
        /// image that was already added.
        /// </summary>
        private TreeNode CreateNode(string text, string name, string imageKey, IHelpContentAccessor accessor, System.Action addHelpImages)
        {
            var node = new TreeNode(text)
            {
                Name = name,
                ImageKey = imageKey,
                SelectedImageKey = imageKey
            };

            treeNodeTags.Add(node, accessor);

            if (addHelpImages != null)
            {
                if (!helpTreeView.ImageList.Images.ContainsKey(imageKey))
                {
                    addHelpImages();
                }
            }

            return node;
        }

        /// <summary>
        /// Categories hang under the diagnostics node when one was built. Otherwise they go under a
        /// new "PCCheckup" root if HELP_USE_PARENT_FOR_CATEGORIES is set; if it is not set, no
        /// categories are added.
        /// </summary>
        private void AddCategoryNodes()
        {
            TreeNode categoryParentNode = GetDiagnosticsParent();

            if (categoryParentNode == null)
            {
                if (!AppSetting.HELP_USE_PARENT_FOR_CATEGORIES.BoolValue)
                {
                    return;
                }

                categoryParentNode = CreateNode(MeldanixLocalization.GetString("link.pccheckup"), "PCCheckup", "help", new NullContentAccessor(), AddGenericHelpImages);

                helpTreeView.Nodes.Add(categoryParentNode);

            }

            LOG.Debug("AddCategoryNodes - " + categoryParentNode.Name);
            
            // Only CategoryNode entries among the top-level nodes are kept. Each becomes a subtree
            // of its modules and their enabled tests, and the parent is then expanded.
            CategorizerUtility.GetListOfTopLevelNodes(helpCategorizer.root()).OfType<CategoryNode>().ToList().ForEach(catNode =>
            {
                categoryParentNode.Nodes.Add(GetCategoryNodeTreeNode(catNode));
            });
            categoryParentNode.Expand();
        }

        private TreeNode GetCategoryNodeTreeNode(CategoryNode categoryNode)
        {
            // The category key serves as the image key, and its NameUtility.GetValidName form
            // serves as the node name. AddCategoryImages stores the icon under that same key.
            var categoryTreeNode = CreateNode(((ICategoryNode)categoryNode).name(), NameUtility.GetValidName(categoryNode.key()), categoryNode.key(), new CategoryNodeContentAccessor(categoryNode), () => AddCategoryImages(categoryNode));

            LOG.Debug("GetCategoryNodeTreeNode - " + categoryTreeNode.Name);

            CategorizerUtility.GetListOfModulesPerCategory(categoryNode).ForEach(module =>
            {
                categoryTreeNode.Nodes.Add(GetModuleCategoryNode(module));
            });

            return categoryTreeNode;
        }

        private void CreateTestCategoryNode(TreeNode treeNode, Test test)
        {
            // Uses the icon of the test's first primitive capability. That image is loaded under
            // the icon name only the first time the name appears.
            string deviceIconName = test.deviceCapabilitiesSupported().getPrimitiveCapability(0).iconName();

            var testTreeNode = CreateNode(test.localizedName(), NameUtility.GetValidName(test.guid()), deviceIconName, new TestHelpContentAccessor(test), () => AddDeviceImages(deviceIconName));

            treeNode.Nodes.Add(testTreeNode);
        }

        private TreeNode GetModuleCategoryNode(Module module)
        {
            string moduleIconName = module.supportedCapabilities().iconName();
            
            var moduleTreeNode = CreateNode(module.localizedName(), NameUtility.GetValidName(module.guid()), moduleIconName, new ModuleHelpContentAccessor(module), () => AddModuleImages(moduleIconName));

            // Only non-null, enabled tests become child nodes of the module.
            Test_Vector tests = module.tests();

            foreach (Test test in tests)
            {
                if (test != null && test.isEnabled())
                {
                    CreateTestCategoryNode(moduleTreeNode, test);
                }
            }

            LOG.Debug("GetModuleCategoryNode - " + moduleTreeNode.Name);
            return moduleTreeNode;
        }


        private TreeNode GetGenericHelpTreeNode()
        {
            var helpRoot = CreateNode(MeldanixLocalization.GetString("CUIWindow.helpLabel"), "Help", "help", new NullContentAccessor(), AddGenericHelpImages);
            
            helpProvider = asapicsharp.getHelpProvider();

            for (uint help = 0; help < helpProvider.numChildren(); help++)
            {
                helpRoot.Nodes.Add(GetHelpNodeTreeNode(helpProvider.childAt(help)));
            }

            LOG.Debug("GetGenericHelpTreeNode - " + helpRoot.Name);
            
            return helpRoot;
        }

        private TreeNode GetHelpNodeTreeNode(HelpNode helpNode)
        {
            // Throws on a duplicate key, which stops building the tree.
            GenericHelpNodes.Add(helpNode.key(), helpNode);

            LOG.Debug("Adding helpNode with key: " + helpNode.key());

            // Only the node with the key "DiagnosticsNode" gets the diagnostics accessor that
            // AddCategoryNodes looks for.
            IHelpContentAccessor accessor = helpNode.key() == "DiagnosticsNode" ? (IHelpContentAccessor)new DiagnosticNodeContentAccessor(helpNode) : new HelpNodeContentAccessor(helpNode);
            // The image key is always "help" and no loader is passed. Both callers add the "help"
            // image before recursing here.
            var helpTreeNode = CreateNode(HelpContentUtility.ReplaceTitle(helpNode.name()), helpNode.key(), "help", accessor, null);

            for (uint help = 0; help < helpNode.numChildren(); help++)
            {
                helpTreeNode.Nodes.Add(GetHelpNodeTreeNode(helpNode.childAt(help)));
            }

            LOG.Debug("GetHelpNodeTreeNode - " + helpTreeNode.Name);
            
            return helpTreeNode;
        }

        /// <summary>
        /// The size comes from TOUCHUI_HELP_TREE_ICON_SIZE. The values 64, 48, 32 and 24 pick that
        /// size, and any other value, for example 20, falls back to 16. For RTL languages whose
        /// question mark is not mirrored, the image is flipped horizontally before it is returned.
        /// </summary>
        private static Image GetImage(string imageName)
        {
            int imageSize = AppSetting.TOUCHUI_HELP_TREE_ICON_SIZE.IntValue;

            Image img;

            switch (imageSize)
            {
                case 64:
                    img = ImageManagerFactory.GetImage64(imageName);
                    break;
                case 48:
                    img = ImageManagerFactory.GetImage48(imageName);
                    break;
                case 32:
                    img = ImageManagerFactory.GetImage32(imageName);
                    break;
                case 24:
                    img = ImageManagerFactory.GetImage24(imageName);
                    break;
                default:
                    img = ImageManagerFactory.GetImage16(imageName);
                    break;
            }

            if (MeldanixLocalization.IsRTLLanguage && !MeldanixLocalization.IsQuestionMarkMirrored)
            {
                img.RotateFlip(RotateFlipType.RotateNoneFlipX);
            }

            return img;
        }

        private void AddCategoryImages(CategoryNode categoryNode)
        {
            // Stored under the category key rather than the icon name, matching the image key that
            // GetCategoryNodeTreeNode gives category nodes.
            helpTreeView.ImageList.Images.Add(categoryNode.key(), GetImage(((ICategoryNode)categoryNode).icon()));
        }

        private void AddDeviceImages(string iconName)
        {
            helpTreeView.ImageList.Images.Add(iconName, GetImage(iconName));
        }

        private void AddModuleImages(string moduleIconName)
        {
            helpTreeView.ImageList.Images.Add(moduleIconName, GetImage(moduleIconName));
        }

        private void AddGenericHelpImages()
        {
            helpTreeView.ImageList.Images.Add("help", GetImage("help"));
        }

        /// <summary>
        /// Selections made in code arrive with another action and are ignored, so history and tag
        /// actions follow only user clicks and arrow keys. This includes the SelectedNode
        /// assignments in this class.
        /// </summary>
        private void helpTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // MELDANIX6-17348 Handle actions only if they are done by Key-Arrow/Left Click
            if (e.Action != TreeViewAction.ByMouse && e.Action != TreeViewAction.ByKeyboard)
            {
                return; // Do nothing
            }

            e.Node.ExecuteActionOfTaggedElement();

            ShowHelpContent(e.Node);
            nodeCache.Append(e.Node);
        }

        private void ShowHelpContent(TreeNode tn)
        {
            var help = GetHelpContentFromTreeNode(tn);
            if (help == null)
            {
                return;
            }
            
            // Sizes the browser from the panel minus 20 pixels; for example, a 625-pixel panel
            // gives a 605-pixel browser.
            webBrowser1.Width = DoubleBufferedSplitContainer1.Panel2.Width - 20;
            SetWebBrowserContent(help);
        }

        /// <summary>
        /// Public and static. Returns null when the node's tag holds no accessor.
        /// </summary>
        public static string GetHelpContentFromTreeNode(TreeNode tn)
        {
            IHelpContentAccessor node = tn.FromTaggedElement<IHelpContentAccessor>();

            return node == null ? null : node.GetHelpContent();
        }
        #endregion

        #region Toolstrip Things

        private void toolStripButtonSearch_Click(object sender, EventArgs e)
        {
            sender.ExecuteActionOfTaggedElement();

            SearchTree();
        }

        /// <summary>
        /// Blank or whitespace-only input does nothing. When the parser returns null, it is reset
        /// and asked once more with the same string; a second null leaves the selection unchanged.
        /// </summary>
        private void SearchTree()
        {
            var searchString = textBox1.Text.Trim();
            if (searchString.Length == 0) return;

            // The wait cursor covers only the first parse, not the retry after Reset.
            this.UseWaitCursor = true;
            var ret = ssTreeParser.ParseTree(searchString);
            this.UseWaitCursor = false;

            if (ret == null)
            {
                ssTreeParser.Reset();
                ret = ssTreeParser.ParseTree(searchString);
            }

            SelectSearchNode(ret);
        }

        /// <summary>
        /// Selecting through SelectedNode makes AfterSelect ignore the change, so this method
        /// appends the history and shows the content itself.
        /// </summary>
        private void SelectSearchNode(TreeNode tn)
        {
            if (tn == null) return;
            nodeCache.Append(tn);
            tn.TreeView.SelectedNode = tn;
            tn.TreeView.Focus();
            SetWebBrowserContent(tn);
        }

        private void toolStripButtonCancel_Click(object sender, EventArgs e)
        {
            sender.ExecuteActionOfTaggedElement();

            // Only the search box is emptied; the parser state and the page shown are left as they
            // are.
            textBox1.Text = "";
        }

        /// <summary>
        /// The content is shown before the node is selected. AfterSelect ignores this programmatic
        /// selection, so moving through the history never extends it.
        /// </summary>
        private void ReverseNavigation()
        {
            TreeNode tn = nodeCache.GetPreviousNode();
            ShowHelpContent(tn);
            helpTreeView.SelectedNode = tn;
        }

        private void ForwardNavigation()
        {
            TreeNode tn = nodeCache.GetNextNode();
            ShowHelpContent(tn);
            helpTreeView.SelectedNode = tn;
        }

        /// <summary>
        /// Toggles focus between the tree and the browser panel. The panel is focused only when the
        /// browser can take focus, and from any other control F6 does nothing.
        /// </summary>
        private void SetF6Focus()
        {
            if (helpTreeView.Focused)
            {
                if(webBrowser1.CanFocus)
                {
                    DoubleBufferedSplitContainer1.Panel2.Focus();
                }
            }
            else if (DoubleBufferedSplitContainer1.Panel2.Focused)
            {
                helpTreeView.Focus();
            }
        }

        private void OnEnterSearchTree(object sender, KeyPressEventArgs e)
        {
            // On Enter, the search box is renamed after its text and given a fresh tag whose
            // action runs before the search, so the action name reflects the search string.
            if (e.KeyChar == '\r')
            {
                textBox1.Name = "SearchBox_" + NameUtility.GetValidName(textBox1.Text);
                textBox1.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(new SubpageSimple(textBox1.Name, meldanix.controllers.actions.SubpageUpdates.SubpageGeneral, "")), textBox1);
                textBox1.ExecuteActionOfTaggedElement();
                SearchTree();
            }
        }

        /// <summary>
        /// Starts from the selected toolbar item, or from the search box when none is selected.
        /// When the search box has focus, the strip takes focus so that GetNextItem moves from the
        /// box's position.
        /// </summary>
        private void HandleToolStripArrowNavigation(KeyEventArgs e)
        {
            selectedItem = GetSelectedItem() ?? textBox1;

            if (textBox1.Focused)
            {
                selectedItem = textBox1;
                toolStrip1.Focus();
            }

            switch (e.KeyCode)
            {
                case Keys.Left:
                    {
                        selectedItem = toolStrip1.GetNextItem(selectedItem, ArrowDirection.Left);

                        if (selectedItem == textBox1)
                        {
                            textBox1.Focus();
                        }
                        else
                        {
                            selectedItem.Select();
                        }

                        break;
                    }
                case Keys.Right:
                    {
                        selectedItem = toolStrip1.GetNextItem(selectedItem, ArrowDirection.Right);

                        if (selectedItem == textBox1)
                        {
                            textBox1.Focus();
                        }
                        else
                        {
                            selectedItem.Select();
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// handles the TAB and SHIFT+TAB for AT software
        /// </summary>
        private void HandleTabbing(KeyEventArgs e)
        {
            // Tab cycles from the search box through the toolbar buttons to the tree, then the
            // browser panel, then back to the search box; from the highlights button it jumps to
            // the tree. Shift+Tab walks the same ring backwards.
            selectedItem = GetSelectedItem();

            if (textBox1.Focused || toolStrip1.Focused)
            {
                // Handle SHIFT+TAB
                if (e.Shift)
                {
                    if (textBox1.Focused)
                    {
                        DoubleBufferedSplitContainer1.Panel2.Focus();
                    }
                    else
                    {
                        selectedItem = toolStrip1.GetNextItem(selectedItem, ArrowDirection.Left);

                        if (selectedItem == textBox1)
                        {
                            textBox1.Focus();
                        }
                        else
                        {
                            selectedItem.Select();
                        }
                    }
                }
                else
                {
                    // Handle TAB
                    if (selectedItem == null)
                    {
                        selectedItem = textBox1;
                    }

                    if (textBox1.Focused)
                    {
                        selectedItem = textBox1;
                        toolStrip1.Focus();
                    }

                    if (selectedItem == toolStripButtonViewHighlights)
                    {
                        selectedItem = textBox1;
                        helpTreeView.Focus();
                    }
                    else
                    {
                        selectedItem = toolStrip1.GetNextItem(selectedItem, ArrowDirection.Right);

                        if (selectedItem == textBox1)
                        {
                            textBox1.Focus();
                        }
                        else
                        {
                            selectedItem.Select();
                        }
                    }
                }
            }
            else if (helpTreeView.Focused)
            {
                if (e.Shift)
                {
                    toolStrip1.Focus();

                    selectedItem = toolStrip1.GetNextItem(selectedItem, ArrowDirection.Left);

                    selectedItem.Select();
                }
                else
                {
                    DoubleBufferedSplitContainer1.Panel2.Focus();
                }
            }
            else if (DoubleBufferedSplitContainer1.Panel2.Focused)
            {
                if (e.Shift)
                {
                    helpTreeView.Focus();
                }
                else
                {
                    textBox1.Focus();
                    selectedItem = textBox1;
                }
            }
        }

        private void helpTreeView_KeyPressDown(object sender, KeyEventArgs e)
        {
            HandleKeyEvent(e);
        }

        /// <summary>
        /// The checks are independent, so one event may match several of them. Handled tells
        /// PreFilterMessage to swallow the key. Alt+Left and Alt+Right require Alt alone, so
        /// Alt+Shift+Left does not navigate.
        /// </summary>
        private void HandleKeyEvent(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                HandleTabbing(e);
                e.Handled = true;
            }

            if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Left)
            {
                e.Handled = true;
                ReverseNavigation();
            }

            if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Right)
            {
                e.Handled = true;
                ForwardNavigation();
            }

            if (e.KeyCode == Keys.F6)
            {
                SetF6Focus();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Down)
            {
                if (webBrowser1.Focused || DoubleBufferedSplitContainer1.Panel2.Focused)
                {
                    // Sent only when the browser or its panel has focus. The same message carries
                    // wParam 1 for Down and 0 for Up, and the Right/Left pair below uses another
                    // message with 1 and 0.
                    Win32Interop.SendMessage(DoubleBufferedSplitContainer1.Panel2.Handle, 0x115, (IntPtr)1, IntPtr.Zero);
                    e.Handled = true;
                }
            }

            if (e.KeyCode == Keys.Up)
            {
                if (webBrowser1.Focused || DoubleBufferedSplitContainer1.Panel2.Focused)
                {
                    Win32Interop.SendMessage(DoubleBufferedSplitContainer1.Panel2.Handle, 0x115, (IntPtr)0, IntPtr.Zero);
                    e.Handled = true;
                }
            }

            if (e.KeyCode == Keys.Right)
            {
                if (webBrowser1.Focused || DoubleBufferedSplitContainer1.Panel2.Focused)
                {
                    Win32Interop.SendMessage(DoubleBufferedSplitContainer1.Panel2.Handle, 0x114, (IntPtr)1, IntPtr.Zero);
                    e.Handled = true;
                }
                else
                {
                    // Outside the browser, Right and Left are taken over only in the search box,
                    // where they move through the toolbar items instead of the text.
                    if (textBox1.Focused)
                    {
                        HandleToolStripArrowNavigation(e);
                        e.Handled = true;
                    }
                }
            }

            if (e.KeyCode == Keys.Left)
            {
                if (webBrowser1.Focused || DoubleBufferedSplitContainer1.Panel2.Focused)
                {
                    Win32Interop.SendMessage(DoubleBufferedSplitContainer1.Panel2.Handle, 0x114, (IntPtr)0, IntPtr.Zero);
                    e.Handled = true;
                }
                else
                {
                    if (textBox1.Focused)
                    {
                        HandleToolStripArrowNavigation(e);
                        e.Handled = true;
                    }
                }
            }

            // This is to handle the ctrl + w operation for closing the window
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.W)
            {
                // Close goes through OnClosing, so the close button's tagged action also runs for
                // Ctrl+W.
                Close();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rebuilds the page from DocumentText. The alternation tries an existing highlight span
        /// first, then any tag, then the bare word, so highlighted text and words inside tag markup
        /// stay as they are. For example, with "disk" and the color "FFFF00", "Disk &lt;b
        /// class='disk'&gt;" becomes "&lt;span style='background:#FFFF00'&gt;Disk&lt;/span&gt;
        /// &lt;b class='disk'&gt;". Matching ignores case and the original casing is kept.
        /// </summary>
        private void HighLightSearchText(string searchWord)
        {
            if (string.IsNullOrEmpty(searchWord))
            {
                return;
            }

            var html = webBrowser1.DocumentText;

            string highlightColor = AppSetting.COLOR_HELP_SEARCHWORD_HIGHLIGHT.StringValue;

            string highlightBase = String.Format("<span style='background:#{1}'>{0}</span>", searchWord, highlightColor);

            string regexString = string.Format("({0})|({1})|({2})", Regex.Escape(highlightBase), @"<.[^>]*>", Regex.Escape(searchWord));

            var regex = new Regex(regexString, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            html = regex.Replace(html, match => ReplaceText(match, "<span style='background:#{1}'>{0}</span>", highlightColor));

            SetWebBrowserContent(html);
        }
        /// <summary>
        /// Only a match of the third group, the bare word, is wrapped. Placeholder {0} receives the
        /// Match, whose ToString is the matched text, and {1} receives the color. The "(.+)" regex
        /// then replaces the whole match with that span.
        /// </summary>
        private static string ReplaceText(Match match, string highlightBase, string highlightColor)
        {
            if (!match.Groups[1].Success &&
                !match.Groups[2].Success &&
                match.Groups[3].Success)
            {
                return (new Regex("(.+)")).Replace(match.ToString(), string.Format(highlightBase, match, highlightColor));
            }

            return match.ToString();
        }


        /// <summary>
        /// Does nothing when DocumentText is empty. Printing runs inside a WebPagePrintingUtility
        /// scope that is disposed when the print call returns; ShowPrintDialog is used when there
        /// is no document.
        /// </summary>
        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            sender.ExecuteActionOfTaggedElement();

            if (!string.IsNullOrEmpty(webBrowser1.DocumentText))
            {
                using (new WebPagePrintingUtility())
                {
                    if (webBrowser1.Document != null)
                    {
                        webBrowser1.Document.ExecCommand("Print", true, (short)3);
                    }
                    else
                    {
                        webBrowser1.ShowPrintDialog();
                    }
                }
            }
        }

        private void toolStripButtonViewHighlights_Click(object sender, EventArgs e)
        {
            sender.ExecuteActionOfTaggedElement();

            // Uses the parser's last search string, not the current text of the search box; a null
            // or empty string leaves the page as it is.
            HighLightSearchText(ssTreeParser.CurSearchString);
        }
        private void toolStrip1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter clicks each selected item in the strip; Left and Right go to the shared arrow
            // navigation.
            if (e.KeyCode == Keys.Return)
            {
                foreach (ToolStripItem item in toolStrip1.Items)
                {
                    if (item.Selected)
                    {
                        item.PerformClick();
                    }
                }
            }

            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                HandleToolStripArrowNavigation(e);
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x0100;

            if (m.Msg == WM_KEYDOWN && ContainsFocus)
            {
                // WM_KEYDOWN carries the virtual key in wParam; the modifier keys held are added,
                // so Shift+Tab moves backward. Alt combinations come as WM_SYSKEYDOWN and are
                // matched only through the form's KeyDown event with KeyPreview.
                var key = (Keys)((int)m.WParam & 0xFFFF);
                var e = new KeyEventArgs(key | Control.ModifierKeys);

                HandleKeyEvent(e);

                // Returning true removes the message from the queue before any control sees it.
                // Only keys sent while focus is inside this window are handled and swallowed here.
                if (e.Handled)
                {
                    return true;
                }
            }

            // Every other message, and any key left unhandled, passes on to normal dispatch
            // unchanged.
            return false;
        }

        /// <summary>
        /// Checks the search box focus first and then the four buttons in toolbar order. The
        /// separator is never returned, and the result is null when nothing is selected.
        /// </summary>
        private ToolStripItem GetSelectedItem()
        {
            if (textBox1.Focused)
            {
                return textBox1;
            }
            if (toolStripButtonSearch.Selected)
            {
                return toolStripButtonSearch;
            }
            if (toolStripButtonClear.Selected)
            {
                return toolStripButtonClear;
            }
            if (toolStripButtonPrint.Selected)
            {
                return toolStripButtonPrint;
            }
            if (toolStripButtonViewHighlights.Selected)
            {
                return toolStripButtonViewHighlights;
            }
            return null;

        }

        /// <summary>
        /// Runs the hidden close button's tagged action on every close, before the base class
        /// raises Closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            CloseButton.ExecuteActionOfTaggedElement();
            base.OnClosing(e);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: a toolbar on top and a split container filling the rest, with the tree
        /// on the left and the browser on the right. A hidden CloseButton supplies the tag used by
        /// OnClosing, and the form's KeyDown is wired to helpTreeView_KeyPressDown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpMainWindow));
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            textBox1 = new System.Windows.Forms.ToolStripTextBox();
            toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            toolStripButtonClear = new System.Windows.Forms.ToolStripButton();
            toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripButtonViewHighlights = new System.Windows.Forms.ToolStripButton();
            DoubleBufferedSplitContainer1 = new DoubleBufferedSplitContainer(components);
            helpTreeView = new SmartTreeView();
            webBrowser1 = new System.Windows.Forms.WebBrowser();
            CloseButton = new System.Windows.Forms.Button();
            toolStrip1.SuspendLayout();
            DoubleBufferedSplitContainer1.Panel1.SuspendLayout();
            DoubleBufferedSplitContainer1.Panel2.SuspendLayout();
            DoubleBufferedSplitContainer1.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            textBox1,
            toolStripButtonSearch,
            toolStripButtonClear,
            toolStripButtonPrint,
            toolStripSeparator1,
            toolStripButtonViewHighlights});
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(840, 25);
            toolStrip1.TabIndex = 1;
            toolStrip1.TabStop = true;
            toolStrip1.Text = "toolStrip1";
            toolStrip1.KeyDown += new System.Windows.Forms.KeyEventHandler(toolStrip1_KeyDown);
            // 
            // textBox1
            // 
            textBox1.AcceptsReturn = true;
            textBox1.AcceptsTab = true;
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            textBox1.Margin = new System.Windows.Forms.Padding(0);
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(150, 25);
            textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(OnEnterSearchTree);
            // 
            // toolStripButtonSearch
            // 
            toolStripButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripButtonSearch.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonSearch.Image");
            toolStripButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonSearch.Name = "toolStripButtonSearch";
            toolStripButtonSearch.Size = new System.Drawing.Size(46, 22);
            toolStripButtonSearch.Text = "Search";
            toolStripButtonSearch.Click += new System.EventHandler(toolStripButtonSearch_Click);
            // 
            // toolStripButtonClear
            // 
            toolStripButtonClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripButtonClear.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonClear.Image");
            toolStripButtonClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonClear.Name = "toolStripButtonClear";
            toolStripButtonClear.Size = new System.Drawing.Size(38, 22);
            toolStripButtonClear.Text = "Clear";
            toolStripButtonClear.Click += new System.EventHandler(toolStripButtonCancel_Click);
            // 
            // toolStripButtonPrint
            // 
            toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripButtonPrint.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonPrint.Image");
            toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonPrint.Name = "toolStripButtonPrint";
            toolStripButtonPrint.Size = new System.Drawing.Size(36, 22);
            toolStripButtonPrint.Text = "Print";
            toolStripButtonPrint.Click += new System.EventHandler(toolStripButtonPrint_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonViewHighlights
            // 
            toolStripButtonViewHighlights.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripButtonViewHighlights.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonViewHighlights.Image");
            toolStripButtonViewHighlights.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonViewHighlights.Name = "toolStripButtonViewHighlights";
            toolStripButtonViewHighlights.Size = new System.Drawing.Size(69, 22);
            toolStripButtonViewHighlights.Text = "HighLights";
            toolStripButtonViewHighlights.Click += new System.EventHandler(toolStripButtonViewHighlights_Click);
            // 
            // DoubleBufferedSplitContainer1
            // 
            DoubleBufferedSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            DoubleBufferedSplitContainer1.Location = new System.Drawing.Point(0, 25);
            DoubleBufferedSplitContainer1.Name = "DoubleBufferedSplitContainer1";
            // 
            // DoubleBufferedSplitContainer1.Panel1
            // 
            DoubleBufferedSplitContainer1.Panel1.Controls.Add(helpTreeView);
            // 
            // DoubleBufferedSplitContainer1.Panel2
            // 
            DoubleBufferedSplitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            DoubleBufferedSplitContainer1.Panel2.Controls.Add(webBrowser1);
            DoubleBufferedSplitContainer1.Size = new System.Drawing.Size(840, 527);
            DoubleBufferedSplitContainer1.SplitterDistance = 211;
            DoubleBufferedSplitContainer1.TabIndex = 2;
            DoubleBufferedSplitContainer1.TabStop = false;
            // 
            // helpTreeView
            // 
            helpTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTreeView.HideSelection = false;
            helpTreeView.Location = new System.Drawing.Point(0, 0);
            helpTreeView.Name = "helpTreeView";
            helpTreeView.Size = new System.Drawing.Size(211, 527);
            helpTreeView.TabIndex = 2;
            helpTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(helpTreeView_AfterSelect);
            // 
            // webBrowser1
            // 
            webBrowser1.AllowWebBrowserDrop = false;
            webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.Location = new System.Drawing.Point(0, 0);
            webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.ScrollBarsEnabled = true;
            webBrowser1.Size = new System.Drawing.Size(625, 527);
            webBrowser1.TabIndex = 3;
            webBrowser1.TabStop = false;
            webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // CloseButton
            // 
            CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            CloseButton.Location = new System.Drawing.Point(764, 0);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new System.Drawing.Size(75, 23);
            CloseButton.TabIndex = 3;
            CloseButton.Text = "CloseButton";
            CloseButton.UseVisualStyleBackColor = true;
            CloseButton.Visible = false;
            // 
            // HelpMainWindow
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(840, 552);
            Controls.Add(CloseButton);
            Controls.Add(DoubleBufferedSplitContainer1);
            Controls.Add(toolStrip1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MinimumSize = new System.Drawing.Size(400, 250);
            Name = "HelpMainWindow";
            Text = "PelviMex 5 Help";
            KeyDown += new System.Windows.Forms.KeyEventHandler(helpTreeView_KeyPressDown);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            DoubleBufferedSplitContainer1.Panel1.ResumeLayout(false);
            DoubleBufferedSplitContainer1.Panel2.ResumeLayout(false);
            DoubleBufferedSplitContainer1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonClear;
        private DoubleBufferedSplitContainer DoubleBufferedSplitContainer1;
        private SmartTreeView helpTreeView;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonViewHighlights;
        /// <summary>
        /// A ToolStripTextBox is a ToolStripItem, so the navigation code can compare it, store it
        /// in selectedItem and pass it to GetNextItem alongside the buttons.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox textBox1;
        private System.Windows.Forms.Button CloseButton;
        #endregion
    }
}
