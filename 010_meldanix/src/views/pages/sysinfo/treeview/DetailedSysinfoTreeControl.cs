/*
 * Shows a split view with a device tree on the left and, on the right, a property table for the
 * device the user selects. The tree is built on Load, unless the control is hosted in a designer.
 * It is built by recursing from the asapi root device, with one cached 16-pixel icon per
 * device-type icon name. A mouse or keyboard selection builds a new table filled by a device-info
 * iterator through a UI handler. That table then replaces whatever the right panel held.
 */
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.sysinfo.treeview
{
    public class DetailedSysinfoTreeControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private DoubleBufferedSplitContainer DoubleBufferedSplitContainer1;
        private SmartTreeView devicesTreeView;

        public DetailedSysinfoTreeControl()
        {
            InitializeComponent();

            devicesTreeView.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            devicesTreeView.ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
        }

        private void InitializeDevices()
        {
            // One image list serves every node; images are keyed by icon name so types share an
            // entry.
            this.devicesTreeView.ImageList = new ImageList();
            this.devicesTreeView.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.devicesTreeView.Nodes.Add(GetTreeNodeFromDevice(asapi.asapicsharp.rootDevice()));
            this.devicesTreeView.Nodes[0].Expand();

            this.DoubleBufferedSplitContainer1.Panel2.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
        }

        private TreeNode GetTreeNodeFromDevice(asapi.Device device)
        {
            TreeNode node = new TreeNode(device.name());
            node.Tag = device;
            // Each icon is loaded only the first time its name is seen; later nodes reuse the key.
            if (!this.devicesTreeView.ImageList.Images.ContainsKey(device.deviceType().iconName()))
            {
                this.devicesTreeView.ImageList.Images.Add(device.deviceType().iconName(), models.properties.ImageManagerFactory.GetImage16(device.deviceType().iconName()));
            }
            node.ImageKey = device.deviceType().iconName();
            node.SelectedImageKey = device.deviceType().iconName();
            // Children are walked through the device's own firstChild and nextChild calls, and
            // recursion builds each child's whole subtree depth-first.
            for (asapi.Device child = device.firstChild(); child != null; child = device.nextChild())
            {
                node.Nodes.Add(GetTreeNodeFromDevice(child));
            }
            // Every node is expanded, so the full tree is open after loading.
            node.Expand();
            return node;
        }

        // Private event-handlers
        private void devicesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selections not made by mouse or keyboard are ignored and do not rebuild the right
            // panel.
            if ((e.Action == TreeViewAction.ByMouse) || (e.Action == TreeViewAction.ByKeyboard))
            {
                // Tag holds the asapi device stored by GetTreeNodeFromDevice.
                asapi.Device asapitree = (asapi.Device)e.Node.Tag;

                DeviceSysinfoTable table = new DeviceSysinfoTable(asapitree.name(), asapitree.deviceType().iconName());

                IDeviceSysinfoHandler handler = new DeviceSysinfoUIHandler(table);
                DeviceSysinfoIterator DSIterator = new DeviceSysinfoIterator(asapitree, handler, false);
                // Layout is suspended while the iterator adds rows and resumed once at the end.
                table.SuspendPropertyTableLayout();
                DSIterator.Start();
                table.ResumePropertyTableLayout();
                // Width matches the panel, and the anchor keeps the table stretched horizontally
                // when it resizes.
                table.Width = this.DoubleBufferedSplitContainer1.Panel2.Width;
                table.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                this.DoubleBufferedSplitContainer1.Panel2.AutoScroll = true;
                // Walks backwards because disposing a control removes it from its parent's
                // collection, which would shift later indexes.
                for (int i = this.DoubleBufferedSplitContainer1.Panel2.Controls.Count - 1; i >= 0; i--)
                {
                    this.DoubleBufferedSplitContainer1.Panel2.Controls[i].Dispose();
                }
                this.DoubleBufferedSplitContainer1.Panel2.Controls.Clear();
                this.DoubleBufferedSplitContainer1.Panel2.Controls.Add(table);
                this.DoubleBufferedSplitContainer1.Panel2.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            }
        }

        void DetailedSysinfoTreeControl_Load(object sender, System.EventArgs e)
        {
            // Skipped in the designer so the asapi device calls are not made there.
            if (!meldanix.helpers.Utilities.DesignerUtility.IsDesignerHosted(this))
            {
                this.InitializeDevices();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DoubleBufferedSplitContainer1 = new DoubleBufferedSplitContainer();
            this.devicesTreeView = new SmartTreeView();
            this.DoubleBufferedSplitContainer1.Panel1.SuspendLayout();
            this.DoubleBufferedSplitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DoubleBufferedSplitContainer1
            // 
            this.DoubleBufferedSplitContainer1.Dock = DockStyle.Fill;
            this.DoubleBufferedSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.DoubleBufferedSplitContainer1.Name = "DoubleBufferedSplitContainer1";
            this.DoubleBufferedSplitContainer1.Panel1.Controls.Add(this.devicesTreeView);
            this.DoubleBufferedSplitContainer1.Size = new System.Drawing.Size(568, 484);
            this.DoubleBufferedSplitContainer1.SplitterDistance = 189;
            this.DoubleBufferedSplitContainer1.TabIndex = 0;
            // 
            // devicesTreeView
            // 
            this.devicesTreeView.Dock = DockStyle.Fill;
            this.devicesTreeView.Location = new System.Drawing.Point(0, 0);
            this.devicesTreeView.Name = "devicesTreeView";
            this.devicesTreeView.Size = new System.Drawing.Size(189, 484);
            this.devicesTreeView.TabIndex = 0;
            this.devicesTreeView.AfterSelect += new TreeViewEventHandler(this.devicesTreeView_AfterSelect);
            // 
            // DetailedSysinfoTreeControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.DoubleBufferedSplitContainer1);
            this.Name = "DetailedSysinfoTreeControl";
            this.Size = new System.Drawing.Size(568, 484);
            this.Load += new System.EventHandler(this.DetailedSysinfoTreeControl_Load);
            this.DoubleBufferedSplitContainer1.Panel1.ResumeLayout(false);
            this.DoubleBufferedSplitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
