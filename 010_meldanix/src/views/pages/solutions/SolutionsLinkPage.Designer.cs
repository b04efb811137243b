namespace meldanix.views.pages.solutions
{
    partial class SolutionsLinkPage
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
            this.components = new System.ComponentModel.Container();
            this.solutionViewer = new meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel( components );
            this.SuspendLayout();
            // 
            // solutionViewer
            // 
            this.solutionViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.solutionViewer.AutoScroll = true;
            this.solutionViewer.AutoSize = true;
            this.solutionViewer.BackColor = System.Drawing.Color.White;
            this.solutionViewer.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.solutionViewer.Location = new System.Drawing.Point( 0, 4 );
            this.solutionViewer.Margin = new System.Windows.Forms.Padding( 0 );
            this.solutionViewer.Name = "solutionViewer";
            this.solutionViewer.Size = new System.Drawing.Size( 507, 487 );
            this.solutionViewer.TabIndex = 1;
            // 
            // SolutionsLinkPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.solutionViewer);

            this.Name = "SolutionsLinkPage";
            this.Size = new System.Drawing.Size( 510, 542 );
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel solutionViewer;

    }
}
