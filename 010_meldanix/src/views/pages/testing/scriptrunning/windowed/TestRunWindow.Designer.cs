namespace meldanix.views.pages.testing.scriptrunning.windowed
{
    partial class TestRunWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.messageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressBar = new meldanix.views.custom.controls.SmartProgressBar();
            this.testLabel = new meldanix.views.custom.controls.SmartLabel();
            this.deviceLabel = new meldanix.views.custom.controls.SmartLabel();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.messageLabel, 0, 4);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.progressLabel, 0, 3);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.progressBar, 1, 3);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.testLabel, 0, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.deviceLabel, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 5;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(149, 301);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            this.doubleBufferedTableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.doubleBufferedTableLayoutPanel1_Paint);
            this.doubleBufferedTableLayoutPanel1.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.doubleBufferedTableLayoutPanel1_CellPaint);
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.ApplyDialogStyle = true;
            this.messageLabel.AutoSizeVertical = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.messageLabel, 2);
            this.messageLabel.Location = new System.Drawing.Point(3, 174);
            this.messageLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(143, 13);
            this.messageLabel.TabIndex = 3;
            this.messageLabel.Text = "messageLabel";
            // 
            // progressLabel
            // 
            this.progressLabel.ApplyDialogStyle = true;
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(3, 153);
            this.progressLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(73, 13);
            this.progressLabel.TabIndex = 1;
            this.progressLabel.Text = "progressLabel";
            this.progressLabel.TitleStyle = true;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(82, 153);
            this.progressBar.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(64, 13);
            this.progressBar.TabIndex = 2;
            // 
            // testLabel
            // 
            this.testLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.testLabel.ApplyDialogStyle = true;
            this.testLabel.AutoSizeVertical = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.testLabel, 2);
            this.testLabel.Location = new System.Drawing.Point(3, 132);
            this.testLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.testLabel.Name = "testLabel";
            this.testLabel.Size = new System.Drawing.Size(143, 13);
            this.testLabel.TabIndex = 0;
            this.testLabel.Text = "testLabel";
            // 
            // deviceLabel
            // 
            this.deviceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceLabel.ApplyDialogStyle = true;
            this.deviceLabel.AutoSizeVertical = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.deviceLabel, 2);
            this.deviceLabel.Location = new System.Drawing.Point(3, 54);
            this.deviceLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.deviceLabel.Name = "deviceLabel";
            this.deviceLabel.Size = new System.Drawing.Size(143, 13);
            this.deviceLabel.TabIndex = 0;
            this.deviceLabel.Text = "deviceLabel";
            // 
            // TestRunWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(149, 301);
            this.ControlBox = false;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TestRunWindow";
            this.ShowInTaskbar = false;
            this.Text = "TestRunWindow";
            this.TopMost = true;
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private meldanix.views.custom.controls.SmartLabel deviceLabel;
        private meldanix.views.custom.controls.SmartLabel progressLabel;
        private meldanix.views.custom.controls.SmartProgressBar progressBar;
        private meldanix.views.custom.controls.SmartLabel messageLabel;
        private meldanix.views.custom.controls.SmartLabel testLabel;
    }
}
