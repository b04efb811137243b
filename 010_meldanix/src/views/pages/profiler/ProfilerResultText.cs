using System.Text;
using meldanix.models.profiler;
using meldanix.models.properties;
using meldanix.views.custom.formatters;
using meldanix.models.sysinfo.page;

namespace meldanix.views.pages.profiler
{
    /// <summary>
    /// The profiler page saved as text: the sysinfo-profiler page, then, for a profile compared with
    /// an earlier one, the added, removed and changed devices.
    /// </summary>
    public class ProfilerResultText
    {
        protected readonly Profiler profiler;

        public ProfilerResultText(Profiler profiler)
        {
            this.profiler = profiler;
        }

        public override string ToString()
        {
            StringSysinfoPageHandler page = new StringSysinfoPageHandler();
            new SysinfoPageIterator(page, "sysinfo-profiler").Iterate();
            StringBuilder text = new StringBuilder(page.Text);
            if (!profiler.OriginalProfile)
            {
                DiffVisitor changes = new DiffVisitor();
                changes.OnDeviceAdded += change => Line(text, "SysInfoProfiler.addedDevices", change.device().name());
                changes.OnDeviceRemoved += change => Line(text, "SysInfoProfiler.removedDevices", change.device().name());
                changes.OnDeviceChanged += change => Line(text, "profilerlog.device.changed", change.device().name());
                changes.OnDeviceMoved += change => Line(text, "profilerlog.device.changed", change.device().name());
                profiler.Diff.visit(changes);
            }
            return text.ToString();
        }

        private static void Line(StringBuilder text, string captionKey, string deviceName)
        {
            text.AppendLine(MeldanixLocalization.GetString(captionKey) + ": " + deviceName);
        }
    }
}
