namespace meldanix.views.footers.systemtools
{
    partial class SystemToolsFooter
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bodyPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.helpLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.settingsLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.logoImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.logoLabel = new meldanix.views.custom.controls.SmartLabel();
            this.bodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyPanel
            // 
            this.bodyPanel.ColumnCount = 4;
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyPanel.Controls.Add(this.helpLink, 1, 0);
            this.bodyPanel.Controls.Add(this.settingsLink, 0, 0);
            this.bodyPanel.Controls.Add(this.logoImage, 3, 0);
            this.bodyPanel.Controls.Add(this.logoLabel, 2, 0);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.RowCount = 1;
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.Size = new System.Drawing.Size(699, 32);
            this.bodyPanel.TabIndex = 2;
            // 
            // helpLink
            // 
            this.helpLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.helpLink.ApplyDialogStyle = true;
            this.helpLink.AutoSize = true;
            this.helpLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.helpLink.Location = new System.Drawing.Point(72, 9);
            this.helpLink.Name = "helpLink";
            this.helpLink.Size = new System.Drawing.Size(47, 13);
            this.helpLink.TabIndex = 1;
            this.helpLink.TabStop = true;
            this.helpLink.Text = "helpLink";
            // 
            // settingsLink
            // 
            this.settingsLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.settingsLink.ApplyDialogStyle = true;
            this.settingsLink.AutoSize = true;
            this.settingsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.settingsLink.Location = new System.Drawing.Point(3, 9);
            this.settingsLink.Name = "settingsLink";
            this.settingsLink.Size = new System.Drawing.Size(63, 13);
            this.settingsLink.TabIndex = 0;
            this.settingsLink.TabStop = true;
            this.settingsLink.Text = "settingsLink";
            this.settingsLink.TitleStyle = true;
            // 
            // logoImage
            // 
            this.logoImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.logoImage.AnimationInterval = 25;
            this.logoImage.BackColor = System.Drawing.Color.Transparent;
            this.logoImage.CurrentStep = 0;
            this.logoImage.Image = null;
            this.logoImage.Location = new System.Drawing.Point(680, 8);
            this.logoImage.Name = "logoImage";
            this.logoImage.PercentageFinal = 100D;
            this.logoImage.PercentageInitial = 80D;
            this.logoImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.logoImage.Size = new System.Drawing.Size(16, 16);
            this.logoImage.TabIndex = 0;
            this.logoImage.TabStop = false;
            this.logoImage.Text = "dynamicPictureBox1";
            this.logoImage.TimeToFinishAnimation = 0.2D;
            this.logoImage.ToolTipText = "";
            // 
            // logoLabel
            // 
            this.logoLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.logoLabel.ApplyDialogStyle = true;
            this.logoLabel.AutoSize = true;
            this.logoLabel.Location = new System.Drawing.Point(621, 9);
            this.logoLabel.Name = "logoLabel";
            this.logoLabel.Size = new System.Drawing.Size(53, 13);
            this.logoLabel.TabIndex = 0;
            this.logoLabel.Text = "logoLabel";
            // 
            // SystemToolsFooter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bodyPanel);
            this.Name = "SystemToolsFooter";
            this.Size = new System.Drawing.Size(699, 32);
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private meldanix.views.custom.controls.DynamicPictureBox logoImage;
        private meldanix.views.custom.controls.SmartLabel logoLabel;
        private meldanix.views.custom.controls.SmartLinkLabel helpLink;
        private meldanix.views.custom.controls.SmartLinkLabel settingsLink;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyPanel;

        #endregion
    }
}
