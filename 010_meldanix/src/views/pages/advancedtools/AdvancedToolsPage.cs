/*
 * Builds an "Advanced Tools" page whose four collapsible-style panels each get a header row and a
 * one-column list of clickable links. The constructor runs the designer setup first, then fills
 * the title and each panel in turn: HeaderMore fills the panel's header, and a section-specific
 * body method fills its body. Every link carries its IAction in the control's Tag, and one shared
 * click handler reads it back and hands it to the application's action manager. A link whose
 * action is null shows an "under construction" message instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.controls;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using meldanix.helpers.externalinterfaces;

namespace meldanix.views.pages.advancedtools
{
    public class AdvancedToolsPage : UserControl
    {
        /// <summary>
        /// Link text colour, RGB (16, 109, 174), shared by every link CreateSmartLinkLabelItem
        /// builds.
        /// </summary>
        private Color m_myColor = Color.FromArgb(16, 109, 174);
        /// <summary>
        /// Link margin: a 25-pixel left indent, 2 pixels above and below, and none on the right.
        /// </summary>
        private Padding m_mypad = new Padding(25,2,0,2);
		public AdvancedToolsPage()
		{
			// Must come first: the Init methods below use the designer-created panels, title label
			// and icon, which are null until this runs.
			InitializeComponent();
            // Set on the page itself, so child controls that set no font of their own take it up
            // through WinForms font inheritance.
            this.Font = new SmartFont(SmartFontSize.Small_2, SmartFontFamily.Impact).Font;
            InitTitle();
            InitHardwareDiagnostics();
            InitReports();
            InitSystemTools();
            InitOtherTools();
		}
        private void InitOtherTools()
        {
            HeaderMore("Other Tools", mcpOtherTools);
            OtherToolsBody();
        }
        /// <summary>
        /// Builds one link styled with the shared colour and margin. The action is stored in Tag so
        /// the single handler OnActionLinkClicked can recover it; a null action is allowed and
        /// marks the link as unfinished.
        /// </summary>
        private SmartLinkLabel CreateSmartLinkLabelItem(string text, IAction action)
        {
            SmartLinkLabel link = new SmartLinkLabel();
                    link.Margin = m_mypad;
                    link.ForeColor = m_myColor;
                    link.AutoSize = true;
                    link.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    link.Text = text;
                    link.Tag = action;

                    link.Click += new EventHandler(OnActionLinkClicked);
             return link;
        }
        private void OtherToolsBody()
        {
            // Clearing first means a repeat call replaces the links instead of appending a second
            // set.
            mcpOtherTools.Body.Controls.Clear();
            DoubleBufferedTableLayoutPanel tlp = new DoubleBufferedTableLayoutPanel();
            
            tlp.AutoSize = true;
            tlp.Dock = DockStyle.Fill;
            tlp.BackColor = Color.Transparent;

            // c stays 0, so all links go in one column, and i++ gives each link the next row: 0,
            // 1, 2, and so on.
            int i, c;
            i = c = 0;

            {
                // These five links carry shared action values from ExternalToolsUtility, not new
                // page-navigation objects.
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Device Manager", meldanix.models.externaltools.ExternalToolsUtility.DEVICE_MANAGER);
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Control Panel", meldanix.models.externaltools.ExternalToolsUtility.CONTROL_PANEL);
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Installed Programs", meldanix.models.externaltools.ExternalToolsUtility.INSTALLED_PROGRAMS);
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Power Options", meldanix.models.externaltools.ExternalToolsUtility.POWER_OPTIONS);
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Windows Security Center", meldanix.models.externaltools.ExternalToolsUtility.WINDOWS_SECURITY_CENTER);
                tlp.Controls.Add(link, c, i++);
            }
            
            mcpOtherTools.Body.Controls.Add(tlp);
        }
        private void InitSystemTools()
        {
            HeaderMore("System Tools", mcpSystemTools);
            SystemToolsBody();
        }
        private void SystemToolsBody()
        {
            mcpSystemTools.Body.Controls.Clear();
            DoubleBufferedTableLayoutPanel tlp = new DoubleBufferedTableLayoutPanel();
            tlp.AutoSize = true;
            tlp.Dock = DockStyle.Fill;
            tlp.BackColor = Color.Transparent;

            int i, c;
            i = c = 0;

            {
                // A null action makes a click on this link show the "under construction" message.
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Create a Diagnostic Bootable CD", null);
                tlp.Controls.Add(link, c, i++);
            }
            {
                // A new action object is created each time the body is built.
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Network Troubleshooting", new ShowNetworkAppPage());
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Application Settings", new ShowApplicationSettingsPage());
                tlp.Controls.Add(link, c, i++);
            }
            mcpSystemTools.Body.Controls.Add(tlp);
        }
        private void InitReports()
        {
            HeaderMore("Reports", mcpReports);
            ReportsBody();
        }
        private void ReportsBody()
        {
            mcpReports.Body.Controls.Clear();
            DoubleBufferedTableLayoutPanel tlp = new DoubleBufferedTableLayoutPanel();
            tlp.AutoSize = true;
            tlp.Dock = DockStyle.Fill;
            tlp.BackColor = Color.Transparent;

            int i, c;
            i = c = 0;

            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Current System Information", new ShowSystemInformationPage());
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Diagnostic History", new ShowScanHistoryReportPage());
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Performance and Configuration History", new ShowPerformanceAndConfigurationHistoryPage());
                // Third and last row, index 2, since i went 0, 1, 2.
                tlp.Controls.Add(link,c,i++);
            }
            
            mcpReports.Body.Controls.Add(tlp);
        }
        private void InitHardwareDiagnostics()
        {
            HeaderMore("Hardware Diagnostic", mcpHardwareDiagnostics);
            HardwareDiagnosticBody();
        }
        private void HardwareDiagnosticBody()
        {
            mcpHardwareDiagnostics.Body.Controls.Clear();
            DoubleBufferedTableLayoutPanel tlp = new DoubleBufferedTableLayoutPanel();
            tlp.AutoSize = true;
            tlp.Dock = DockStyle.Fill;
            tlp.BackColor = Color.Transparent;

            int i, c;
            i = c = 0;

            {
                // Null action, so clicking only shows the "under construction" message.
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Run a Test Script", null);
                tlp.Controls.Add(link, c, i++);
            }
            {
                SmartLinkLabel link = CreateSmartLinkLabelItem("- Test a Specific Device", new ShowDiagnosticPage());
                tlp.Controls.Add(link, c, i++);
            }
            mcpHardwareDiagnostics.Body.Controls.Add(tlp);
        }
        /// <summary>
        /// Replaces the panel's header with a one-row table of three cells: the title, a gray "Less
        /// Detail" label and an up-arrow picture. All four sections share this method, so the
        /// variable name refers to no single section.
        /// </summary>
        private void HeaderMore(string headerTitle, MultiColorCompositePanel mcp)
        {
            mcp.Header.Controls.Clear();
            DoubleBufferedTableLayoutPanel tlpHardwareDiagnostics = new DoubleBufferedTableLayoutPanel();
            tlpHardwareDiagnostics.BackColor = Color.Transparent;
            tlpHardwareDiagnostics.Dock = DockStyle.Fill;
            // Percent columns divide the width in proportion to their values, so these split it
            // 85:10:5 even though the values are fractions.
            tlpHardwareDiagnostics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.85f));
            tlpHardwareDiagnostics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.1f));
            tlpHardwareDiagnostics.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.05f));
            int i = 0, c = 0;
            {
                SmartLabel slTitle = new SmartLabel();
                slTitle.Margin = new Padding(10, 0, 0, 0);
                slTitle.Text = headerTitle;
                slTitle.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold, SmartFontFamily.Impact);
                slTitle.AutoSize = true;
                slTitle.Anchor = AnchorStyles.Left;
                // c++ moves each following control one column right on row 0: title in column 0,
                // label in column 1, picture in column 2.
                tlpHardwareDiagnostics.Controls.Add(slTitle, c++, i);
            }
            {
                SmartLabel slTitle = new SmartLabel();
                    slTitle.Margin = new Padding(0);
                    slTitle.Text = "Less Detail";
                    slTitle.ForeColor = Color.Gray;
                    slTitle.AutoSize = true;
                    slTitle.Anchor = AnchorStyles.Right;
                    // This label gets no Tag here, so a click goes through the shared handler with
                    // whatever Tag it holds. With none, it shows the "under construction" message.
                    slTitle.Click += new EventHandler(OnActionLinkClicked);
                tlpHardwareDiagnostics.Controls.Add(slTitle, c++, i );
            }
            {
                PictureBox picLessMore = new PictureBox();
                picLessMore.Margin = new Padding(0);
                picLessMore.Size = new Size(32, 32);
                picLessMore.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("arrow_up");
                picLessMore.Anchor = AnchorStyles.Right;
                tlpHardwareDiagnostics.Controls.Add(picLessMore,c++,i);
                // Set after the Add and after Anchor, so Fill decides the final layout and the
                // picture fills its cell.
                picLessMore.Dock = DockStyle.Fill;
            }
            mcp.Header.Controls.Add(tlpHardwareDiagnostics);
        }
        private void InitTitle()
        {
            slAdvancedToolTitle.Text = "Advanced Tools";
            slAdvancedToolTitle.SmartFont = new SmartFont(SmartFontSize.Header_1, SmartFontFamily.Impact);
            slAdvancedToolTitle.ForeColor = Color.Gray;
            // Loaded by relative resource path rather than by the 32-pixel name lookup used in
            // HeaderMore.
            pbAdvancedToolIcon.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage("carecenter\\img32\\advanced_tools");
        }
        /// <summary>
        /// Shared by every link and by each header's "Less Detail" label. The cast throws if the
        /// sender is not a Control, or if its Tag holds something other than an IAction.
        /// </summary>
        private void OnActionLinkClicked(object sender, EventArgs e)
        {
            IAction action = (IAction)((Control)sender).Tag;
            // A null Tag stops here, so nothing reaches the action manager.
            if (action == null)
            {
                MeldanixMessageBox.Show("I'm sorry this link is under construction");
                return;
            }

            // The action runs through the singleton MainController, so this page needs it to exist
            // when a link is clicked.
            meldanix.controllers.MainController.Instance.ActionManager.Execute(action);
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Runs in both cases so the base UserControl can release its own resources.
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.basePanel = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.baseTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.tlpAdvancedToolTitle = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.pbAdvancedToolIcon = new System.Windows.Forms.PictureBox();
            this.slAdvancedToolTitle = new meldanix.views.custom.controls.SmartLabel();
            this.mcpHardwareDiagnostics = new meldanix.views.custom.controls.MultiColorCompositePanel();
            this.mcpReports = new meldanix.views.custom.controls.MultiColorCompositePanel();
            this.mcpSystemTools = new meldanix.views.custom.controls.MultiColorCompositePanel();
            this.mcpOtherTools = new meldanix.views.custom.controls.MultiColorCompositePanel();
            this.basePanel.SuspendLayout();
            this.baseTable.SuspendLayout();
            this.tlpAdvancedToolTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdvancedToolIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // basePanel
            // 
            this.basePanel.Controls.Add(this.baseTable);
            this.basePanel.CustomBrush = null;
            this.basePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basePanel.GradientBackgroundColorStart = System.Drawing.Color.Blue;
            this.basePanel.GradientBackgroundColorEnd = System.Drawing.Color.White;
            this.basePanel.Location = new System.Drawing.Point(0, 0);
            this.basePanel.Name = "basePanel";
            this.basePanel.Size = new System.Drawing.Size(900, 604);
            this.basePanel.TabIndex = 0;
            // 
            // baseTable
            // 
            this.baseTable.ColumnCount = 1;
            this.baseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.baseTable.Controls.Add(this.tlpAdvancedToolTitle, 0, 0);
            this.baseTable.Controls.Add(this.mcpHardwareDiagnostics, 0, 1);
            this.baseTable.Controls.Add(this.mcpReports, 0, 2);
            this.baseTable.Controls.Add(this.mcpSystemTools, 0, 3);
            this.baseTable.Controls.Add(this.mcpOtherTools, 0, 4);
            this.baseTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseTable.Location = new System.Drawing.Point(0, 0);
            this.baseTable.Margin = new System.Windows.Forms.Padding(0);
            this.baseTable.Name = "baseTable";
            this.baseTable.RowCount = 5;
            this.baseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.baseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.baseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.baseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.baseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37F));
            this.baseTable.Size = new System.Drawing.Size(900, 604);
            this.baseTable.TabIndex = 0;
            // 
            // tlpAdvancedToolTitle
            // 
            this.tlpAdvancedToolTitle.ColumnCount = 2;
            this.tlpAdvancedToolTitle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpAdvancedToolTitle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAdvancedToolTitle.Controls.Add(this.pbAdvancedToolIcon, 0, 0);
            this.tlpAdvancedToolTitle.Controls.Add(this.slAdvancedToolTitle, 1, 0);
            this.tlpAdvancedToolTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAdvancedToolTitle.Location = new System.Drawing.Point(0, 0);
            this.tlpAdvancedToolTitle.Margin = new System.Windows.Forms.Padding(0);
            this.tlpAdvancedToolTitle.Name = "tlpAdvancedToolTitle";
            this.tlpAdvancedToolTitle.RowCount = 1;
            this.tlpAdvancedToolTitle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAdvancedToolTitle.Size = new System.Drawing.Size(900, 32);
            this.tlpAdvancedToolTitle.TabIndex = 0;
            // 
            // pbAdvancedToolIcon
            // 
            this.pbAdvancedToolIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbAdvancedToolIcon.Location = new System.Drawing.Point(0, 0);
            this.pbAdvancedToolIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pbAdvancedToolIcon.Name = "pbAdvancedToolIcon";
            this.pbAdvancedToolIcon.Size = new System.Drawing.Size(32, 32);
            this.pbAdvancedToolIcon.TabIndex = 0;
            this.pbAdvancedToolIcon.TabStop = false;
            // 
            // slAdvancedToolTitle
            // 
            this.slAdvancedToolTitle.ApplyDialogStyle = true;
            this.slAdvancedToolTitle.AutoSize = true;
            this.slAdvancedToolTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slAdvancedToolTitle.Location = new System.Drawing.Point(32, 0);
            this.slAdvancedToolTitle.Margin = new System.Windows.Forms.Padding(0);
            this.slAdvancedToolTitle.Name = "slAdvancedToolTitle";
            this.slAdvancedToolTitle.Size = new System.Drawing.Size(868, 32);
            this.slAdvancedToolTitle.TabIndex = 1;
            this.slAdvancedToolTitle.Text = "smartLabel1";
            this.slAdvancedToolTitle.ToolTipText = "";
            // 
            // mcpHardwareDiagnostics
            // 
            this.mcpHardwareDiagnostics.CollapeBody = false;
            this.mcpHardwareDiagnostics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mcpHardwareDiagnostics.Location = new System.Drawing.Point(0, 32);
            this.mcpHardwareDiagnostics.Margin = new System.Windows.Forms.Padding(0);
            this.mcpHardwareDiagnostics.Name = "mcpHardwareDiagnostics";
            this.mcpHardwareDiagnostics.Size = new System.Drawing.Size(900, 114);
            this.mcpHardwareDiagnostics.TabIndex = 1;
            // 
            // mcpReports
            // 
            this.mcpReports.CollapeBody = false;
            this.mcpReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mcpReports.Location = new System.Drawing.Point(0, 146);
            this.mcpReports.Margin = new System.Windows.Forms.Padding(0);
            this.mcpReports.Name = "mcpReports";
            this.mcpReports.Size = new System.Drawing.Size(900, 131);
            this.mcpReports.TabIndex = 2;
            // 
            // mcpSystemTools
            // 
            this.mcpSystemTools.CollapeBody = false;
            this.mcpSystemTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mcpSystemTools.Location = new System.Drawing.Point(0, 277);
            this.mcpSystemTools.Margin = new System.Windows.Forms.Padding(0);
            this.mcpSystemTools.Name = "mcpSystemTools";
            this.mcpSystemTools.Size = new System.Drawing.Size(900, 114);
            this.mcpSystemTools.TabIndex = 3;
            // 
            // mcpOtherTools
            // 
            this.mcpOtherTools.CollapeBody = false;
            this.mcpOtherTools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mcpOtherTools.Location = new System.Drawing.Point(0, 391);
            this.mcpOtherTools.Margin = new System.Windows.Forms.Padding(0);
            this.mcpOtherTools.Name = "mcpOtherTools";
            this.mcpOtherTools.Size = new System.Drawing.Size(900, 213);
            this.mcpOtherTools.TabIndex = 4;
            // 
            // AdvancedToolsLandingPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.basePanel);
            this.Name = "AdvancedToolsLandingPage";
            this.Size = new System.Drawing.Size(900, 604);
            this.basePanel.ResumeLayout(false);
            this.baseTable.ResumeLayout(false);
            this.tlpAdvancedToolTitle.ResumeLayout(false);
            this.tlpAdvancedToolTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdvancedToolIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Member Variables
        /// <summary>
        /// Container that the designer passes to the custom panels; Dispose releases it.
        /// </summary>
        private IContainer components;
        private CurvedContainerPanel basePanel;
        /// <summary>
        /// Five rows: a fixed 32-pixel title row, then the four section panels sharing the rest at
        /// 20, 23, 20 and 37 percent.
        /// </summary>
        private DoubleBufferedTableLayoutPanel baseTable;
		private DoubleBufferedTableLayoutPanel tlpAdvancedToolTitle;
        private PictureBox pbAdvancedToolIcon;
        private SmartLabel slAdvancedToolTitle;
        /// <summary>
        /// The four panels below each get their header from HeaderMore and their links from the
        /// matching body method.
        /// </summary>
        private MultiColorCompositePanel mcpHardwareDiagnostics;
        private MultiColorCompositePanel mcpReports;
        private MultiColorCompositePanel mcpSystemTools;
        private MultiColorCompositePanel mcpOtherTools;
        #endregion
    }
}
