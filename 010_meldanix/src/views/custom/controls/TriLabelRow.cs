/*
 * Shows three strings side by side in one row of three equal-width columns; callers can restyle
 * the labels through the A, B and C properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls
{
    public class TriLabelRow : UserControl
    {
        private IContainer components;
        private DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private SmartLabel a;
        private SmartLabel b;
        private SmartLabel c;

        public TriLabelRow(string ay, string bee, string see)
        {
            InitializeComponent();

            a.Text = ay;
            b.Text = bee;
            c.Text = see;
        }
        
        /// <summary>
        /// Aligns the first two texts left and the last one right, so c sits against the row's
        /// right edge.
        /// </summary>
        public void SetDisplaySplayed()
        {
            a.TextAlign = ContentAlignment.TopLeft;
            b.TextAlign = ContentAlignment.TopLeft;
            c.TextAlign = ContentAlignment.TopRight;
        }

        public SmartLabel A
        {
            get { return a; }
        }

        public SmartLabel B
        {
            get { return b; }
        }

        public SmartLabel C
        {
            get { return c; }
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
            tableLayoutPanel1 = new DoubleBufferedTableLayoutPanel();
            a = new SmartLabel();
            b = new SmartLabel();
            c = new SmartLabel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            tableLayoutPanel1.Controls.Add(a, 0, 0);
            tableLayoutPanel1.Controls.Add(b, 1, 0);
            tableLayoutPanel1.Controls.Add(c, 2, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(150, 20);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // a
            // 
            a.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            a.AutoSizeVertical = true;
            a.Location = new Point(3, 3);
            a.Name = "a";
            a.Size = new Size(44, 13);
            a.TabIndex = 0;
            a.Text = "a";
            // 
            // b
            // 
            b.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            b.AutoSizeVertical = true;
            b.Location = new Point(53, 3);
            b.Name = "b";
            b.Size = new Size(44, 13);
            b.TabIndex = 1;
            b.Text = "b";
            // 
            // c
            // 
            c.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            c.AutoSizeVertical = true;
            c.Location = new Point(103, 3);
            c.Name = "c";
            c.Size = new Size(44, 13);
            c.TabIndex = 2;
            c.Text = "c";
            // 
            // TriLabelRow
            // 
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            BackColor = SystemColors.ControlLight;
            Controls.Add(tableLayoutPanel1);
            MinimumSize = new Size(0, 20);
            Name = "TriLabelRow";
            Size = new Size(150, 20);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
