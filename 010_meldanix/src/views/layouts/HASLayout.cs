/*
 * Stacks a header above a page area in a horizontal split container whose top panel keeps its
 * 100-pixel height and whose splitter cannot be dragged. Header and page content are swapped
 * through the ILayout properties, and each setter clears its panel and docks at most one new
 * child. Link and footer regions are absent, so their properties return null or HIDDEN and ignore
 * assignments. The background image goes straight to the control's own BackgroundImage, which the
 * constructor sets to stretch.
 */
using meldanix.views.custom.controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace meldanix.views.layouts
{
    public class HASLayout : UserControl, ILayout
    {
        /// <summary>
        /// Never assigned here, so Dispose skips it; the splitter is disposed as a child control by
        /// the base Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DoubleBufferedSplitContainer splitter;

        public HASLayout()
        {
            this.InitializeComponent();            
            this.BackgroundImageLayout = ImageLayout.Stretch;            
        }

        #region ILayout Members

        public System.Windows.Forms.UserControl HeaderPanelControl
        {
            get
            {
                // Panel1 is the top region because the orientation is horizontal; an empty panel
                // yields null.
                if (this.splitter.Panel1.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.splitter.Panel1.Controls[0];
                }
                return null;
            }
            set
            {
                // Clearing first means at most one child remains; null leaves the header region
                // empty.
                this.splitter.Panel1.SuspendLayout();
                this.splitter.Panel1.Controls.Clear();
                if (value != null)
                {
                    this.splitter.Panel1.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                this.splitter.Panel1.ResumeLayout();
            }
        }

        public System.Windows.Forms.UserControl PagePanelControl
        {
            get
            {
                if (this.splitter.Panel2.Controls.Count == 1)
                {
                    return (System.Windows.Forms.UserControl)this.splitter.Panel2.Controls[0];
                }
                return null;
            }
            set
            {
                this.splitter.Panel2.SuspendLayout();
                this.splitter.Panel2.Controls.Clear();
                if (value != null)
                {
                    this.splitter.Panel2.Controls.Add(value);
                    value.Dock = DockStyle.Fill;
                }
                this.splitter.Panel2.ResumeLayout();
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
                // No flag gates this image, so it stays in place whatever page is shown.
                this.BackgroundImage = value;
            }
        }
        #endregion        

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
            this.splitter = new DoubleBufferedSplitContainer();
            this.splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitter.IsSplitterFixed = true;
            this.splitter.Location = new System.Drawing.Point(0, 0);
            this.splitter.Name = "splitter";
            this.splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitter.Size = new System.Drawing.Size(720, 527);
            this.splitter.SplitterDistance = 100;
            this.splitter.TabIndex = 0;
            this.splitter.TabStop = false;
            // 
            // HASLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.splitter);
            this.Name = "HASLayout";
            this.Size = new System.Drawing.Size(720, 527);
            this.splitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
