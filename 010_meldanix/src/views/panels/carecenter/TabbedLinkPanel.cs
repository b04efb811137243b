/*
 * A strip of clickable tabs that moves between pages by handing page actions to the main
 * controller's action manager. The constructor pairs each tab's text with its action in tabSpecs
 * and binds each one to a label in the table column of the same index. When the action manager
 * reports an executed page action, selectedTabIdx is updated and the table is repainted, so
 * CellPaint can draw the selected tab solid white and the others as gray gradients. If the
 * scriptlet templates folder exists, UpdateLabelColors turns the health, security and alerts
 * labels red when unignored warning checks report issues.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;

using meldanix.helpers.externalinterfaces;

using meldanix.models.alerts;
using meldanix.models.messages;
using meldanix.models.properties;
using meldanix.models.scriptlet;

using meldanix.views.custom.controls;
using System.Drawing;

namespace meldanix.views.panels.carecenter
{
	public class TabbedLinkPanel : UserControl
	{
		/// <summary>
		/// Pairs the text a tab shows with the action run when it is clicked; an entry's position
		/// in tabSpecs is its tab's column index.
		/// </summary>
		public class TabSpec
		{
			public string TabName;
			public IAction Action;
			public TabSpec(string name, IAction action)
			{
				this.TabName = name;
				this.Action = action;
			}
		}


		/// <summary>
		/// Set only by ActionManager_OnPageActionExecuted; it starts at 0, so the home tab is drawn
		/// as selected until some page action runs.
		/// </summary>
		private int selectedTabIdx;
		private List<TabSpec> tabSpecs = new List<TabSpec>();

		/// <summary>
		/// Sums of IssueCount from unignored warning checks, recomputed from zero on every
		/// UpdateLabelColors call.
		/// </summary>
		private int systemHealthProblems;
		private int systemSecurityProblems;
		private System.ComponentModel.IContainer components;

		private DoubleBufferedTableLayoutPanel tabTable;
		private SmartLabel smartLabel1;
		private SmartLabel smartLabel2;
		private SmartLabel smartLabel3;
		private SmartLabel smartLabel4;
		private SmartLabel smartLabel5;
		private SmartLabel smartLabel6;

		public TabbedLinkPanel()
		{
			InitializeComponent();
			
			// Order matters: each entry's index must equal its label's table column and the index
			// hard-coded for its action in ActionManager_OnPageActionExecuted.
			this.tabSpecs.Add(new TabSpec(MeldanixLocalization.GetString("CUIWindow.tablink.home"), new ShowHomePage()));
			this.tabSpecs.Add(new TabSpec(MeldanixLocalization.GetString("CUIWindow.tablink.systemhealth"), new ShowSystemHealthPage()));
			this.tabSpecs.Add(new TabSpec(MeldanixLocalization.GetString("CUIWindow.tablink.systemsecurity"), new ShowSystemSecurityPage()));
			this.tabSpecs.Add(new TabSpec(MeldanixLocalization.GetString("CUIWindow.tablink.diagntools"), new ShowDiagnosticsAndToolsPage()));
			this.tabSpecs.Add(new TabSpec(MeldanixLocalization.GetString("CUIWindow.tablink.alerts"), new ShowAlertsPage()));

			// After these five calls iLabel is 5, so the optional support tab gets index 5 and is
			// bound to smartLabel6 in column 5.
			int iLabel = 0;
			this.FixSmartLabel(this.smartLabel1, this.tabSpecs[iLabel++]);
			this.FixSmartLabel(this.smartLabel2, this.tabSpecs[iLabel++]);
			this.FixSmartLabel(this.smartLabel3, this.tabSpecs[iLabel++]);
			this.FixSmartLabel(this.smartLabel4, this.tabSpecs[iLabel++]);
			this.FixSmartLabel(this.smartLabel5, this.tabSpecs[iLabel++]);

			// Only these three page styles get a sixth tab; otherwise tabSpecs has five entries
			// and smartLabel6 is hidden, which also changes the wraparound count in
			// SequenceTabSpec.
			if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
				AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
				AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
			{
				this.tabSpecs.Add(new TabSpec("Support", new ShowWebSupportPage()));
				this.FixSmartLabel(this.smartLabel6, this.tabSpecs[iLabel++]);				
			}
			else
			{
				this.smartLabel6.Visible = false;
			}

			this.BackColor = AppSetting.TABBEDLINKPANEL_BACK_COLOR.ColorValue;
			MainController.Instance.ActionManager.OnPageActionExecuted += new EventHandler<PageActionExecutedEvtArgs>(this.ActionManager_OnPageActionExecuted);
			// Color updates are hooked up only when the templates folder exists under the startup
			// path; otherwise the labels keep the ForeColor they already have.
			if (this.VerifyScriptlets())
			{
				MainController.Instance.ScriptletLoader.RegisterAndRunScriptletRunCompleteDelegate(new VoidDelegate(this.UpdateLabelColors));
			}
		}

		private bool VerifyScriptlets()
		{
			if (System.IO.Directory.Exists(Application.StartupPath + @"\scriptlets\templates"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private void UpdateLabelColors()
		{
			// Only checks not marked as ignored are returned, as the policy argument requests.
			List<CheckResult> failedChecks = AlertsCache.Instance.GetCheckResults(ActionItemStatusCode.Warning_42,
				AlertsCache.IgnoredChecksPolicy.ReturnOnlyUnignoredChecks);

			// Example: two health checks with IssueCount 2 and 1 and no security checks give
			// health 3 and security 0, so smartLabel2 turns red, smartLabel3 black and smartLabel5
			// red.
			this.systemHealthProblems = 0;
			this.systemSecurityProblems = 0;
			foreach(CheckResult failedCheck in failedChecks)
			{
				if (failedCheck.ScriptletLocation == Category.HealthActionItem) this.systemHealthProblems += failedCheck.IssueCount;
				if (failedCheck.ScriptletLocation == Category.SecurityActionItem) this.systemSecurityProblems += failedCheck.IssueCount;
			}
			this.SetSmartLabelColor(this.smartLabel2, this.systemHealthProblems > 0);
			this.SetSmartLabelColor(this.smartLabel3, this.systemSecurityProblems > 0);
			this.SetSmartLabelColor(this.smartLabel5, systemSecurityProblems > 0 || systemHealthProblems > 0);

			// This method registers itself with the scriptlet loader again at the end of every
			// update.
			MainController.Instance.ScriptletLoader.RegisterScriptletRunCompleteDelegate(new VoidDelegate(this.UpdateLabelColors));
		}

		private void SetSmartLabelColor(SmartLabel smartLabel1, bool hasProblems)
		{
			if (hasProblems)
				smartLabel1.ForeColor = Color.Red;
			else
				smartLabel1.ForeColor = Color.Black;
					
		}

		/// <summary>
		/// Replaces the designer layout with a centered, filling label padded 10 pixels on each
		/// side, and stores the tab's action in Tag for TabLabelClicked to read back.
		/// </summary>
		private void FixSmartLabel(SmartLabel label, TabSpec tabSpec)
		{
			label.Anchor = AnchorStyles.None;
			label.AutoSize = true;
			label.BackColor = Color.Transparent;
			label.Click += new EventHandler(this.TabLabelClicked);
			label.Location = new Point(0, 0);
			label.Padding = new Padding(10, 0, 10, 0);
			label.Tag = tabSpec.Action;
			label.Text = tabSpec.TabName;
			label.Dock = DockStyle.Fill;
		}

		private void TabLabelClicked(object sender, EventArgs e)
		{
			// Relies on the sender being a tab label whose Tag FixSmartLabel set to an IAction.
			IAction action = (IAction) (sender as Control).Tag;
			MainController.Instance.ActionManager.Execute(action);
		}

		private void ActionManager_OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
		{
			
			// These indices must match the order of tabSpecs and the table columns. Any other page
			// action leaves selectedTabIdx unchanged.
			if (args.PageAction is ShowHomePage) this.selectedTabIdx = 0;
			else if (args.PageAction is ShowSystemHealthPage) this.selectedTabIdx = 1;
			else if (args.PageAction is ShowSystemSecurityPage) this.selectedTabIdx = 2;
			else if (args.PageAction is ShowDiagnosticsAndToolsPage) this.selectedTabIdx = 3;
			else if (args.PageAction is ShowAlertsPage) this.selectedTabIdx = 4;
			else if (args.PageAction is ShowWebSupportPage) this.selectedTabIdx = 5;
			// Repaint so CellPaint moves the highlight to the new selectedTabIdx.
			this.tabTable.Invalidate();
			// The whole panel stays disabled while a page action requires it to run tests, and is
			// enabled again by the next action that does not.
			if (args.PageAction.RequiresDisablingToRunTests())
			{
				this.Enabled = false;
			}
			else
			{
				this.Enabled = true;
			}

		}

		private void smartLinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ShowSystemHealthPage());
	
		}

		private void smartLinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ShowSystemSecurityPage());
		}

		private void smartLinkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			
			MainController.Instance.ActionManager.Execute(new ShowAnswerCenterPage());
		}


		private void smartLinkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ShowAdvancedToolsPage());
		}

		private void smartLinkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MainController.Instance.ActionManager.Execute(new ShowAlertsPage());
			
		}

	

		#region tabs

		private void doubleBufferedTableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			// The last column is the 20-pixel absolute spacer, so no tab shape is drawn there.
			if (e.Column == this.tabTable.ColumnCount - 1) return;
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			Rectangle r = e.CellBounds;
			// Cells with zero width or height are skipped, because LinearGradientBrush throws on
			// an empty rectangle.
			if (r.Width * r.Height <= 0) return;
			// Unselected tabs fade vertically (90 degrees) from light gray to white; the selected
			// tab replaces this with a solid white brush.
			Brush fillBrush = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.LightGray, Color.White, 90f);
			if (this.selectedTabIdx == e.Column)
				fillBrush = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.White, Color.White, 90f);
			System.Drawing.Drawing2D.GraphicsPath gp = this.TabRectanglePath(e.CellBounds, 10);
			e.Graphics.FillPath(fillBrush, gp);
			e.Graphics.DrawPath(new Pen(Color.Black), gp);
			// Only unselected tabs get a line along their bottom pixel row, so the selected tab
			// stays open at the bottom.
			if (this.selectedTabIdx != e.Column)
				e.Graphics.DrawLine(new Pen(Color.Black), e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.X + e.CellBounds.Width, e.CellBounds.Y + e.CellBounds.Height - 1);
            
		}

		/// <summary>
		/// Traces the left edge up from the bottom, a top-left quarter arc, a top-right quarter arc
		/// and the right edge down, and CloseFigure adds the bottom edge. With radius 10 the arc
		/// box d is 20, so a cell at l=10, w=64 puts the right arc box at x=54.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath TabRectanglePath(Rectangle rectangle, int radius)
		{
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			int l = rectangle.Left, t = rectangle.Top, w = rectangle.Width, h = rectangle.Height;
			int d = radius << 1;
			path.StartFigure();
			path.AddLine(l, t + h, l, t + radius);
			path.AddArc(l, t, d, d, 180, 90);
			path.AddArc(l - d + w, t, d, d, 270, 90);
			path.AddLine(l + w, t + radius, l + w, t + h);
			path.CloseFigure();
			return path;
		}

		private void tabTable_MouseClick(object sender, MouseEventArgs e)
		{
			int cumWidth = 0;
			// Finds the clicked column by adding up each ColumnStyle.Width from the left; a point
			// exactly on a boundary matches no column, and the matched index selects the action in
			// tabSpecs.
			for (int i = 0; i < this.tabTable.ColumnStyles.Count; i++)
			{
				ColumnStyle style = this.tabTable.ColumnStyles[i];
				if (e.X > cumWidth && e.X < cumWidth + style.Width)
				{
					MainController.Instance.ActionManager.Execute(this.tabSpecs[i].Action);
					break;
				}
				cumWidth += (int) style.Width;
			}
		}

		#endregion


		/// <summary>
		/// This function moves i categories away from the one that has focus and sets its
		/// corresponding action as the current one.
		/// </summary>
		/// <param name="i"></param>
		public void SequenceTabSpec(int i)
		{
			// Adding Count before the modulo keeps negative steps non-negative: with five tabs and
			// tab 0 selected, i=-1 gives (0+5-1)%5=4, the alerts tab; steps below -Count still
			// give a negative index.
			int newTabIdx = (this.selectedTabIdx + this.tabSpecs.Count + i) % this.tabSpecs.Count;
			MainController.Instance.ActionManager.Execute(this.tabSpecs[newTabIdx].Action);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Unsubscribes whatever the disposing flag is, so the controller singleton's event no
			// longer refers to this panel.
			MainController.Instance.ActionManager.OnPageActionExecuted -= new EventHandler<PageActionExecutedEvtArgs>(this.ActionManager_OnPageActionExecuted);
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.smartLabel1 = new meldanix.views.custom.controls.SmartLabel();
			this.smartLabel2 = new meldanix.views.custom.controls.SmartLabel();
			this.smartLabel3 = new meldanix.views.custom.controls.SmartLabel();
			this.smartLabel4 = new meldanix.views.custom.controls.SmartLabel();
			this.smartLabel5 = new meldanix.views.custom.controls.SmartLabel();
			this.smartLabel6 = new meldanix.views.custom.controls.SmartLabel();
			this.tabTable.SuspendLayout();
			this.SuspendLayout();
			this.tabTable.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.doubleBufferedTableLayoutPanel1_CellPaint);
			// 
			// tabTable
			// 
			this.tabTable.ColumnCount = 7;
			this.tabTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tabTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tabTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tabTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tabTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tabTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tabTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tabTable.Controls.Add(this.smartLabel1, 0, 0);
			this.tabTable.Controls.Add(this.smartLabel2, 1, 0);
			this.tabTable.Controls.Add(this.smartLabel3, 2, 0);
			this.tabTable.Controls.Add(this.smartLabel4, 3, 0);
			this.tabTable.Controls.Add(this.smartLabel5, 4, 0);
			this.tabTable.Controls.Add(this.smartLabel6, 5, 0);
			this.tabTable.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tabTable.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tabTable.Location = new System.Drawing.Point(0, 0);
			this.tabTable.Margin = new System.Windows.Forms.Padding(0);
			this.tabTable.Name = "tabTable";
			this.tabTable.Padding = new System.Windows.Forms.Padding(7, 0, 8, 0);
			this.tabTable.RowCount = 1;
			this.tabTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tabTable.Size = new System.Drawing.Size(765, 33);
			this.tabTable.TabIndex = 5;
			// 
			// smartLabel1
			// 
			this.smartLabel1.ApplyDialogStyle = true;
			this.smartLabel1.AutoSize = true;
			this.smartLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartLabel1.Location = new System.Drawing.Point(10, 0);
			this.smartLabel1.Name = "smartLabel1";
			this.smartLabel1.Size = new System.Drawing.Size(64, 33);
			this.smartLabel1.TabIndex = 0;
			this.smartLabel1.Text = "smartLabel1";
			this.smartLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// smartLabel2
			// 
			this.smartLabel2.ApplyDialogStyle = true;
			this.smartLabel2.AutoSize = true;
			this.smartLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartLabel2.Location = new System.Drawing.Point(80, 0);
			this.smartLabel2.Name = "smartLabel2";
			this.smartLabel2.Size = new System.Drawing.Size(64, 33);
			this.smartLabel2.TabIndex = 1;
			this.smartLabel2.Text = "smartLabel2";
			this.smartLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// smartLabel3
			// 
			this.smartLabel3.ApplyDialogStyle = true;
			this.smartLabel3.AutoSize = true;
			this.smartLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartLabel3.Location = new System.Drawing.Point(150, 0);
			this.smartLabel3.Name = "smartLabel3";
			this.smartLabel3.Size = new System.Drawing.Size(64, 33);
			this.smartLabel3.TabIndex = 2;
			this.smartLabel3.Text = "smartLabel3";
			this.smartLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// smartLabel4
			// 
			this.smartLabel4.ApplyDialogStyle = true;
			this.smartLabel4.AutoSize = true;
			this.smartLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartLabel4.Location = new System.Drawing.Point(220, 0);
			this.smartLabel4.Name = "smartLabel4";
			this.smartLabel4.Size = new System.Drawing.Size(64, 33);
			this.smartLabel4.TabIndex = 3;
			this.smartLabel4.Text = "smartLabel4";
			this.smartLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// smartLabel5
			// 
			this.smartLabel5.ApplyDialogStyle = true;
			this.smartLabel5.AutoSize = true;
			this.smartLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartLabel5.Location = new System.Drawing.Point(290, 0);
			this.smartLabel5.Name = "smartLabel5";
			this.smartLabel5.Size = new System.Drawing.Size(64, 33);
			this.smartLabel5.TabIndex = 4;
			this.smartLabel5.Text = "smartLabel5";
			this.smartLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// smartLabel6
			// 
			this.smartLabel6.ApplyDialogStyle = true;
			this.smartLabel6.AutoSize = true;
			this.smartLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartLabel6.Location = new System.Drawing.Point(360, 0);
			this.smartLabel6.Name = "smartLabel6";
			this.smartLabel6.Size = new System.Drawing.Size(64, 33);
			this.smartLabel6.TabIndex = 5;
			this.smartLabel6.Text = "smartLabel6";
			this.smartLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TabbedLinkPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tabTable);
			this.Name = "TabbedLinkPanel";
			this.Size = new System.Drawing.Size(765, 33);
			this.tabTable.ResumeLayout(false);
			this.tabTable.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
