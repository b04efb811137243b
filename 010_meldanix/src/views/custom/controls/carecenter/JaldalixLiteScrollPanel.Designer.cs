namespace meldanix.views.custom.controls.carecenter
{
    partial class JaldalixLiteScrollPanel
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
            this.tablePanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel( components );
            this.smartScrollbar1 = new meldanix.views.custom.controls.SmartScrollbar();
            this.doubleBufferedPanel1 = new meldanix.views.custom.controls.DoubleBufferedPanel( components );
            this.scrollPanel = new meldanix.views.custom.controls.DoubleBufferedPanel( components );
            this.contentPanel = new meldanix.views.custom.controls.DoubleBufferedPanel( components );
            this.tablePanel.SuspendLayout();
            this.doubleBufferedPanel1.SuspendLayout();
            this.scrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePanel
            // 
            this.tablePanel.ColumnCount = 2;
            this.tablePanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
            this.tablePanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
            this.tablePanel.Controls.Add( this.smartScrollbar1, 1, 0 );
            this.tablePanel.Controls.Add( this.doubleBufferedPanel1, 0, 0 );
            this.tablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel.Location = new System.Drawing.Point( 0, 0 );
            this.tablePanel.Margin = new System.Windows.Forms.Padding( 0 );
            this.tablePanel.Name = "tablePanel";
            this.tablePanel.RowCount = 1;
            this.tablePanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
            this.tablePanel.Size = new System.Drawing.Size( 110, 100 );
            this.tablePanel.TabIndex = 0;
            // 
            // smartScrollbar1
            // 
            this.smartScrollbar1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.smartScrollbar1.LargeChange = 10;
            this.smartScrollbar1.Location = new System.Drawing.Point( 89, 3 );
            this.smartScrollbar1.Maximum = 100;
            this.smartScrollbar1.Minimum = 0;
            this.smartScrollbar1.MinimumSize = new System.Drawing.Size( 18, 35 );
            this.smartScrollbar1.Name = "smartScrollbar1";
            this.smartScrollbar1.Size = new System.Drawing.Size( 18, 94 );
            this.smartScrollbar1.SmallChange = 1;
            this.smartScrollbar1.TabIndex = 0;
            this.smartScrollbar1.Value = 0;
            this.smartScrollbar1.Scroll += new System.EventHandler( this.smartScrollbar1_Scroll );
            this.smartScrollbar1.SizeChanged += new System.EventHandler( this.smartScrollbar1_SizeChanged );
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Controls.Add( this.scrollPanel );
            this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point( 0, 0 );
            this.doubleBufferedPanel1.Margin = new System.Windows.Forms.Padding( 0 );
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size( 86, 100 );
            this.doubleBufferedPanel1.TabIndex = 1;
            this.doubleBufferedPanel1.ThisThumbScroll = true;
            // 
            // scrollPanel
            // 
            this.scrollPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.Controls.Add( this.contentPanel );
            this.scrollPanel.Location = new System.Drawing.Point( 0, 0 );
            this.scrollPanel.Margin = new System.Windows.Forms.Padding( 0 );
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size( 110, 100 );
            this.scrollPanel.TabIndex = 0;
            this.scrollPanel.ThisThumbScroll = true;
            // 
            // contentPanel
            // 
            this.contentPanel.AutoSize = true;
            this.contentPanel.Location = new System.Drawing.Point( 0, 0 );
            this.contentPanel.Margin = new System.Windows.Forms.Padding( 0 );
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size( 100, 100 );
            this.contentPanel.TabIndex = 0;
            this.contentPanel.ThisThumbScroll = true;
            this.contentPanel.SizeChanged += new System.EventHandler( this.contentPanel_SizeChanged );
            // 
            // JaldalixLiteScrollPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add( this.tablePanel );
            this.Margin = new System.Windows.Forms.Padding( 0 );
            this.MinimumSize = new System.Drawing.Size( 110, 100 );
            this.Name = "JaldalixLiteScrollPanel";
            this.Size = new System.Drawing.Size( 110, 100 );
            this.tablePanel.ResumeLayout( false );
            this.doubleBufferedPanel1.ResumeLayout( false );
            this.scrollPanel.ResumeLayout( false );
            this.scrollPanel.PerformLayout();
            this.ResumeLayout( false );

        }
        #endregion

        private controls.DoubleBufferedTableLayoutPanel tablePanel;
        private controls.SmartScrollbar smartScrollbar1;
        private controls.DoubleBufferedPanel doubleBufferedPanel1;
        private controls.DoubleBufferedPanel scrollPanel;
        private controls.DoubleBufferedPanel contentPanel;
    }
}
