using System;
namespace meldanix.views.pages.sysinfo
{
    partial class SystemInformationPage
    {

		private System.ComponentModel.IContainer components;
        private views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel2;
		private views.custom.controls.SmartButton saveButton;
		private System.Windows.Forms.PictureBox sysInfoPicture;
		private views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel3;
		private views.custom.controls.SmartLabel titleLabel;
		private views.custom.controls.SmartLabel titleLegendLabel;
		private views.custom.controls.SmartButton printButton;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
		private views.custom.controls.SmartLinkLabel feedbackLink;
		private views.custom.controls.DynamicPictureBox feedbackLinkImage;
        private views.custom.controls.DoubleBufferedFlowLayoutPanel radioViewButtonsPanel;
        private System.Windows.Forms.RadioButton basicViewRadioButton;
        private System.Windows.Forms.RadioButton advancedViewRadioButton;
		private views.custom.controls.SmartLinkLabel headerFeedabackLink;
		private views.custom.controls.DynamicPictureBox headerFeedbackLinkImage;
		private views.custom.controls.SmartButton backButton;
		private views.custom.controls.SmartButton expandButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
			this.tableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.tableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.headerFeedbackLinkImage = new meldanix.views.custom.controls.DynamicPictureBox();
			this.headerFeedabackLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.saveButton = new meldanix.views.custom.controls.SmartButton();
			this.sysInfoPicture = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanel3 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.titleLabel = new meldanix.views.custom.controls.SmartLabel();
			this.titleLegendLabel = new meldanix.views.custom.controls.SmartLabel();
			this.printButton = new meldanix.views.custom.controls.SmartButton();
			this.backButton = new meldanix.views.custom.controls.SmartButton();
			this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.feedbackLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.feedbackLinkImage = new meldanix.views.custom.controls.DynamicPictureBox();
			this.radioViewButtonsPanel = new meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel(this.components);
			this.basicViewRadioButton = new System.Windows.Forms.RadioButton();
			this.advancedViewRadioButton = new System.Windows.Forms.RadioButton();
            this.expandButton = new meldanix.views.custom.controls.SmartButton();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sysInfoPicture)).BeginInit();
			this.tableLayoutPanel3.SuspendLayout();
			this.doubleBufferedTableLayoutPanel1.SuspendLayout();
			this.radioViewButtonsPanel.SuspendLayout();
			this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel1, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.radioViewButtonsPanel, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(682, 592);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 8;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.headerFeedbackLinkImage, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.headerFeedabackLink, 4, 0);
			this.tableLayoutPanel2.Controls.Add(this.saveButton, 7, 0);
			this.tableLayoutPanel2.Controls.Add(this.sysInfoPicture, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.printButton, 6, 0);
			this.tableLayoutPanel2.Controls.Add(this.backButton, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.expandButton, 5, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(676, 54);
			this.tableLayoutPanel2.TabIndex = 0;
            // 
            // headerFeedbackLinkImage
            // 
			this.headerFeedbackLinkImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.headerFeedbackLinkImage.AnimationInterval = 25;
			this.headerFeedbackLinkImage.BackColor = System.Drawing.Color.Transparent;
			this.headerFeedbackLinkImage.CurrentStep = 0;
			this.headerFeedbackLinkImage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.headerFeedbackLinkImage.Image = null;
			this.headerFeedbackLinkImage.Location = new System.Drawing.Point(235, 11);
			this.headerFeedbackLinkImage.Margin = new System.Windows.Forms.Padding(0);
			this.headerFeedbackLinkImage.Name = "headerFeedbackLinkImage";
			this.headerFeedbackLinkImage.PercentageFinal = 100D;
			this.headerFeedbackLinkImage.PercentageInitial = 80D;
			this.headerFeedbackLinkImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
			this.headerFeedbackLinkImage.Size = new System.Drawing.Size(32, 32);
			this.headerFeedbackLinkImage.TabIndex = 5;
			this.headerFeedbackLinkImage.TabStop = false;
			this.headerFeedbackLinkImage.Text = "dynamicPictureBox1";
			this.headerFeedbackLinkImage.TimeToFinishAnimation = 0.2D;
			this.headerFeedbackLinkImage.ToolTipText = "";
            // 
            // headerFeedabackLink
            // 
			this.headerFeedabackLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.headerFeedabackLink.ApplyDialogStyle = true;
			this.headerFeedabackLink.AutoSize = true;
			this.headerFeedabackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.headerFeedabackLink.Location = new System.Drawing.Point(270, 20);
			this.headerFeedabackLink.Margin = new System.Windows.Forms.Padding(3, 0, 80, 0);
			this.headerFeedabackLink.Name = "headerFeedabackLink";
			this.headerFeedabackLink.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.headerFeedabackLink.Size = new System.Drawing.Size(89, 13);
			this.headerFeedabackLink.TabIndex = 4;
			this.headerFeedabackLink.TabStop = true;
			this.headerFeedabackLink.Text = "smartLinkLabel1";
            // 
            // saveButton
            // 
			this.saveButton.ApplyDialogStyle = true;
			this.saveButton.AutoSize = true;
			this.saveButton.Location = new System.Drawing.Point(603, 3);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(70, 23);
			this.saveButton.TabIndex = 0;
			this.saveButton.Text = "saveButton";
			this.saveButton.ToolTipText = "";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // sysInfoPicture
            // 
			this.sysInfoPicture.Location = new System.Drawing.Point(84, 3);
			this.sysInfoPicture.Name = "sysInfoPicture";
			this.sysInfoPicture.Size = new System.Drawing.Size(48, 48);
			this.sysInfoPicture.TabIndex = 1;
			this.sysInfoPicture.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.titleLabel, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.titleLegendLabel, 0, 1);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(138, 3);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.Size = new System.Drawing.Size(91, 48);
			this.tableLayoutPanel3.TabIndex = 2;
            // 
            // titleLabel
            // 
			this.titleLabel.ApplyDialogStyle = true;
			this.titleLabel.AutoSize = true;
			this.titleLabel.Location = new System.Drawing.Point(3, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(49, 13);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "titleLabel";
			this.titleLabel.UseMnemonic = false;
            // 
            // titleLegendLabel
            // 
			this.titleLegendLabel.ApplyDialogStyle = true;
			this.titleLegendLabel.AutoSize = true;
			this.titleLegendLabel.Location = new System.Drawing.Point(3, 13);
			this.titleLegendLabel.Name = "titleLegendLabel";
			this.titleLegendLabel.Size = new System.Drawing.Size(85, 13);
			this.titleLegendLabel.TabIndex = 1;
			this.titleLegendLabel.Text = "titleLegendLabel";
			this.titleLegendLabel.UseMnemonic = false;
            // 
            // printButton
            // 
			this.printButton.ApplyDialogStyle = true;
			this.printButton.AutoSize = true;
			this.printButton.Location = new System.Drawing.Point(523, 3);
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(74, 23);
			this.printButton.TabIndex = 3;
			this.printButton.Text = "printButton";
			this.printButton.ToolTipText = "";
			this.printButton.UseVisualStyleBackColor = true;
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // backButton
            // 
			this.backButton.ApplyDialogStyle = true;
			this.backButton.AutoSize = true;
			this.backButton.Location = new System.Drawing.Point(3, 3);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 23);
			this.backButton.TabIndex = 6;
			this.backButton.Text = "Back";
			this.backButton.ToolTipText = "";
			this.backButton.UseVisualStyleBackColor = true;
			this.backButton.Visible = false;
            // 
            // doubleBufferedTableLayoutPanel1
            // 
			this.doubleBufferedTableLayoutPanel1.AutoSize = true;
			this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.feedbackLink, 1, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.feedbackLinkImage, 0, 0);
			this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(3, 551);
			this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
			this.doubleBufferedTableLayoutPanel1.RowCount = 1;
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(676, 38);
			this.doubleBufferedTableLayoutPanel1.TabIndex = 2;
            // 
            // feedbackLink
            // 
			this.feedbackLink.Action = null;
			this.feedbackLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.feedbackLink.ApplyDialogStyle = true;
			this.feedbackLink.AutoSize = true;
			this.feedbackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.feedbackLink.Location = new System.Drawing.Point(596, 12);
			this.feedbackLink.Name = "feedbackLink";
			this.feedbackLink.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.feedbackLink.Size = new System.Drawing.Size(77, 13);
			this.feedbackLink.TabIndex = 3;
			this.feedbackLink.TabStop = true;
			this.feedbackLink.Text = "feedbackLink";
			this.feedbackLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.feedbackLink_LinkClicked);
            // 
            // feedbackLinkImage
            // 
			this.feedbackLinkImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.feedbackLinkImage.AnimationInterval = 25;
			this.feedbackLinkImage.BackColor = System.Drawing.Color.Transparent;
			this.feedbackLinkImage.CurrentStep = 0;
			this.feedbackLinkImage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.feedbackLinkImage.Image = null;
			this.feedbackLinkImage.Location = new System.Drawing.Point(558, 3);
			this.feedbackLinkImage.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
			this.feedbackLinkImage.Name = "feedbackLinkImage";
			this.feedbackLinkImage.PercentageFinal = 100D;
			this.feedbackLinkImage.PercentageInitial = 80D;
			this.feedbackLinkImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
			this.feedbackLinkImage.Size = new System.Drawing.Size(32, 32);
			this.feedbackLinkImage.TabIndex = 4;
			this.feedbackLinkImage.TabStop = false;
			this.feedbackLinkImage.Text = "dynamicPictureBox1";
			this.feedbackLinkImage.TimeToFinishAnimation = 0.2D;
			this.feedbackLinkImage.ToolTipText = "";
			this.feedbackLinkImage.Click += new System.EventHandler(this.feedbackLinkImage_Click);
            // 
            // radioViewButtonsPanel
            // 
			this.radioViewButtonsPanel.AutoSize = true;
			this.radioViewButtonsPanel.Controls.Add(this.basicViewRadioButton);
			this.radioViewButtonsPanel.Controls.Add(this.advancedViewRadioButton);
			this.radioViewButtonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radioViewButtonsPanel.Location = new System.Drawing.Point(3, 63);
			this.radioViewButtonsPanel.Name = "radioViewButtonsPanel";
			this.radioViewButtonsPanel.Size = new System.Drawing.Size(676, 23);
			this.radioViewButtonsPanel.TabIndex = 3;
            // 
            // basicViewRadioButton
            // 
			this.basicViewRadioButton.AutoSize = true;
			this.basicViewRadioButton.Location = new System.Drawing.Point(3, 3);
			this.basicViewRadioButton.Name = "basicViewRadioButton";
			this.basicViewRadioButton.Size = new System.Drawing.Size(132, 17);
			this.basicViewRadioButton.TabIndex = 0;
			this.basicViewRadioButton.TabStop = true;
			this.basicViewRadioButton.Text = "basicViewRadioButton";
			this.basicViewRadioButton.UseVisualStyleBackColor = true;
			this.basicViewRadioButton.CheckedChanged += new System.EventHandler(this.basicViewRadioButton_CheckedChanged);
            // 
            // advancedViewRadioButton
            // 
			this.advancedViewRadioButton.AutoSize = true;
			this.advancedViewRadioButton.Location = new System.Drawing.Point(141, 3);
			this.advancedViewRadioButton.Name = "advancedViewRadioButton";
			this.advancedViewRadioButton.Size = new System.Drawing.Size(155, 17);
			this.advancedViewRadioButton.TabIndex = 1;
			this.advancedViewRadioButton.TabStop = true;
			this.advancedViewRadioButton.Text = "advancedViewRadioButton";
			this.advancedViewRadioButton.UseVisualStyleBackColor = true;
            // 
            // expandButton
            // 
			this.expandButton.ApplyDialogStyle = true;
			this.expandButton.AutoSize = true;
			this.expandButton.Location = new System.Drawing.Point(442, 3);
			this.expandButton.Name = "expandButton";
			this.expandButton.Size = new System.Drawing.Size(75, 23);
			this.expandButton.TabIndex = 7;
			this.expandButton.Text = "expandButton";
			this.expandButton.ToolTipText = "";
			this.expandButton.UseVisualStyleBackColor = true;
			this.expandButton.Visible = false;
            // 
            // SystemInformationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "SystemInformationPage";
			this.Size = new System.Drawing.Size(682, 592);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sysInfoPicture)).EndInit();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
			this.doubleBufferedTableLayoutPanel1.PerformLayout();
			this.radioViewButtonsPanel.ResumeLayout(false);
			this.radioViewButtonsPanel.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

    }
}
