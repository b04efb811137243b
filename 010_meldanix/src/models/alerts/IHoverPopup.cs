/*
 * A popup that can show, close and load a viewable scriptlet.
 */
using System.Windows.Forms;
using meldanix.models.scriptlet;

namespace meldanix.models.alerts
{
	public interface IHoverPopup
	{
		void ShowPopup();

		void ClosePopup();

		void LoadScriptlet(ViewableScriptlet scriptlet);
	}
}
