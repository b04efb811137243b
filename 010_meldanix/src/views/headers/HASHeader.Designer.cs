namespace meldanix.views.headers
{
	partial class HASHeader
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyLayoutPanel;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel navLayoutPanel;
        private meldanix.views.custom.controls.SmartLabel locationLabel;
        private meldanix.views.custom.controls.SmartLinkLabel advancedLink;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Drawing.Image leftImage = meldanix.models.properties.AppSetting.IMAGES_HEADER_LEFTBANNER.ImageValue;
        private System.Drawing.Image rightImage = meldanix.models.properties.AppSetting.IMAGES_HEADER_RIGHTBANNER.ImageValue;
        private string title = meldanix.models.properties.MeldanixLocalization.GetString("title");
        private string splitTitle1 = "";
        private string splitTitle2 = "";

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

            meldanix.controllers.MainController.Instance.ActionManager.OnPageActionExecuted -= new
                System.EventHandler<meldanix.controllers.PageActionExecutedEvtArgs>(OnPageActionExecuted);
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
            this.bodyLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.navLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.locationLabel = new meldanix.views.custom.controls.SmartLabel();
            this.advancedLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bodyLayoutPanel.SuspendLayout();
            this.navLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // bodyLayoutPanel
            // 
            this.bodyLayoutPanel.ColumnCount = 1;
            this.bodyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayoutPanel.Controls.Add(this.navLayoutPanel, 0, 1);
            this.bodyLayoutPanel.Controls.Add(this.pictureBox1, 0, 0);
            this.bodyLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyLayoutPanel.Name = "bodyLayoutPanel";
            this.bodyLayoutPanel.RowCount = 2;
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.bodyLayoutPanel.Size = new System.Drawing.Size(676, 100);
            this.bodyLayoutPanel.TabIndex = 0;
            // 
            // navLayoutPanel
            // 
            this.navLayoutPanel.ColumnCount = 2;
            this.navLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.navLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.navLayoutPanel.Controls.Add(this.locationLabel, 0, 0);
            this.navLayoutPanel.Controls.Add(this.advancedLink, 1, 0);
            this.navLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navLayoutPanel.Location = new System.Drawing.Point(0, 70);
            this.navLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.navLayoutPanel.Name = "navLayoutPanel";
            this.navLayoutPanel.RowCount = 1;
            this.navLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.navLayoutPanel.Size = new System.Drawing.Size(676, 30);
            this.navLayoutPanel.TabIndex = 1;
            // 
            // locationLabel
            // 
            this.locationLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.locationLabel.ApplyDialogStyle = true;
            this.locationLabel.AutoSize = true;
            this.locationLabel.Location = new System.Drawing.Point(3, 3);
            this.locationLabel.Margin = new System.Windows.Forms.Padding(3);
            this.locationLabel.Name = "locationLabel";
            this.locationLabel.Size = new System.Drawing.Size(105, 24);
            this.locationLabel.TabIndex = 0;
            this.locationLabel.Text = "locationLabel";
            this.locationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.locationLabel.ToolTipText = "";
            // 
            // advancedLink
            // 
            this.advancedLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.advancedLink.ApplyDialogStyle = true;
            this.advancedLink.AutoSize = true;
            this.advancedLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.advancedLink.Location = new System.Drawing.Point(565, 3);
            this.advancedLink.Margin = new System.Windows.Forms.Padding(3);
            this.advancedLink.Name = "advancedLink";
            this.advancedLink.Size = new System.Drawing.Size(108, 24);
            this.advancedLink.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontStyle.Bold);
            this.advancedLink.TabIndex = 1;
            this.advancedLink.TabStop = true;
            this.advancedLink.Text = "advancedLink";
            this.advancedLink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.advancedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.advancedLink_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 3);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(676, 64);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // HASHeader
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.bodyLayoutPanel);
            this.Name = "HASHeader";
            this.Size = new System.Drawing.Size(676, 100);
            this.bodyLayoutPanel.ResumeLayout(false);
            this.navLayoutPanel.ResumeLayout(false);
            this.navLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}

        #endregion
    }
}
