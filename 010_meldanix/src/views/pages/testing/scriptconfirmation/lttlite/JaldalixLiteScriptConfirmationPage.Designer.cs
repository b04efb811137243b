using meldanix.models.categorizer;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.pages.actionitemview;
namespace meldanix.views.pages.testing.scriptconfirmation.lttlite
{
	partial class JaldalixLiteScriptConfirmationPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bodyLayout = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			this.expandLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.seperator1 = new meldanix.views.custom.controls.SmartLabel();
			this.collapseLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.backButton = new meldanix.views.custom.controls.BlackGlowingButton();
			this.scrollingPanel = new DoubleBufferedPanel(components);
			this.bodyTableLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
			this.bodyLayout.SuspendLayout();
			this.scrollingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bodyLayout
			// 
			this.bodyLayout.ColumnCount = 4;
			this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.bodyLayout.Controls.Add(this.backButton, 0, 0);
			this.bodyLayout.Controls.Add(this.expandLink, 1, 0);
			this.bodyLayout.Controls.Add(this.seperator1, 2, 0);
			this.bodyLayout.Controls.Add(this.collapseLink, 3, 0);
			this.bodyLayout.Controls.Add(this.scrollingPanel, 0, 1);
			this.bodyLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bodyLayout.Location = new System.Drawing.Point(0, 0);
			this.bodyLayout.Name = "bodyLayout";
			this.bodyLayout.RowCount = 2;
			this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.bodyLayout.Size = new System.Drawing.Size(500, 400);
			this.bodyLayout.TabIndex = 0;
			// 
			// expandLink
			// 
			this.expandLink.Action = null;
			this.expandLink.Anchor = System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right;
			this.expandLink.ApplyDialogStyle = true;
			this.expandLink.AutoSize = true;
			this.expandLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.expandLink.Location = new System.Drawing.Point(345, 0);
			this.expandLink.Name = "expandLink";
			this.expandLink.Size = new System.Drawing.Size(62, 13);
			this.expandLink.TabIndex = 0;
			this.expandLink.TabStop = true;
			this.expandLink.Text = "expandLink";
			this.expandLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.expandLink_LinkClicked);
			// 
			// seperator1
			// 
			this.seperator1.Anchor = System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right;
			this.seperator1.ApplyDialogStyle = true;
			this.seperator1.AutoSize = true;
			this.seperator1.Location = new System.Drawing.Point(413, 0);
			this.seperator1.Name = "seperator1";
			this.seperator1.Size = new System.Drawing.Size(12, 13);
			this.seperator1.TabIndex = 1;
			this.seperator1.Text = "/";
			this.seperator1.UseMnemonic = false;
			// 
			// collapseLink
			// 
			this.collapseLink.Action = null;
			this.collapseLink.Anchor = System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right;
			this.collapseLink.ApplyDialogStyle = true;
			this.collapseLink.AutoSize = true;
			this.collapseLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.collapseLink.Location = new System.Drawing.Point(431, 0);
			this.collapseLink.Name = "collapseLink";
			this.collapseLink.Size = new System.Drawing.Size(66, 13);
			this.collapseLink.TabIndex = 2;
			this.collapseLink.TabStop = true;
			this.collapseLink.Text = "collapseLink";
			this.collapseLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.collapseLink_LinkClicked);
			// 
			// backButton
			// 
			this.backButton.Action = null;
			this.backButton.Anchor = System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left;
			this.backButton.ApplyDialogStyle = true;
			this.backButton.AutoSize = true;
			this.backButton.Location = new System.Drawing.Point(3, 0);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(66, 13);
			this.backButton.TabIndex = 2;
			this.backButton.TabStop = true;
			this.backButton.Text = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_LinkClicked);
			// 
			// scrollingPanel
			// 
			this.scrollingPanel.AutoScroll = true;
			this.bodyLayout.SetColumnSpan(this.scrollingPanel, 4);
			this.scrollingPanel.Controls.Add(this.bodyTableLayoutPanel);
			this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrollingPanel.Location = new System.Drawing.Point(3, 16);
			this.scrollingPanel.Name = "scrollingPanel";
			this.scrollingPanel.Size = new System.Drawing.Size(494, 381);
			this.scrollingPanel.TabIndex = 3;
			this.scrollingPanel.ThisThumbScroll = true;
			// 
			// bodyTableLayoutPanel
			// 
			this.bodyTableLayoutPanel.AutoSize = true;
			this.bodyTableLayoutPanel.ColumnCount = 1;
			this.bodyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.bodyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.bodyTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.bodyTableLayoutPanel.Name = "bodyTableLayoutPanel";
			this.bodyTableLayoutPanel.RowCount = 1;
			this.bodyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.bodyTableLayoutPanel.Size = new System.Drawing.Size(494, 0);
			this.bodyTableLayoutPanel.TabIndex = 0;
			// 
			// JaldalixLiteScriptConfirmationPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.bodyLayout);
			this.Name = "JaldalixLiteScriptConfirmationPage";
			this.Size = new System.Drawing.Size(500, 400);
			this.bodyLayout.ResumeLayout(false);
			this.bodyLayout.PerformLayout();
			this.scrollingPanel.ResumeLayout(false);
			this.scrollingPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private DoubleBufferedTableLayoutPanel bodyLayout;
		private SmartLinkLabel expandLink;
		private SmartLabel seperator1;
		private SmartLinkLabel collapseLink;
		private BlackGlowingButton backButton;
		private DoubleBufferedPanel scrollingPanel;
		private DoubleBufferedTableLayoutPanel bodyTableLayoutPanel;
	}
}
