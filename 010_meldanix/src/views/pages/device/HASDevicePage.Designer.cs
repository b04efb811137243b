using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.device {
    partial class HASDevicePage {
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
            this.bodyPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.devicePanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.footerPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.exitButton = new meldanix.views.custom.controls.SmartButton();
            this.poweredbylogo = new meldanix.views.custom.controls.DynamicPictureBox();
            this.selectADevice = new meldanix.views.custom.controls.SmartLabel();
            this.bodyPanel.SuspendLayout();
            this.scrollingPanel.SuspendLayout();
            this.footerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyPanel
            // 
            this.bodyPanel.ColumnCount = 1;
            this.bodyPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.bodyPanel.Controls.Add(this.scrollingPanel, 0, 1);
            this.bodyPanel.Controls.Add(this.footerPanel, 0, 2);
            this.bodyPanel.Controls.Add(this.selectADevice, 0, 0);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.RowCount = 3;
            this.bodyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.bodyPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.bodyPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            this.bodyPanel.Size = new System.Drawing.Size(751, 578);
            this.bodyPanel.TabIndex = 0;
            // 
            // scrollingPanel
            // 
            this.scrollingPanel.AutoScroll = true;
            this.scrollingPanel.Controls.Add(this.devicePanel);
            this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollingPanel.Location = new System.Drawing.Point(0, 50);
            this.scrollingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.scrollingPanel.Name = "scrollingPanel";
            this.scrollingPanel.Size = new System.Drawing.Size(751, 478);
            this.scrollingPanel.TabIndex = 0;
            this.scrollingPanel.ThisThumbScroll = true;
            this.scrollingPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollingPanel_Paint);
            // 
            // devicePanel
            // 
            this.devicePanel.AutoSize = true;
            this.devicePanel.ColumnCount = 4;
            this.devicePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.devicePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.devicePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.devicePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.devicePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.devicePanel.Location = new System.Drawing.Point(0, 0);
            this.devicePanel.Margin = new System.Windows.Forms.Padding(0);
            this.devicePanel.Name = "devicePanel";
            this.devicePanel.Padding = new System.Windows.Forms.Padding(3);
            this.devicePanel.RowCount = 1;
            this.devicePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.devicePanel.Size = new System.Drawing.Size(751, 6);
            this.devicePanel.TabIndex = 0;
            // 
            // footerPanel
            // 
            this.footerPanel.ColumnCount = 2;
            this.footerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.footerPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.footerPanel.Controls.Add(this.exitButton, 1, 0);
            this.footerPanel.Controls.Add(this.poweredbylogo, 0, 0);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footerPanel.Location = new System.Drawing.Point(3, 531);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.RowCount = 1;
            this.footerPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.footerPanel.Size = new System.Drawing.Size(745, 44);
            this.footerPanel.TabIndex = 1;
            // 
            // exitButton
            // 
            this.exitButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.exitButton.ApplyDialogStyle = true;
            this.exitButton.AutoSize = true;
            this.exitButton.Location = new System.Drawing.Point(660, 10);
            this.exitButton.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(75, 23);
            this.exitButton.TabIndex = 1;
            this.exitButton.Text = "exitButton";
            this.exitButton.ToolTipText = "";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // poweredbylogo
            // 
            this.poweredbylogo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.poweredbylogo.Location = new System.Drawing.Point(10, 12);
            this.poweredbylogo.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.poweredbylogo.Name = "poweredbylogo";
            this.poweredbylogo.Size = new System.Drawing.Size(20, 20);
            this.poweredbylogo.TabIndex = 2;
            this.poweredbylogo.TabStop = false;
            // 
            // selectADevice
            // 
            this.selectADevice.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.selectADevice.ApplyDialogStyle = true;
            this.selectADevice.AutoSize = true;
            this.selectADevice.Location = new System.Drawing.Point(10, 18);
            this.selectADevice.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.selectADevice.Name = "selectADevice";
            this.selectADevice.Size = new System.Drawing.Size(76, 13);
            this.selectADevice.TabIndex = 2;
            this.selectADevice.Text = "selectADevice";
            this.selectADevice.UseMnemonic = false;
            // 
            // HASDevicePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bodyPanel);
            this.Name = "HASDevicePage";
            this.Size = new System.Drawing.Size(751, 578);
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.scrollingPanel.ResumeLayout(false);
            this.scrollingPanel.PerformLayout();
            this.footerPanel.ResumeLayout(false);
            this.footerPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DoubleBufferedTableLayoutPanel bodyPanel;
        private DoubleBufferedPanel scrollingPanel;
        private DoubleBufferedTableLayoutPanel devicePanel;
        private DoubleBufferedTableLayoutPanel footerPanel;
        private SmartButton exitButton;
        private DynamicPictureBox poweredbylogo;
        private SmartLabel selectADevice;
    }
}
