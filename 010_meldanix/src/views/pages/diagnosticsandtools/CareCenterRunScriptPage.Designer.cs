namespace meldanix.views.pages.diagnosticsandtools
{
    partial class CareCenterRunScriptPage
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
            this.scriptTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // scriptTable
            // 
            this.scriptTable.ColumnCount = 1;
            this.scriptTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scriptTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scriptTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptTable.Location = new System.Drawing.Point(0, 0);
            this.scriptTable.Name = "scriptTable";
            this.scriptTable.RowCount = 1;
            this.scriptTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scriptTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scriptTable.Size = new System.Drawing.Size(150, 150);
            this.scriptTable.TabIndex = 0;
            // 
            // CareCenterRunScriptPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.scriptTable);
            this.Name = "CareCenterRunScriptPage";
            this.ResumeLayout(false);

        }

        #endregion

        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel scriptTable;
    }
}
