using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.diagnosticsandtools
{
    partial class MoreAdditionalToolsPage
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
            this.additionalItemTable = new DoubleBufferedTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // additionalItemTable
            // 
            this.additionalItemTable.ColumnCount = 1;
            this.additionalItemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.additionalItemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.additionalItemTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalItemTable.Location = new System.Drawing.Point(0, 0);
            this.additionalItemTable.Name = "additionalItemTable";
            this.additionalItemTable.RowCount = 1;
            this.additionalItemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.additionalItemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.additionalItemTable.Size = new System.Drawing.Size(150, 150);
            this.additionalItemTable.TabIndex = 0;
            // 
            // MoreAdditionalToolsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.additionalItemTable);
            this.Name = "MoreAdditionalToolsPage";
            this.ResumeLayout(false);

        }
        #endregion

        private DoubleBufferedTableLayoutPanel additionalItemTable;


    }
}
