namespace meldanix.views.custom.controls
{
    partial class MonthPicker
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(components);
            this.monthLabel = new SmartLabel();
            this.leftArrowButton = new SmartButton();
            this.rightArrowButton = new SmartButton();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 3;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.monthLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.leftArrowButton, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.rightArrowButton, 2, 0);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 1;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(560, 28);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // monthLabel
            // 
            this.monthLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.monthLabel.AutoSize = true;
            this.monthLabel.ApplyDialogStyle = true; 
            this.monthLabel.Location = new System.Drawing.Point(247, 7);
            this.monthLabel.Name = "monthLabel";
            this.monthLabel.Size = new System.Drawing.Size(65, 13);
            this.monthLabel.TabIndex = 0;
            this.monthLabel.Text = "Month 200X";
            // 
            // leftArrowButton
            // 
            this.leftArrowButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.leftArrowButton.ApplyDialogStyle = true; 
            this.leftArrowButton.Location = new System.Drawing.Point(77, 3);
            this.leftArrowButton.Name = "leftArrowButton";
            this.leftArrowButton.Size = new System.Drawing.Size(50, 22);
            this.leftArrowButton.TabIndex = 1;
            this.leftArrowButton.Text = "<";
            this.leftArrowButton.ToolTipText = "";
            this.leftArrowButton.UseVisualStyleBackColor = true;
            this.leftArrowButton.Click += new System.EventHandler(this.leftArrowButton_Click);
            // 
            // rightArrowButton
            // 
            this.rightArrowButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rightArrowButton.ApplyDialogStyle = true; 
            this.rightArrowButton.Location = new System.Drawing.Point(433, 3);
            this.rightArrowButton.Name = "rightArrowButton";
            this.rightArrowButton.Size = new System.Drawing.Size(50, 22);
            this.rightArrowButton.TabIndex = 2;
            this.rightArrowButton.Text = ">";
            this.rightArrowButton.ToolTipText = "";
            this.rightArrowButton.UseVisualStyleBackColor = true;
            this.rightArrowButton.Click += new System.EventHandler(this.rightArrowButton_Click);
            // 
            // MonthPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "MonthPicker";
            this.Size = new System.Drawing.Size(560, 28);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartLabel monthLabel;
        private SmartButton leftArrowButton;
        private SmartButton rightArrowButton;
    }
}
