/*
 * A navigation row with an animated icon spanning two rows at the left, a link label on top and an
 * optional description below it. The link and the icon share one LinkAction event and one tag, so
 * a click on either reaches the same handler with the same Tag. Hovering over either starts the
 * icon's grow animation, and leaving it starts the shrink. The description row stays at zero
 * height until Description receives non-empty text.
 */
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls.systemtools
{
    public class RowNavigationControl : UserControl
    {
        private IContainer components;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartLinkLabel smartLinkLabel1;
        private SmartLabel smartLabel1;
        private DynamicPictureBox pictureBox1;

        public RowNavigationControl()
        {
            InitializeComponent();
            smartLinkLabel1.SmartFont = new SmartFont(SmartFontSize.Header_3);
            
            smartLabel1.SmartFont = new SmartFont(SmartFontSize.Small_1);
        }

        public string Description
        {
            get { return smartLabel1.Text; }
            set
            {
                // Null or empty input is ignored, so once shown the description cannot be hidden
                // through this setter. Non-empty text gives row 1 the same percent height as row 0
                // (100 each, an even split). The link is then anchored to the bottom of its row
                // and the description to the top of its own, so the two meet at the middle.
                if (!String.IsNullOrEmpty(value))
                {
                    smartLabel1.Text = value;
                    smartLabel1.Visible = true;
                    doubleBufferedTableLayoutPanel1.RowStyles[1].SizeType = SizeType.Percent;
                    doubleBufferedTableLayoutPanel1.RowStyles[1].Height = doubleBufferedTableLayoutPanel1.RowStyles[0].Height;
                    smartLinkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                    smartLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                }
            }
        }

        public string LinkText
        {
            get { return smartLinkLabel1.Text; }
            set { smartLinkLabel1.Text = value; }
        }

        /// <summary>
        /// Custom accessors attach the same handler to both the link and the picture box. Removal
        /// must pass an equal delegate to detach it from both.
        /// </summary>
        public new event EventHandler LinkAction
        {
            add
            {
                smartLinkLabel1.Click += value;
                pictureBox1.Click += value;
            }
            remove
            {
                smartLinkLabel1.Click -= value;
                pictureBox1.Click -= value;
            }
        }

        public string LeftImage
        {
            set
            {
                pictureBox1.Image = ImageManager.GetImage(value);
            }
        }

        /// <summary>
        /// Applies one tag to both click sources, so a LinkAction handler can read it from
        /// sender.Tag whichever one was clicked.
        /// </summary>
        public void SetTag(object tag)
        {
            smartLinkLabel1.Tag = tag;
            pictureBox1.Tag = tag;
        }

        private void ControlMouseEnter(object sender, EventArgs e)
        {
            pictureBox1.StartGrow();
        }

        private void ControlMouseLeave(object sender, EventArgs e)
        {
            pictureBox1.StartShrink();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(components);
            pictureBox1 = new DynamicPictureBox();
            smartLinkLabel1 = new SmartLinkLabel();
            smartLabel1 = new SmartLabel();
            doubleBufferedTableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            doubleBufferedTableLayoutPanel1.AutoSize = true;
            doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            doubleBufferedTableLayoutPanel1.Controls.Add(pictureBox1, 0, 0);
            doubleBufferedTableLayoutPanel1.Controls.Add(smartLinkLabel1, 1, 0);
            doubleBufferedTableLayoutPanel1.Controls.Add(smartLabel1, 1, 1);
            doubleBufferedTableLayoutPanel1.Dock = DockStyle.Fill;
            doubleBufferedTableLayoutPanel1.Location = new Point(0, 0);
            doubleBufferedTableLayoutPanel1.Margin = new Padding(0);
            doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            doubleBufferedTableLayoutPanel1.RowCount = 2;
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            doubleBufferedTableLayoutPanel1.Size = new Size(595, 48);
            doubleBufferedTableLayoutPanel1.TabIndex = 1;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Left;
            pictureBox1.AnimationInterval = 25;
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBox1.CurrentStep = 0;
            pictureBox1.Cursor = Cursors.Hand;
            pictureBox1.Image = null;
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Margin = new Padding(0, 0, 8, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.PercentageFinal = 100D;
            pictureBox1.PercentageInitial = 80D;
            pictureBox1.PictureAlignment = PictureAlignments.MIDDLE_RIGHT;
            doubleBufferedTableLayoutPanel1.SetRowSpan(pictureBox1, 2);
            pictureBox1.Size = new Size(48, 48);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            pictureBox1.TimeToFinishAnimation = 0.2D;
            pictureBox1.ToolTipText = "";
            pictureBox1.MouseLeave += new EventHandler(ControlMouseLeave);
            pictureBox1.MouseEnter += new EventHandler(ControlMouseEnter);
            // 
            // smartLinkLabel1
            // 
            smartLinkLabel1.Action = null;
            smartLinkLabel1.Anchor = AnchorStyles.Left;
            smartLinkLabel1.ApplyDialogStyle = true;
            smartLinkLabel1.AutoSize = true;
            smartLinkLabel1.BackColor = Color.Transparent;
            smartLinkLabel1.HighContrastAccessible = false;
            smartLinkLabel1.LinkBehavior = LinkBehavior.HoverUnderline;
            smartLinkLabel1.Location = new Point(59, 15);
            smartLinkLabel1.Margin = new Padding(3);
            smartLinkLabel1.Name = "smartLinkLabel1";
            smartLinkLabel1.Size = new Size(112, 17);
            smartLinkLabel1.SmartColor = Color.Empty;
            smartLinkLabel1.TabIndex = 0;
            smartLinkLabel1.TabStop = true;
            smartLinkLabel1.Text = "smartLinkLabel1";
            smartLinkLabel1.MouseLeave += new EventHandler(ControlMouseLeave);
            smartLinkLabel1.MouseEnter += new EventHandler(ControlMouseEnter);
            // 
            // smartLabel1
            // 
            smartLabel1.Anchor = AnchorStyles.Left;
            smartLabel1.ApplyDialogStyle = true;
            smartLabel1.AutoSize = true;
            smartLabel1.HighContrastAccessible = false;
            smartLabel1.Location = new Point(59, 51);
            smartLabel1.Margin = new Padding(3);
            smartLabel1.Name = "smartLabel1";
            smartLabel1.Size = new Size(86, 1);
            smartLabel1.SmartColor = Color.Empty;
            smartLabel1.TabIndex = 1;
            smartLabel1.Text = "smartLabel1";
            smartLabel1.UseMnemonic = false;
            smartLabel1.Visible = false;
            // 
            // RowNavigationControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            BackColor = Color.Transparent;
            Controls.Add(doubleBufferedTableLayoutPanel1);
            DoubleBuffered = true;
            Margin = new Padding(0);
            Name = "RowNavigationControl";
            Size = new Size(595, 48);
            doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            doubleBufferedTableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
