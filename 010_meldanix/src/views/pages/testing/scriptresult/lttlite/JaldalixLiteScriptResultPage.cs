/*
 * Builds a results page for one script as a WinForms control, listing the script's multi-pass test
 * runs in order inside a scrolling table. The constructor walks the runs and adds a device header
 * row whenever the device guid changes. It then adds one result row per run, and each row is
 * filled by an iterator that is started right away. Duplicate test names are fixed separately
 * within each device group. The back button returns to the previous page, the details button opens
 * a modal HTML log for the script and device, and one summary dialog is shared by all rows and
 * disposed with the page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using meldanix.controllers;
using log4net;
using meldanix.models.script;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using asapi;
using meldanix.helpers.Utilities;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.views.custom.utilities;
using meldanix.views.pages.testing.scriptrunning;

namespace meldanix.views.pages.testing.scriptresult.lttlite
{
	/// <summary>
	/// Page that shows the test results of a script, grouped by device.
	/// </summary>
	public class JaldalixLiteScriptResultPage : System.Windows.Forms.UserControl
	{
		private static ILog __log = null;
		/// <summary>
		/// Created on first use, with the ScriptRunningPage type as the logger's name.
		/// </summary>
		private static ILog LOG
		{
			get{
				if ( __log == null ) __log = LogManager.GetLogger( typeof(ScriptRunningPage) );
				return __log;
			}
		}

		private UtilOneTimeFocus uOneTimeFocus = new UtilOneTimeFocus();

		#region member variables
		private UIScriptContainer uiScriptContainer;
		private Script script;
		private Device device;
		private TestRunSummaryDialog testRunSummaryDialog;
		#endregion member variables

		#region designer variables
		private System.ComponentModel.IContainer components;
		private DoubleBufferedTableLayoutPanel bodyPanel;
		private SmartLabel testingLabel;
		private BlackGlowingButton detailsButton;
		private DoubleBufferedPanel scrollingPanel;
		private DoubleBufferedTableLayoutPanel testPanel;
		private BlackGlowingButton backButton;
		#endregion designer variables

		public JaldalixLiteScriptResultPage(UIScriptContainer uiScriptContainer)
		{
			this.InitializeComponent();
			this.uiScriptContainer = uiScriptContainer;
			this.script = uiScriptContainer.Script;
			this.device = uiScriptContainer.Device;

			this.testingLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.testresults");
			this.backButton.Text = MeldanixLocalization.GetString("back");
			this.detailsButton.Text = MeldanixLocalization.GetString("NetworkConnections.Details");

			// One dialog instance is handed to every row; this page owns it and releases it in
			// Dispose.
			this.testRunSummaryDialog = new TestRunSummaryDialog( this.script );

			Device prevDevice = null;
			// Drops the designer's placeholder row so the first added control lands in row 0.
			this.testPanel.RowCount = 0;
			this.testPanel.RowStyles.Clear();
			List<ITestNameHolder> testNameHolders = new List<ITestNameHolder>();
			bool isAlt = false;
			for( uint i = 0; i < script.multiPassTestRunCount(); i++ )
			{
				MultiPassTestRun multiPassTestRun = script.multiPassTestRunAtIndex( i );

				// Grouping follows only consecutive runs, so device order A, A, B, A produces
				// three headers: A, B and A again.
				if ( prevDevice == null || prevDevice.guid() != multiPassTestRun.testRunSpec().device().guid() )
				{
					prevDevice = multiPassTestRun.testRunSpec().device();
					SmartLabel deviceLabel = new SmartLabel();
					deviceLabel.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
					deviceLabel.Height = 48;
					deviceLabel.ImageAlign = ContentAlignment.MiddleLeft;
					deviceLabel.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage48( prevDevice.deviceType().iconName() );
					deviceLabel.TextAlign = ContentAlignment.MiddleLeft;
					deviceLabel.Text = String.Concat( "              ", prevDevice.deviceType().localizedDescription(), " - ", prevDevice.name() );
					this.testPanel.Controls.Add( deviceLabel, 0, this.testPanel.RowCount++ );
					this.testPanel.RowStyles.Add( new RowStyle() );
					// Fixes names among the rows gathered for the group just finished; before the
					// first header the list is empty.
					TestUtility.FixTestNamesWhenDuplicates( testNameHolders );
					testNameHolders.Clear();
					// Restarts the alternating shading so each group's first row is non-alternate.
					isAlt = false;
				}

				JaldalixLiteTestResultRow testResultRow = new JaldalixLiteTestResultRow( multiPassTestRun, isAlt );
				{
					testResultRow.Margin = new Padding( 20, 0, 0, 0 );
					testResultRow.TestRunSummaryDialog = this.testRunSummaryDialog;
					testResultRow.Dock = DockStyle.Fill;
					TestResultIterator iterator = new TestResultIterator( multiPassTestRun, script, testResultRow );
					iterator.Start();
				}
				// Post-increment places the row at the current count, then grows the count for the
				// next control.
				this.testPanel.Controls.Add( testResultRow, 0, this.testPanel.RowCount++ );
				this.testPanel.RowStyles.Add( new RowStyle() );
				testNameHolders.Add( testResultRow );
				isAlt = !isAlt;
			}
			// The last group has no following header, so its names are fixed here.
			TestUtility.FixTestNamesWhenDuplicates( testNameHolders );
			// testPanel sizes itself to its rows; copying that size lets the scrolling panel reach
			// every row.
			this.scrollingPanel.AutoScrollMinSize = this.testPanel.Size;
		}

		#region Instance methods

		#region OnPaint
		protected override void OnPaint( PaintEventArgs e )
		{
			Graphics g = e.Graphics;
			base.OnPaint(e);
			Rectangle rect = new Rectangle( Point.Empty, this.Size );
			// Shrinking by one pixel keeps the right and bottom edges of the outline inside the
			// drawn area.
			rect.Width -= 1;
			rect.Height -= 1;
			GraphicsPath path = GraphicsUtility.RoundACorner( rect, 8, GraphicsUtility.CurveType.All );
			g.FillPath( new LinearGradientBrush( rect, Color.Gray, Color.White, LinearGradientMode.Vertical ), path );
			g.DrawPath( Pens.White, path );
		}
		#endregion OnPaint

		#region backButton_Click
		private void backButton_Click(object sender, EventArgs e)
		{
			MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
		}
		#endregion backButton_Click

		#region detailsButton_Click
		private void detailsButton_Click(object sender, EventArgs e)
		{
			DetailedHTMLTestLogForm dialog = new DetailedHTMLTestLogForm( this.script, this.device );
			// Blocks until closed, with the hosting form as owner.
			dialog.ShowDialog( this.ParentForm );
		}
		#endregion detailsButton_Click

		#region Dispose(bool)
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}

			// Runs whether or not disposing is true, and the field is nulled so a repeated Dispose
			// skips it.
			if ( this.testRunSummaryDialog != null )
			{
				this.testRunSummaryDialog.Dispose(); this.testRunSummaryDialog = null;
			}

			base.Dispose ( disposing );
		}
		#endregion Dispose(bool)

		#region InitializeComponent
		/// <summary>
		/// Lays out a header row with the stretching title, back and details buttons, and below it
		/// the scrolling panel spanning all three columns.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bodyPanel = new DoubleBufferedTableLayoutPanel(components);
			this.testingLabel = new SmartLabel();
			this.detailsButton = new BlackGlowingButton();
			this.scrollingPanel = new DoubleBufferedPanel(components);
			this.testPanel = new DoubleBufferedTableLayoutPanel(components);
			this.backButton = new BlackGlowingButton();
			this.bodyPanel.SuspendLayout();
			this.scrollingPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// bodyPanel
			//
			this.bodyPanel.ColumnCount = 3;
			this.bodyPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
			this.bodyPanel.ColumnStyles.Add( new ColumnStyle( ) );
			this.bodyPanel.ColumnStyles.Add( new ColumnStyle( ) );
			this.bodyPanel.Controls.Add( this.testingLabel, 0, 0 );
			this.bodyPanel.Controls.Add( this.detailsButton, 2, 0 );
			this.bodyPanel.Controls.Add( this.scrollingPanel, 0, 1 );
			this.bodyPanel.Controls.Add( this.backButton, 1, 0 );
			this.bodyPanel.Dock = DockStyle.Fill;
			this.bodyPanel.Location = new System.Drawing.Point(0, 0);
			this.bodyPanel.Name = "bodyPanel";
			this.bodyPanel.Padding = new Padding(10);
			this.bodyPanel.RowCount = 2;
			this.bodyPanel.RowStyles.Add( new RowStyle( ) );
			this.bodyPanel.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
			this.bodyPanel.RowStyles.Add( new RowStyle( SizeType.Absolute, 20F ) );
			this.bodyPanel.Size = new System.Drawing.Size(500, 400);
			this.bodyPanel.TabIndex = 0;
			//
			// testingLabel
			//
			this.testingLabel.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
			this.testingLabel.ApplyDialogStyle = true;
			this.testingLabel.AutoSize = true;
			this.testingLabel.Location = new System.Drawing.Point(13, 18);
			this.testingLabel.Name = "testingLabel";
			this.testingLabel.Size = new System.Drawing.Size(310, 13);
			this.testingLabel.TabIndex = 0;
			this.testingLabel.Text = "testingLabel";
			this.testingLabel.UseMnemonic = false;
			//
			// detailsButton
			//
			this.detailsButton.Anchor = ( ( AnchorStyles ) ( ( AnchorStyles.Left | AnchorStyles.Right ) ) );
			this.detailsButton.AutoSize = true;
			this.detailsButton.Location = new System.Drawing.Point(407, 13);
			this.detailsButton.Name = "detailsButton";
			this.detailsButton.Size = new System.Drawing.Size(80, 23);
			this.detailsButton.TabIndex = 3;
			this.detailsButton.Text = "detailsButton";
			this.detailsButton.ToolTipText = "";
			this.detailsButton.UseVisualStyleBackColor = true;
			this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
			//
			// scrollingPanel
			//
			this.scrollingPanel.AutoScroll = true;
			this.bodyPanel.SetColumnSpan( this.scrollingPanel, 3 );
			this.scrollingPanel.Controls.Add( this.testPanel );
			this.scrollingPanel.Dock = DockStyle.Fill;
			this.scrollingPanel.Location = new System.Drawing.Point(13, 42);
			this.scrollingPanel.Name = "scrollingPanel";
			this.scrollingPanel.Size = new System.Drawing.Size(474, 345);
			this.scrollingPanel.TabIndex = 5;
			this.scrollingPanel.ThisThumbScroll = true;
			//
			// testPanel
			//
			this.testPanel.AutoSize = true;
			this.testPanel.ColumnCount = 1;
			this.testPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
			this.testPanel.Dock = DockStyle.Top;
			this.testPanel.Location = new System.Drawing.Point(0, 0);
			this.testPanel.Name = "testPanel";
			this.testPanel.RowCount = 1;
			this.testPanel.RowStyles.Add( new RowStyle( SizeType.Percent, 50F ) );
			this.testPanel.Size = new System.Drawing.Size(474, 0);
			this.testPanel.TabIndex = 0;
			//
			// backButton
			//
			this.backButton.AutoSize = true;
			this.backButton.Location = new System.Drawing.Point(329, 13);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(72, 23);
			this.backButton.TabIndex = 6;
			this.backButton.Text = "backButton";
			this.backButton.UseVisualStyleBackColor = true;
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			//
			// JaldalixLiteScriptResultPage
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add( this.bodyPanel );
			this.Name = "JaldalixLiteScriptResultPage";
			this.Size = new System.Drawing.Size(500, 400);
			this.bodyPanel.ResumeLayout(false);
			this.bodyPanel.PerformLayout();
			this.scrollingPanel.ResumeLayout(false);
			this.scrollingPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion InitializeComponent

		#endregion Instance methods
	}
}
