namespace meldanix.views.windows.dialogs.veldarex
{
    partial class AlertsDialog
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
            this.doNotShowCheckbox = new meldanix.views.custom.controls.SmartCheckBox();
            this.cancelButton = new meldanix.views.custom.controls.SmartButton();
            this.viewAlertsButton = new meldanix.views.custom.controls.SmartButton();
            this.messageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.dynamicPictureBox1 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 4;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.doNotShowCheckbox, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.cancelButton, 3, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.viewAlertsButton, 2, 1);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.messageLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox1, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(476, 108);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // doNotShowCheckbox
            // 
            this.doNotShowCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.doNotShowCheckbox, 2);
            this.doNotShowCheckbox.Location = new System.Drawing.Point(3, 64);
            this.doNotShowCheckbox.Name = "doNotShowCheckbox";
            this.doNotShowCheckbox.Oversized = false;
            this.doNotShowCheckbox.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.doNotShowCheckbox.Size = new System.Drawing.Size(282, 41);
            this.doNotShowCheckbox.TabIndex = 1;
            this.doNotShowCheckbox.Text = "doNotShowCheckbox";
            this.doNotShowCheckbox.UseVisualStyleBackColor = true;
            this.doNotShowCheckbox.CheckedChanged += new System.EventHandler(this.doNotShowCheckbox_CheckedChanged);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelButton.ApplyDialogStyle = true;
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(393, 82);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "cancelButton";
            this.cancelButton.ToolTipText = "";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // viewAlertsButton
            // 
            this.viewAlertsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.viewAlertsButton.ApplyDialogStyle = true;
            this.viewAlertsButton.AutoSize = true;
            this.viewAlertsButton.Location = new System.Drawing.Point(291, 82);
            this.viewAlertsButton.Name = "viewAlertsButton";
            this.viewAlertsButton.Size = new System.Drawing.Size(96, 23);
            this.viewAlertsButton.TabIndex = 2;
            this.viewAlertsButton.Text = "viewAlertsButton";
            this.viewAlertsButton.ToolTipText = "";
            this.viewAlertsButton.UseVisualStyleBackColor = true;
            this.viewAlertsButton.Click += new System.EventHandler(this.viewAlertsButton_Click);
            // 
            // messageLabel
            // 
            this.messageLabel.ApplyDialogStyle = true;
            this.messageLabel.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.messageLabel, 3);
            this.messageLabel.Location = new System.Drawing.Point(57, 0);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(75, 13);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "messageLabel";
            // 
            // dynamicPictureBox1
            // 
            this.dynamicPictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dynamicPictureBox1.AnimationInterval = 25;
            this.dynamicPictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox1.CurrentStep = 0;
            this.dynamicPictureBox1.Image = null;
            this.dynamicPictureBox1.Location = new System.Drawing.Point(3, 6);
            this.dynamicPictureBox1.Name = "dynamicPictureBox1";
            this.dynamicPictureBox1.PercentageFinal = 100D;
            this.dynamicPictureBox1.PercentageInitial = 80D;
            this.dynamicPictureBox1.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.dynamicPictureBox1.Size = new System.Drawing.Size(48, 48);
            this.dynamicPictureBox1.TabIndex = 4;
            this.dynamicPictureBox1.Text = "dynamicPictureBox1";
            this.dynamicPictureBox1.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox1.ToolTipText = "";
            // 
            // AlertsDialog
            // 
            this.AcceptButton = this.viewAlertsButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(500, 132);
            this.ControlBox = false;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "AlertsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AlertsDialog";
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private custom.controls.SmartLabel messageLabel;
        private custom.controls.SmartCheckBox doNotShowCheckbox;
        private custom.controls.SmartButton viewAlertsButton;
        private custom.controls.SmartButton cancelButton;
        private custom.controls.DynamicPictureBox dynamicPictureBox1;

    }
}
