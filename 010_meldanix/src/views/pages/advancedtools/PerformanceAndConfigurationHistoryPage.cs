/*
 * Shows a scan-history timeline above a scrolling content area that first holds a help text and a
 * colour legend. When a category entry on the timeline is clicked, the content area is rebuilt
 * with history entries by CategoryHistoryLogHelper, and the expanders it returns are kept in a
 * list. The Expand All and Minimize All links set every kept expander open or closed, bracketed by
 * GAPIProvider registration transactions when that provider is enabled. DerivedAddElementInfos
 * reports the same expanders as element infos. The constructor has to run InitializeComponent
 * first, because every later step uses the designer-created controls.
 */
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.custom.utilities;
using meldanix.views.helpers;
using meldanix.views.pages.actionitemview;
using meldanix.views.panels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace meldanix.views.pages.advancedtools {
	public class PerformanceAndConfigurationHistoryPage : ElementPanel {
		#region Members
		private Control[] actionableElements = null;
		/// <summary>
		/// Empty until the first timeline click, so before then the expand and collapse links
		/// change nothing and no expander element infos are added; each click clears it before
		/// refilling.
		/// </summary>
		private List<Expander> expanders = new List<Expander>();
		/// <summary>
		/// Holds a single sequence, the minimize link's action, which every expander receives when
		/// its element info is built.
		/// </summary>
		private List<List<IAction>> actionSequencesToBringIntoView = new List<List<IAction>>();
		#endregion
		
		#region Designer Controls
		private System.ComponentModel.IContainer components;
		private BlackGlowingButton backButton;
		private SmartLabel pageTitleLabel;
		private JaldalixLiteScanReportTimeline scanReportTimeline;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private SmartLinkLabel minimizeLabel;
		private SmartLabel smartLabel1;
		private SmartLinkLabel expandLabel;
		private DoubleBufferedTableLayoutPanel contentPanel;
		private DoubleBufferedPanel scrollingPanel;
		#endregion

		#region C'Tors
		public PerformanceAndConfigurationHistoryPage() {
			InitializeComponent();

			// Subscribed only after InitializeComponent, since that is where scanReportTimeline is
			// created.
			this.scanReportTimeline.CategoryEntryClicked += new CategoryHistoryLogEventHandler(scanReportTimeline_CategoryEntryClicked);

			List<IAction> actionSequence = new List<IAction>();
			// The sequence is registered while still empty; the minimize action added later goes
			// into this same list object, so it is still seen through
			// actionSequencesToBringIntoView.
			actionSequencesToBringIntoView.Add(actionSequence);

			this.backButton.Text = MeldanixLocalization.GetString(@"back");
			// Replaces the designer title with the header of the action currently being run, so a
			// current action must exist when the page is constructed.
			this.pageTitleLabel.Text = MainController.Instance.ActionManager.CurrentAction.HeaderString;

			this.expandLabel.Text = MeldanixLocalization.GetString( "SystemInformation.expandAllDetails" );
			this.minimizeLabel.Text = MeldanixLocalization.GetString( "SystemInformation.collapseAllDetails" );
			// The actions are created after the localized texts are set, so they carry the
			// localized captions rather than the designer defaults.
			this.expandLabel.Action = new SubpageSimple( this.expandLabel.Name, SubpageUpdates.AddAll, this.expandLabel.Text );
			this.minimizeLabel.Action = new SubpageSimple( this.minimizeLabel.Name, SubpageUpdates.RemoveAll, this.minimizeLabel.Text );
			actionSequence.Add(this.minimizeLabel.Action);

			this.actionableElements = new Control[] { this.expandLabel, this.minimizeLabel };
			this.ScrollableControl = this.scrollingPanel;

			PopulateLegendTable();

			this.StandardElementInfoProviderInitialization();
		}

		/// <summary>
		/// Resets contentPanel to one row and one column, then fills that single cell with a
		/// rounded, gradient-filled panel holding the help text and the legend.
		/// </summary>
		private void PopulateLegendTable() {
			contentPanel.Controls.Clear();
			contentPanel.RowCount = 1;
			contentPanel.RowStyles.Clear();
			contentPanel.RowStyles.Add(new RowStyle());
			contentPanel.ColumnCount = 1;
			contentPanel.ColumnStyles.Clear();
			contentPanel.ColumnStyles.Add(new ColumnStyle());

			DoubleBufferedTableLayoutPanel panel = new DoubleBufferedTableLayoutPanel();
			panel.BackColor = Color.Transparent;
			panel.Dock = DockStyle.Fill;
			panel.AutoSize = true;
			panel.Padding = new Padding(8);
			panel.Paint += (sender, e) => {
				Rectangle drawingRectangle = panel.ClientRectangle;
				// Shrinking by one pixel keeps the right and bottom edges of the outline inside
				// the client area when the path is stroked.
				drawingRectangle.Width -= 1;
				drawingRectangle.Height -= 1;

				GraphicsPath gp = GraphicsUtility.RoundACorner(drawingRectangle, 4, GraphicsUtility.CurveType.All);
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				// A 90-degree gradient runs from light grey at the top to darker grey at the
				// bottom, clipped to the path with corners of radius 4.
				e.Graphics.FillPath(new LinearGradientBrush(panel.ClientRectangle, Color.FromArgb(242, 242, 242),
					Color.FromArgb(180, 180, 180), 90f), gp);
				e.Graphics.DrawPath(Pens.White, gp);
			};
			contentPanel.Controls.Add(panel);

			SmartLabel label = new SmartLabel();
			label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			label.AutoSizeVertical = true;
			label.Margin = new Padding(0, 0, 0, 10);
			label.Text = MeldanixLocalization.GetString("profilerlog.helpText");
			panel.Controls.Add(label);

			JaldalixLiteTable legendTable = new JaldalixLiteTable();
			legendTable.AutoSize = true;
			legendTable.CellPadding = 1;
			// Each legend entry takes two cells, an icon and its label, so four columns place two
			// entries on each row.
			legendTable.ColumnCount = 4;
			legendTable.Dock = DockStyle.Fill;
			panel.Controls.Add(legendTable);

			Dictionary<string, string> entries = new Dictionary<string, string>();
			entries.Add("historyreport/history_report_blue", "profilerlog.legend.information");
			entries.Add("historyreport/history_report_red", "profilerlog.legend.critical");
			entries.Add("historyreport/history_report_green", "profilerlog.legend.healthy");
			entries.Add("historyreport/history_report_gray", "profilerlog.legend.testCancelled");
			entries.Add("historyreport/history_report_yellow", "profilerlog.legend.warning");
			entries.Add("historyreport/history_report_black", "profilerlog.legend.testInterrupted");
			
			foreach (KeyValuePair<string, string> pair in entries) {
				PictureBox pictureBox = new PictureBox();
				pictureBox.Anchor = AnchorStyles.Left;
				pictureBox.Image = ImageManager.GetImage( pair.Key );
				pictureBox.Margin = new Padding( 5 );
				pictureBox.Size = new Size( 18, 18 );
				pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
				
				legendTable.Controls.Add(pictureBox);

				SmartLabel progressTextLabel = new SmartLabel();
				progressTextLabel.Anchor = AnchorStyles.Left;
				progressTextLabel.AutoSize = true;
				progressTextLabel.BackColor = Color.Transparent;
				// The 80-pixel right padding separates a label from the icon of the next entry in
				// the same row.
				progressTextLabel.Padding = new Padding(0, 0, 80, 0);
				progressTextLabel.Text = MeldanixLocalization.GetString(pair.Value);
				legendTable.Controls.Add(progressTextLabel);
			}

			// The six entries add 12 controls, and 12 / 4 gives 3 rows.
			legendTable.RowCount = legendTable.Controls.Count / 4;
		}

		/// <summary>
		/// The entry point argument is not used; this overload only runs the parameterless
		/// constructor.
		/// </summary>
		public PerformanceAndConfigurationHistoryPage( ScanHistoryReportPage.EntryPoint entryPoint ) :this() {			
		}
		#endregion

		#region Event Handlers
		private void scanReportTimeline_CategoryEntryClicked(object sender, CategoryHistoryLogEventArgs e) {
			// Clearing the controls also removes the legend, and clearing expanders stops the old
			// entries from being toggled or reported.
			contentPanel.Controls.Clear();
			this.expanders.Clear();
			// With zero rows and no row styles, the rows come only from those that
			// AddHistoryEntries adds for the clicked day and log.
			contentPanel.RowCount = 0;
			contentPanel.RowStyles.Clear();
			contentPanel.ColumnCount = 1;
			contentPanel.ColumnStyles.Clear();
			contentPanel.ColumnStyles.Add(new ColumnStyle());
			expanders.AddRange(CategoryHistoryLogHelper.AddHistoryEntries(contentPanel, e.Day, e.Log));
		}
		
		private void expandLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
			// The begin and end calls share the name "expandAll" and enclose the whole loop, so
			// the toggles are registered together as a single transaction.
			if (GAPIProvider.IsEnabled) {
				GAPIProvider.BeginRegistrationTransaction(this, "expandAll");
			}
			
			foreach ( Expander expander in this.expanders ) {
				expander.IsExpanded = true;
			}
						
			if (GAPIProvider.IsEnabled) {
				GAPIProvider.EndRegistrationTransaction(this, "expandAll");
			}
		}
		private void minimizeLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
			if (GAPIProvider.IsEnabled) {
				GAPIProvider.BeginRegistrationTransaction(this, "collapseAll");
			}

			// Same pattern as expanding, under the name "collapseAll", setting every kept expander
			// closed.
			foreach (Expander expander in this.expanders) {
				expander.IsExpanded = false;
			}

			if (GAPIProvider.IsEnabled) {
				GAPIProvider.EndRegistrationTransaction(this, "collapseAll");
			}
		}
		private void backButton_Click( object sender, EventArgs e ) {
			MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
		}
		#endregion

		#region Overridden Methods
		public override void DerivedAddElementInfos() {
			// Adds one element info for each expander currently shown, so the count follows the
			// last timeline click.
			foreach (Expander expander in this.expanders) {
				this.elementContainer.AddElementInfo(expander.GetGAPIProviderElementInfo(actionSequencesToBringIntoView));
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The designer components container is released only on an explicit dispose, not when
			// called from a finalizer.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.minimizeLabel = new meldanix.views.custom.controls.SmartLinkLabel();
			this.smartLabel1 = new meldanix.views.custom.controls.SmartLabel();
			this.expandLabel = new meldanix.views.custom.controls.SmartLinkLabel();
			this.scanReportTimeline = new meldanix.views.custom.controls.carecenter.JaldalixLiteScanReportTimeline();
			this.pageTitleLabel = new meldanix.views.custom.controls.SmartLabel();
			this.backButton = new meldanix.views.custom.controls.BlackGlowingButton();
			this.contentPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
			this.flowLayoutPanel1.SuspendLayout();
			this.scrollingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.Controls.Add(this.minimizeLabel);
			this.flowLayoutPanel1.Controls.Add(this.smartLabel1);
			this.flowLayoutPanel1.Controls.Add(this.expandLabel);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 228);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(690, 15);
			this.flowLayoutPanel1.TabIndex = 4;
			this.flowLayoutPanel1.WrapContents = false;
			//
			// minimizeLabel
			// 
			this.minimizeLabel.Action = null;
			this.minimizeLabel.ActiveLinkColor = System.Drawing.Color.White;
			this.minimizeLabel.ApplyDialogStyle = true;
			this.minimizeLabel.AutoSize = true;
			this.minimizeLabel.ForeColor = System.Drawing.Color.White;
			this.minimizeLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.minimizeLabel.LinkColor = System.Drawing.Color.White;
			this.minimizeLabel.Location = new System.Drawing.Point(626, 0);
			this.minimizeLabel.Name = "minimizeLabel";
			this.minimizeLabel.Size = new System.Drawing.Size(61, 13);
			this.minimizeLabel.TabIndex = 0;
			this.minimizeLabel.TabStop = true;
			this.minimizeLabel.Text = "Minimize All";
			this.minimizeLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.minimizeLabel_LinkClicked);
			// 
			// smartLabel1
			// 
			this.smartLabel1.ApplyDialogStyle = true;
			this.smartLabel1.AutoSize = true;
			this.smartLabel1.ForeColor = System.Drawing.Color.White;
			this.smartLabel1.Location = new System.Drawing.Point(608, 0);
			this.smartLabel1.Name = "smartLabel1";
			this.smartLabel1.Size = new System.Drawing.Size(12, 13);
			this.smartLabel1.TabIndex = 1;
			this.smartLabel1.Text = "/";
			this.smartLabel1.UseMnemonic = false;
			// 
			// expandLabel
			// 
			this.expandLabel.Action = null;
			this.expandLabel.ActiveLinkColor = System.Drawing.Color.White;
			this.expandLabel.ApplyDialogStyle = true;
			this.expandLabel.AutoSize = true;
			this.expandLabel.ForeColor = System.Drawing.Color.White;
			this.expandLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.expandLabel.LinkColor = System.Drawing.Color.White;
			this.expandLabel.Location = new System.Drawing.Point(545, 0);
			this.expandLabel.Name = "expandLabel";
			this.expandLabel.Size = new System.Drawing.Size(57, 13);
			this.expandLabel.TabIndex = 2;
			this.expandLabel.TabStop = true;
			this.expandLabel.Text = "Expand All";
			this.expandLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.expandLabel_LinkClicked);
			// 
			// scanReportTimeline
			// 
			this.scanReportTimeline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.scanReportTimeline.Location = new System.Drawing.Point(0, 30);
			this.scanReportTimeline.Name = "scanReportTimeline";
			this.scanReportTimeline.Size = new System.Drawing.Size(690, 200);
			this.scanReportTimeline.TabIndex = 3;
			// 
			// pageTitleLabel
			// 
			this.pageTitleLabel.ApplyDialogStyle = true;
			this.pageTitleLabel.AutoSize = true;
			this.pageTitleLabel.ForeColor = System.Drawing.Color.White;
			this.pageTitleLabel.Location = new System.Drawing.Point(81, 5);
			this.pageTitleLabel.Name = "pageTitleLabel";
			this.pageTitleLabel.Size = new System.Drawing.Size(188, 13);
			this.pageTitleLabel.TabIndex = 2;
			this.pageTitleLabel.Text = "Performance and Configuration History";
			this.pageTitleLabel.UseMnemonic = false;
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(0, 0);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 23);
			this.backButton.TabIndex = 1;
			this.backButton.Text = "Back";
			this.backButton.ToolTipText = "";
			this.backButton.UseVisualStyleBackColor = true;
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// scrollingPanel
			// 
			this.scrollingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.scrollingPanel.AutoScroll = true;
			this.scrollingPanel.Controls.Add(this.contentPanel);
			this.scrollingPanel.Location = new System.Drawing.Point(0, 249);
			this.scrollingPanel.Name = "scrollingPanel";
			this.scrollingPanel.Size = new System.Drawing.Size(690, 298);
			this.scrollingPanel.TabIndex = 5;
			this.scrollingPanel.ThisThumbScroll = true;
			// 
			// contentPanel
			// 
			this.contentPanel.AutoSize = true;
			this.contentPanel.ColumnCount = 1;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.contentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.contentPanel.Location = new System.Drawing.Point(0, 249);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.RowCount = 1;
			this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.contentPanel.Size = new System.Drawing.Size(690, 298);
			this.contentPanel.TabIndex = 6;
			// 
			// PerformanceAndConfigurationHistoryPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.scrollingPanel);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.scanReportTimeline);
			this.Controls.Add(this.pageTitleLabel);
			this.Controls.Add(this.backButton);
			this.Name = "PerformanceAndConfigurationHistoryPage";
			this.Size = new System.Drawing.Size(690, 550);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.scrollingPanel.ResumeLayout(false);
			this.scrollingPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
