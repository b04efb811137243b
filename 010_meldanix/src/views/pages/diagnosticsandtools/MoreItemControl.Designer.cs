using meldanix.views.custom.controls;

namespace meldanix.views.pages.diagnosticsandtools
{
    partial class MoreItemControl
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
            this.itemTable = new DoubleBufferedTableLayoutPanel(this.components);
            this.itemIcon = new DynamicPictureBox();
            this.itemDescription = new SmartLabel();
            this.itemLink = new SmartLinkLabel();
            this.itemTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // itemTable
            // 
            this.itemTable.AutoSize = true;
            this.itemTable.ColumnCount = 2;
            this.itemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.itemTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.itemTable.Controls.Add(this.itemIcon, 0, 0);
            this.itemTable.Controls.Add(this.itemDescription, 1, 1);
            this.itemTable.Controls.Add(this.itemLink, 1, 0);
            this.itemTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemTable.Location = new System.Drawing.Point(0, 0);
            this.itemTable.Name = "itemTable";
            this.itemTable.RowCount = 2;
            this.itemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 38.63636F));
            this.itemTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 61.36364F));
            this.itemTable.Size = new System.Drawing.Size(400, 44);
            this.itemTable.TabIndex = 0;
            // 
            // itemIcon
            // 
            this.itemIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.itemIcon.AnimationInterval = 25;
            this.itemIcon.BackColor = System.Drawing.Color.Transparent;
            this.itemIcon.CurrentStep = 0;
            this.itemIcon.Image = null;
            this.itemIcon.Location = new System.Drawing.Point(0, 10);
            this.itemIcon.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.itemIcon.Name = "itemIcon";
            this.itemIcon.PercentageFinal = 100;
            this.itemIcon.PercentageInitial = 80;
            this.itemIcon.PictureAlignment = PictureAlignments.TOP_CENTER;
            this.itemTable.SetRowSpan(this.itemIcon, 2);
            this.itemIcon.Size = new System.Drawing.Size(45, 23);
            this.itemIcon.TabIndex = 0;
            this.itemIcon.TabStop = false;
            this.itemIcon.TimeToFinishAnimation = 0.2;
            this.itemIcon.ToolTipText = "";
            // 
            // itemDescription
            // 
            this.itemDescription.ApplyDialogStyle = true;
            this.itemDescription.AutoSize = true;
            this.itemDescription.Location = new System.Drawing.Point(50, 16);
            this.itemDescription.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.itemDescription.Name = "itemDescription";
            this.itemDescription.Size = new System.Drawing.Size(0, 13);
            this.itemDescription.TabIndex = 1;
            // 
            // itemLink
            // 
            this.itemLink.ApplyDialogStyle = true;
            this.itemLink.AutoSize = true;
            this.itemLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.itemLink.Location = new System.Drawing.Point(50, 0);
            this.itemLink.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.itemLink.Name = "itemLink";
            this.itemLink.Size = new System.Drawing.Size(0, 13);
            this.itemLink.TabIndex = 2;
            this.itemLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.itemLink_Clicked);
            // 
            // MoreItemControl
            // 
            this.AutoSize = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.itemTable);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MoreItemControl";
            this.Size = new System.Drawing.Size(400, 44);
            this.itemTable.ResumeLayout(false);
            this.itemTable.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private DoubleBufferedTableLayoutPanel itemTable;
        private SmartLabel itemDescription;
        private SmartLinkLabel itemLink;
        private DynamicPictureBox itemIcon;

    }
}
