using meldanix.views.custom.controls;
namespace meldanix.views.custom.controls
{
    partial class GroupCategory
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SmartLinkLabel categoryName;
        private System.Windows.Forms.FlowLayoutPanel categoryItemHolder;
        private DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private DynamicPictureBox groupImage;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.categoryName = new SmartLinkLabel();
            this.categoryItemHolder = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new DoubleBufferedTableLayoutPanel();
            this.groupImage = new DynamicPictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();            
            // 
            // categoryName
            // 
            this.categoryName.AutoSize = true;
            this.categoryName.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.categoryName.Location = new System.Drawing.Point(73, 0);
            this.categoryName.Name = "categoryName";
            this.categoryName.Size = new System.Drawing.Size(145, 24);
            this.categoryName.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Header_2, meldanix.views.custom.utilities.SmartFontStyle.Bold);
            this.categoryName.TabIndex = 0;
            this.categoryName.TabStop = true;
            this.categoryName.Text = "categoryName";
            this.categoryName.ToolTipText = "";
            this.categoryName.MouseLeave += new System.EventHandler(this.groupImage_MouseLeave);
            this.categoryName.Click += new System.EventHandler(this.category_Click);
            this.categoryName.MouseEnter += new System.EventHandler(this.groupImage_MouseEnter);
            // 
            // categoryItemHolder
            // 
            this.categoryItemHolder.AutoSize = true;
            this.categoryItemHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoryItemHolder.Location = new System.Drawing.Point(73, 34);
            this.categoryItemHolder.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);            
            this.categoryItemHolder.MaximumSize = new System.Drawing.Size(600, 0);
            this.categoryItemHolder.Name = "categoryItemHolder";
            this.categoryItemHolder.Size = new System.Drawing.Size(189, 33);
            this.categoryItemHolder.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.categoryItemHolder, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.categoryName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupImage, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(265, 70);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // groupImage
            // 
            this.groupImage.AnimationInterval = 25;
            this.groupImage.BackColor = System.Drawing.Color.Transparent;
            this.groupImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.groupImage.Image = null;
            this.groupImage.Location = new System.Drawing.Point(3, 3);
            this.groupImage.Name = "groupImage";
            this.groupImage.PercentageFinal = 100D;
            this.groupImage.PercentageInitial = 75D;
            this.groupImage.PictureAlignment = PictureAlignments.TOP_RIGHT;
            this.tableLayoutPanel1.SetRowSpan(this.groupImage, 2);
            this.groupImage.Size = new System.Drawing.Size(64, 64);
            this.groupImage.TabIndex = 1;
            this.groupImage.Text = "dynamicPictureBox1";
            this.groupImage.TimeToFinishAnimation = 0.2D;
            this.groupImage.ToolTipText = "";
            this.groupImage.MouseLeave += new System.EventHandler(this.groupImage_MouseLeave);
            this.groupImage.Click += new System.EventHandler(this.category_Click);
            this.groupImage.MouseEnter += new System.EventHandler(this.groupImage_MouseEnter);
            // 
            // GroupCategory
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "GroupCategory";
            this.Size = new System.Drawing.Size(265, 70);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
