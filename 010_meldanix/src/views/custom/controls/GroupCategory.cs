/*
 * Builds one category block: the constructor copies the node's name, description and icon and
 * keeps the node, then DrawLinks walks the node's top-level children and turns qualifying devices
 * and categories into link labels. The links are sorted by text and placed in the flow panel after
 * a localized prefix label, or a single "cannot run" label replaces them when there are none. Each
 * link carries its target in Tag, and CategoryItemClicked reads that type to pick which
 * ShowDevicePage to execute. Clicking the icon or title opens the parent node instead, and
 * hovering over either grows or shrinks the icon.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;

using asapi;

using meldanix.helpers.Utilities;
using meldanix.models.categorizer;
using meldanix.models.properties;

using meldanix.views.custom.utilities;
using meldanix.views.custom.controls;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// Category view that contains a clickable icon and title and a list of links to its testable items.
    /// </summary>
    public partial class GroupCategory : UserControl
    {
        private static ILog __log;

        /// <summary>
        /// The logger is created on the first read and the same instance is returned afterwards.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(GroupCategory));
                }
                return __log;
            }
        }

        #region Fields
        string name;
        string tipText;
        string iconName;
        /// <summary>
        /// Holds the localized descriptions that already have a link, so several devices sharing
        /// one capability description produce a single link.
        /// </summary>
        List<string> capabilities = new List<string>();
        /// <summary>
        /// Collected first, then sorted and added to the panel, so panel order follows text order
        /// rather than child order.
        /// </summary>
        List<SmartLinkLabel> links = new List<SmartLinkLabel>();
        private CategoryNode parentNode;
        #endregion //Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupCategory"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        public GroupCategory(CategoryNode node)
        {
            InitializeComponent();

            // Paints the whole control in WM_PAINT without a separate background erase, which
            // works with DoubleBuffered to reduce flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            this.name = node.name();
            this.tipText = node.description();
            this.iconName = node.icon();
            this.parentNode = node;

            // Must follow InitializeComponent, because DrawLinks fills the designer-created
            // picture box, title and item panel.
            DrawLinks(node);
        }

        /// <summary>
        /// Draws the links.
        /// </summary>
        /// <param name="node">The node.</param>
        private void DrawLinks(CategoryNode node)
        {
            foreach (ICategoryNode child in CategorizerUtility.GetListOfTopLevelNodes(node))
            {
                if (child is DeviceNode)
                {
                    DeviceNode devNode = child as DeviceNode;

                    // A device is linked only if it has a first test, its capability description
                    // is not yet taken, and IncludeDeviceNode accepts it. For example, with two
                    // devices of the same type, the second fails the Contains check and is
                    // skipped.
                    if ((devNode.device().firstTest() != null) &&
                        !capabilities.Contains(devNode.device().deviceType().localizedDescription()) &&
                        UtilIncludeDeviceNodeHacks.IncludeDeviceNode(devNode))
                    {
                        DeviceCapability capability = devNode.device().deviceType();
                        capabilities.Add(capability.localizedDescription());

                        SmartLinkLabel link = new SmartLinkLabel();
                        link.AutoSize = true;
                        link.Text = devNode.device().deviceType().localizedDescription();
                        // The capability itself goes in Tag, so the click opens the capability
                        // page rather than the single device.
                        link.Tag = devNode.device().deviceType();
                        link.LinkClicked += new LinkLabelLinkClickedEventHandler(CategoryItemClicked);

                        links.Add(link);
                    }
                }
                else if (child is CategoryNode)
                {
                    CategoryNode childNode = child as CategoryNode;

                    if (CategorizerUtility.IsCategoryNodeOkToDisplay(childNode) == true)
                    {
                        SmartLinkLabel link = new SmartLinkLabel();
                        link.AutoSize = true;
                        link.Text = childNode.name();
                        // A category child stores the node in Tag, which the click handler tells
                        // apart from a DeviceCapability.
                        link.Tag = childNode;
                        link.LinkClicked += new LinkLabelLinkClickedEventHandler(CategoryItemClicked);

                        links.Add(link);
                    }
                }
            }

            groupImage.Image = ImageManager.GetImage64(this.iconName);
            groupImage.ToolTipText = tipText;
            categoryName.Text = name;
            categoryName.ToolTipText = tipText;
            categoryName.TitleStyle = true;

            // Sorting happens before the separators are appended, so " ," never affects the order.
            links.Sort(new LinkLabelComparerByText());

            {
            if(links.Count > 0)
            {
                // The prefix label is added only when at least one link exists, and it sits before
                // every link in the flow panel.
                string        label       = (string)MeldanixLocalization.GetString("testYour");
                SmartLabel    labelObj;

                // We need to remove "{0}" from the label
                label = label.Replace(" {0}", " :");
                // The first Replace handles a placeholder preceded by a space and the second
                // handles one without, so both end in " :".
                label = label.Replace("{0}", " :");

            // Initialize
            labelObj            = new SmartLabel();
            labelObj.AutoSize   = true;
            labelObj.Text       = (string) label;

            // Add to the categoryItemHolder
            categoryItemHolder.Controls.Add(labelObj);
            }

            for (int i = 0; i < links.Count; i++)
            {
                SmartLinkLabel link = links[i];
                link.Margin = new Padding(0);
                categoryItemHolder.Controls.Add(link);
                // The link area is captured before the text grows and restored afterwards. For
                // "Disk", the area 0–4 stays 0–4 after the text becomes "Disk ,", so the separator
                // is not clickable. The last link gets a plain space instead of " ,".
                LinkArea linkArea = link.LinkArea;
                link.Text += ((i != links.Count - 1) ? " ," : " ");
                link.LinkArea = linkArea;
            }

            // With no qualifying children, the panel shows only this message and no prefix label.
            if(links.Count == 0)
            {
                SmartLabel label    = new SmartLabel();
                label.Text          = (string) MeldanixLocalization.GetString("TestConfirmationPage.CannotRun");
                categoryItemHolder.Controls.Add(label);
            }
            }
        }

        /// <summary>
        /// Handles a click on one of the category's item links.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        protected void CategoryItemClicked(object source, LinkLabelLinkClickedEventArgs e)
        {
            SmartLinkLabel link = source as SmartLinkLabel;
            // Tags that are neither a capability nor a category node do nothing.
            if (link.Tag is asapi.DeviceCapability)
            {
                MainController.Instance.ActionManager.Execute(new ShowDevicePage(link.Tag as asapi.DeviceCapability));
            }
            else if (link.Tag is asapi.CategoryNode)
            {
                MainController.Instance.ActionManager.Execute(new ShowDevicePage(link.Tag as asapi.CategoryNode));
            }
        }

        /// <summary>
        /// Handles the Click event of the category control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void category_Click(object sender, System.EventArgs e)
        {
            // Opens the page for the whole category this control was built from.
            MainController.Instance.ActionManager.Execute(new meldanix.controllers.actions.pagenav.ShowDevicePage(parentNode));
        }

        #region Picture Behavior

        private void groupImage_MouseEnter(object sender, System.EventArgs e)
        {
            groupImage.StartGrow();
        }

        private void groupImage_MouseLeave(object sender, System.EventArgs e)
        {
            groupImage.StartShrink();
        }

        #endregion

        private class LinkLabelComparerByText : IComparer<SmartLinkLabel>
        {
            public int Compare(SmartLinkLabel x, SmartLinkLabel y)
            {
                // This uses culture-sensitive string comparison; a null Text sorts before any
                // string.
                return string.Compare(x.Text, y.Text);
            }
        }
    }
}
