using System.Drawing;

namespace meldanix.views.custom.controls {
	/* SmartItem.cs
	 * Item added to SmartComboBox
	 */

	// required variables of an item in SmartComboBox

	public class SmartItem {
		/// <summary>
		/// The only field SmartComboBox paints; DrawImage throws if null.
		/// </summary>
		public Image img;
		public string text;
		public Font font;
		public int indent;
		public object tag;
	}
}
