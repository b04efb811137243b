using System.Windows.Forms;

namespace meldanix.views.footers.systemtools
{
    partial class SystemToolsTonopahFooter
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
            this.components = new System.ComponentModel.Container();
            this.tlpTonopahFootTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // tlpTonopahFootTable
            // 
            this.tlpTonopahFootTable.AutoSize = true;
            this.tlpTonopahFootTable.ColumnCount = 6;
            this.tlpTonopahFootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTonopahFootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTonopahFootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTonopahFootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTonopahFootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTonopahFootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTonopahFootTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTonopahFootTable.Location = new System.Drawing.Point(0, 0);
            this.tlpTonopahFootTable.Margin = new System.Windows.Forms.Padding(0);
            this.tlpTonopahFootTable.Name = "tlpTonopahFootTable";
            this.tlpTonopahFootTable.RowCount = 1;
            this.tlpTonopahFootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTonopahFootTable.Size = new System.Drawing.Size(699, 32);
            this.tlpTonopahFootTable.TabIndex = 0;
            // 
            // SystemToolsTonopahFooter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpTonopahFootTable);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SystemToolsTonopahFooter";
            this.Size = new System.Drawing.Size(699, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
    
        }
    
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tlpTonopahFootTable;

        #endregion
    }
}
