/*
 * Lists the top-level categorizer categories as a vertical stack of DeviceButtonPanel rows, each
 * labeled with its category name and filled with that category's devices. The constructor makes
 * the back panel scroll and the page auto-size, then builds the rows. Any exception during that
 * build is caught, so construction still completes. Building runs with the table's layout
 * suspended and the table hidden. Each new panel is also created hidden with its layout suspended,
 * and all panels are resumed and shown together at the end. AddDevices appends plain text rows for
 * the device nodes under one category. HeaderColor supplies white to callers of
 * IHeaderColorProvider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.models;
using meldanix.models.categorizer;
using meldanix.tonopah.UI.controls;
using meldanix.views.custom.controls;
using asapi;

namespace meldanix.views.pages.device.Tonopah {
    /// <summary>
    /// Information page displayed in the right pane when the user selects the
    /// System Tools link in the left pane.
    /// </summary>
    public partial class SystemToolsTonopahDevicePage : UserControl, IHeaderColorProvider {
        public SystemToolsTonopahDevicePage() {
            InitializeComponent();
            this.panelBack.AutoScroll = true;

            // Overrides the designer's Fill docking so the auto-sizing table grows downward past
            // the visible area and panelBack's scroll bars can reach it.
            tableDeviceRows.Dock = DockStyle.Top;

            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            try {
                this.AddCategories();
            }
            catch (Exception e) {
                string blah = e.Message;
            }
        }

        private void AddCategories() {
            this.tableDeviceRows.SuspendLayout();
            this.tableDeviceRows.Visible = false;

            foreach (ICategoryNode childCategory in CategorizerUtility.GetListOfTopLevelNodes()) {
                // Only CategoryNode children become rows; other node types are skipped.
                if (childCategory is CategoryNode) {
                    // Create the button panel.
                    DeviceButtonPanel buttonPanel = new DeviceButtonPanel();
                    buttonPanel.Visible = false;
                    buttonPanel.SuspendLayout();
                    buttonPanel.SetButtonBackgroundImages(@"systemtools\diags_open", @"systemtools\diags_closed", null);

                    // Initialize the panel and its button.
                    buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    buttonPanel.Button.Text = childCategory.name();
                    buttonPanel.Button.TextAlign = ContentAlignment.MiddleLeft;
                    buttonPanel.Button.Padding = new Padding(5, 0, 0, 0);
                    buttonPanel.Margin = new Padding(0, 3, 5, 3);
                    buttonPanel.Category = (CategoryNode)childCategory;
                    buttonPanel.PopulateDevicesUnderCategory();

                    // Add the button panel to the parent control.
                    this.tableDeviceRows.Controls.Add(buttonPanel);

                    // Set the row height to automatically size to its maximum cell
                    RowStyle style = new RowStyle(SizeType.AutoSize);
                    // Each panel gets its own AutoSize row style, so every row is exactly as tall
                    // as its panel.
                    this.tableDeviceRows.RowStyles.Add(style);
                }
            }
            // Runs over every control in the table, undoing the per-panel suspend and hide done
            // above.
            foreach (Control control in this.tableDeviceRows.Controls) { 
                control.ResumeLayout(false);
                control.Visible = true;
            }
            this.tableDeviceRows.ResumeLayout(false);
            this.tableDeviceRows.PerformLayout();
            this.tableDeviceRows.Visible = true;
        }

        /// <summary>
        /// Expects the sender to be a TonopahDevice and forwards its category node to AddDevices.
        /// </summary>
        private void CategoryClick(object sender, EventArgs e) {
            TonopahDevice tonoDevice = (TonopahDevice)sender;
            this.AddDevices(tonoDevice.cn);
        }
        private void AddDevices(CategoryNode categoryNode) {
            // Categories with an explicit script get no device rows. Otherwise each DeviceNode
            // child adds one row, and other node kinds are ignored.
            if (categoryNode.hasExplicitScript() == false) {
                // Add non-script devices under the category.
                foreach (ICategoryNode childCategory in
                            CategorizerUtility.GetListOfTopLevelNodes(categoryNode)) {
                    // Check that the category node is associated with a device.
                    if (childCategory is asapi.DeviceNode) {
                        asapi.DeviceNode node = childCategory as asapi.DeviceNode;
                        Device device = node.device();

                        // Create the button panel.
                        DoubleBufferedTableLayoutPanel panel = new DoubleBufferedTableLayoutPanel();
                        panel.Dock = DockStyle.Fill;

                        SmartLabel newLabel = new SmartLabel();
                        newLabel.ForeColor = Color.White;
                        newLabel.Text = device.description() + " - " + device.name();

                        // Add the button panel to the parent control.
                        panel.Controls.Add(newLabel);
                        // These panels are appended after the existing rows without adding a row
                        // style of their own.
                        this.tableDeviceRows.Controls.Add(panel);
                    }
                }
            }
        }
        public Color HeaderColor() {
            return Color.White;
        }
    }
    /// <summary>
    /// Pairs a category node with a label. CategoryClick reads cn from the sender.
    /// </summary>
    public class TonopahDevice : UserControl {
        public CategoryNode cn;
        public SmartLabel label = new SmartLabel();
    }

}
