/*
 * A collapsible section: a title row with a painted arrow and a line, above a content panel that
 * callers fill through ContentPanel. Clicking near the top-left corner, or calling
 * ToggleContentPanelVisibility, shows or hides the panel and resizes the control to fit. The first
 * toggle that finds a subscriber raises OnFirstContentPanelExpansion, so content can be built when
 * the section is first opened.
 */
namespace meldanix.views.custom.controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using meldanix.views.custom.utilities;

	using meldanix.models.properties;

	public class CollapsableControl : UserControl
	{
		public delegate void FirstContentPanelExpansion(object source, EventArgs args);
		public event FirstContentPanelExpansion OnFirstContentPanelExpansion;
		/// <summary>
		/// Set only after the event is actually raised, so if nobody was subscribed at the first
		/// toggle, a later subscriber still gets the event on a later toggle.
		/// </summary>
		private bool hasEverBeenExpanded = false;

		private System.ComponentModel.IContainer components;
		private DoubleBufferedTableLayoutPanel tableLayoutPanel;
		private SmartLabel titleLabel;
		private DoubleBufferedPanel contentPanel;

		public CollapsableControl()
		{
			InitializeComponent();
			// Turns off the auto-sizing the designer enabled, so the height changes only through
			// the explicit resize in ToggleContentPanelVisibility.
			this.AutoSize = false;
			titleLabel.AutoSize = true;
			// Starts collapsed, so the first toggle expands.
			contentPanel.Visible = false;
			titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_3);
		}

		#region Properties
		public DoubleBufferedPanel ContentPanel
		{
			get { return contentPanel; }
		}

		public String Title
		{
			get { return titleLabel.Text; }
			set { titleLabel.Text = value; }
		}
		#endregion

		#region UI Events & Display Methods
		private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{                        
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Column 0 of the title row is the 20-pixel arrow cell. For a 20x20 cell, the expanded
			// branch fills (5,5),(15,5),(10,15), a triangle pointing down. The collapsed branch
			// fills (5,5),(15,10),(5,15), a triangle pointing right.
			if (e.Column == 0 && e.Row == 0)
			{
				if (contentPanel.Visible)
				{
					System.Drawing.Drawing2D.GraphicsPath gp =
						new System.Drawing.Drawing2D.GraphicsPath();
					gp.AddLine(e.CellBounds.X + e.CellBounds.Width / 4, e.CellBounds.Y + e.CellBounds.Height / 4,
						e.CellBounds.X + 3 * (e.CellBounds.Width / 4), e.CellBounds.Y + e.CellBounds.Height / 4);
					gp.AddLine(e.CellBounds.X + 3 * (e.CellBounds.Width / 4), e.CellBounds.Y + e.CellBounds.Height / 4,
						e.CellBounds.X + e.CellBounds.Width / 2, e.CellBounds.Y + 3 * (e.CellBounds.Height / 4));

					gp.CloseFigure();
					e.Graphics.FillPath(System.Drawing.Brushes.Gray, gp);
				}
				else
				{
					System.Drawing.Drawing2D.GraphicsPath gp2 =
						new System.Drawing.Drawing2D.GraphicsPath();
					gp2.AddLine(e.CellBounds.X + e.CellBounds.Width / 4, e.CellBounds.Y + e.CellBounds.Height / 4,
						e.CellBounds.X + 3 * (e.CellBounds.Width / 4), e.CellBounds.Y + e.CellBounds.Height / 2);
					gp2.AddLine(e.CellBounds.X + 3 * (e.CellBounds.Width / 4), e.CellBounds.Y + e.CellBounds.Height / 2,
						e.CellBounds.X + e.CellBounds.Width / 4, e.CellBounds.Y + 3 * (e.CellBounds.Height / 4));

					gp2.CloseFigure();
					e.Graphics.FillPath(System.Drawing.Brushes.Gray, gp2);
				}
			}
			// Draws a black horizontal line in the third column of the title row, after the title.
			if (e.Column == 2 && e.Row == 0)
			{
				e.Graphics.DrawLine(Pens.Black, e.CellBounds.X, (e.CellBounds.Y + e.CellBounds.Height) / 2,
					e.CellBounds.X + e.CellBounds.Width, (e.CellBounds.Y + e.CellBounds.Height) / 2);
			}
		}

		private void tableLayoutPanel_Click(object sender, EventArgs e)
		{

		}

		private void tableLayoutPanel_MouseClick(object sender, MouseEventArgs e)
		{
			// The hit area is 30x30 pixels from the panel's top-left corner, so it covers the
			// 20-pixel arrow column and part of the title.
			if ((e.X < 30) && (e.Y < 30))
			{
				ToggleContentPanelVisibility();
			}
		}

		public void ToggleContentPanelVisibility()
		{
			if (!hasEverBeenExpanded && OnFirstContentPanelExpansion != null)
			{
				OnFirstContentPanelExpansion(this, new EventArgs());
				hasEverBeenExpanded = true;
			}

			contentPanel.Visible = !contentPanel.Visible;
			// Needed because AutoSize is off: the size is worked out again from the content that
			// is now shown or hidden.
			this.Size = this.GetPreferredSize(this.Size);
		}

		#endregion

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.titleLabel = new SmartLabel();
			this.contentPanel = new DoubleBufferedPanel(this.components);
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.AutoSize = true;
			this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel.ColumnCount = 3;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.Controls.Add(this.titleLabel, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.contentPanel, 0, 1);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 2;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.Size = new System.Drawing.Size(166, 20);
			this.tableLayoutPanel.TabIndex = 0;
			this.tableLayoutPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel_MouseClick);
			this.tableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPanel_CellPaint);
			// 
			// titleLabel
			// 
			this.titleLabel.ApplyDialogStyle = true;
			this.titleLabel.Location = new System.Drawing.Point(23, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(140, 20);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Title for the control";
			this.titleLabel.ToolTipText = "";
			// 
			// contentPanel
			// 
			this.contentPanel.AutoSize = true;
			this.contentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel.SetColumnSpan(this.contentPanel, 3);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 20);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(166, 1);
			this.contentPanel.TabIndex = 1;
			// 
			// CollapsableControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "CollapsableControl";
			this.Size = new System.Drawing.Size(166, 20);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
