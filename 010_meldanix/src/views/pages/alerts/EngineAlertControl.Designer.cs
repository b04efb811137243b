namespace meldanix.views.pages.alerts {
    partial class EngineAlertControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.tableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.alertHeader = new meldanix.views.custom.controls.SmartLabel();
            this.alertIcon = new System.Windows.Forms.PictureBox();
            this.deviceInformationLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.alertMessage = new meldanix.views.custom.controls.SmartLabel();
            this.deviceInformationIcon = new meldanix.views.custom.controls.DynamicPictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.alertMessage, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(445, 115);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.alertHeader, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.alertIcon, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.deviceInformationLink, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.deviceInformationIcon, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(439, 54);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // alertHeader
            // 
            this.alertHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.alertHeader.ApplyDialogStyle = true;
            this.alertHeader.AutoSizeVertical = true;
            this.tableLayoutPanel2.SetColumnSpan(this.alertHeader, 2);
            this.alertHeader.Location = new System.Drawing.Point(57, 9);
            this.alertHeader.Name = "alertHeader";
            this.alertHeader.Size = new System.Drawing.Size(379, 13);
            this.alertHeader.TabIndex = 1;
            this.alertHeader.Text = "alertHeader";
            // 
            // alertIcon
            // 
            this.alertIcon.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.alertIcon.Location = new System.Drawing.Point(3, 3);
            this.alertIcon.Name = "alertIcon";
            this.tableLayoutPanel2.SetRowSpan(this.alertIcon, 2);
            this.alertIcon.Size = new System.Drawing.Size(48, 48);
            this.alertIcon.TabIndex = 0;
            this.alertIcon.TabStop = false;
            // 
            // deviceInformationLink
            // 
            this.deviceInformationLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceInformationLink.ApplyDialogStyle = true;
            this.deviceInformationLink.AutoSizeVertical = true;
            this.deviceInformationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.deviceInformationLink.Location = new System.Drawing.Point(79, 36);
            this.deviceInformationLink.Name = "deviceInformationLink";
            this.deviceInformationLink.Size = new System.Drawing.Size(357, 13);
            this.deviceInformationLink.TabIndex = 2;
            this.deviceInformationLink.TabStop = true;
            this.deviceInformationLink.Text = "deviceInformationLink";
            this.deviceInformationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deviceInformationLink_LinkClicked);
            // 
            // alertMessage
            // 
            this.alertMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.alertMessage.ApplyDialogStyle = true;
            this.alertMessage.AutoSizeVertical = true;
            this.alertMessage.Location = new System.Drawing.Point(3, 63);
            this.alertMessage.Margin = new System.Windows.Forms.Padding(3);
            this.alertMessage.Name = "alertMessage";
            this.alertMessage.Size = new System.Drawing.Size(439, 13);
            this.alertMessage.TabIndex = 1;
            this.alertMessage.Text = "alertMessage";
            // 
            // deviceInformationIcon
            // 
            this.deviceInformationIcon.AnimationInterval = 25;
            this.deviceInformationIcon.BackColor = System.Drawing.Color.Transparent;
            this.deviceInformationIcon.CurrentStep = 0;
            this.deviceInformationIcon.Image = null;
            this.deviceInformationIcon.Location = new System.Drawing.Point(57, 35);
            this.deviceInformationIcon.Name = "deviceInformationIcon";
            this.deviceInformationIcon.PercentageFinal = 100;
            this.deviceInformationIcon.PercentageInitial = 80;
            this.deviceInformationIcon.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.deviceInformationIcon.Size = new System.Drawing.Size(16, 16);
            this.deviceInformationIcon.TabIndex = 3;
            this.deviceInformationIcon.Text = "dynamicPictureBox1";
            this.deviceInformationIcon.TimeToFinishAnimation = 0.2;
            this.deviceInformationIcon.ToolTipText = "";
            // 
            // EngineAlertControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EngineAlertControl";
            this.Size = new System.Drawing.Size(445, 115);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alertIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel1;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel2;
        private meldanix.views.custom.controls.SmartLabel alertHeader;
        private System.Windows.Forms.PictureBox alertIcon;
        private meldanix.views.custom.controls.SmartLabel alertMessage;
        private meldanix.views.custom.controls.SmartLinkLabel deviceInformationLink;
        private meldanix.views.custom.controls.DynamicPictureBox deviceInformationIcon;
    }
}
