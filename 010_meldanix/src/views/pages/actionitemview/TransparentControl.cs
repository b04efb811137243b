/*
 * Paints neither background nor foreground; Expander uses it as an invisible parent for helper
 * controls.
 */
using System.Windows.Forms;

namespace meldanix.views.pages.actionitemview
{
	class TransparentControl : Control
	{
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
		}
	}
}
