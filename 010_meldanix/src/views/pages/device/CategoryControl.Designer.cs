using meldanix.views.pages.device;

namespace meldanix.views.pages.device
{
    partial class CategoryControl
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
            this.tableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.deviceType = new meldanix.views.custom.controls.SmartLabel();
            this.runTestLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.deviceInformationLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.categoryImage = new meldanix.views.custom.controls.DynamicPictureBox();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.deviceType, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.runTestLink, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.deviceInformationLink, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.categoryImage, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(131, 119);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // deviceType
            // 
            this.deviceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceType.ApplyDialogStyle = true;
            this.deviceType.AutoSizeVertical = true;
            this.deviceType.Location = new System.Drawing.Point(3, 102);
            this.deviceType.Name = "deviceType";
            this.deviceType.Size = new System.Drawing.Size(125, 17);
            this.deviceType.TabIndex = 1;
            this.deviceType.Text = "deviceType";
            this.deviceType.ToolTipText = "";
            // 
            // runTestLink
            // 
            this.runTestLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.runTestLink.ApplyDialogStyle = true;
            this.runTestLink.AutoSizeVertical = true;
            this.runTestLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(149)))), ((int)(((byte)(144)))));
            this.runTestLink.ForeColor = System.Drawing.SystemColors.ControlText;
            this.runTestLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.runTestLink.Location = new System.Drawing.Point(3, 70);
            this.runTestLink.Name = "runTestLink";
            this.runTestLink.Size = new System.Drawing.Size(125, 16);
            this.runTestLink.TabIndex = 3;
            this.runTestLink.TabStop = true;
            this.runTestLink.Text = "runTestLink";
            this.runTestLink.MouseLeave += DeviceControl_MouseLeave;
            this.runTestLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.runTestLink_LinkClicked);
            this.runTestLink.MouseEnter += DeviceControl_MouseEnter;
            // 
            // deviceInformationLink
            // 
            this.deviceInformationLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceInformationLink.ApplyDialogStyle = true;
            this.deviceInformationLink.AutoSizeVertical = true;
            this.deviceInformationLink.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(149)))), ((int)(((byte)(144)))));
            this.deviceInformationLink.ForeColor = System.Drawing.SystemColors.ControlText;
            this.deviceInformationLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.deviceInformationLink.Location = new System.Drawing.Point(3, 86);
            this.deviceInformationLink.Name = "deviceInformationLink";
            this.deviceInformationLink.Size = new System.Drawing.Size(125, 16);
            this.deviceInformationLink.TabIndex = 4;
            this.deviceInformationLink.TabStop = true;
            this.deviceInformationLink.Text = "deviceInfoLink";
            this.deviceInformationLink.MouseLeave += DeviceControl_MouseLeave;
            this.deviceInformationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deviceInformationLink_LinkClicked);
            this.deviceInformationLink.MouseEnter += DeviceControl_MouseEnter;
            // 
            // categoryImage
            // 
            this.categoryImage.AnimationInterval = 25;
            this.categoryImage.BackColor = System.Drawing.Color.Transparent;
            this.categoryImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.categoryImage.Image = null;
            this.categoryImage.Location = new System.Drawing.Point(3, 3);
            this.categoryImage.Name = "categoryImage";
            this.categoryImage.PercentageFinal = 100D;
            this.categoryImage.PercentageInitial = 80D;
            this.categoryImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_LEFT;
            this.categoryImage.Size = new System.Drawing.Size(64, 64);
            this.categoryImage.TabIndex = 5;
            this.categoryImage.Text = "dynamicPictureBox1";
            this.categoryImage.TimeToFinishAnimation = 0.2D;
            this.categoryImage.ToolTipText = "";
            this.categoryImage.MouseLeave += DeviceControl_MouseLeave;
            this.categoryImage.Click += new System.EventHandler(this.categoryImage_Click);
            this.categoryImage.MouseEnter += DeviceControl_MouseEnter;
            // 
            // CategoryControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "CategoryControl";
            this.Size = new System.Drawing.Size(131, 119);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private asapi.CategoryNode categoryNode = null;

        string IDevicePageControl.Name
        {
            get { return Name; }
        }

        private meldanix.views.custom.controls.SmartLabel deviceType;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tableLayoutPanel2;
        private meldanix.views.custom.controls.SmartLinkLabel runTestLink;
        private meldanix.views.custom.controls.SmartLinkLabel deviceInformationLink;
        private meldanix.views.custom.controls.DynamicPictureBox categoryImage;
    }
}
