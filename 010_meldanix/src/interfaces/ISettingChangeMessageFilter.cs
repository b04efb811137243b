using System.Windows.Forms;

namespace meldanix.interfaces
{
    // This handles messages relating to changes in display settings while the UI
    // is running.
    public interface ISettingChangeMessageFilter : IMessageFilter
    {
        /// <summary>
        /// Raised while filtering window messages, so handlers run on the thread that pumps UI
        /// messages.
        /// </summary>
        event System.EventHandler DisplaySettingsChanged;
    }
}
