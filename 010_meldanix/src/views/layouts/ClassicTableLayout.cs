/*
 * Arranges a header across the top, a 220-pixel link column on the left and a page area filling
 * the rest. It paints a stretched background image below the header only while the home page is
 * shown. The header, link and page setters clear their panel and dock at most one new child in it.
 * The constructor subscribes to the application's page-action event, and each executed action
 * updates showBackground. OnPaint reads that flag together with the image handed in through
 * ILayout.BackgroundImage.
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
    public class ClassicTableLayout : UserControl, ILayout
    {
        /// <summary>
        /// True while the last executed page action was ShowHomePage; OnPaint draws the background
        /// only then.
        /// </summary>
        bool showBackground = false;
        /// <summary>
        /// Held apart from the control's own BackgroundImage, so base background painting never
        /// draws it; only OnPaint does, below the header.
        /// </summary>
        Image background;

        private System.ComponentModel.IContainer components = null;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private DoubleBufferedPanel headerPanel;
        private DoubleBufferedPanel linkPanel;
        private DoubleBufferedPanel pagePanel;

        public ClassicTableLayout()
        {
            this.InitializeComponent();

            // With user painting and optimized double buffering, what OnPaint draws goes through
            // an off-screen buffer before reaching the screen.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            // A transparent grid lets the image drawn by this control's OnPaint show through the
            // grid itself.
            doubleBufferedTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            headerPanel.BackColor = AppSetting.COLOR_HEADER_BACKCOLOR.ColorValue;
            // Every page action executed anywhere in the application reaches this handler, which
            // ties the background flag to navigation.
            MainController.Instance.ActionManager.OnPageActionExecuted += new EventHandler<PageActionExecutedEvtArgs>(ActionManager_OnPageActionExecuted);
        }

        void ActionManager_OnPageActionExecuted(object sender, PageActionExecutedEvtArgs e)
        {
            // Invalidates only when the flag flips, so moving between two non-home pages causes no
            // repaint.
            if (showBackground != (e.PageAction is ShowHomePage))
            {
                showBackground = (e.PageAction is ShowHomePage);
                this.Invalidate();
            }
        }

        #region ILayout Members

        public System.Windows.Forms.UserControl HeaderPanelControl
        {
            get
            {
                // An empty panel yields null; a single child is returned cast to UserControl.
                if (this.headerPanel.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.headerPanel.Controls[0];
                }
                return null;
            }
            set
            {
                // Clearing first means at most one child remains; assigning null leaves the header
                // empty.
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

        /// <summary>
        /// No footer region exists: reads give null and assignments are dropped, and
        /// FooterVisibility likewise stays HIDDEN.
        /// </summary>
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
                // Only a width of exactly 220 counts as visible; any other width, such as the 0
                // set when hiding, reads back as HIDDEN.
                if (this.doubleBufferedTableLayoutPanel1.ColumnStyles[0].Width != 220)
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
                    // Column 0 holds the link panel; the page column is sized by percent, so it
                    // takes back the 220 pixels when this is set to 0.
                    this.doubleBufferedTableLayoutPanel1.ColumnStyles[0].Width = 220;
                }
                else
                {
                    this.doubleBufferedTableLayoutPanel1.ColumnStyles[0].Width = 0;
                }
            }

        }

        /// <summary>
        /// Storing a new image does not repaint; it appears at the next paint while showBackground
        /// is true.
        /// </summary>
        Image ILayout.BackgroundImage
        {
            get
            {
                return background;
            }
            set
            {
                background = value;
            }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.background != null && this.showBackground)
            {
                // Example: with a 100-pixel header on a 736-pixel-high control, the image is
                // stretched over the full width from y 100 across 636 pixels.
                e.Graphics.DrawImage(background, 0, headerPanel.Bottom, this.Width, this.Height - headerPanel.Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-by-two grid: column 0 is fixed at 220 pixels and column 1 takes the rest.
        /// Row 0 is sized to its content and holds the header across both columns. Row 1 takes the
        /// remaining height, with links on the left and the page on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.headerPanel = new DoubleBufferedPanel(this.components);
            this.linkPanel = new DoubleBufferedPanel(this.components);
            this.pagePanel = new DoubleBufferedPanel(this.components);
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.headerPanel, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.linkPanel, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.pagePanel, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(849, 736);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // headerPanel
            // 
            this.headerPanel.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.headerPanel, 2);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(849, 1);
            this.headerPanel.TabIndex = 0;
            // 
            // linkPanel
            // 
            this.linkPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkPanel.Location = new System.Drawing.Point(0, 0);
            this.linkPanel.Margin = new System.Windows.Forms.Padding(0);
            this.linkPanel.Name = "linkPanel";
            this.linkPanel.Size = new System.Drawing.Size(220, 736);
            this.linkPanel.TabIndex = 1;
            // 
            // pagePanel
            // 
            this.pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagePanel.Location = new System.Drawing.Point(220, 0);
            this.pagePanel.Margin = new System.Windows.Forms.Padding(0);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(629, 736);
            this.pagePanel.TabIndex = 2;
            // 
            // ClassicTableLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "ClassicTableLayout";
            this.Size = new System.Drawing.Size(849, 736);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
