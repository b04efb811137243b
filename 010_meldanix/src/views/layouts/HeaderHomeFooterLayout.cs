/*
 * Divides the control into a fixed-height header, a page area and a fixed-height footer, using two
 * nested horizontal split containers. The second container sits in the bottom panel of the first.
 * The header goes in the outer top panel, the page in the inner top panel and the footer in the
 * inner bottom panel, and each setter clears its panel and docks at most one new child. Footer
 * visibility works by collapsing or expanding the inner bottom panel. There is no link region, and
 * the background image maps to the control's own stretched BackgroundImage.
 */
using meldanix.views.custom.controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace meldanix.views.layouts
{
    public class HeaderHomeFooterLayout : UserControl, ILayout
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Outer container: Panel1 holds the header and Panel2 hosts DoubleBufferedSplitContainer2.
        /// </summary>
        private DoubleBufferedSplitContainer DoubleBufferedSplitContainer1;
        /// <summary>
        /// Inner container: Panel1 holds the page area and Panel2 the footer.
        /// </summary>
        private DoubleBufferedSplitContainer DoubleBufferedSplitContainer2;

        public HeaderHomeFooterLayout()
        {
            this.InitializeComponent();
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        #region ILayout Members

        public System.Windows.Forms.UserControl HeaderPanelControl
        {
            get
            {
                if (this.DoubleBufferedSplitContainer1.Panel1.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.DoubleBufferedSplitContainer1.Panel1.Controls[0];
                }
                return null;
            }
            set
            {
                this.DoubleBufferedSplitContainer1.Panel1.SuspendLayout();
                // Clearing first means at most one child remains; null leaves the header empty.
                this.DoubleBufferedSplitContainer1.Panel1.Controls.Clear();
                if (value != null)
                {
                    this.DoubleBufferedSplitContainer1.Panel1.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                this.DoubleBufferedSplitContainer1.Panel1.ResumeLayout();
            }
        }

        public System.Windows.Forms.UserControl PagePanelControl
        {
            get
            {
                if (this.DoubleBufferedSplitContainer2.Panel1.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.DoubleBufferedSplitContainer2.Panel1.Controls[0];
                }
                return null;
            }
            set
            {
                this.DoubleBufferedSplitContainer2.Panel1.SuspendLayout();
                this.DoubleBufferedSplitContainer2.Panel1.Controls.Clear();
                if (value != null)
                {
                    this.DoubleBufferedSplitContainer2.Panel1.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                this.DoubleBufferedSplitContainer2.Panel1.ResumeLayout();
            }
        }

        /// <summary>
        /// No link region: reads give null and assignments are dropped.
        /// </summary>
        public System.Windows.Forms.UserControl LinkPanelControl
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public System.Windows.Forms.UserControl FooterPanelControl
        {
            get
            {
                if (this.DoubleBufferedSplitContainer2.Panel2.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.DoubleBufferedSplitContainer2.Panel2.Controls[0];
                }
                return null;
            }
            set
            {
                this.DoubleBufferedSplitContainer2.Panel2.SuspendLayout();
                this.DoubleBufferedSplitContainer2.Panel2.Controls.Clear();
                if (value != null)
                {
                    this.DoubleBufferedSplitContainer2.Panel2.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                this.DoubleBufferedSplitContainer2.Panel2.ResumeLayout();
            }
        }

        public PanelVisibility FooterVisibility
        {
            get
            {
                // Reads the first child of the footer panel, so a footer control must have been
                // set before this getter is used.
                if (this.DoubleBufferedSplitContainer2.Panel2.Controls[0].Visible)
                {
                    return PanelVisibility.VISIBLE;
                }
                else
                {
                    return PanelVisibility.HIDDEN;
                }
            }
            set
            {
                // Visible on the child also reflects its parents, so the collapsed state of Panel2
                // is checked instead. A repeated HIDDEN then does nothing, and VISIBLE expands the
                // panel again.
                if (!this.DoubleBufferedSplitContainer2.Panel2Collapsed && value == PanelVisibility.HIDDEN)
                {
                    this.DoubleBufferedSplitContainer2.Panel2Collapsed = true;
                }
                else if (this.DoubleBufferedSplitContainer2.Panel2Collapsed && value == PanelVisibility.VISIBLE)
                {
                    this.DoubleBufferedSplitContainer2.Panel2Collapsed = false;
                }
            }
        }

        /// <summary>
        /// No link region, so this always reports HIDDEN and ignores assignments.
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
        System.Drawing.Image ILayout.BackgroundImage
        {
            get
            {
                return this.BackgroundImage;
            }
            set
            {
                this.BackgroundImage = value;
            }
        }
        #endregion

        /// <summary>
        /// components owns both split containers, which were created with it in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer container is 695 pixels high, with a 124-pixel header and a 1-pixel splitter,
        /// which leaves 570 for the inner container. Its splitter at 418, 1 pixel wide, leaves a
        /// 151-pixel footer. Fixing Panel1 outside and Panel2 inside keeps the header and footer
        /// heights on resize, so only the page area grows or shrinks.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DoubleBufferedSplitContainer1 = new DoubleBufferedSplitContainer(this.components);
            this.DoubleBufferedSplitContainer2 = new DoubleBufferedSplitContainer(this.components);
            this.DoubleBufferedSplitContainer1.Panel2.SuspendLayout();
            this.DoubleBufferedSplitContainer1.SuspendLayout();
            this.DoubleBufferedSplitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // DoubleBufferedSplitContainer1
            // 
            this.DoubleBufferedSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoubleBufferedSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.DoubleBufferedSplitContainer1.IsSplitterFixed = true;
            this.DoubleBufferedSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.DoubleBufferedSplitContainer1.Name = "DoubleBufferedSplitContainer1";
            this.DoubleBufferedSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.DoubleBufferedSplitContainer1.Panel2.Controls.Add(this.DoubleBufferedSplitContainer2);
            this.DoubleBufferedSplitContainer1.Size = new System.Drawing.Size(799, 695);
            this.DoubleBufferedSplitContainer1.SplitterDistance = 124;
            this.DoubleBufferedSplitContainer1.SplitterWidth = 1;
            this.DoubleBufferedSplitContainer1.TabIndex = 0;
            this.DoubleBufferedSplitContainer1.TabStop = false;
            // 
            // DoubleBufferedSplitContainer2
            // 
            this.DoubleBufferedSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DoubleBufferedSplitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.DoubleBufferedSplitContainer2.IsSplitterFixed = true;
            this.DoubleBufferedSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.DoubleBufferedSplitContainer2.Name = "DoubleBufferedSplitContainer2";
            this.DoubleBufferedSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.DoubleBufferedSplitContainer2.Size = new System.Drawing.Size(799, 570);
            this.DoubleBufferedSplitContainer2.SplitterDistance = 418;
            this.DoubleBufferedSplitContainer2.SplitterWidth = 1;
            this.DoubleBufferedSplitContainer2.TabIndex = 0;
            this.DoubleBufferedSplitContainer2.TabStop = false;
            // 
            // HeaderHomeFooterLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.DoubleBufferedSplitContainer1);
            this.Name = "HeaderHomeFooterLayout";
            this.Size = new System.Drawing.Size(799, 695);
            this.DoubleBufferedSplitContainer1.Panel2.ResumeLayout(false);
            this.DoubleBufferedSplitContainer1.ResumeLayout(false);
            this.DoubleBufferedSplitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
