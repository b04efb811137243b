using asapi;
using meldanix.models.sysinfo.page;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.profiler
{
    /// <summary>
    /// Fills the profiler page's device table from the sysinfo-profiler page: the first section
    /// names the table, each device becomes a row and its properties rows beneath it.
    /// </summary>
    public class SystemInfoProfilerUIHandler : ISysinfoPageHandler
    {
        private readonly DeviceSysinfoTable table;
        private int indentLevel;
        private bool named;

        public SystemInfoProfilerUIHandler(DeviceSysinfoTable table)
        {
            this.table = table;
        }

        public bool CanHandleNonUISection
        {
            get { return false; }
        }

        public void IterationCompleted()
        {
        }

        public void HandleSection(string title, string description, string imageName, string trackName)
        {
            HandleSection(title, description, imageName);
        }

        public void HandleSection(string title, string description, string imageName)
        {
            if (!named)
            {
                named = true;
                table.DeviceName = title;
                table.IconName = imageName;
            }
        }

        public void EndSection()
        {
        }

        public void HandleDevice(string title, Device device)
        {
            indentLevel++;
            table.AddDevice(title, device.deviceType().iconName(), indentLevel);
        }

        public void EndDevice()
        {
            indentLevel--;
        }

        public void HandleProperty(string key, string title, string value, string guid, bool isDetailedInfo)
        {
            table.AddProperty(title, value, indentLevel + 1);
        }

        public void HandleProperty(string key, string title, Table value, string guid, bool isDetailedInfo)
        {
            table.AddTableProperty(title, value, indentLevel + 1);
        }

        public void EndProperty()
        {
        }

        public void HandleTool(string title, string description, string trackingId, IAction action)
        {
        }
    }
}
