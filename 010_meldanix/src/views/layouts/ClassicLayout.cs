/*
 * Arranges a header above a link panel and a page panel that sit side by side, using two nested
 * split containers, and exposes them through ILayout. The outer horizontal splitter holds the
 * header in its top panel and the inner splitter in its bottom panel. The inner splitter's first
 * panel holds the link panel and its second panel holds the page. Each panel setter replaces that
 * panel's content with one docked control, and each getter reads it back. The footer and
 * visibility members keep no state.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using asapi;
using log4net;

using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.utility;
using meldanix.models;
using meldanix.views.pages;
using meldanix.views.custom.controls;

#endregion

namespace meldanix.views.layouts
{
    public class ClassicLayout : UserControl, ILayout
    {
        /// <summary>
        /// Created on first use and then shared by every instance.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null) __log = LogManager.GetLogger(typeof(ClassicLayout));
                return __log;
            }
        }
        private static ILog __log;

        #region Components

        private System.ComponentModel.IContainer components;
        private meldanix.views.custom.controls.DoubleBufferedSplitContainer horizontalDoubleBufferedSplitContainer;
        private meldanix.views.custom.controls.DoubleBufferedSplitContainer verticalDoubleBufferedSplitContainer;
        #endregion Components

        #region Constructors

        public ClassicLayout()
        {
            InitializeComponent();
            // Skipping the separate background erase, together with double buffering, reduces
            // flicker when the stretched background image repaints.
            this.SetStyle(
                ControlStyles.AllPaintingInWmPaint,
                true);
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Returns the header only when the top panel holds exactly one control, so a cleared panel
        /// yields null.
        /// </summary>
        public UserControl HeaderPanelControl
        {
            get
            {
                if (horizontalDoubleBufferedSplitContainer.Panel1.Controls.Count == 1)
                    return (UserControl)horizontalDoubleBufferedSplitContainer.Panel1.Controls[0];
                
                return null;
            }
            // Clearing first keeps at most one header in the panel, and suspending layout applies
            // the clear and add as one relayout.
            set
            {
                horizontalDoubleBufferedSplitContainer.Panel1.SuspendLayout();
                horizontalDoubleBufferedSplitContainer.Panel1.Controls.Clear();
                if (value != null)
                {
                    horizontalDoubleBufferedSplitContainer.Panel1.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                    // Makes the header's preferred height drive the height of the top split panel.
                    value.SizeChanged += this.HeaderSizeChanged;
                }
                horizontalDoubleBufferedSplitContainer.Panel1.ResumeLayout();
            }
        }

        /// <summary>
        /// Because the top panel is fixed, the header keeps this height when the layout resizes.
        /// For example, a header whose preferred height is 120 moves the splitter to 120, so the
        /// link and page area starts 120 pixels down.
        /// </summary>
        private void HeaderSizeChanged(object sender, System.EventArgs e)
        {
            UserControl UC = (UserControl)sender;
            horizontalDoubleBufferedSplitContainer.SplitterDistance = UC.PreferredSize.Height;
        }

        /// <summary>
        /// Reads and replaces the inner splitter's second panel in the same way as the header, but
        /// without resizing the splitter.
        /// </summary>
        public UserControl PagePanelControl
        {
            get 
            {
                if (verticalDoubleBufferedSplitContainer.Panel2.Controls.Count == 1)
                    return (UserControl)verticalDoubleBufferedSplitContainer.Panel2.Controls[0];

                return null;
            }
            set 
            {
                verticalDoubleBufferedSplitContainer.Panel2.SuspendLayout();
                verticalDoubleBufferedSplitContainer.Panel2.Controls.Clear();
                if (value != null) 
                {
                    verticalDoubleBufferedSplitContainer.Panel2.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                verticalDoubleBufferedSplitContainer.Panel2.ResumeLayout();
            }
        }

        /// <summary>
        /// Reads and replaces the inner splitter's first panel. Its width stays at the designer's
        /// 193 because that panel is fixed and the splitter cannot be dragged.
        /// </summary>
        public UserControl LinkPanelControl
        {
            get 
            {
                if (verticalDoubleBufferedSplitContainer.Panel1.Controls.Count == 1)
                    return (UserControl)verticalDoubleBufferedSplitContainer.Panel1.Controls[0];

                return null;
            }
            set 
            {
                verticalDoubleBufferedSplitContainer.Panel1.SuspendLayout();
                verticalDoubleBufferedSplitContainer.Panel1.Controls.Clear();
                if (value != null) 
                {
                    verticalDoubleBufferedSplitContainer.Panel1.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                verticalDoubleBufferedSplitContainer.Panel1.ResumeLayout();
            }
        }

        /// <summary>
        /// This layout has no footer: the getter always returns null and the setter ignores its
        /// value.
        /// </summary>
        public UserControl FooterPanelControl
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always reports HIDDEN and ignores assignments.
        /// </summary>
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

        /// <summary>
        /// Always reports HIDDEN and ignores assignments, even though a link panel can still be
        /// shown through LinkPanelControl.
        /// </summary>
        public PanelVisibility LinkPanelVisibility
        {
            get 
            {
                return PanelVisibility.HIDDEN;
            }

            set 
            {
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Disposes designer components if any exist, then lets the base control dispose its
        /// children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Explicit ILayout member that forwards to the control's own BackgroundImage, which the
        /// constructor set to stretch.
        /// </summary>
        Image ILayout.BackgroundImage
        {
            get
            {
                return BackgroundImage;
            }
            set
            {
                BackgroundImage = value;
            }
        }

        #endregion Protected Methods

        #region Form Designer Generated Code

        /// <summary>
        /// Builds the nested splitters and places the vertical one inside the horizontal one's
        /// bottom panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.horizontalDoubleBufferedSplitContainer = new DoubleBufferedSplitContainer();
            this.verticalDoubleBufferedSplitContainer = new DoubleBufferedSplitContainer();
            this.horizontalDoubleBufferedSplitContainer.Panel2.SuspendLayout();
            this.horizontalDoubleBufferedSplitContainer.SuspendLayout();
            this.verticalDoubleBufferedSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // horizontalDoubleBufferedSplitContainer
            // 
            this.horizontalDoubleBufferedSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.horizontalDoubleBufferedSplitContainer.BackColor = System.Drawing.Color.Transparent;
            this.horizontalDoubleBufferedSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.horizontalDoubleBufferedSplitContainer.IsSplitterFixed = true;
            this.horizontalDoubleBufferedSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.horizontalDoubleBufferedSplitContainer.Name = "horizontalDoubleBufferedSplitContainer";
            this.horizontalDoubleBufferedSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // horizontalDoubleBufferedSplitContainer.Panel1
            // 
            this.horizontalDoubleBufferedSplitContainer.Panel1.BackColor = System.Drawing.Color.Transparent;
            // 
            // horizontalDoubleBufferedSplitContainer.Panel2
            // 
            this.horizontalDoubleBufferedSplitContainer.Panel2.Controls.Add(this.verticalDoubleBufferedSplitContainer);
            this.horizontalDoubleBufferedSplitContainer.Size = new System.Drawing.Size(841, 653);
            this.horizontalDoubleBufferedSplitContainer.SplitterDistance = 105;
            this.horizontalDoubleBufferedSplitContainer.TabIndex = 0;
            this.horizontalDoubleBufferedSplitContainer.TabStop = false;
            // 
            // verticalDoubleBufferedSplitContainer
            // 
            this.verticalDoubleBufferedSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verticalDoubleBufferedSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.verticalDoubleBufferedSplitContainer.IsSplitterFixed = true;
            this.verticalDoubleBufferedSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.verticalDoubleBufferedSplitContainer.Name = "verticalDoubleBufferedSplitContainer";
            // 
            // verticalDoubleBufferedSplitContainer.Panel2
            // 
            this.verticalDoubleBufferedSplitContainer.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.verticalDoubleBufferedSplitContainer.Size = new System.Drawing.Size(841, 544);
            this.verticalDoubleBufferedSplitContainer.SplitterDistance = 193;
            this.verticalDoubleBufferedSplitContainer.TabIndex = 0;
            this.verticalDoubleBufferedSplitContainer.TabStop = false;
            // 
            // ClassicLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.horizontalDoubleBufferedSplitContainer);
            this.DoubleBuffered = true;
            this.Name = "ClassicLayout";
            this.Size = new System.Drawing.Size(841, 653);
            this.horizontalDoubleBufferedSplitContainer.Panel2.ResumeLayout(false);
            this.horizontalDoubleBufferedSplitContainer.ResumeLayout(false);
            this.verticalDoubleBufferedSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Form Designer Generated Code
    }
}
