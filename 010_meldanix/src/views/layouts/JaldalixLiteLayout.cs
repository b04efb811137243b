/*
 * Stacks a header, a link strip and a page area in a single-column grid, and paints a stretched
 * background image below the header once one is supplied. The link strip is 60 pixels tall when
 * the control is under 600 pixels high and 160 otherwise. AdjustLinkPanelHeight recomputes it on
 * every resize. A height of 1 marks the strip as hidden, and both the visibility property and the
 * resize logic read that mark. No footer exists, so footer properties return null or HIDDEN and
 * ignore assignments.
 */
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.layouts
{
    public class JaldalixLiteLayout : UserControl, ILayout
    {
        /// <summary>
        /// Becomes true on the first assignment of a background image and is never reset; OnPaint
        /// also needs a non-null image.
        /// </summary>
        bool showBackground = false;
        Image background;

        private System.ComponentModel.IContainer components = null;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private DoubleBufferedPanel headerPanel;
        private DoubleBufferedPanel linkPanel;
        private DoubleBufferedPanel pagePanel;

        public JaldalixLiteLayout()
        {
            this.InitializeComponent();
            // With user painting and optimized double buffering, what OnPaint draws goes through
            // an off-screen buffer.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        #region ILayout Members

        public System.Windows.Forms.UserControl HeaderPanelControl
        {
            get
            {
                if (this.headerPanel.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.headerPanel.Controls[0];
                }
                return null;
            }
            set
            {
                // Clearing first means at most one child remains; null leaves the header empty.
                // The new control is docked with zero margin so it fills the panel.
                this.headerPanel.SuspendLayout();
                this.headerPanel.Controls.Clear();

                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    value.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    value.Size = this.headerPanel.Size;
                    this.headerPanel.Controls.Add(value);
                }

                this.headerPanel.ResumeLayout();
            }
        }

        public System.Windows.Forms.UserControl PagePanelControl
        {
            get
            {
                if (this.pagePanel.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.pagePanel.Controls[0];
                }
                return null;
            }
            set
            {
                this.pagePanel.SuspendLayout();
                this.pagePanel.Controls.Clear();

                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    value.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    value.Size = this.pagePanel.Size;
                    this.pagePanel.Controls.Add(value);
                }
                this.pagePanel.ResumeLayout(true);
            }
        }

        public UserControl LinkPanelControl
        {
            get
            {
                if (this.linkPanel.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.linkPanel.Controls[0];
                }
                return null;
            }
            set
            {
                this.linkPanel.SuspendLayout();
                this.linkPanel.Controls.Clear();

                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    value.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    value.Size = this.linkPanel.Size;                    
                    this.linkPanel.Controls.Add(value);                    
                }

                this.linkPanel.ResumeLayout();
            }
        }

        public System.Windows.Forms.UserControl FooterPanelControl
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public PanelVisibility FooterVisibility
        {
            get
            {
                return PanelVisibility.HIDDEN;
            }
            set
            {
            }
        }

        public PanelVisibility LinkPanelVisibility
        {
            get
            {
                // Height 1 is the mark written by the hiding branch of the setter, so it reads
                // back as HIDDEN.
                if (this.linkPanel.Height <= 1)
                {
                    return PanelVisibility.HIDDEN;
                }
                else
                {
                    return PanelVisibility.VISIBLE;
                }
            }
            set
            {
                if (value == PanelVisibility.VISIBLE)
                {
                    // Forcing the adjustment restores a strip collapsed to 1 pixel; unforced, it
                    // would stay at 1. Example: control 700 high, strip at 1 becomes 160.
                    AdjustLinkPanelHeight(true);
                    this.linkPanel.Visible = true;
                }
                else
                {
                    // Keeps a height of 1 rather than 0, and both the getter and
                    // AdjustLinkPanelHeight treat that height as the hidden state.
                    this.linkPanel.Height = 1;
                    this.linkPanel.Visible = false;
                }
            }

        }

        Image ILayout.BackgroundImage
        {
            get
            {
                return background;
            }
            set
            {
                // Setting null clears the image, so OnPaint stops drawing it even though
                // showBackground stays true; no repaint is requested here.
                background = value;
                showBackground = true;
            }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.background != null && this.showBackground)
            {
                // Example: with a 60-pixel header on a 460-pixel-high control, the image covers
                // the full width from y 60 across 400 pixels.
                e.Graphics.DrawImage(background, 0, headerPanel.Bottom, this.Width, this.Height - headerPanel.Height);
            }
        }

        /// <summary>
        /// Picks 60 pixels for a control under 600 high and 160 otherwise, and writes only when the
        /// height differs. A strip at 1 pixel stays hidden unless forceToBeVisible is true.
        /// Example: shrinking from 700 to 550 with the strip at 160 sets it to 60; the same shrink
        /// with the strip hidden leaves it at 1.
        /// </summary>
        void AdjustLinkPanelHeight(bool forceToBeVisible)
        {
            if (this.Height < 600 && this.linkPanel.Height != 60)
            {
                if (this.linkPanel.Height > 1 || forceToBeVisible)
                {
                    this.linkPanel.Height = 60;
                }

            }

            if (this.Height >= 600 && this.linkPanel.Height != 160)
            {
                if (this.linkPanel.Height > 1 || forceToBeVisible)
                {
                    this.linkPanel.Height = 160;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Unforced, so a hidden strip stays hidden through resizes while a visible one tracks
            // the 600-pixel threshold.
            AdjustLinkPanelHeight(false);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the grid and the three panels, which were created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one full-width column with three auto-sized rows: the header in row 0, the link
        /// strip in row 1 and the page in row 2. The page panel keeps a 10-pixel margin on its
        /// left, right and bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.headerPanel = new DoubleBufferedPanel(this.components);
            this.pagePanel = new DoubleBufferedPanel(this.components);
            this.linkPanel = new DoubleBufferedPanel(this.components);
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.headerPanel, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.pagePanel, 0, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.linkPanel, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 3;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(530, 460);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // headerPanel
            // 
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(530, 60);
            this.headerPanel.TabIndex = 0;
            this.headerPanel.ThisThumbScroll = true;
            // 
            // pagePanel
            // 
            this.pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagePanel.Location = new System.Drawing.Point(10, 220);
            this.pagePanel.Margin = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(510, 240);
            this.pagePanel.TabIndex = 2;
            this.pagePanel.ThisThumbScroll = true;
            // 
            // linkPanel
            // 
            this.linkPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkPanel.Location = new System.Drawing.Point(0, 60);
            this.linkPanel.Margin = new System.Windows.Forms.Padding(0);
            this.linkPanel.Name = "linkPanel";
            this.linkPanel.Size = new System.Drawing.Size(530, 160);
            this.linkPanel.TabIndex = 1;
            this.linkPanel.ThisThumbScroll = true;
            // 
            // JaldalixLiteLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "JaldalixLiteLayout";
            this.Size = new System.Drawing.Size(530, 460);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
