using meldanix.views.custom.utilities;
namespace meldanix.views.pages.advancedtools
{
    partial class InternetAccessSettingPane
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
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.enableCheckbox = new meldanix.views.custom.controls.SmartCheckBox();
            this.internetDescription = new meldanix.views.custom.controls.SmartLinkLabel();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.enableCheckbox, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.internetDescription, 0, 1);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 2;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(295, 46);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // enableCheckbox
            // 
            this.enableCheckbox.AutoSize = true;
            this.enableCheckbox.Location = new System.Drawing.Point(3, 3);
            this.enableCheckbox.Name = "enableCheckbox";
            this.enableCheckbox.Oversized = false;
            this.enableCheckbox.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.enableCheckbox.Size = new System.Drawing.Size(116, 17);
            this.enableCheckbox.TabIndex = 0;
            this.enableCheckbox.Text = "smartCheckBox1";
            this.enableCheckbox.UseVisualStyleBackColor = true;
            this.enableCheckbox.CheckedChanged += new System.EventHandler(this.enableCheckbox_CheckedChanged);
            // 
            // internetDescription
            // 
            this.internetDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.internetDescription.ApplyDialogStyle = true;
            this.internetDescription.AutoSizeVertical = true;
            this.internetDescription.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.internetDescription.Location = new System.Drawing.Point(16, 23);
            this.internetDescription.Margin = new System.Windows.Forms.Padding(16, 0, 3, 0);
            this.internetDescription.Name = "internetDescription";
            this.internetDescription.Size = new System.Drawing.Size(276, 13);
            this.internetDescription.TabIndex = 1;
            this.internetDescription.TabStop = true;
            this.internetDescription.Text = "smartLinkLabel1";
            this.internetDescription.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.internetDescription_LinkClicked);
            // 
            // InternetAccessSettingPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.Name = "InternetAccessSettingPane";
            this.Size = new System.Drawing.Size(295, 46);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private meldanix.views.custom.controls.SmartLinkLabel internetDescription;
        private meldanix.views.custom.controls.SmartCheckBox enableCheckbox;
    }
}
