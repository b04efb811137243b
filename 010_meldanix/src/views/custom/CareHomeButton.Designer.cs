namespace meldanix.views.custom.controls  {
    partial class HomeImageButton {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lowerContainer = new global::meldanix.views.custom.controls.CurvedContainer();
            this.upperContainer = new global::meldanix.views.custom.controls.CurvedContainer();
            this.lowerTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
            this.upperTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
            this.db = new global::meldanix.views.custom.controls.DynamicPictureBox();
            this.buttonMessage = new global::meldanix.views.custom.controls.SmartLabel();
            this.buttonLabel = new global::meldanix.views.custom.controls.SmartLabel();
            this.messagePanel = new global::meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel(components);
            this.buttonLink = new global::meldanix.views.custom.controls.SmartLinkLabel();
            this.SuspendLayout();
            // 
            // lowerContainer
            // 
            this.lowerContainer.AddGloss = true;
            this.lowerContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lowerContainer.AutoSize = true;
            this.lowerContainer.BackColor = System.Drawing.Color.Transparent;
            this.lowerContainer.BorderColor = System.Drawing.Color.Black;
            this.lowerContainer.ContainerType = global::meldanix.views.custom.controls.CurvedContainer.CurvedContainerType.BOTTOM_CURVED;
            this.lowerContainer.Location = new System.Drawing.Point(1, 117);
            this.lowerContainer.Margin = new System.Windows.Forms.Padding(0);
            this.lowerContainer.Name = "lowerContainer";
            this.lowerContainer.NonGradientColor = System.Drawing.Color.Transparent;
            this.lowerContainer.Size = new System.Drawing.Size(248, 32);
            this.lowerContainer.TabIndex = 2;
            this.lowerContainer.Click += new System.EventHandler(this.lowerContainer_Click);
            // 
            // upperContainer
            // 
            this.upperContainer.AddGloss = true;
            this.upperContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.upperContainer.AutoSize = true;
            this.upperContainer.BackColor = System.Drawing.Color.Transparent;
            this.upperContainer.BorderColor = System.Drawing.Color.Black;
            this.upperContainer.ContainerType = global::meldanix.views.custom.controls.CurvedContainer.CurvedContainerType.TOP_CURVED;
            this.upperContainer.Location = new System.Drawing.Point(1, 1);
            this.upperContainer.Margin = new System.Windows.Forms.Padding(0);
            this.upperContainer.Name = "upperContainer";
            this.upperContainer.NonGradientColor = System.Drawing.Color.Transparent;
            this.upperContainer.Size = new System.Drawing.Size(248, 116);
            this.upperContainer.TabIndex = 1;
            this.upperContainer.Click += new System.EventHandler(this.upperContainer_Click);
            // 
            // lowerTable
            // 
            this.lowerTable.AutoSize = true;
            this.lowerTable.BackColor = System.Drawing.Color.Transparent;
            this.lowerTable.ColumnCount = 1;
            this.lowerTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lowerTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lowerTable.Location = new System.Drawing.Point(0, 0);
            this.lowerTable.Margin = new System.Windows.Forms.Padding(0);
            this.lowerTable.Name = "lowerTable";
            this.lowerTable.RowCount = 1;
            this.lowerTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lowerTable.Size = new System.Drawing.Size(200, 100);
            this.lowerTable.TabIndex = 3;
            this.lowerTable.Click += new System.EventHandler(this.lowerTable_Click);
            // 
            // upperTable
            // 
            this.upperTable.AutoSize = true;
            this.upperTable.BackColor = System.Drawing.Color.Transparent;
            this.upperTable.ColumnCount = 1;
            this.upperTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.upperTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.upperTable.Location = new System.Drawing.Point(0, 0);
            this.upperTable.Margin = new System.Windows.Forms.Padding(0);
            this.upperTable.Name = "upperTable";
            this.upperTable.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.upperTable.RowCount = 1;
            this.upperTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.upperTable.Size = new System.Drawing.Size(200, 100);
            this.upperTable.TabIndex = 3;
            this.upperTable.Click += new System.EventHandler(this.upperTable_Click);
            // 
            // db
            // 
            this.db.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.db.AnimationInterval = 25;
            this.db.BackColor = System.Drawing.Color.Transparent;
            this.db.Image = null;
            this.db.Location = new System.Drawing.Point(47, 29);
            this.db.Margin = new System.Windows.Forms.Padding(0);
            this.db.Name = "db";
            this.db.PercentageFinal = 100;
            this.db.PercentageInitial = 80;
            this.db.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.db.Size = new System.Drawing.Size(75, 23);
            this.db.TabIndex = 3;
            this.db.Text = "db";
            this.db.TimeToFinishAnimation = 0.2D;
            this.db.ToolTipText = "";
            this.db.Click += new System.EventHandler(this.db_Click);
            // 
            // buttonMessage
            // 
            this.buttonMessage.Antialiased = true;
            this.buttonMessage.ApplyDialogStyle = true;
            this.buttonMessage.AutoSize = true;
            this.buttonMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonMessage.Location = new System.Drawing.Point(0, 0);
            this.buttonMessage.Margin = new System.Windows.Forms.Padding(0);
            this.buttonMessage.Name = "buttonMessage";
            this.buttonMessage.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.buttonMessage.Size = new System.Drawing.Size(100, 23);
            this.buttonMessage.TabIndex = 3;
            this.buttonMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMessage.ToolTipText = "";
            this.buttonMessage.Click += new System.EventHandler(this.buttonMessage_Click);
            // 
            // buttonLabel
            // 
            this.buttonLabel.Antialiased = true;
            this.buttonLabel.ApplyDialogStyle = true;
            this.buttonLabel.AutoSize = true;
            this.buttonLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonLabel.Location = new System.Drawing.Point(0, 0);
            this.buttonLabel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonLabel.Name = "buttonLabel";
            this.buttonLabel.Size = new System.Drawing.Size(100, 23);
            this.buttonLabel.TabIndex = 4;
            this.buttonLabel.Text = "buttonLabel";
            this.buttonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonLabel.ToolTipText = "";
            this.buttonLabel.Click += new System.EventHandler(this.buttonLabel_Click);
            // 
            // messagePanel
            // 
            this.messagePanel.AutoSize = true;
            this.messagePanel.BackColor = System.Drawing.Color.Transparent;
            this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messagePanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.messagePanel.Location = new System.Drawing.Point(0, 0);
            this.messagePanel.Margin = new System.Windows.Forms.Padding(0);
            this.messagePanel.Name = "messagePanel";
            this.messagePanel.Size = new System.Drawing.Size(226, 150);
            this.messagePanel.TabIndex = 3;
            this.messagePanel.Click += new System.EventHandler(this.messagePanel_Click);
            // 
            // buttonLink
            // 
            this.buttonLink.ApplyDialogStyle = true;
            this.buttonLink.AutoSize = true;
            this.buttonLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.buttonLink.Location = new System.Drawing.Point(0, 0);
            this.buttonLink.Margin = new System.Windows.Forms.Padding(0);
            this.buttonLink.Name = "buttonLink";
            this.buttonLink.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.buttonLink.Size = new System.Drawing.Size(38, 17);
            this.buttonLink.SmartLinkLabelBehavior = global::meldanix.views.custom.controls.SmartLinkLabelBehavior.AlwaysUnderline;
            this.buttonLink.TabIndex = 3;
            this.buttonLink.TabStop = true;
            this.buttonLink.Text = "label";
            this.buttonLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLink.Click += new System.EventHandler(this.buttonLink_Click);
            // 
            // HomeImageButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lowerContainer);
            this.Controls.Add(this.upperContainer);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "HomeImageButton";
            this.Size = new System.Drawing.Size(250, 150);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private meldanix.views.custom.controls.CurvedContainer upperContainer;
        private meldanix.views.custom.controls.CurvedContainer lowerContainer;
        private controls.DoubleBufferedTableLayoutPanel lowerTable;
        private controls.DoubleBufferedTableLayoutPanel upperTable;
        private controls.DynamicPictureBox db;
        private controls.SmartLabel buttonMessage;
        private controls.SmartLabel buttonLabel;
        private controls.DoubleBufferedFlowLayoutPanel messagePanel;
        private controls.SmartLinkLabel buttonLink;

    }
}
