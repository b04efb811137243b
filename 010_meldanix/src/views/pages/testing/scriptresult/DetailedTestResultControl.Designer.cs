namespace meldanix.views.pages.testing.scriptresult
{
    partial class DetailedTestResultControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.titleLinkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.contentFlowLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // titleLinkLabel
            // 
            this.titleLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLinkLabel.AutoSizeVertical = true;
            this.titleLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.titleLinkLabel.Location = new System.Drawing.Point(3, 0);
            this.titleLinkLabel.Name = "titleLinkLabel";
            this.titleLinkLabel.Size = new System.Drawing.Size(194, 0);
            this.titleLinkLabel.SmartLinkLabelBehavior = meldanix.views.custom.controls.SmartLinkLabelBehavior.NeverUnderline;
            this.titleLinkLabel.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontStyle.Bold);
            this.titleLinkLabel.TabIndex = 0;
            this.titleLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.titleLinkLabel_LinkClicked);
            // 
            // contentFlowLayoutPanel
            // 
            this.contentFlowLayoutPanel.AutoSize = true;
            this.contentFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentFlowLayoutPanel.Location = new System.Drawing.Point(20, 3);
            this.contentFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(20, 3, 10, 10);
            this.contentFlowLayoutPanel.Name = "contentFlowLayoutPanel";
            this.contentFlowLayoutPanel.Size = new System.Drawing.Size(177, 94);
            this.contentFlowLayoutPanel.TabIndex = 1;
            // 
            // DetailedTestResultControl
            // 
            this.AutoSize = true;
            this.ColumnCount = 1;
            this.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.Controls.Add(this.titleLinkLabel, 0, 0);
            this.Controls.Add(this.contentFlowLayoutPanel, 0, 1);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RowCount = 2;
            this.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private meldanix.views.custom.controls.SmartLinkLabel titleLinkLabel;
        private meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel contentFlowLayoutPanel;
    }
}
