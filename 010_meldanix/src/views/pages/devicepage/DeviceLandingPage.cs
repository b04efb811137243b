/*
 * Builds a device landing page: a header with a localized title above a two-column table with one
 * entry for each top-level category node. Each entry is an icon spanning two rows, beside a title
 * link and a line of sub-links. Pointing at any of an entry's three controls grows its icon, and
 * leaving shrinks it. Clicking the icon, the title or a sub-link runs a ShowDevicePage action
 * through the main controller's action manager. The constructor builds the table, and OnLoad later
 * sizes the scroll area from the table's row count.
 */
using System;
using asapi;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Drawing;
using system = System;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using meldanix.Properties;
using meldanix.models;
using meldanix.models.device;
using meldanix.models.categorizer;
using meldanix.models.properties;

using meldanix.views.custom.utilities;

using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.advancedtools;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;

namespace meldanix.views.pages.devicepage
{
    public class DeviceLandingPage : CareCenterPage
    {       
        private ScrollableControl scrollingPanel;
        private TableLayoutPanel categoryTable;
        private IContainer components;

        /// <summary>
        /// InitializeComponent runs first to create the designer components; then the breadcrumb
        /// and the landing panel are passed to the base page together with ContentPanel.
        /// </summary>
        public DeviceLandingPage()
        {
            this.InitializeComponent();
            AddContentsToMainPanel(new ATBreadCrumbControl(), CCDeviceLandingPage(), this.ContentPanel);            
        }

        /// <summary>
        /// Builds the composite panel and stores the category table and its scrolling parent in
        /// fields that OnLoad reads later.
        /// </summary>
        private MultiColorCompositePanel CCDeviceLandingPage()
        {            
            var mccp = new MultiColorCompositePanel();
            mccp.Dock = DockStyle.Fill;
            mccp.Header.BrushType = CurvedContainerPanel.BRUSH_TYPE.DEFAULT;
            mccp.Header.BackgroundColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            mccp.Header.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            // A zero width keeps the composite panel's left bar from taking any room.
            mccp.LeftBar.Width = 0;

            mccp.Padding = new Padding(3, 3, 13, 3);

            SmartLabel header = new SmartLabel();
            header.Antialiased = true;
            header.AutoSize = true;
            header.BackColor = Color.Transparent;
            header.Padding = new Padding(17, 1, 0, 0);
            header.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontFamily.Title);            
            header.Text = MeldanixLocalization.GetString("DevicePage.testdevice");
            mccp.Header.Controls.Add(header);

            categoryTable = this.CategoryTable();
            mccp.Body.Controls.Add(categoryTable);
            // This is null when the table's parent is not a ScrollableControl, which is why OnLoad
            // checks it before use.
            this.scrollingPanel = categoryTable.Parent as ScrollableControl;

            return mccp;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if(this.scrollingPanel != null && this.categoryTable != null)
            {
                // Each category adds two rows, so RowCount / 2 is the category count, and each one
                // is given 70 px: the 64 px icon plus its 3 px top and bottom margins. For
                // example, 5 categories give RowCount 10 and a minimum scroll height of 350 px.
                this.scrollingPanel.AutoScrollMinSize = new Size(0, (this.categoryTable.RowCount / 2) * 70);
            }
        }

        /// <summary>
        /// Creates a two-column table holding one two-row entry for each top-level CategoryNode, in
        /// the order the categorizer returns them.
        /// </summary>
        private DoubleBufferedTableLayoutPanel CategoryTable()
        {
            DoubleBufferedTableLayoutPanel tlp = new DoubleBufferedTableLayoutPanel();
            tlp.AutoScroll = true;
            tlp.ColumnCount = 2;

            tlp.ColumnStyles.Add(new ColumnStyle());
            tlp.ColumnStyles.Add(new ColumnStyle());

            tlp.Dock = DockStyle.Fill;

            tlp.RowCount = 0;

            // Layout is suspended while rows are added and resumed once at the end, so the table
            // is not laid out again for each control.
            tlp.SuspendLayout();

            foreach( ICategoryNode icn in CategorizerUtility.GetListOfTopLevelNodes())
            {
                // Only CategoryNode entries get a row; any other ICategoryNode kind at the top
                // level is skipped.
                if( icn is CategoryNode)
                {
                    CategoryNode cn = icn as CategoryNode;
                    this.AddCategoryToTable(tlp, cn);
                }
            }
            tlp.ResumeLayout();
            return tlp;
        }

        /// <summary>
        /// Adds one category as an icon, a title link and a sub-link line, wires their events, and
        /// appends two rows to the table.
        /// </summary>
        private void AddCategoryToTable(DoubleBufferedTableLayoutPanel tlp, CategoryNode cn)
        {
            DynamicPictureBox dpb = new DynamicPictureBox();  

            dpb.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            dpb.Cursor = Cursors.Hand;
            dpb.Image = ImageManagerBase<Image,ImageManagerFactory>.GetImage64(cn.icon());
            dpb.Margin = new Padding(10, 3, 10, 3);
            dpb.PictureAlignment = PictureAlignments.MIDDLE_RIGHT;
            dpb.TabStop = false;
            dpb.Size = new Size(64, 64);

            SmartLinkLabel slLabel = new SmartLinkLabel();
            slLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            slLabel.Antialiased = true;
            slLabel.SmartFont = new SmartFont(SmartFontSize.Header_3, SmartFontFamily.Title);
            slLabel.Text = cn.name();
            slLabel.TitleStyle = true;

            SmartLinkLabel slLinks = new SmartLinkLabel();
            slLinks.AutoSizeVertical = true;
            slLinks.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            slLinks.SmartFont = new SmartFont(SmartFontSize.Small_1);            

            // add listeners to change shape

            dpb.MouseEnter += (a, b) =>
            {
                // All three controls grow and shrink the same icon, so the whole entry reacts to
                // the pointer and not only the picture.
                dpb.StartGrow();                
            };
            slLabel.MouseEnter += (a, b) =>
            {                
                dpb.StartGrow();
            };
            slLinks.MouseEnter += (a, b) =>
            {
                dpb.StartGrow();
            };

            dpb.MouseLeave += (a, b) =>
            {
                dpb.StartShrink();
            };
            slLabel.MouseLeave += (a, b) =>
            {
                dpb.StartShrink();
            };
            slLinks.MouseLeave += (a, b) =>
            {
                dpb.StartShrink();
            };

            dpb.Click += (a,b) =>
            {
                this.ShowDevicePage(cn);
            };

            slLabel.LinkClicked += (a, b) =>
            {
                this.ShowDevicePage(cn);
            };

            slLinks.LinkClicked += (o, e) =>
            {
                // LinkData is set by AddCatagoriesToLink as either a DeviceCapability or a
                // CategoryNode, and each type goes to its own ShowDevicePage overload; a link
                // carrying any other value does nothing.
                if (e.Link.LinkData is DeviceCapability)
                    this.ShowDevicePage(e.Link.LinkData as DeviceCapability);
                else if (e.Link.LinkData is CategoryNode)
                    this.ShowDevicePage(e.Link.LinkData as CategoryNode);
            };            

            AddCatagoriesToLink(slLinks,cn);

            // since every item is two rows, we can just add as many rows as are in the table without fear
            tlp.Controls.Add(dpb, 0, tlp.RowCount);
            // The icon takes column 0 of both new rows. With RowCount n, the icon sits at (0, n)
            // spanning rows n and n+1, the title at (1, n) and the links at (1, n+1). RowCount
            // then becomes n+2, so the first category uses rows 0 and 1 and the second uses rows 2
            // and 3.
            tlp.SetRowSpan(dpb, 2);
            tlp.Controls.Add(slLabel, 1, tlp.RowCount);
            tlp.Controls.Add(slLinks, 1, tlp.RowCount + 1);
            tlp.RowCount += 2;
            // Both new rows are given the same percent style, so all rows share the table height
            // evenly.
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        }

        /// <summary>
        /// Fills slLinks with one link for each distinct displayed device capability and each child
        /// category under parent, sorted by link text.
        /// </summary>
        private void AddCatagoriesToLink(SmartLinkLabel slLinks, CategoryNode parent)
        {
            // Link data is an object of either type DeviceCapability or CategoryNode
            List<KeyValuePair<string, object>> links = new List<KeyValuePair<string, object>>();            
            
            foreach( ICategoryNode icn in CategorizerUtility.GetListOfTopLevelNodes(parent))
            {                
                if( icn is DeviceNode)
                {
                    DeviceNode dn = icn as DeviceNode;
                    Device device = dn.device();
                    DeviceCapability dc = device.deviceType();
                    // Devices that DeviceUtility does not mark for display add no link.
                    if(DeviceUtility.DisplayDevice(device))
                    {
                        // operatorEquals compares the capability against those already collected,
                        // so several devices of one type give a single link; child categories are
                        // not checked for duplicates.
                        bool already_there = links.FindIndex(kvp =>
                                                            {
                                                                return kvp.Value is DeviceCapability && (kvp.Value as DeviceCapability).operatorEquals(dc);
                                                            }) == -1 ? false : true;

                        if (!already_there)
                            links.Add(new KeyValuePair<string, object>(dc.localizedDescription(), dc));
                    }
                }
                else if( icn is CategoryNode)
                {
                    CategoryNode cnn = icn as CategoryNode;
                    links.Add(new KeyValuePair<string, object>(cnn.name(), cnn));
                }                                
            }
            // This sorts all the links alphabetically
            links.Sort((x, y) =>
            {
                // Sorts by the link text with string.CompareTo, which uses the current culture.
                return x.Key.CompareTo(y.Key);
            });

            // Add all of the sorted links to the slLinks
            int start, length;
            foreach(KeyValuePair<string, object> labellink in links)
            {
                // The separator goes only between entries, so an empty list leaves the text empty
                // and one entry gets no separator.
                if (slLinks.Text != "")
                    slLinks.Text += " | ";

                // start is taken after the separator is appended, so each link covers only its own
                // text. For example, adding "A" and then "B" gives the text "A | B" with links (0,
                // 1) and (4, 1).
                start = slLinks.Text.Length;
                length = labellink.Key.Length;
                
                slLinks.Text += labellink.Key;
                slLinks.Links.Add(start, length, labellink.Value);
            }
        }

        /// <summary>
        /// Both overloads only wrap their argument in a ShowDevicePage action and hand it to the
        /// shared action manager.
        /// </summary>
        private void ShowDevicePage(CategoryNode cn)
        {
            MainController.Instance.ActionManager.Execute(new ShowDevicePage(cn));
        }

        private void ShowDevicePage(DeviceCapability dc)
        {
            MainController.Instance.ActionManager.Execute(new ShowDevicePage(dc));
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns basePanel through the constructor
            // argument, then lets the base class release the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container and a docked base panel at a fixed 675 x 338 design size, with
        /// automatic scaling turned off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.basePanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.SuspendLayout();
            //
            // basePanel
            //
            this.basePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basePanel.Location = new System.Drawing.Point(0, 0);
            this.basePanel.Name = "basePanel";
            this.basePanel.Size = new System.Drawing.Size(675, 338);
            this.basePanel.TabIndex = 0;
            //
            // DeviceLandingPage
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.basePanel);
            this.Name = "DeviceLandingPage";
            this.Size = new System.Drawing.Size(675, 338);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Fills the page and is created with the components container, which disposes it with the
        /// page.
        /// </summary>
        private DoubleBufferedPanel basePanel;
    }
}
