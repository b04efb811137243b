#pragma warning disable CS0436 // Type conflicts with imported type
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.views.windows.dialogs
{
    public class ProxyURLFailureDialog : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private DoubleBufferedFlowLayoutPanel messageFlowLayoutPanel;
        private SmartButton closeButton;
        private SmartLabel smartLabel1;
        private SmartLinkLabel smartLinkLabel1;

        public ProxyURLFailureDialog()
        {
            InitializeComponent();
            this.Scale(new SizeF(UtilDPIFactor.getDPIFactor(), UtilDPIFactor.getDPIFactor()));

            closeButton.Text = MeldanixLocalization.GetString("close");
            smartLabel1.Text = MeldanixLocalization.GetString("proxyurl.failed.message").Replace("{supporturl}", "");
            smartLinkLabel1.Text = AppSetting.PROXY_FAILURE_SUPPORT_LINK.StringValue;

            smartLinkLabel1.Click += sll_Click;

            closeButton.Click += closeButton_Click;

            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            Text = MeldanixLocalization.GetString("shortTitle");

            if (MeldanixLocalization.IsRTLLanguage)
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        static void sll_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(MainController.Instance.ViewController.ActionFactory.CreateLaunchWebPage(AppSetting.PROXY_FAILURE_SUPPORT_LINK.StringValue));
        }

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
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.messageFlowLayoutPanel = new DoubleBufferedFlowLayoutPanel(this.components);
            this.smartLabel1 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLinkLabel1 = new meldanix.views.custom.controls.SmartLinkLabel();
            this.closeButton = new meldanix.views.custom.controls.SmartButton();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.messageFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // doubleBufferedTableLayoutPanel1
            //
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.messageFlowLayoutPanel, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.closeButton, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(599, 122);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            //
            // messageFlowLayoutPanel
            //
            this.messageFlowLayoutPanel.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.messageFlowLayoutPanel, 2);
            this.messageFlowLayoutPanel.Controls.Add(this.smartLabel1);
            this.messageFlowLayoutPanel.Controls.Add(this.smartLinkLabel1);
            this.messageFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageFlowLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.messageFlowLayoutPanel.Name = "messageFlowLayoutPanel";
            this.messageFlowLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this.messageFlowLayoutPanel.Size = new System.Drawing.Size(593, 69);
            this.messageFlowLayoutPanel.TabIndex = 0;
            //
            // smartLabel1
            //
            this.smartLabel1.ApplyDialogStyle = true;
            this.smartLabel1.AutoSize = true;
            this.smartLabel1.AutoSizeVertical = true;
            this.smartLabel1.HighContrastAccessible = false;
            this.smartLabel1.Location = new System.Drawing.Point(8, 5);
            this.smartLabel1.MaximumSize = new System.Drawing.Size(800, 0);
            this.smartLabel1.Name = "smartLabel1";
            this.smartLabel1.Size = new System.Drawing.Size(86, 17);
            this.smartLabel1.SmartColor = System.Drawing.Color.Empty;
            this.smartLabel1.TabIndex = 0;
            this.smartLabel1.Text = "smartLabel1";
            this.smartLabel1.UseMnemonic = false;
            //
            // smartLinkLabel1
            //
            this.smartLinkLabel1.Action = null;
            this.smartLinkLabel1.ApplyDialogStyle = true;
            this.smartLinkLabel1.AutoSize = true;
            this.smartLinkLabel1.HighContrastAccessible = false;
            this.smartLinkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.smartLinkLabel1.Location = new System.Drawing.Point(100, 5);
            this.smartLinkLabel1.Name = "smartLinkLabel1";
            this.smartLinkLabel1.Size = new System.Drawing.Size(112, 17);
            this.smartLinkLabel1.SmartColor = System.Drawing.Color.Empty;
            this.smartLinkLabel1.TabIndex = 1;
            this.smartLinkLabel1.TabStop = true;
            this.smartLinkLabel1.Text = "smartLinkLabel1";
            //
            // closeButton
            //
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.closeButton.ApplyDialogStyle = true;
            this.closeButton.AutoSize = true;
            this.closeButton.Location = new System.Drawing.Point(10, 85);
            this.closeButton.Margin = new System.Windows.Forms.Padding(10);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(102, 27);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "smartButton1";
            this.closeButton.ToolTipText = "";
            this.closeButton.UseVisualStyleBackColor = true;
            //
            // ProxyURLFailureDialog
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(599, 122);
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ProxyURLFailureDialog";
            this.Text = "ProxyURLFailureDialog";
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.messageFlowLayoutPanel.ResumeLayout(false);
            this.messageFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
