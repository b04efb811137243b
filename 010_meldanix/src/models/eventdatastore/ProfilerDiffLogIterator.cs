using System.Collections.Generic;
using asapi;
using meldanix.models.properties;

namespace meldanix.models.eventdatastore
{
    /// <summary>
    /// Walks the changes of profiler diff logs and reports them to a handler: devices added,
    /// removed or changed (with their properties when asked), then each changed property, and
    /// Finished once at the end.
    /// </summary>
    public class ProfilerDiffLogIterator
    {
        private readonly IEnumerable<ProfilerDiffLog> logs;
        private readonly IProfilerDiffLogHandler handler;
        private readonly bool needProperties;

        public ProfilerDiffLogIterator(IEnumerable<ProfilerDiffLog> logs, IProfilerDiffLogHandler handler, bool needProperties)
        {
            this.logs = logs;
            this.handler = handler;
            this.needProperties = needProperties;
        }

        public void Iterate()
        {
            var visitor = new DiffVisitor(this);
            foreach (ProfilerDiffLog log in logs)
            {
                log.diff().visit(visitor);
            }
            handler.Finished();
        }

        private void Report(string changeKey, Device device)
        {
            handler.HandleChange(MeldanixLocalization.GetString(changeKey), device.description(), device.name(), GetDeviceProperties(device));
        }

        private Dictionary<string, PropertyNameValuePair> GetDeviceProperties(Device device)
        {
            var properties = new Dictionary<string, PropertyNameValuePair>();
            if (!needProperties)
            {
                return properties;
            }
            DevicePropertyList deviceProperties = device.getProperties(PropertyCategory.ALL());
            for (uint i = 0; i < deviceProperties.size(); i++)
            {
                DeviceProperty property = deviceProperties.get(i);
                if (property != null && property.value() != null)
                {
                    properties[property.key()] = new PropertyNameValuePair(property.localizedName(), property.value().toString(),
                        property.category().isCapable(PropertyCategory.Internal()));
                }
            }
            return properties;
        }

        private class DiffVisitor : IProfilingChangeVisitor
        {
            private readonly ProfilerDiffLogIterator iterator;

            public DiffVisitor(ProfilerDiffLogIterator iterator)
            {
                this.iterator = iterator;
            }

            public override void visitDeviceAdded(DeviceAdded change)
            {
                iterator.Report("profilerlog.device.added", change.device());
            }

            public override void visitGenericDeviceAdded(GenericDeviceAdded change)
            {
                iterator.Report("profilerlog.device.added", change.device());
            }

            public override void visitDeviceRemoved(DeviceRemoved change)
            {
                iterator.Report("profilerlog.device.removed", change.device());
            }

            public override void visitGenericDeviceRemoved(GenericDeviceRemoved change)
            {
                iterator.Report("profilerlog.device.removed", change.device());
            }

            public override void visitDeviceChanged(DeviceChanged change)
            {
                iterator.Report("profilerlog.device.changed", change.newDevice());
            }

            public override void visitGenericDeviceChanged(GenericDeviceChanged change)
            {
                iterator.Report("profilerlog.device.changed", change.newDevice());
            }

            public override void visitPropertyChanged(PropertyChanged change)
            {
                iterator.handler.HandlePropertyChange(change.newProperty().key(), change.newProperty().localizedName(),
                    change.oldProperty().value(), change.newProperty().value());
            }
        }
    }
}
