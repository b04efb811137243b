namespace meldanix.views.pages.testing.scriptrunning.lttlite
{
    partial class JaldalixLiteScriptRunningPage
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.bodyPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.testingLabel = new meldanix.views.custom.controls.SmartLabel();
            this.percentLabel = new meldanix.views.custom.controls.SmartLabel();
            this.percentProgressBar = new meldanix.views.custom.controls.SmartProgressBar();
            this.cancelButton = new meldanix.views.custom.controls.BlackGlowingButton();
            this.progressLabel = new meldanix.views.custom.controls.SmartLabel();
            this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel();
            this.testPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.bodyPanel.SuspendLayout();
            this.scrollingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyPanel
            // 
            this.bodyPanel.ColumnCount = 4;
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.Controls.Add(this.testingLabel, 0, 0);
            this.bodyPanel.Controls.Add(this.percentLabel, 1, 0);
            this.bodyPanel.Controls.Add(this.percentProgressBar, 2, 0);
            this.bodyPanel.Controls.Add(this.cancelButton, 3, 0);
            this.bodyPanel.Controls.Add(this.progressLabel, 0, 1);
            this.bodyPanel.Controls.Add(this.scrollingPanel, 0, 2);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.Padding = new System.Windows.Forms.Padding(10);
            this.bodyPanel.RowCount = 3;
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.Size = new System.Drawing.Size(500, 400);
            this.bodyPanel.TabIndex = 0;
            // 
            // testingLabel
            // 
            this.testingLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.testingLabel.AutoSize = true;
            this.testingLabel.Location = new System.Drawing.Point(13, 18);
            this.testingLabel.Name = "testingLabel";
            this.testingLabel.Size = new System.Drawing.Size(64, 13);
            this.testingLabel.TabIndex = 0;
            this.testingLabel.Text = "testingLabel";
            // 
            // percentLabel
            // 
            this.percentLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.percentLabel.AutoSize = true;
            this.percentLabel.Location = new System.Drawing.Point(83, 18);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new System.Drawing.Size(69, 13);
            this.percentLabel.TabIndex = 1;
            this.percentLabel.Text = "percentLabel";
            // 
            // percentProgressBar
            // 
            this.percentProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.percentProgressBar.Location = new System.Drawing.Point(158, 13);
            this.percentProgressBar.Name = "percentProgressBar";
            this.percentProgressBar.Size = new System.Drawing.Size(243, 23);
            this.percentProgressBar.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.AutoSize = true;
            this.cancelButton.Location = new System.Drawing.Point(407, 13);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // progressLabel
            // 
            this.progressLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressLabel.AutoSize = true;
            this.bodyPanel.SetColumnSpan(this.progressLabel, 4);
            this.progressLabel.Location = new System.Drawing.Point(13, 39);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(474, 13);
            this.progressLabel.TabIndex = 4;
            this.progressLabel.Text = "progressLabel";
            this.progressLabel.Visible = false;
            // 
            // scrollingPanel
            // 
            this.scrollingPanel.AutoScroll = true;
            this.bodyPanel.SetColumnSpan(this.scrollingPanel, 4);
            this.scrollingPanel.Controls.Add(this.testPanel);
            this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollingPanel.Location = new System.Drawing.Point(13, 55);
            this.scrollingPanel.Name = "scrollingPanel";
            this.scrollingPanel.Size = new System.Drawing.Size(474, 332);
            this.scrollingPanel.TabIndex = 5;
            // 
            // testPanel
            // 
            this.testPanel.AutoSize = true;
            this.testPanel.ColumnCount = 1;
            this.testPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.testPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.testPanel.Location = new System.Drawing.Point(0, 0);
            this.testPanel.Name = "testPanel";
            this.testPanel.RowCount = 1;
            this.testPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.testPanel.Size = new System.Drawing.Size(474, 0);
            this.testPanel.TabIndex = 0;
            // 
            // JaldalixLiteScriptRunningPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.bodyPanel);
            this.Name = "JaldalixLiteScriptRunningPage";
            this.Size = new System.Drawing.Size(500, 400);
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.scrollingPanel.ResumeLayout(false);
            this.scrollingPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private meldanix.views.custom.controls.SeparatorLine separatorLine1;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyPanel;
        private meldanix.views.custom.controls.SmartLabel testingLabel;
        private meldanix.views.custom.controls.SmartLabel percentLabel;
        private meldanix.views.custom.controls.SmartProgressBar percentProgressBar;
        private meldanix.views.custom.controls.BlackGlowingButton cancelButton;
        private meldanix.views.custom.controls.SmartLabel progressLabel;
        private meldanix.views.custom.controls.DoubleBufferedPanel scrollingPanel;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel testPanel;
    }
}
