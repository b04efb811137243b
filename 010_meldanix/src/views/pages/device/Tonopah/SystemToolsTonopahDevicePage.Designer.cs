using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.device.Tonopah {
    partial class SystemToolsTonopahDevicePage {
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
            this.panelBack = new DoubleBufferedPanel(this.components);
            this.tableDeviceRows = new DoubleBufferedTableLayoutPanel(this.components);
            this.panelBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBack
            // 
            this.panelBack.Controls.Add(this.tableDeviceRows);
            this.panelBack.Dock = DockStyle.Fill;
            this.panelBack.Location = new System.Drawing.Point(0, 0);
            this.panelBack.Name = "panelBack";
            this.panelBack.Size = new System.Drawing.Size(675, 338);
            this.panelBack.TabIndex = 0;
            this.panelBack.ThisThumbScroll = true;
            // 
            // tableDeviceRows
            // 
            this.tableDeviceRows.AutoSize = true;
            this.tableDeviceRows.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableDeviceRows.ColumnCount = 1;
            this.tableDeviceRows.ColumnStyles.Add(new ColumnStyle());
            this.tableDeviceRows.Dock = DockStyle.Fill;
            this.tableDeviceRows.Location = new System.Drawing.Point(0, 0);
            this.tableDeviceRows.Name = "tableDeviceRows";
            this.tableDeviceRows.RowCount = 1;
            this.tableDeviceRows.RowStyles.Add(new RowStyle());
            this.tableDeviceRows.Size = new System.Drawing.Size(675, 338);
            this.tableDeviceRows.TabIndex = 0;
            // 
            // SystemToolsTonopahDevicePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelBack);
            this.Name = "SystemToolsTonopahDevicePage";
            this.Size = new System.Drawing.Size(675, 338);
            this.panelBack.ResumeLayout(false);
            this.panelBack.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DoubleBufferedPanel panelBack;
        private DoubleBufferedTableLayoutPanel tableDeviceRows;
    }
}
