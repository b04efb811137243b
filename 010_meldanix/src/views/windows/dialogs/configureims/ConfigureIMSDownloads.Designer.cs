namespace meldanix.views.windows.dialogs.configureims
{
    partial class ConfigureIMSDownloads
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
            this.configIMSDownloadPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.tlpIMSConfig = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.title = new meldanix.views.custom.controls.SmartLabel();
            this.ccPanelIMSConfig = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.toolbarMsg = new meldanix.views.custom.controls.SmartLabel();
            this.rbtnNone = new meldanix.views.custom.controls.SmartRadioButton();
            this.rbtnAllNotifications = new meldanix.views.custom.controls.SmartRadioButton();
            this.askQuestion = new meldanix.views.custom.controls.SmartLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.configIMSDownloadPanel.SuspendLayout();
            this.tlpIMSConfig.SuspendLayout();
            this.ccPanelIMSConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // configIMSDownloadPanel
            // 
            this.configIMSDownloadPanel.AutoSize = true;
            this.configIMSDownloadPanel.BackColor = System.Drawing.Color.Black;
            this.configIMSDownloadPanel.Controls.Add(this.tlpIMSConfig);
            this.configIMSDownloadPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configIMSDownloadPanel.Location = new System.Drawing.Point(1, 1);
            this.configIMSDownloadPanel.Name = "configIMSDownloadPanel";
            this.configIMSDownloadPanel.Size = new System.Drawing.Size(616, 233);
            this.configIMSDownloadPanel.TabIndex = 0;
            this.configIMSDownloadPanel.ThisThumbScroll = true;
            // 
            // tlpIMSConfig
            // 
            this.tlpIMSConfig.AutoSize = true;
            this.tlpIMSConfig.ColumnCount = 1;
            this.tlpIMSConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpIMSConfig.Controls.Add(this.title, 0, 0);
            this.tlpIMSConfig.Controls.Add(this.ccPanelIMSConfig, 0, 1);
            this.tlpIMSConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpIMSConfig.Location = new System.Drawing.Point(0, 0);
            this.tlpIMSConfig.Name = "tlpIMSConfig";
            this.tlpIMSConfig.RowCount = 2;
            this.tlpIMSConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpIMSConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpIMSConfig.Size = new System.Drawing.Size(616, 233);
            this.tlpIMSConfig.TabIndex = 3;
            // 
            // title
            // 
            this.title.ApplyDialogStyle = true;
            this.title.AutoSize = true;
            this.title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.title.ForeColor = System.Drawing.Color.White;
            this.title.HighContrastAccessible = false;
            this.title.Location = new System.Drawing.Point(10, 10);
            this.title.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(606, 20);
            this.title.SmartColor = System.Drawing.Color.White;
            this.title.TabIndex = 0;
            this.title.Text = "title";
            this.title.UseMnemonic = false;
            // 
            // ccPanelIMSConfig
            // 
            this.ccPanelIMSConfig.AutoSize = true;
            this.ccPanelIMSConfig.BorderColor = System.Drawing.Color.White;
            this.ccPanelIMSConfig.BrushType = meldanix.views.custom.controls.CurvedContainerPanel.BRUSH_TYPE.GRADIENT_BRUSH;
            this.ccPanelIMSConfig.Controls.Add(this.toolbarMsg);
            this.ccPanelIMSConfig.Controls.Add(this.rbtnNone);
            this.ccPanelIMSConfig.Controls.Add(this.rbtnAllNotifications);
            this.ccPanelIMSConfig.Controls.Add(this.askQuestion);
            this.ccPanelIMSConfig.Controls.Add(this.btnOk);
            this.ccPanelIMSConfig.CustomBrush = null;
            this.ccPanelIMSConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ccPanelIMSConfig.GradientAngle = 90;
            this.ccPanelIMSConfig.GradientBackgroundColorEnd = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
            this.ccPanelIMSConfig.GradientBackgroundColorStart = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ccPanelIMSConfig.Location = new System.Drawing.Point(10, 40);
            this.ccPanelIMSConfig.Margin = new System.Windows.Forms.Padding(10);
            this.ccPanelIMSConfig.Name = "ccPanelIMSConfig";
            this.ccPanelIMSConfig.Size = new System.Drawing.Size(596, 183);
            this.ccPanelIMSConfig.TabIndex = 1;
            this.ccPanelIMSConfig.ThisThumbScroll = true;
            // 
            // toolbarMsg
            // 
            this.toolbarMsg.ApplyDialogStyle = true;
            this.toolbarMsg.AutoSize = true;
            this.toolbarMsg.BackColor = System.Drawing.Color.Transparent;
            this.toolbarMsg.HighContrastAccessible = false;
            this.toolbarMsg.Location = new System.Drawing.Point(24, 21);
            this.toolbarMsg.Name = "toolbarMsg";
            this.toolbarMsg.Size = new System.Drawing.Size(34, 17);
            this.toolbarMsg.SmartColor = System.Drawing.Color.Empty;
            this.toolbarMsg.TabIndex = 6;
            this.toolbarMsg.Text = "msg";
            this.toolbarMsg.UseMnemonic = false;
            // 
            // rbtnNone
            // 
            this.rbtnNone.AutoSize = true;
            this.rbtnNone.BackColor = System.Drawing.Color.Transparent;
            this.rbtnNone.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.rbtnNone.Location = new System.Drawing.Point(53, 113);
            this.rbtnNone.Name = "rbtnNone";
            this.rbtnNone.Oversized = false;
            this.rbtnNone.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rbtnNone.Size = new System.Drawing.Size(68, 21);
            this.rbtnNone.TabIndex = 5;
            this.rbtnNone.TabStop = true;
            this.rbtnNone.Text = "none";
            this.rbtnNone.UseVisualStyleBackColor = true;
            // 
            // rbtnAllNotifications
            // 
            this.rbtnAllNotifications.AutoSize = true;
            this.rbtnAllNotifications.BackColor = System.Drawing.Color.Transparent;
            this.rbtnAllNotifications.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.rbtnAllNotifications.Location = new System.Drawing.Point(53, 86);
            this.rbtnAllNotifications.Name = "rbtnAllNotifications";
            this.rbtnAllNotifications.Oversized = false;
            this.rbtnAllNotifications.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rbtnAllNotifications.Size = new System.Drawing.Size(50, 21);
            this.rbtnAllNotifications.TabIndex = 4;
            this.rbtnAllNotifications.TabStop = true;
            this.rbtnAllNotifications.Text = "all";
            this.rbtnAllNotifications.UseVisualStyleBackColor = true;
            // 
            // askQuestion
            // 
            this.askQuestion.ApplyDialogStyle = true;
            this.askQuestion.AutoSize = true;
            this.askQuestion.BackColor = System.Drawing.Color.Transparent;
            this.askQuestion.HighContrastAccessible = false;
            this.askQuestion.Location = new System.Drawing.Point(24, 56);
            this.askQuestion.Name = "askQuestion";
            this.askQuestion.Size = new System.Drawing.Size(62, 17);
            this.askQuestion.SmartColor = System.Drawing.Color.Empty;
            this.askQuestion.TabIndex = 3;
            this.askQuestion.Text = "question";
            this.askQuestion.UseMnemonic = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSize = true;
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnOk.Location = new System.Drawing.Point(507, 150);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "ok";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // ConfigureIMSDownloads
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Blue;
            this.ClientSize = new System.Drawing.Size(618, 235);
            this.Controls.Add(this.configIMSDownloadPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ConfigureIMSDownloads";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Text = "ConfigureIMSDownloads";
            this.configIMSDownloadPanel.ResumeLayout(false);
            this.configIMSDownloadPanel.PerformLayout();
            this.tlpIMSConfig.ResumeLayout(false);
            this.tlpIMSConfig.PerformLayout();
            this.ccPanelIMSConfig.ResumeLayout(false);
            this.ccPanelIMSConfig.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private custom.controls.DoubleBufferedPanel configIMSDownloadPanel;
        private custom.controls.SmartLabel title;
        private System.Windows.Forms.Button btnOk;
        private custom.controls.DoubleBufferedTableLayoutPanel tlpIMSConfig;
        private custom.controls.CurvedContainerPanel ccPanelIMSConfig;
        private custom.controls.SmartRadioButton rbtnNone;
        private custom.controls.SmartRadioButton rbtnAllNotifications;
        private custom.controls.SmartLabel askQuestion;
        private custom.controls.SmartLabel toolbarMsg;
    }
}
