namespace meldanix.views.pages.solutions
{
    partial class OffersLinkPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.offerViewer = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // offerViewer
            // 
            this.offerViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.offerViewer.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.offerViewer.Location = new System.Drawing.Point(7, 11);
            this.offerViewer.Name = "offerViewer";
            this.offerViewer.Size = new System.Drawing.Size(475, 467);
            this.offerViewer.TabIndex = 0;
            // 
            // OffersLinkPage
            // 
            this.Controls.Add(this.offerViewer);
            this.Name = "OffersLinkPage";
            this.Size = new System.Drawing.Size(493, 489);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel offerViewer;
    }
}
