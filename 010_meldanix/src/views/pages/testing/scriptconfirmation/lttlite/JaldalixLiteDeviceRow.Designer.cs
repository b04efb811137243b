namespace meldanix.views.pages.testing.scriptconfirmation.lttlite
{
    partial class JaldalixLiteDeviceRow
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.deviceImage = new System.Windows.Forms.PictureBox();
            this.deviceTitle = new meldanix.views.custom.controls.SmartLabel();
            this.linksTable = new meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel(this.components);
            this.checkboxTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.runTestsButton = new System.Windows.Forms.Button();
            this.runAllTestsButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceImage)).BeginInit();
            this.checkboxTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.deviceImage, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.deviceTitle, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.linksTable, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.checkboxTable, 1, 2);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 3;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(546, 68);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // deviceImage
            // 
            this.deviceImage.Location = new System.Drawing.Point(3, 3);
            this.deviceImage.Name = "deviceImage";
            this.doubleBufferedTableLayoutPanel1.SetRowSpan(this.deviceImage, 3);
            this.deviceImage.Size = new System.Drawing.Size(32, 32);
            this.deviceImage.TabIndex = 0;
            this.deviceImage.TabStop = false;
            // 
            // deviceTitle
            // 
            this.deviceTitle.ApplyDialogStyle = true;
            this.deviceTitle.AutoSize = true;
            this.deviceTitle.Location = new System.Drawing.Point(38, 6);
            this.deviceTitle.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.deviceTitle.Name = "deviceTitle";
            this.deviceTitle.Size = new System.Drawing.Size(64, 13);
            this.deviceTitle.TabIndex = 1;
            this.deviceTitle.Text = "smartLabel1";
            this.deviceTitle.UseMnemonic = false;
            // 
            // linksTable
            // 
            this.linksTable.AutoSize = true;
            this.linksTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linksTable.Location = new System.Drawing.Point(38, 19);
            this.linksTable.Margin = new System.Windows.Forms.Padding(0);
            this.linksTable.Name = "linksTable";
            this.linksTable.Size = new System.Drawing.Size(508, 1);
            this.linksTable.TabIndex = 2;
            // 
            // checkboxTable
            // 
            this.checkboxTable.AutoSize = true;
            this.checkboxTable.ColumnCount = 4;
            this.checkboxTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.checkboxTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.checkboxTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.checkboxTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.checkboxTable.Controls.Add(this.runTestsButton, 1, 0);
            this.checkboxTable.Controls.Add(this.runAllTestsButton, 2, 0);
            this.checkboxTable.Controls.Add(this.CancelButton, 3, 0);
            this.checkboxTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkboxTable.Location = new System.Drawing.Point(38, 19);
            this.checkboxTable.Margin = new System.Windows.Forms.Padding(0);
            this.checkboxTable.Name = "checkboxTable";
            this.checkboxTable.Padding = new System.Windows.Forms.Padding(8, 12, 8, 4);
            this.checkboxTable.RowCount = 1;
            this.checkboxTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.checkboxTable.Size = new System.Drawing.Size(508, 49);
            this.checkboxTable.TabIndex = 3;
            this.checkboxTable.Visible = false;
            this.checkboxTable.Paint += new System.Windows.Forms.PaintEventHandler(this.WhiteFlatBox_Paint);
            // 
            // runTestsButton
            // 
            this.runTestsButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.runTestsButton.AutoSize = true;
            this.runTestsButton.Location = new System.Drawing.Point(255, 17);
            this.runTestsButton.Name = "runTestsButton";
            this.runTestsButton.Size = new System.Drawing.Size(75, 23);
            this.runTestsButton.TabIndex = 0;
            this.runTestsButton.Text = "Run Tests";
            this.runTestsButton.UseVisualStyleBackColor = true;
            this.runTestsButton.Click += new System.EventHandler(this.runTestsButton_Click);
            // 
            // runAllTestsButton
            // 
            this.runAllTestsButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.runAllTestsButton.AutoSize = true;
            this.runAllTestsButton.Location = new System.Drawing.Point(336, 17);
            this.runAllTestsButton.Name = "runAllTestsButton";
            this.runAllTestsButton.Size = new System.Drawing.Size(80, 23);
            this.runAllTestsButton.TabIndex = 0;
            this.runAllTestsButton.Text = "Run All Tests";
            this.runAllTestsButton.UseVisualStyleBackColor = true;
            this.runAllTestsButton.Click += new System.EventHandler(this.runAllTestsButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.CancelButton.AutoSize = true;
            this.CancelButton.Location = new System.Drawing.Point(422, 17);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 0;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // JaldalixLiteDeviceRow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "PCCheckupDeviceRow";
            this.Size = new System.Drawing.Size(546, 68);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceImage)).EndInit();
            this.checkboxTable.ResumeLayout(false);
            this.checkboxTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private System.Windows.Forms.PictureBox deviceImage;
        private meldanix.views.custom.controls.SmartLabel deviceTitle;
        private meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel linksTable;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel checkboxTable;
        private System.Windows.Forms.Button runTestsButton;
        private System.Windows.Forms.Button runAllTestsButton;
        private System.Windows.Forms.Button CancelButton;
    }
}
