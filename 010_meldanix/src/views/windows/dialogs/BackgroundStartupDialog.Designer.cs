using System.ComponentModel;
using System.Windows.Forms;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities.DialogStyle;

namespace meldanix.views.windows.dialogs {
    public partial class BackgroundStartupDialog {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackgroundStartupDialog));
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.delayButton = new SmartButton();
            this.settingsButton = new SmartButton();
            this.cancelButton = new SmartButton();
            this.countdownLabel = new SmartLabel();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 3;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.delayButton, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.settingsButton, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.cancelButton, 2, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.countdownLabel, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(536, 212);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // delayButton
            // 
            this.delayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.delayButton.ApplyDialogStyle = true;
            this.delayButton.AutoSize = true;
            this.delayButton.Location = new System.Drawing.Point(195, 182);
            this.delayButton.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.delayButton.Name = "delayButton";
            this.delayButton.Size = new System.Drawing.Size(93, 27);
            this.delayButton.TabIndex = 0;
            this.delayButton.Text = "delayButton";
            this.delayButton.ToolTipText = "";
            this.delayButton.UseVisualStyleBackColor = true;
            this.delayButton.Click += new System.EventHandler(this.delayButton_Click);
            // 
            // settingsButton
            // 
            this.settingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsButton.ApplyDialogStyle = true;
            this.settingsButton.AutoSize = true;
            this.settingsButton.Location = new System.Drawing.Point(304, 182);
            this.settingsButton.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(108, 27);
            this.settingsButton.TabIndex = 1;
            this.settingsButton.Text = "settingsButton";
            this.settingsButton.ToolTipText = "";
            this.settingsButton.UseVisualStyleBackColor = true;
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.ApplyDialogStyle = true;
            this.cancelButton.AutoSize = true;
            this.cancelButton.Location = new System.Drawing.Point(428, 182);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 27);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "cancelButton";
            this.cancelButton.ToolTipText = "";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // countdownLabel
            // 
            this.countdownLabel.ApplyDialogStyle = true;
            this.countdownLabel.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.countdownLabel, 3);
            this.countdownLabel.HighContrastAccessible = false;
            this.countdownLabel.Location = new System.Drawing.Point(3, 0);
            this.countdownLabel.Name = "countdownLabel";
            this.countdownLabel.Size = new System.Drawing.Size(111, 17);
            this.countdownLabel.SmartColor = System.Drawing.Color.Empty;
            this.countdownLabel.TabIndex = 3;
            this.countdownLabel.Text = "countdownLabel";
            this.countdownLabel.UseMnemonic = false;
            // 
            // BackgroundStartupDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(560, 236);
            this.ControlBox = false;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BackgroundStartupDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BackgroundStartupDialog";
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartButton cancelButton;
        private SmartButton settingsButton;
        private SmartButton delayButton;
        private SmartLabel countdownLabel;
    }
}
