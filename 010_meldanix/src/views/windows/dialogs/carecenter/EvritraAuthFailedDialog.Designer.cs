namespace meldanix.views.windows.dialogs.carecenter
{
    partial class EvritraAuthFailedDialog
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.messageLabel = new System.Windows.Forms.Label();
            this.viewLicensedSystemsListLink = new System.Windows.Forms.LinkLabel();
            this.connectAndGetLatestLicenseLink = new System.Windows.Forms.LinkLabel();
            this.closeButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.messageLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.viewLicensedSystemsListLink, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.connectAndGetLatestLicenseLink, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.closeButton, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(536, 114);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new System.Drawing.Point(3, 0);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Padding = new System.Windows.Forms.Padding(10);
            this.messageLabel.Size = new System.Drawing.Size(372, 33);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "This system does not appear to be licensed to run this software. You can:";
            // 
            // viewLicensedSystemsListLink
            // 
            this.viewLicensedSystemsListLink.AutoSize = true;
            this.viewLicensedSystemsListLink.Location = new System.Drawing.Point(20, 33);
            this.viewLicensedSystemsListLink.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this.viewLicensedSystemsListLink.Name = "viewLicensedSystemsListLink";
            this.viewLicensedSystemsListLink.Padding = new System.Windows.Forms.Padding(10);
            this.viewLicensedSystemsListLink.Size = new System.Drawing.Size(176, 33);
            this.viewLicensedSystemsListLink.TabIndex = 1;
            this.viewLicensedSystemsListLink.TabStop = true;
            this.viewLicensedSystemsListLink.Text = "View a list of supported systems";
            this.viewLicensedSystemsListLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.viewLicensedSystemsListLink_LinkClicked);
            // 
            // connectAndGetLatestLicenseLink
            // 
            this.connectAndGetLatestLicenseLink.AutoSize = true;
            this.connectAndGetLatestLicenseLink.Location = new System.Drawing.Point(20, 66);
            this.connectAndGetLatestLicenseLink.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this.connectAndGetLatestLicenseLink.Name = "connectAndGetLatestLicenseLink";
            this.connectAndGetLatestLicenseLink.Padding = new System.Windows.Forms.Padding(10);
            this.connectAndGetLatestLicenseLink.Size = new System.Drawing.Size(256, 33);
            this.connectAndGetLatestLicenseLink.TabIndex = 2;
            this.connectAndGetLatestLicenseLink.TabStop = true;
            this.connectAndGetLatestLicenseLink.Text = "Check online for the latest license of this product";
            this.connectAndGetLatestLicenseLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.connectAndGetLatestLicenseLink_LinkClicked);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.closeButton.Location = new System.Drawing.Point(441, 102);
            this.closeButton.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "closebutton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // EvritraAuthFailedDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(536, 114);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EvritraAuthFailedDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "License Authentication Failed";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.LinkLabel viewLicensedSystemsListLink;
        private System.Windows.Forms.LinkLabel connectAndGetLatestLicenseLink;
        private System.Windows.Forms.Button closeButton;
    }
}
