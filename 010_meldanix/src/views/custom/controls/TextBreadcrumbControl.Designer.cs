namespace meldanix.views.custom.controls
{
    partial class TextBreadcrumbControl
    {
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
            meldanix.controllers.MainController.Instance.ActionManager.OnPageActionExecuted -= OnPageActionExecuted;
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
            this.pagesTable = new DoubleBufferedTableLayoutPanel(components);
            this.SuspendLayout();
            // 
            // pagesTable
            // 
            this.pagesTable.ColumnCount = 1;
            this.pagesTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pagesTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagesTable.Location = new System.Drawing.Point(0, 0);
            this.pagesTable.Name = "pagesTable";
            this.pagesTable.RowCount = 1;
            this.pagesTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pagesTable.Size = new System.Drawing.Size(812, 36);
            this.pagesTable.TabIndex = 0;
            // 
            // TextBreadcrumbControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pagesTable);
            this.Name = "TextBreadcrumbControl";
            this.Size = new System.Drawing.Size(812, 36);
            this.Load += new System.EventHandler(this.TextBreadcrumbControl_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private DoubleBufferedTableLayoutPanel pagesTable;
    }
}
