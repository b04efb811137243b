namespace meldanix.views.panels
{
    partial class ImageHoverButtonControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.smartLinkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.SuspendLayout();
            // 
            // smartLinkLabel
            // 
            this.smartLinkLabel.ApplyDialogStyle = true;
            this.smartLinkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.smartLinkLabel.Location = new System.Drawing.Point(0, 0);
            this.smartLinkLabel.Name = "smartLinkLabel";
            this.smartLinkLabel.Size = new System.Drawing.Size(150, 150);
            this.smartLinkLabel.TabIndex = 0;
            ((System.Windows.Forms.Label)this.smartLinkLabel).TabStop = true;
            this.smartLinkLabel.Text = "smartLinkLabel";
            this.smartLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImageHoverButtonControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.smartLinkLabel);
            this.Name = "ImageHoverButtonControl";
            this.ResumeLayout(false);
        }

        private meldanix.views.custom.controls.SmartLinkLabel smartLinkLabel;
    }
}
