namespace meldanix.views.windows.about.lttlite
{
    partial class JaldalixLiteAboutDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel contentPanel;
        private System.Windows.Forms.PictureBox toolboxImage;
        private System.Windows.Forms.PictureBox tvtLogo;
        private meldanix.views.custom.controls.SmartLabel versionLabel;
        private meldanix.views.custom.controls.SmartLabel titleLabel;
        private meldanix.views.custom.controls.DoubleBufferedPanel doubleBufferedPanel1;
        private meldanix.views.custom.controls.SmartLabel copyrightTextLabel;
        private meldanix.views.custom.controls.SmartLabel productVersionLabel;
        private meldanix.views.custom.controls.SmartLabel copyrightLabel;
        private System.Windows.Forms.PictureBox evritraLogo;
        private custom.controls.DoubleBufferedPanel doubleBufferedPanel2;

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
            this.toolboxImage = new System.Windows.Forms.PictureBox();
            this.contentPanel = new custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.tvtLogo = new System.Windows.Forms.PictureBox();
            this.versionLabel = new custom.controls.SmartLabel();
            this.titleLabel = new custom.controls.SmartLabel();
            this.doubleBufferedPanel1 = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.doubleBufferedPanel2 = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.copyrightTextLabel = new meldanix.views.custom.controls.SmartLabel();
            this.productVersionLabel = new meldanix.views.custom.controls.SmartLabel();
            this.copyrightLabel = new meldanix.views.custom.controls.SmartLabel();
            this.evritraLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.toolboxImage)).BeginInit();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvtLogo)).BeginInit();
            this.doubleBufferedPanel1.SuspendLayout();
            this.doubleBufferedPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.evritraLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // toolboxImage
            // 
            this.toolboxImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(157)))), ((int)(((byte)(221)))));
            this.toolboxImage.Location = new System.Drawing.Point(225, 1);
            this.toolboxImage.Name = "toolboxImage";
            this.toolboxImage.Size = new System.Drawing.Size(50, 50);
            this.toolboxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.toolboxImage.TabIndex = 1;
            this.toolboxImage.TabStop = false;
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(157)))), ((int)(((byte)(221)))));
            this.contentPanel.ColumnCount = 2;
            this.contentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 86.94267F));
            this.contentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.05732F));
            this.contentPanel.Controls.Add(this.tvtLogo, 0, 1);
            this.contentPanel.Controls.Add(this.versionLabel, 1, 2);
            this.contentPanel.Controls.Add(this.titleLabel, 0, 2);
            this.contentPanel.Controls.Add(this.doubleBufferedPanel1, 0, 3);
            this.contentPanel.Controls.Add(this.productVersionLabel, 0, 4);
            this.contentPanel.Controls.Add(this.copyrightLabel, 0, 5);
            this.contentPanel.Controls.Add(this.evritraLogo, 0, 6);
            this.contentPanel.Location = new System.Drawing.Point(3, 32);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.RowCount = 7;
            this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.contentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.contentPanel.Size = new System.Drawing.Size(314, 385);
            this.contentPanel.TabIndex = 0;
            this.contentPanel.Click += new System.EventHandler(this.contentPanel_Click);
            // 
            // tvtLogo
            // 
            this.tvtLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.contentPanel.SetColumnSpan(this.tvtLogo, 2);
            this.tvtLogo.Location = new System.Drawing.Point(86, 20);
            this.tvtLogo.Margin = new System.Windows.Forms.Padding(0);
            this.tvtLogo.Name = "tvtLogo";
            this.tvtLogo.Size = new System.Drawing.Size(228, 40);
            this.tvtLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.tvtLogo.TabIndex = 0;
            this.tvtLogo.TabStop = false;
            // 
            // versionLabel
            // 
            this.versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.versionLabel.ApplyDialogStyle = true;
            this.versionLabel.AutoSize = true;
            this.versionLabel.ForeColor = System.Drawing.Color.Red;
            this.versionLabel.Location = new System.Drawing.Point(301, 197);
            this.versionLabel.Margin = new System.Windows.Forms.Padding(0);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(13, 13);
            this.versionLabel.TabIndex = 1;
            this.versionLabel.Text = "6";
            this.versionLabel.UseMnemonic = false;
            // 
            // titleLabel
            // 
            this.titleLabel.ApplyDialogStyle = true;
            this.titleLabel.AutoSize = true;
            this.titleLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(5, 187);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(5, 3, 3, 10);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(264, 13);
            this.titleLabel.TabIndex = 2;
            this.titleLabel.Text = "JALDALIX";
            this.titleLabel.UseMnemonic = false;
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.contentPanel.SetColumnSpan(this.doubleBufferedPanel1, 2);
            this.doubleBufferedPanel1.Controls.Add(this.doubleBufferedPanel2);
            this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 210);
            this.doubleBufferedPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(314, 95);
            this.doubleBufferedPanel1.TabIndex = 3;
            this.doubleBufferedPanel1.ThisThumbScroll = true;
            // 
            // doubleBufferedPanel2
            // 
            this.doubleBufferedPanel2.AutoScroll = true;
            this.doubleBufferedPanel2.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferedPanel2.Controls.Add(this.copyrightTextLabel);
            this.doubleBufferedPanel2.Location = new System.Drawing.Point(5, 5);
            this.doubleBufferedPanel2.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.doubleBufferedPanel2.Name = "doubleBufferedPanel2";
            this.doubleBufferedPanel2.Size = new System.Drawing.Size(304, 85);
            this.doubleBufferedPanel2.TabIndex = 1;
            this.doubleBufferedPanel2.ThisThumbScroll = true;
            // 
            // copyrightTextLabel
            // 
            this.copyrightTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.copyrightTextLabel.ApplyDialogStyle = true;
            this.copyrightTextLabel.ForeColor = System.Drawing.Color.White;
            this.copyrightTextLabel.Location = new System.Drawing.Point(0, 0);
            this.copyrightTextLabel.Margin = new System.Windows.Forms.Padding(0);
            this.copyrightTextLabel.Name = "copyrightTextLabel";
            this.copyrightTextLabel.PostResizeParentLayout = true;
            this.copyrightTextLabel.Size = new System.Drawing.Size(304, 13);
            this.copyrightTextLabel.TabIndex = 0;
            this.copyrightTextLabel.Text = "copyright";
            this.copyrightTextLabel.UseMnemonic = false;
            // 
            // productVersionLabel
            // 
            this.productVersionLabel.ApplyDialogStyle = true;
            this.productVersionLabel.AutoSize = true;
            this.contentPanel.SetColumnSpan(this.productVersionLabel, 2);
            this.productVersionLabel.ForeColor = System.Drawing.Color.White;
            this.productVersionLabel.Location = new System.Drawing.Point(5, 308);
            this.productVersionLabel.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.productVersionLabel.Name = "productVersionLabel";
            this.productVersionLabel.Size = new System.Drawing.Size(142, 13);
            this.productVersionLabel.TabIndex = 4;
            this.productVersionLabel.Text = "Product Version 6.0.5392.01";
            this.productVersionLabel.UseMnemonic = false;
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.ApplyDialogStyle = true;
            this.copyrightLabel.AutoSize = true;
            this.contentPanel.SetColumnSpan(this.copyrightLabel, 2);
            this.copyrightLabel.ForeColor = System.Drawing.Color.White;
            this.copyrightLabel.Location = new System.Drawing.Point(5, 327);
            this.copyrightLabel.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(181, 13);
            this.copyrightLabel.TabIndex = 5;
            this.copyrightLabel.Text = "Copyright 1993-2009 PelviMex, Inc.";
            this.copyrightLabel.UseMnemonic = false;
            // 
            // evritraLogo
            // 
            this.evritraLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.contentPanel.SetColumnSpan(this.evritraLogo, 2);
            this.evritraLogo.Location = new System.Drawing.Point(224, 348);
            this.evritraLogo.Margin = new System.Windows.Forms.Padding(0, 5, 5, 15);
            this.evritraLogo.Name = "evritraLogo";
            this.evritraLogo.Size = new System.Drawing.Size(85, 22);
            this.evritraLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.evritraLogo.TabIndex = 6;
            this.evritraLogo.TabStop = false;
            // 
            // JaldalixLiteAboutDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(157)))), ((int)(((byte)(221)))));
            this.ClientSize = new System.Drawing.Size(320, 420);
            this.Controls.Add(this.toolboxImage);
            this.Controls.Add(this.contentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "JaldalixLiteAboutDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "JaldalixLiteAboutDialog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.JaldalixLiteAboutDialog_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.toolboxImage)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvtLogo)).EndInit();
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.doubleBufferedPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.evritraLogo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
