using meldanix.models.properties;

namespace meldanix.helpers.Utilities
{
    public static class ToolbarHelper
    {
        /// <summary>
        /// True when the program shows its toolbar (the setting toolbar.show.on.launch).
        /// </summary>
        public static bool IsToolbarVisible()
        {
            return AppSetting.TOOLBAR_SHOW_ON_LAUNCH.BoolValue;
        }
    }
}
