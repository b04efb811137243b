/*
 * Builds a page that lists devices, sub-categories and external tools as tiles in grids, either
 * for one device capability or for one category node. Each constructor fills
 * devicePageControlList, sorts it and lays it out row by row in deviceLayoutPanel. Tools go into
 * toolLayoutPanel instead, and only if their command file is found. A warning tile replaces an
 * empty device list. Resize handlers switch the device grid between 3 and 4 columns and reset the
 * scroll area after a short timer delay so that it covers both grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using meldanix.views.custom.controls;
using asapi;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using System.IO;
using System.Drawing;
using meldanix.models.properties;

namespace meldanix.views.pages.device
{
    public class DevicePage : UserControl
    {
        private static log4net.ILog __log;

        /// <summary>
        /// Creates the logger the first time it is read and returns the cached instance after that.
        /// </summary>
        private static log4net.ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = log4net.LogManager.GetLogger(typeof(DevicePage));
                }
                return DevicePage.__log;
            }
        }
        /// <summary>
        /// Tiles waiting to be laid out. The constructors fill it and addDeviceListToPage reads it,
        /// so every tile must be added before that call.
        /// </summary>
        private List<IDevicePageControl> devicePageControlList = new List<IDevicePageControl>();
        private EmptyDeviceWarningDoubleBufferedFlowLayoutPanel DeviceWarning = new EmptyDeviceWarningDoubleBufferedFlowLayoutPanel();
        /// <summary>
        /// Next free column in the device grid. It wraps to 0 whenever a new row is added.
        /// </summary>
        private int deviceColumn;
        /// <summary>
        /// Keys of tools already placed, so a tool reached twice in the category tree gets only one
        /// tile.
        /// </summary>
        private List<string> toolKeys = new List<string>();
        private int toolColumn;

        private IContainer components;
        private DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private DoubleBufferedTableLayoutPanel headerLayoutPanel;
        private PictureBox categoryImage;
        private DoubleBufferedTableLayoutPanel titleLayoutPanel;
        private SmartLabel categoryTitle;
        private SmartLabel categoryDescription;
        private SeparatorLine separatorLine1;
        private DoubleBufferedTableLayoutPanel deviceLayoutPanel;
        private SmartLabel deviceTitle;
        private DoubleBufferedTableLayoutPanel toolLayoutPanel;
        private SmartLabel toolTitle;
        private DoubleBufferedPanel toolDevicePanel;

        #region Initialization
        /// <summary>
        /// Only creates the designer controls and sets the heading fonts. The other constructors
        /// chain here and then fill in the content.
        /// </summary>
        public DevicePage()
        {
            InitializeComponent();
            this.toolTitle.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Header_3, meldanix.views.custom.utilities.SmartFontStyle.Bold);
            this.deviceTitle.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Header_3, meldanix.views.custom.utilities.SmartFontStyle.Bold);
            this.categoryTitle.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Header_2, meldanix.views.custom.utilities.SmartFontStyle.Bold);

        }

        /// <summary>
        /// Shows one tile for each device, taken by index from asapicsharp, that has the capability
        /// and a first test. This page has no tools, so the tool heading stays hidden.
        /// </summary>
        public DevicePage(DeviceCapability capability) : this()
        {
            this.categoryDescription.Text = MeldanixLocalization.GetString("AbstractDevicePage.description");
            this.categoryImage.Image = ImageManager.GetImage48(capability.iconName());
            this.categoryTitle.Text = MeldanixLocalization.GetString("findADevice") + ": " + capability.localizedDescription();

            for (uint i = 0; i < asapicsharp.deviceCount(); i++)
            {
                Device device = asapicsharp.deviceByIndex(i);
                if (device.capabilities().isCapable(capability) && device.firstTest() != null)
                {
                    IDevicePageControl deviceControl = new DeviceControl(device);
                    deviceControl.Dock = DockStyle.Fill;
                    devicePageControlList.Add(deviceControl);
                }
            }
            addDeviceListToPage();

            this.toolTitle.Text = MeldanixLocalization.GetString("AbstractDevicePage.tools");
            this.deviceTitle.Text = MeldanixLocalization.GetString("devices");
            this.toolTitle.Visible = false;

            if (devicePageControlList.Count == 0)
            {
                DisplayWarning();
            }
            resetScrollSize();
        }

        /// <summary>
        /// A category with no explicit script is expanded into its top-level child nodes. A
        /// category with an explicit script becomes a single CategoryControl for itself. The tool
        /// heading is hidden only if no tool was added, because addToolToPage turns it back on.
        /// </summary>
        public DevicePage(CategoryNode category)
            : this()
        {
            if (!category.hasExplicitScript())
            {
                this.categoryDescription.Text = MeldanixLocalization.GetString("AbstractDevicePage.description");
                this.categoryImage.Image = ImageManager.GetImage48(category.icon());
                this.categoryTitle.Text = category.title();

                addCategoryToList(category);
                addDeviceListToPage();
                if (devicePageControlList.Count == 0)
                {
                    DisplayWarning();
                }
            }
            else
            {
                this.categoryDescription.Text = MeldanixLocalization.GetString("AbstractDevicePage.description");
                this.categoryImage.Image = ImageManager.GetImage48(category.icon());
                this.categoryTitle.Text = MeldanixLocalization.GetString("findADevice") + ": " + category.title();

                IDevicePageControl deviceControl = new CategoryControl(category);
                deviceControl.Dock = DockStyle.Fill;
                devicePageControlList.Add(deviceControl);
                addDeviceListToPage();
            }

            this.toolTitle.Text = MeldanixLocalization.GetString("AbstractDevicePage.tools");
            this.deviceTitle.Text = MeldanixLocalization.GetString("devices");
            if (toolKeys.Count == 0)
            {
                this.toolTitle.Visible = false;
            }
            resetScrollSize();
        }
        /// <summary>
        /// Turns each top-level node into a tile or a tool entry. A device needs a first test or a
        /// state other than FUNCTIONAL, and it must also pass UtilIncludeDeviceNodeHacks. A
        /// category must pass IsCategoryNodeOkToDisplay. A tool goes straight to the tool grid and
        /// is never added to devicePageControlList. Other node types are skipped.
        /// </summary>
        private void addCategoryToList(CategoryNode category)
        {
            foreach (ICategoryNode node in meldanix.models.categorizer.CategorizerUtility.GetListOfTopLevelNodes(category))
            {
                IDevicePageControl control = null;
                if (node is DeviceNode)
                {
                    DeviceNode dn = node as DeviceNode;
                    Test test = dn.device().firstTest();
                    DeviceState ds = dn.device().deviceState();
                    if ((test != null || ds.operatorNotEquals(DeviceState.FUNCTIONAL())) && UtilIncludeDeviceNodeHacks.IncludeDeviceNode(dn))
                    {
                        control = new DeviceControl(dn);
                        control.Dock = DockStyle.Fill;
                    }
                }
                else if (node is CategoryNode)
                {
                    CategoryNode cn = node as CategoryNode;
                    if (!meldanix.models.categorizer.CategorizerUtility.IsCategoryNodeOkToDisplay(cn))
                    {
                        // This is a bit of a hack for the Standard screen. It needs to ignore any device categories.
                        continue;
                    }
                    control = new CategoryControl(cn);
                    control.Dock = DockStyle.Fill;
                }
                else if (node is ToolNode)
                {
                    ToolNode tool = node as ToolNode;
                    addToolToPage(tool);
                }
                if (control != null)
                {
                    devicePageControlList.Add(control);
                }
            }
        }

        /// <summary>
        /// Tiles fill a row left to right. When deviceColumn reaches ColumnCount, a row is added
        /// and the column goes back to 0. The grid starts with RowCount 2 and the title in row 0,
        /// so the first tile lands in row 1. With 4 columns, six tiles fill row 1 columns 0–3 and
        /// row 2 columns 0–1.
        /// </summary>
        private void addDeviceListToPage()
        {
            // Alpha order for devices by category
            this.devicePageControlList.Sort(new DevicePageControlComparerByName());

            // Add the devices
            foreach (IDevicePageControl control in this.devicePageControlList)
            {
                if (this.deviceColumn == this.deviceLayoutPanel.ColumnCount)
                {
                    this.deviceLayoutPanel.RowCount++;
                    this.deviceLayoutPanel.RowStyles.Add(new RowStyle());
                    this.deviceColumn = 0;
                }
                this.deviceLayoutPanel.Controls.Add((Control)control, this.deviceColumn++, this.deviceLayoutPanel.RowCount - 1);
            }
        }
        #endregion
        /// <summary>
        /// Makes the tool heading visible even when the tool gets no tile. A row is added once
        /// toolColumn reaches ColumnCount, before the command check. The column only advances when
        /// a tile is actually placed.
        /// </summary>
        private void addToolToPage(ToolNode t)
        {
            this.toolTitle.Visible = true;
            if (!this.toolKeys.Contains(t.key()))
            {
                this.toolKeys.Add(t.key());
                if (this.toolColumn == this.toolLayoutPanel.ColumnCount)
                {
                    this.toolLayoutPanel.RowCount++;
                    this.toolColumn = 0;
                }

                //Only shows external tools that exist in current working direction or in PATH
                if (this.CommandExistsInPathEnvironment(t.execCommand()))
                {
                    ExternalToolControl tc = new ExternalToolControl(t);
                    this.toolLayoutPanel.Controls.Add(tc, this.toolColumn++, this.toolLayoutPanel.RowCount - 1);
                    tc.Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// Looks for the command as a file in the current directory, then in each folder of PATH
        /// after environment variables are expanded. The first match returns true. The command is
        /// joined to each folder with a backslash, so it is treated as a plain file name.
        /// </summary>
        private bool CommandExistsInPathEnvironment(String command)
        {
            if (File.Exists(Environment.CurrentDirectory + @"\" + command))
            {
                return true;
            }

            String strPath = String.Empty;
            strPath = Environment.GetEnvironmentVariable("PATH");
            strPath = Environment.ExpandEnvironmentVariables(strPath);
            String[] pathItems = strPath.Split(';');

            if (File.Exists(Environment.CurrentDirectory + @"\" + command))
            {
                return true;
            }

            for (uint p = 0; p < pathItems.Length; p++)
            {
                String execpath = pathItems[p] + @"\" + command;
                if (File.Exists(execpath))
                {
                    //found it!
                    return true;
                }
            }
            return false; // not found!

        }

        /// <summary>
        /// Walks the whole link-panel category tree from its root and returns the category whose
        /// child matches the node by name. It returns null if no category matches.
        /// </summary>
        private ICategoryNode findParent(ICategoryNode node)
        {
            ParentFinderHandler handler = new ParentFinderHandler(node);
            MainController.Instance.LinkPanelCategorizer.root().iterate(handler);
            return handler.Parent;
        }

        /// <summary>
        /// Orders tiles by Name with string.CompareTo, which gives the alphabetical order
        /// addDeviceListToPage lays out.
        /// </summary>
        private class DevicePageControlComparerByName : IComparer<IDevicePageControl>
        {
            public int Compare(IDevicePageControl x, IDevicePageControl y)
            {
                return x.Name.CompareTo(y.Name);
            }
        }

        private class ParentFinderHandler : ICategoryHandler
        {
            ICategoryNode orphan;
            ICategoryNode lostParent;

            public ParentFinderHandler(ICategoryNode orphan)
            {
                this.orphan = orphan;
            }

            public ICategoryNode Parent
            {
                get { return lostParent; }
            }

            /// <summary>
            /// Checks every child of the category against the orphan by name. It records the first
            /// matching category and returns false, and returns true when nothing matches. On a
            /// match, Parent then holds this category.
            /// </summary>
            public override bool handleCategory(CategoryNode c)
            {
                for (uint i = 0; i < c.childrenCount(); i++)
                {
                    if (c.childAt(i).name() == this.orphan.name())
                    {
                        this.lostParent = c;
                        return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// Devices cannot be parents, so they are skipped and the walk goes on.
            /// </summary>
            public override bool handleDevice(DeviceNode d)
            {
                return true;
            }

            public override bool handleTool(ToolNode d)
            {
                return base.handleTool(d);
            }
        }

        private void toolDevicePanel_Resize(object sender, EventArgs e)
        {
            this.resetScrollSize();
        }

        /// <summary>
        /// The new scroll minimum is set from a one-shot 50 ms timer, which lets the grids finish
        /// their layout first. The tick stops the timer and then sets the minimum height to the
        /// device grid plus the tool grid plus 10 pixels. For example, a 300 px device grid and a
        /// 50 px tool grid give 360.
        /// </summary>
        private void resetScrollSize()
        {
            Timer t = new Timer();

            t.Interval = 50;
            t.Tick += (object s, EventArgs a) =>
            {
                t.Stop();
                this.toolDevicePanel.AutoScrollMinSize = new Size(0, this.deviceLayoutPanel.Size.Height + this.toolLayoutPanel.Size.Height + 10);
            };
            t.Start();
        }
        /// <summary>
        /// Spans the warning across every column of the device grid, in its last row. It is used
        /// only when no tiles were added.
        /// </summary>
        private void DisplayWarning()
        {
            int ColumnSpan = 0;

            deviceLayoutPanel.SetColumnSpan(DeviceWarning, deviceLayoutPanel.ColumnCount);
            deviceLayoutPanel.Controls.Add(DeviceWarning, ColumnSpan, deviceLayoutPanel.RowCount - 1);
            DeviceWarning.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Widths within 15 px of 690 (676 to 704) return at once, which keeps the column count
        /// from flipping back and forth near the threshold. Narrower panels get 3 columns and wider
        /// ones 4. For example, 600 px gives 3 and 800 px gives 4.
        /// </summary>
        private void deviceLayoutPanel_Resize(object sender, EventArgs e)
        {
            int desiredWidth = 690;
            int buffer = 15;
            if (Math.Abs(this.deviceLayoutPanel.Width - desiredWidth) < buffer)
            {
                return;
            }
            int oldColumnCount = this.deviceLayoutPanel.ColumnCount;
            if (this.deviceLayoutPanel.Width < desiredWidth)
            {
                this.deviceLayoutPanel.ColumnCount = 3;
            }
            else
            {
                this.deviceLayoutPanel.ColumnCount = 4;
            }
            // After a change in column count, every control that is not a SmartLabel (so not the
            // heading) is placed again in collection order. Placement starts at row 2, column 0,
            // and wraps at the new column count.
            if (oldColumnCount != this.deviceLayoutPanel.ColumnCount)
            {
                int column = 0;
                int row = 2;
                foreach (Control control in this.deviceLayoutPanel.Controls)
                {
                    if (control is SmartLabel == false)
                    {
                        this.deviceLayoutPanel.SetRow(control, row);
                        this.deviceLayoutPanel.SetColumn(control, column);
                        column++;
                        if (column >= this.deviceLayoutPanel.ColumnCount)
                        {
                            column = 0;
                            row++;
                        }
                    }
                }
                this.deviceLayoutPanel.RowCount = row;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the double-buffered panels that were created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds the control tree. The body stacks the header (icon and title/description), a
        /// separator and a scrolling panel. The scrolling panel holds the device grid, anchored to
        /// the top, and the tool grid, anchored to the bottom. Each grid starts with four 25%
        /// columns and a heading spanning all four in row 0. The Resize handlers for column reflow
        /// and scroll size are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bodyLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.headerLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.categoryImage = new PictureBox();
            this.titleLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.categoryTitle = new SmartLabel();
            this.categoryDescription = new SmartLabel();
            this.separatorLine1 = new SeparatorLine();
            this.toolDevicePanel = new DoubleBufferedPanel(this.components);
            this.deviceLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.deviceTitle = new SmartLabel();
            this.toolLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.toolTitle = new SmartLabel();
            this.bodyLayoutPanel.SuspendLayout();
            this.headerLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.categoryImage)).BeginInit();
            this.titleLayoutPanel.SuspendLayout();
            this.toolDevicePanel.SuspendLayout();
            this.deviceLayoutPanel.SuspendLayout();
            this.toolLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.bodyLayoutPanel.Controls.Add(this.headerLayoutPanel, 0, 0);
            this.bodyLayoutPanel.Controls.Add(this.separatorLine1, 0, 1);
            this.bodyLayoutPanel.Controls.Add(this.toolDevicePanel, 0, 2);
            this.bodyLayoutPanel.Dock = DockStyle.Fill;
            this.bodyLayoutPanel.Location = new Point(0, 0);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.RowCount = 3;
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.bodyLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.bodyLayoutPanel.Size = new Size(500, 400);
            this.bodyLayoutPanel.TabIndex = 0;
            // 
            // headerLayoutPanel
            // 
            this.headerLayoutPanel.AutoSize = true;
            this.headerLayoutPanel.ColumnCount = 2;
            this.headerLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.headerLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.headerLayoutPanel.Controls.Add(this.categoryImage, 0, 0);
            this.headerLayoutPanel.Controls.Add(this.titleLayoutPanel, 1, 0);
            this.headerLayoutPanel.Dock = DockStyle.Fill;
            this.headerLayoutPanel.Location = new Point(3, 3);
            this.headerLayoutPanel.Name = "headerLayoutPanel";
            this.headerLayoutPanel.RowCount = 1;
            this.headerLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.headerLayoutPanel.Size = new Size(494, 54);
            this.headerLayoutPanel.TabIndex = 2;
            // 
            // categoryImage
            // 
            this.categoryImage.Anchor = AnchorStyles.None;
            this.categoryImage.Location = new Point(3, 3);
            this.categoryImage.Name = "categoryImage";
            this.categoryImage.Size = new Size(48, 48);
            this.categoryImage.TabIndex = 0;
            this.categoryImage.TabStop = false;
            // 
            // titleLayoutPanel
            // 
            this.titleLayoutPanel.AutoSize = true;
            this.titleLayoutPanel.ColumnCount = 1;
            this.titleLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.titleLayoutPanel.Controls.Add(this.categoryTitle, 0, 0);
            this.titleLayoutPanel.Controls.Add(this.categoryDescription, 0, 1);
            this.titleLayoutPanel.Dock = DockStyle.Fill;
            this.titleLayoutPanel.Location = new Point(57, 3);
            this.titleLayoutPanel.Name = "titleLayoutPanel";
            this.titleLayoutPanel.RowCount = 2;
            this.titleLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.titleLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.titleLayoutPanel.Size = new Size(434, 48);
            this.titleLayoutPanel.TabIndex = 1;
            // 
            // categoryTitle
            // 
            this.categoryTitle.Anchor = AnchorStyles.Left;
            this.categoryTitle.ApplyDialogStyle = true;
            this.categoryTitle.AutoSize = true;
            this.categoryTitle.Location = new Point(15, 5);
            this.categoryTitle.Margin = new Padding(15, 0, 3, 0);
            this.categoryTitle.Name = "categoryTitle";
            this.categoryTitle.Size = new Size(68, 13);
            this.categoryTitle.TabIndex = 0;
            this.categoryTitle.Text = "categoryTitle";
            // 
            // categoryDescription
            // 
            this.categoryDescription.Anchor = AnchorStyles.Left;
            this.categoryDescription.ApplyDialogStyle = true;
            this.categoryDescription.AutoSizeVertical = true;
            this.categoryDescription.PostResizeParentLayout = true;
            this.categoryDescription.Dock = DockStyle.Fill;
            this.categoryDescription.Location = new Point(15, 29);
            this.categoryDescription.Margin = new Padding(15, 0, 3, 0);
            this.categoryDescription.Name = "categoryDescription";
            this.categoryDescription.Size = new Size(101, 13);
            this.categoryDescription.TabIndex = 1;
            this.categoryDescription.Text = "categoryDescription";
            // 
            // separatorLine1
            // 
            this.separatorLine1.AutoSize = true;
            this.separatorLine1.BackColor = Color.Transparent;
            this.separatorLine1.Dock = DockStyle.Fill;
            this.separatorLine1.ForeColor = Color.Transparent;
            this.separatorLine1.Location = new Point(0, 60);
            this.separatorLine1.Margin = new Padding(0);
            this.separatorLine1.MinimumSize = new Size(0, 3);
            this.separatorLine1.Name = "separatorLine1";
            this.separatorLine1.Size = new Size(500, 3);
            this.separatorLine1.TabIndex = 3;
            // 
            // toolDevicePanel
            // 
            this.toolDevicePanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.toolDevicePanel.AutoScroll = true;
            this.toolDevicePanel.Controls.Add(this.deviceLayoutPanel);
            this.toolDevicePanel.Controls.Add(this.toolLayoutPanel);
            this.toolDevicePanel.Location = new Point(3, 66);
            this.toolDevicePanel.Name = "toolDevicePanel";
            this.toolDevicePanel.Size = new Size(494, 331);
            this.toolDevicePanel.TabIndex = 0;
            this.toolDevicePanel.ThisThumbScroll = true;
            this.toolDevicePanel.Resize += new EventHandler(this.toolDevicePanel_Resize);
            // 
            // deviceLayoutPanel
            // 
            this.deviceLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.deviceLayoutPanel.AutoSize = true;
            this.deviceLayoutPanel.ColumnCount = 4;
            this.deviceLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.deviceLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.deviceLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.deviceLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.deviceLayoutPanel.Controls.Add(this.deviceTitle, 0, 0);
            this.deviceLayoutPanel.Location = new Point(3, 3);
            this.deviceLayoutPanel.Name = "deviceLayoutPanel";
            this.deviceLayoutPanel.RowCount = 2;
            this.deviceLayoutPanel.RowStyles.Add(new RowStyle());
            this.deviceLayoutPanel.RowStyles.Add(new RowStyle());
            this.deviceLayoutPanel.Size = new Size(488, 50);
            this.deviceLayoutPanel.TabIndex = 4;
            this.deviceLayoutPanel.Resize += new EventHandler(this.deviceLayoutPanel_Resize);
            // 
            // deviceTitle
            // 
            this.deviceTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.deviceTitle.ApplyDialogStyle = true;
            this.deviceTitle.AutoSize = true;
            this.deviceTitle.AutoSizeVertical = true;
            this.deviceLayoutPanel.SetColumnSpan(this.deviceTitle, 4);
            this.deviceTitle.Location = new Point(3, 0);
            this.deviceTitle.Name = "deviceTitle";
            this.deviceTitle.Size = new Size(482, 13);
            this.deviceTitle.TabIndex = 0;
            this.deviceTitle.Text = "deviceTitle";
            // 
            // toolLayoutPanel
            // 
            this.toolLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.toolLayoutPanel.AutoSize = true;
            this.toolLayoutPanel.ColumnCount = 4;
            this.toolLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.toolLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.toolLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.toolLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.toolLayoutPanel.Controls.Add(this.toolTitle, 0, 0);
            this.toolLayoutPanel.Location = new Point(3, 278);
            this.toolLayoutPanel.Name = "toolLayoutPanel";
            this.toolLayoutPanel.RowCount = 2;
            this.toolLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.toolLayoutPanel.RowStyles.Add(new RowStyle());
            this.toolLayoutPanel.Size = new Size(488, 50);
            this.toolLayoutPanel.TabIndex = 5;
            // 
            // toolTitle
            // 
            this.toolTitle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.toolTitle.ApplyDialogStyle = true;
            this.toolTitle.AutoSize = true;
            this.toolTitle.AutoSizeVertical = true;
            this.toolLayoutPanel.SetColumnSpan(this.toolTitle, 4);
            this.toolTitle.Location = new Point(3, 0);
            this.toolTitle.Name = "toolTitle";
            this.toolTitle.Size = new Size(482, 13);
            this.toolTitle.TabIndex = 0;
            this.toolTitle.Text = "toolTitle";
            // 
            // DevicePage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.bodyLayoutPanel);
            this.Name = "DevicePage";
            this.Size = new Size(500, 400);
            this.bodyLayoutPanel.ResumeLayout(false);
            this.bodyLayoutPanel.PerformLayout();
            this.headerLayoutPanel.ResumeLayout(false);
            this.headerLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this.categoryImage)).EndInit();
            this.titleLayoutPanel.ResumeLayout(false);
            this.titleLayoutPanel.PerformLayout();
            this.toolDevicePanel.ResumeLayout(false);
            this.toolDevicePanel.PerformLayout();
            this.deviceLayoutPanel.ResumeLayout(false);
            this.deviceLayoutPanel.PerformLayout();
            this.toolLayoutPanel.ResumeLayout(false);
            this.toolLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
