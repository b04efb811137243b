namespace meldanix.views.pages.advancedtools
{
    partial class TonopahSettingsPane
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.enableCheckBox = new meldanix.views.custom.controls.SmartCheckBox();
            this.countryPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.countryLabel = new meldanix.views.custom.controls.SmartLabel();
            this.countryComboBox = new System.Windows.Forms.ComboBox();
            this.descriptionLabelLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.countryPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.enableCheckBox, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.countryPanel, 0, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.descriptionLabelLink, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 3;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(302, 69);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 1;
            // 
            // enableCheckBox
            // 
            this.enableCheckBox.AutoSize = true;
            this.enableCheckBox.Location = new System.Drawing.Point(3, 3);
            this.enableCheckBox.Name = "enableCheckBox";
            this.enableCheckBox.Oversized = false;
            this.enableCheckBox.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.enableCheckBox.Size = new System.Drawing.Size(117, 17);
            this.enableCheckBox.TabIndex = 0;
            this.enableCheckBox.Text = "enableCheckBox";
            this.enableCheckBox.UseVisualStyleBackColor = true;
            this.enableCheckBox.CheckedChanged += new System.EventHandler(this.enableCheckBox_CheckedChanged);
            // 
            // countryPanel
            // 
            this.countryPanel.AutoSize = true;
            this.countryPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.countryPanel.ColumnCount = 2;
            this.countryPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.countryPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.countryPanel.Controls.Add(this.countryLabel, 0, 0);
            this.countryPanel.Controls.Add(this.countryComboBox, 1, 0);
            this.countryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.countryPanel.Location = new System.Drawing.Point(16, 39);
            this.countryPanel.Margin = new System.Windows.Forms.Padding(16, 3, 3, 3);
            this.countryPanel.Name = "countryPanel";
            this.countryPanel.RowCount = 1;
            this.countryPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.countryPanel.Size = new System.Drawing.Size(283, 27);
            this.countryPanel.TabIndex = 4;
            // 
            // countryLabel
            // 
            this.countryLabel.ApplyDialogStyle = true;
            this.countryLabel.AutoSize = true;
            this.countryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.countryLabel.Location = new System.Drawing.Point(0, 5);
            this.countryLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 3);
            this.countryLabel.Name = "countryLabel";
            this.countryLabel.Size = new System.Drawing.Size(68, 19);
            this.countryLabel.TabIndex = 3;
            this.countryLabel.Text = "countryLabel";
            this.countryLabel.UseMnemonic = false;
            // 
            // countryComboBox
            // 
            this.countryComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.countryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.countryComboBox.FormattingEnabled = true;
            this.countryComboBox.Location = new System.Drawing.Point(71, 3);
            this.countryComboBox.Name = "countryComboBox";
            this.countryComboBox.Size = new System.Drawing.Size(209, 21);
            this.countryComboBox.TabIndex = 4;
            this.countryComboBox.SelectedValueChanged += new System.EventHandler(this.countryComboBox_SelectedValueChanged);
            // 
            // descriptionLabelLink
            // 
            this.descriptionLabelLink.Action = null;
            this.descriptionLabelLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionLabelLink.ApplyDialogStyle = true;
            this.descriptionLabelLink.AutoSizeVertical = true;
            this.descriptionLabelLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.descriptionLabelLink.Location = new System.Drawing.Point(16, 23);
            this.descriptionLabelLink.Margin = new System.Windows.Forms.Padding(16, 0, 3, 0);
            this.descriptionLabelLink.Name = "descriptionLabelLink";
            this.descriptionLabelLink.Size = new System.Drawing.Size(283, 13);
            this.descriptionLabelLink.TabIndex = 5;
            this.descriptionLabelLink.TabStop = true;
            this.descriptionLabelLink.Text = "LearnMore";
            this.descriptionLabelLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.learnMoreLink_LinkClicked);
            // 
            // TonopahSettingsPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "TonopahSettingsPane";
            this.Size = new System.Drawing.Size(302, 69);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.countryPanel.ResumeLayout(false);
            this.countryPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private meldanix.views.custom.controls.SmartCheckBox enableCheckBox;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private meldanix.views.custom.controls.SmartLabel countryLabel;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel countryPanel;
        private System.Windows.Forms.ComboBox countryComboBox;
        private meldanix.views.custom.controls.SmartLinkLabel descriptionLabelLink;
    }
}
