using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.diagnosticsandtools
{
    partial class MoreTroubleshootingPage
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
        { this.components = new System.ComponentModel.Container();
            this.troubleshootingItemTable = new DoubleBufferedTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // troubleshootingItemTable
            // 
            this.troubleshootingItemTable.ColumnCount = 1;
            this.troubleshootingItemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.troubleshootingItemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.troubleshootingItemTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.troubleshootingItemTable.Location = new System.Drawing.Point(0, 0);
            this.troubleshootingItemTable.Margin = new System.Windows.Forms.Padding(0);
            this.troubleshootingItemTable.Name = "troubleshootingItemTable";
            this.troubleshootingItemTable.RowCount = 1;
            this.troubleshootingItemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.troubleshootingItemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.troubleshootingItemTable.Size = new System.Drawing.Size(150, 150);
            this.troubleshootingItemTable.TabIndex = 0;
            // 
            // MoreTroubleshootingPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.troubleshootingItemTable);
            this.Name = "MoreTroubleshootingPage";
            this.ResumeLayout(false);

        }

        #endregion
        private DoubleBufferedTableLayoutPanel troubleshootingItemTable;
    }
}
