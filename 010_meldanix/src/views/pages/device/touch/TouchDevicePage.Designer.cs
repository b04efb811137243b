namespace meldanix.views.pages.device.touch
{
    partial class TouchDevicePage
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
            this.titleLabel = new meldanix.views.custom.controls.SmartLabel();
            this.showHideToolsButtonCover = new meldanix.views.custom.controls.SmartLabel();
            this.showHideToolsButton = new meldanix.views.custom.controls.GlossyButton();
            this.devicesSliderControl = new meldanix.views.custom.controls.iconslider.StaticIconSliderControl();
            this.toolCoverPanel = new meldanix.views.custom.controls.SmartLabel();
            this.toolsForCategoryControl1 = new ToolsForCategoryControl();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Antialiased = true;
            this.titleLabel.AutoSizeVertical = true;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(800, 24);
            this.titleLabel.TabIndex = 8;
            this.titleLabel.Text = "titleLabel";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.titleLabel.TitleStyle = false;
            this.titleLabel.ToolTipText = "";
            // 
            // showHideToolsButtonCover
            // 
            this.showHideToolsButtonCover.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showHideToolsButtonCover.Location = new System.Drawing.Point(327, 598);
            this.showHideToolsButtonCover.Name = "showHideToolsButtonCover";
            this.showHideToolsButtonCover.Size = new System.Drawing.Size(146, 12);
            this.showHideToolsButtonCover.TabIndex = 7;
            this.showHideToolsButtonCover.TitleStyle = false;
            this.showHideToolsButtonCover.ToolTipText = "";
            this.showHideToolsButtonCover.Visible = false;
            // 
            // showHideToolsButton
            // 
            this.showHideToolsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.showHideToolsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.showHideToolsButton.Location = new System.Drawing.Point(327, 549);
            this.showHideToolsButton.Name = "showHideToolsButton";
            this.showHideToolsButton.Size = new System.Drawing.Size(146, 61);
            this.showHideToolsButton.TabIndex = 4;
            this.showHideToolsButton.Text = "Show Tools";
            this.showHideToolsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.showHideToolsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.showHideToolsButton.ToolTipText = "";
            this.showHideToolsButton.Click += new System.EventHandler(this.glossyButton1_Click);
            // 
            // devicesSliderControl
            // 
            this.devicesSliderControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.devicesSliderControl.BackColor = System.Drawing.Color.Transparent;
            this.devicesSliderControl.BackDropImage = null;
            this.devicesSliderControl.LeftArrowImage = null;
            this.devicesSliderControl.Location = new System.Drawing.Point(20, 290);
            this.devicesSliderControl.Name = "devicesSliderControl";
            this.devicesSliderControl.RightArrowImage = null;
            this.devicesSliderControl.Size = new System.Drawing.Size(760, 250);
            this.devicesSliderControl.TabIndex = 1;
            this.devicesSliderControl.Text = "iconSliderControl1";
            // 
            // toolCoverPanel
            // 
            this.toolCoverPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolCoverPanel.Location = new System.Drawing.Point(3, 413);
            this.toolCoverPanel.Margin = new System.Windows.Forms.Padding(3);
            this.toolCoverPanel.Name = "toolCoverPanel";
            this.toolCoverPanel.Size = new System.Drawing.Size(797, 185);
            this.toolCoverPanel.TabIndex = 6;
            this.toolCoverPanel.TitleStyle = false;
            this.toolCoverPanel.ToolTipText = "";
            // 
            // toolsForCategoryControl1
            // 
            this.toolsForCategoryControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolsForCategoryControl1.AutoSize = true;
            this.toolsForCategoryControl1.BackColor = System.Drawing.Color.Transparent;
            this.toolsForCategoryControl1.Location = new System.Drawing.Point(3, 413);
            this.toolsForCategoryControl1.Name = "toolsForCategoryControl1";
            this.toolsForCategoryControl1.Size = new System.Drawing.Size(797, 185);
            this.toolsForCategoryControl1.TabIndex = 5;
            // 
            // TouchDevicePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.showHideToolsButtonCover);
            this.Controls.Add(this.showHideToolsButton);
            this.Controls.Add(this.devicesSliderControl);
            this.Controls.Add(this.toolCoverPanel);
            this.Controls.Add(this.toolsForCategoryControl1);
            this.DoubleBuffered = true;
            this.Name = "TouchDevicePage";
            this.Size = new System.Drawing.Size(800, 600);
            this.ClientSizeChanged += new System.EventHandler(this.TouchDevicePage_ClientSizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private meldanix.views.custom.controls.iconslider.StaticIconSliderControl devicesSliderControl;
        private meldanix.views.custom.controls.GlossyButton showHideToolsButton;
        private ToolsForCategoryControl toolsForCategoryControl1;
        private meldanix.views.custom.controls.SmartLabel toolCoverPanel;
        private meldanix.views.custom.controls.SmartLabel showHideToolsButtonCover;
        private meldanix.views.custom.controls.SmartLabel titleLabel;
    }
}
