using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.diagnosticsandtools
{
    partial class MoreHelpPage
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
            this.helpItemTable = new DoubleBufferedTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // helpItemTable
            // 
            this.helpItemTable.ColumnCount = 1;
            this.helpItemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.helpItemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.helpItemTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpItemTable.Location = new System.Drawing.Point(0, 0);
            this.helpItemTable.Name = "helpItemTable";
            this.helpItemTable.RowCount = 1;
            this.helpItemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.helpItemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.helpItemTable.Size = new System.Drawing.Size(150, 150);
            this.helpItemTable.TabIndex = 0;
            // 
            // MoreHelpPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.helpItemTable);
            this.Name = "MoreHelpPage";
            this.ResumeLayout(false);

        }
        #endregion

        private DoubleBufferedTableLayoutPanel helpItemTable;
    }
}
