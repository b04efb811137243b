namespace meldanix.views.custom.controls
{
	partial class SmartScrollbar
	{
#region Private Variable CustomScrollbar

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
#endregion Private Variable CustomScrollbar

#region Public Method CustomScrollbar


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"> disposing</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.SuspendLayout();
			// 
			// CustomScrollbar
			// 
			this.Name = "CustomScrollbar";
			this.Size = new System.Drawing.Size(18, 350);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CustomScrollbar_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CustomScrollbar_MouseDown);
			this.MouseUp +=new System.Windows.Forms.MouseEventHandler(this.CustomScrollbar_MouseUp);
			this.ResumeLayout(false);

		}
#endregion
#endregion
	}
}
