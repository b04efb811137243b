namespace meldanix.views.windows.about
{
    partial class AboutDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox logoPictureBox;
        private meldanix.views.custom.controls.SmartButton okButton;
        private System.Windows.Forms.TextBox minorTextBox;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private meldanix.views.custom.controls.SmartLabel headerLabel;
        private meldanix.views.custom.controls.SmartLabel subHeaderLabel;
        private meldanix.views.custom.controls.SmartLabel mainTextLabel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.bodyLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.doubleBufferedTableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.headerLabel = new meldanix.views.custom.controls.SmartLabel();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.subHeaderLabel = new meldanix.views.custom.controls.SmartLabel();
            this.minorTextBox = new System.Windows.Forms.TextBox();
            this.mainTextLabel = new meldanix.views.custom.controls.SmartLabel();
            this.okButton = new meldanix.views.custom.controls.SmartButton();
            this.bodyLayoutPanel.SuspendLayout();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.AutoSize = true;
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyLayoutPanel.Controls.Add(this.doubleBufferedTableLayoutPanel2, 0, 0);
            this.bodyLayoutPanel.Controls.Add(this.minorTextBox, 0, 2);
            this.bodyLayoutPanel.Controls.Add(this.mainTextLabel, 0, 1);
            this.bodyLayoutPanel.Controls.Add(this.okButton, 0, 3);
            this.bodyLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.Padding = new System.Windows.Forms.Padding(10);
            this.bodyLayoutPanel.RowCount = 4;
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayoutPanel.Size = new System.Drawing.Size(400, 299);
            this.bodyLayoutPanel.TabIndex = 6;
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.AutoSize = true;
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.headerLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.logoPictureBox, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.subHeaderLabel, 1, 1);
            this.doubleBufferedTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(13, 13);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 2;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(374, 70);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 7;
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLabel.ApplyDialogStyle = true;
            this.headerLabel.AutoSizeVertical = true;
            this.headerLabel.Location = new System.Drawing.Point(73, 3);
            this.headerLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(298, 13);
            this.headerLabel.TabIndex = 8;
            this.headerLabel.Text = "headerLabel";
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new System.Drawing.Point(3, 3);
            this.logoPictureBox.Name = "logoPictureBox";
            this.doubleBufferedTableLayoutPanel2.SetRowSpan(this.logoPictureBox, 2);
            this.logoPictureBox.Size = new System.Drawing.Size(64, 64);
            this.logoPictureBox.TabIndex = 0;
            this.logoPictureBox.TabStop = false;
            // 
            // subHeaderLabel
            // 
            this.subHeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subHeaderLabel.ApplyDialogStyle = true;
            this.subHeaderLabel.AutoSizeVertical = true;
            this.subHeaderLabel.Location = new System.Drawing.Point(73, 22);
            this.subHeaderLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.subHeaderLabel.Name = "subHeaderLabel";
            this.subHeaderLabel.Size = new System.Drawing.Size(298, 13);
            this.subHeaderLabel.TabIndex = 9;
            this.subHeaderLabel.Text = "subHeaderLabel";
            // 
            // minorTextBox
            // 
            this.minorTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.minorTextBox.Location = new System.Drawing.Point(13, 108);
            this.minorTextBox.Multiline = true;
            this.minorTextBox.Name = "minorTextBox";
            this.minorTextBox.ReadOnly = true;
            this.minorTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.minorTextBox.Size = new System.Drawing.Size(374, 140);
            this.minorTextBox.TabIndex = 5;
            this.minorTextBox.Text = "minorTextBox";
            // 
            // mainTextLabel
            // 
            this.mainTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTextLabel.ApplyDialogStyle = true;
            this.mainTextLabel.AutoSizeVertical = true;
            this.mainTextLabel.Location = new System.Drawing.Point(13, 89);
            this.mainTextLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.mainTextLabel.Name = "mainTextLabel";
            this.mainTextLabel.Size = new System.Drawing.Size(374, 13);
            this.mainTextLabel.TabIndex = 6;
            this.mainTextLabel.Text = "mainTextLabel";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.ApplyDialogStyle = true;
            this.okButton.Location = new System.Drawing.Point(312, 254);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.ToolTipText = "";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // AboutDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(400, 299);
            this.Controls.Add(this.bodyLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "AboutDialog";
            this.Load += new System.EventHandler(this.AboutDialog_Load);
            this.bodyLayoutPanel.ResumeLayout(false);
            this.bodyLayoutPanel.PerformLayout();
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
