using meldanix.helpers.Utilities;

namespace meldanix.views.custom.controls
{
	public partial class SmartComboBox : System.Windows.Forms.ComboBox
	{

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public delegate void UpdateSelection(SmartItem si);

		private UpdateSelection m_updateSelection;

        public void CommonConstructor()
        {
            InitializeComponent();

            // Set default properties
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;

            // Set notification events
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawItemHandler);
            
        }

        public SmartComboBox()
		{
            CommonConstructor();
		}

		public event UpdateSelection NotifySelectEvent
		{
			add
			{
				m_updateSelection = (UpdateSelection)System.Delegate.Combine(m_updateSelection, value);
			}
			remove
			{
				m_updateSelection = (UpdateSelection)System.Delegate.Remove(m_updateSelection, value);
			}
		}

      

		private void SmartComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if ( this.SelectedIndex >= this.Items.Count && this.Items.Count > 0)
            {
                throw new System.ApplicationException("SmartComboBox exceeded array bounds during a select index change");
            }

            if ( (this.SelectedIndex < this.Items.Count) && (this.SelectedIndex >=0) && (this.Items.Count > 0) )
            {
                //
                // Notify of item selected event
                //

                SmartItem tmp = (SmartItem)Items[SelectedIndex];
                if (m_updateSelection != null)
                    m_updateSelection(tmp);
			}
        }


        private void DrawItemHandler(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if ( e.Index < 0 )
                return;

            if ( e.Index >= Items.Count && Items.Count > 0 )
                throw new System.ApplicationException("Class SmartComboBox exceeded array bounds during the DrawItemHandler");

            // Get current Item
            object TempObj = Items[e.Index];

            // Only draw images
            if (TempObj is SmartItem)
            {
                // Cast Item to SmartItem
                SmartItem TempSmartItem = (SmartItem)TempObj;

                // Draw Image
                e.Graphics.DrawImage(TempSmartItem.img, e.Bounds);
            }
        }


        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            // Get Selected Item
            object TempObj = SelectedItem;

            // Only draw images
            if (TempObj is SmartItem)
            {
                // Cast Item to SmartItem
                SmartItem TempSmartItem = (SmartItem)TempObj;
                pe.Graphics.DrawImage(TempSmartItem.img, pe.ClipRectangle);
            }
        }


     

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

        #region Area: Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // Add an event handler for when an item is selected
            // 
            this.SelectedIndexChanged += new System.EventHandler(this.SmartComboBox_SelectedIndexChanged);
            this.ResumeLayout(false);

        }
        #endregion
    }
    public class SmartComboBoxItem
    {
        private object tag;
        public object Tag
        {
            get { return tag; }
        }

        private string display;
        public string Display
        {
            get { return display; }
        }

        public override string ToString()
        {
            return display;
        }

        public SmartComboBoxItem(object tag, string display)
        {
            this.tag = tag;
            this.display = display;
        }
    }
}
