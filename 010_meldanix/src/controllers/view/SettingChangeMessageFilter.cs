using System;
using System.Windows.Forms;
using meldanix.interfaces;

namespace meldanix.controllers.view
{
    /// <summary>
    /// Watches the UI thread's messages for a change of the display settings and raises
    /// DisplaySettingsChanged; the message itself is passed on.
    /// </summary>
    public class SettingChangeMessageFilter : ISettingChangeMessageFilter
    {
        private const int WM_DISPLAYCHANGE = 0x007E;
        private const int WM_SETTINGCHANGE = 0x001A;

        public event EventHandler DisplaySettingsChanged;

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == WM_DISPLAYCHANGE || m.Msg == WM_SETTINGCHANGE) && DisplaySettingsChanged != null)
            {
                DisplaySettingsChanged(this, EventArgs.Empty);
            }
            return false;
        }
    }
}
