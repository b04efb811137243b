/*
 * A clickable tile that stacks a zoomed picture above a centered text label in a one-column table.
 * Clicks on either child are forwarded through the single MouseClick_Common event, so callers
 * subscribe once instead of to each child.
 */
using meldanix.views.custom.utilities;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls.systemtools
{
    public class HomeImageTextButton : UserControl
    {
        private IContainer components;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartLabel smartLabelText;
        private PictureBox pictureBox1;

        public HomeImageTextButton()
        {
            InitializeComponent();
            smartLabelText.SmartFont = new SmartFont(SmartFontSize.Normal);
            Cursor = Cursors.Hand;
        }

        public delegate void SharedMouseClick(object sender, MouseEventArgs e);

        /// <summary>
        /// Raised with the clicked child (picture or label) as sender, not this control. Clicks
        /// that land on the table itself, outside both children, have no handler and are not
        /// forwarded.
        /// </summary>
        public new event SharedMouseClick MouseClick_Common;

        /// <summary>
        /// Exposes the inner picture box so callers can set its image and properties directly.
        /// </summary>
        public PictureBox Button
        {
            get { return pictureBox1; }
        }

        public SmartLabel Label
        {
            get { return smartLabelText; }
        }

        private void smartLabelText_MouseClick(object sender, MouseEventArgs e)
        {
            InternalMouseClick(sender, e);
        }

        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            InternalMouseClick(sender, e);
        }

        private void InternalMouseClick(object sender, MouseEventArgs e)
        {
            // The null check skips raising when nobody has subscribed.
            if (MouseClick_Common != null)
            {
                MouseClick_Common(sender, e);
            }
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
            smartLabelText = new SmartLabel();
            pictureBox1 = new PictureBox();
            doubleBufferedTableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            doubleBufferedTableLayoutPanel1.Controls.Add(smartLabelText, 0, 1);
            doubleBufferedTableLayoutPanel1.Controls.Add(pictureBox1, 0, 0);
            doubleBufferedTableLayoutPanel1.Dock = DockStyle.Fill;
            doubleBufferedTableLayoutPanel1.Location = new Point(0, 0);
            doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            doubleBufferedTableLayoutPanel1.RowCount = 2;
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            doubleBufferedTableLayoutPanel1.Size = new Size(150, 150);
            doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // smartLabelText
            // 
            smartLabelText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            smartLabelText.ApplyDialogStyle = true;
            smartLabelText.AutoSize = true;
            smartLabelText.Location = new Point(3, 137);
            smartLabelText.Name = "smartLabelText";
            smartLabelText.Size = new Size(144, 13);
            smartLabelText.TabIndex = 1;
            smartLabelText.Text = "smartLabel1";
            smartLabelText.TextAlign = ContentAlignment.MiddleCenter;
            smartLabelText.MouseClick += new MouseEventHandler(smartLabelText_MouseClick);
            // 
            // pictureBox1
            // 
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Location = new Point(3, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(144, 131);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            pictureBox1.MouseClick += new MouseEventHandler(pictureBox1_MouseClick);
            // 
            // HomeImageTextButton
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(doubleBufferedTableLayoutPanel1);
            Name = "HomeImageTextButton";
            doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            doubleBufferedTableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
