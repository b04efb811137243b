namespace meldanix.views.custom.controls
{
	public partial class SmartDropDownList : System.Windows.Forms.ComboBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Area: Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// SmartDropDownList
			//
			this.SuspendLayout();
			this.Resize += new System.EventHandler(this.SmartDropDownList_SizeChanged);
			this.SelectedIndexChanged += new System.EventHandler(this.SmartDropDownList_SelectedIndexChanged);
			this.DropDown += new System.EventHandler(this.SmartDropDownList_DropDown);
			this.ResumeLayout(false);
		}
		#endregion

		#region Area: Override Methods
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">disposing</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion Area: Override Methods
	}
}
