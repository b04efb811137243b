// Stand-in for the native engine's system profiler, diagnostic event reader and scriptlet log keys
// (not this program's code): the changes between two snapshots (devices added or removed, properties
// changed) as the program's profiler visits them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace asapi
{
    internal static class Profiling
    {
        internal static Device DeviceOf(XElement change)
        {
            var list = new List<Device>();
            return Device.Read(change.Element("device"), null, list);
        }
    }

    public class ProfilerDiff
    {
        private readonly XElement e;

        internal ProfilerDiff(XElement e)
        {
            this.e = e;
        }

        /// <summary>The locale the changes were recorded in.</summary>
        public AsapiLocale locale()
        {
            return new AsapiLocale((string)e.Attribute("customer") ?? string.Empty, (string)e.Attribute("variant") ?? string.Empty, (string)e.Attribute("language") ?? string.Empty);
        }

        public void visit(IProfilingChangeVisitor visitor)
        {
            foreach (XElement c in e.Elements())
            {
                switch (c.Name.LocalName)
                {
                    case "deviceAdded":
                        visitor.visitDeviceAdded(new DeviceAdded(Profiling.DeviceOf(c)));
                        break;
                    case "deviceRemoved":
                        visitor.visitDeviceRemoved(new DeviceRemoved(Profiling.DeviceOf(c)));
                        break;
                    case "propertyChanged":
                        Device d = Profiling.DeviceOf(c);
                        visitor.visitPropertyChanged(new PropertyChanged(d, DeviceProperty.Read(c.Element("old").Element("property"), d), DeviceProperty.Read(c.Element("new").Element("property"), d)));
                        break;
                }
            }
        }
    }

    public class IProfilingChangeVisitor
    {
        public virtual void visitDeviceAdded(DeviceAdded change) {}
        public virtual void visitDeviceChanged(DeviceChanged change) {}
        public virtual void visitDeviceMoved(DeviceMoved change) {}
        public virtual void visitDeviceRemoved(DeviceRemoved change) {}
        public virtual void visitGenericDeviceAdded(GenericDeviceAdded change) {}
        public virtual void visitGenericDeviceChanged(GenericDeviceChanged change) {}
        public virtual void visitGenericDeviceRemoved(GenericDeviceRemoved change) {}
        public virtual void visitPropertyChanged(PropertyChanged change) {}
    }

    public class DeviceChange
    {
        private readonly Device d;

        internal DeviceChange(Device d)
        {
            this.d = d;
        }

        public Device device() { return d; }
    }

    public class DeviceAdded : DeviceChange
    {
        internal DeviceAdded(Device d) : base(d) {}
    }

    public class DeviceRemoved : DeviceChange
    {
        internal DeviceRemoved(Device d) : base(d) {}
    }

    public class DeviceMoved : DeviceChange
    {
        private readonly Device old;

        internal DeviceMoved(Device old, Device d) : base(d)
        {
            this.old = old;
        }

        public Device oldDevice() { return old; }
        public Device newDevice() { return device(); }
    }

    public class GenericDeviceAdded : DeviceChange
    {
        internal GenericDeviceAdded(Device d) : base(d) {}
    }

    public class GenericDeviceRemoved : DeviceChange
    {
        internal GenericDeviceRemoved(Device d) : base(d) {}
    }

    public class DeviceChanged : DeviceChange
    {
        private readonly Device old;

        internal DeviceChanged(Device old, Device d) : base(d)
        {
            this.old = old;
        }

        public Device oldDevice() { return old; }
        public Device newDevice() { return device(); }
    }

    public class GenericDeviceChanged : DeviceChanged
    {
        internal GenericDeviceChanged(Device old, Device d) : base(old, d) {}
    }

    public class PropertyChanged : DeviceChange
    {
        private readonly DeviceProperty oldP, newP;

        internal PropertyChanged(Device d, DeviceProperty oldP, DeviceProperty newP) : base(d)
        {
            this.oldP = oldP;
            this.newP = newP;
        }

        public DeviceProperty oldProperty() { return oldP; }
        public DeviceProperty newProperty() { return newP; }
    }

    /// <summary>The categories of scriptlet results kept in the event data store.</summary>
    public class ScriptletCategory
    {
        private readonly string name;

        private ScriptletCategory(string name)
        {
            this.name = name;
        }

        public static ScriptletCategory HealthActionItem() { return new ScriptletCategory("HealthActionItem"); }
        public static ScriptletCategory SecurityActionItem() { return new ScriptletCategory("SecurityActionItem"); }

        public override string ToString()
        {
            return name;
        }
    }

    public class ScriptletStatus
    {
        private readonly string name;

        public ScriptletStatus(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class EventDateTime
    {
        private readonly System.DateTime t;

        internal EventDateTime(System.DateTime t)
        {
            this.t = t;
        }

        public int year() { return t.Year; }
        public int month() { return t.Month; }
        public int day() { return t.Day; }
        public int hour() { return t.Hour; }
        public int minute() { return t.Minute; }
        public int second() { return t.Second; }
    }

    public class MemoryDiagnosticEvent
    {
        internal readonly XElement E;

        internal MemoryDiagnosticEvent(XElement e)
        {
            E = e;
        }

        public EventDateTime dateTime() { return new EventDateTime(new System.DateTime(1970, 1, 1).AddSeconds((long?)E.Attribute("time") ?? 0)); }
        public bool passed() { return (bool?)E.Attribute("passed") ?? true; }
    }

    public class DiskDiagnosticEvent : MemoryDiagnosticEvent
    {
        internal DiskDiagnosticEvent(XElement e) : base(e) {}

        public string diskHardwareId() { return (string)E.Attribute("hardwareId") ?? string.Empty; }
        public string diskFriendlyName() { return (string)E.Attribute("name") ?? string.Empty; }
    }

    /// <summary>The memory and disk diagnostic events of the system event log (the machine description's &lt;diagnosticEvent&gt; entries).</summary>
    public class VistaDiagnosticEvents
    {
        private static readonly VistaDiagnosticEvents Instance = new VistaDiagnosticEvents();
        private List<MemoryDiagnosticEvent> memory = new List<MemoryDiagnosticEvent>();
        private List<DiskDiagnosticEvent> disk = new List<DiskDiagnosticEvent>();

        public static VistaDiagnosticEvents instance() { return Instance; }

        private static IEnumerable<XElement> Events(string kind)
        {
            XElement d = Machine.Description;
            return d == null ? new XElement[0] : d.Elements("diagnosticEvent").Where(e => (string)e.Attribute("kind") == kind);
        }

        public void findMemoryDiagnosticEvents() { memory = Events("memory").Select(e => new MemoryDiagnosticEvent(e)).ToList(); }
        public uint memoryDiagnosticEventCount() { return (uint)memory.Count; }
        public MemoryDiagnosticEvent memoryDiagnosticEvent(uint i) { return memory[(int)i]; }
        public void findDiskDiagnosticEvents() { disk = Events("disk").Select(e => new DiskDiagnosticEvent(e)).ToList(); }
        public uint diskDiagnosticEventCount() { return (uint)disk.Count; }
        public DiskDiagnosticEvent diskDiagnosticEvent(uint i) { return disk[(int)i]; }
    }
}
