namespace meldanix.tonopah.UI.controls
{
    partial class ButtonChildPanel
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
            this.tableItems = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.btnTogglePanel = new meldanix.views.custom.controls.SmartButton();
            this.panelCurve = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.tableItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableItems
            // 
            this.tableItems.AutoSize = true;
            this.tableItems.ColumnCount = 1;
            this.tableItems.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableItems.Controls.Add(this.btnTogglePanel, 0, 0);
            this.tableItems.Controls.Add(this.panelCurve, 0, 1);
            this.tableItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableItems.Location = new System.Drawing.Point(0, 0);
            this.tableItems.Margin = new System.Windows.Forms.Padding(0);
            this.tableItems.Name = "tableItems";
            this.tableItems.RowCount = 2;
            this.tableItems.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableItems.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableItems.Size = new System.Drawing.Size(675, 100);
            this.tableItems.TabIndex = 0;
            // 
            // btnTogglePanel
            // 
            this.btnTogglePanel.ApplyDialogStyle = true;
            this.btnTogglePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnTogglePanel.Location = new System.Drawing.Point(0, 0);
            this.btnTogglePanel.Margin = new System.Windows.Forms.Padding(0);
            this.btnTogglePanel.Name = "btnTogglePanel";
            this.btnTogglePanel.Size = new System.Drawing.Size(675, 32);
            this.btnTogglePanel.TabIndex = 0;
            this.btnTogglePanel.Text = "smartButton1";
            this.btnTogglePanel.ToolTipText = "";
            this.btnTogglePanel.UseVisualStyleBackColor = true;
            // 
            // panelCurve
            // 
            this.panelCurve.AutoSize = true;
            this.panelCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCurve.Location = new System.Drawing.Point(0, 32);
            this.panelCurve.Margin = new System.Windows.Forms.Padding(3);
            this.panelCurve.Name = "panelCurve";
            this.panelCurve.Size = new System.Drawing.Size(675, 68);
            this.panelCurve.TabIndex = 1;
            this.panelCurve.ThisThumbScroll = true;
            // 
            // ButtonChildPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.tableItems);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ButtonChildPanel";
            this.Size = new System.Drawing.Size(675, 100);
            this.tableItems.ResumeLayout(false);
            this.tableItems.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel tableItems;
        private meldanix.views.custom.controls.SmartButton btnTogglePanel;
        private meldanix.views.custom.controls.DoubleBufferedPanel panelCurve;
    }
}
