using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
	/* SmartComboBox.cs
	 * 
	 * Control with emulated Window's Combo Box of variable size
	*/
	public partial class SmartComboBox : System.Windows.Forms.ComboBox
	{
	}
}
