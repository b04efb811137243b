using meldanix.models.properties;
using PelviMex;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Whether the program's toolbar is shown: as the user set it, else as the setting
    /// toolbar.show.on.launch says.
    /// </summary>
    public static class ToolbarHelper
    {
        private const string ToolbarVisibleKey = "ToolbarVisible";

        public static bool IsToolbarVisible()
        {
            string visible = Core.Instance.DataStore.GetValue(ToolbarVisibleKey);
            return string.IsNullOrEmpty(visible) ? AppSetting.TOOLBAR_SHOW_ON_LAUNCH.BoolValue : visible == "true";
        }

        public static void SetToolbarVisible(bool visible)
        {
            Core.Instance.DataStore.WriteValue(ToolbarVisibleKey, visible ? "true" : "false");
        }
    }
}
