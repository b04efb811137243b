using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
namespace meldanix.views.pages.diagnosticsandtools {
	partial class UtilitiesPage {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private meldanix.views.custom.controls.DoubleBufferedPanel biPanel;
		private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel itemTable;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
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
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.biPanel = new meldanix.views.custom.controls.DoubleBufferedPanel( this.components );
			this.itemTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel( this.components );
			this.biPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// biPanel
			// 
			this.biPanel.AutoScroll = true;
			this.biPanel.Controls.Add( this.itemTable );
			this.biPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.biPanel.Location = new System.Drawing.Point( 0, 0 );
			this.biPanel.Margin = new System.Windows.Forms.Padding( 8, 8, 0, 0 );
			this.biPanel.Name = "biPanel";
			this.biPanel.Size = new System.Drawing.Size( 675, 338 );
			this.biPanel.TabIndex = 0;
			this.biPanel.ThisThumbScroll = true;
			// 
			// itemTable
			// 
			this.itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.itemTable.AutoSize = true;
			this.itemTable.ColumnCount = 1;
			this.itemTable.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.itemTable.Location = new System.Drawing.Point( 3, 4 );
			this.itemTable.Margin = new System.Windows.Forms.Padding( 8, 8, 0, 0 );
			this.itemTable.Name = "itemTable";
			this.itemTable.RowCount = 1;
			this.itemTable.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.itemTable.Size = new System.Drawing.Size( 669, 40 );
			this.itemTable.TabIndex = 0;
			// 
			// UtilitiesPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add( this.biPanel );
			this.Name = "UtilitiesPage";
			this.Size = new System.Drawing.Size( 675, 338 );
			this.biPanel.ResumeLayout( false );
			this.biPanel.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion
	}
}
