// Stand-in for the native engine's device classes (not this program's code): Device,
// DeviceProperty, DeviceState, DataType, PropertyCategory and their lists, read from the machine
// description.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using meldanix;

namespace asapi
{
    public class AsapiVector<T> : IEnumerable<T>
    {
        internal readonly List<T> Items;

        internal AsapiVector(IEnumerable<T> items)
        {
            Items = items.ToList();
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        public uint size()
        {
            return (uint)Items.Count;
        }

        public T get(int index)
        {
            return Items[index];
        }

        public T get(uint index)
        {
            return Items[(int)index];
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Device_Vector : AsapiVector<Device>
    {
        internal Device_Vector(IEnumerable<Device> items) : base(items) {}
    }

    public class DeviceList : AsapiVector<Device>
    {
        internal DeviceList(IEnumerable<Device> items) : base(items) {}

        public static implicit operator DeviceList(Device_Vector v)
        {
            return v == null ? null : new DeviceList(v.Items);
        }
    }

    public class DeviceProperty_Vector : AsapiVector<DeviceProperty>
    {
        internal DeviceProperty_Vector(IEnumerable<DeviceProperty> items) : base(items) {}
    }

    public class DevicePropertyList : AsapiVector<DeviceProperty>
    {
        internal DevicePropertyList(IEnumerable<DeviceProperty> items) : base(items) {}

        public static implicit operator DevicePropertyList(DeviceProperty_Vector v)
        {
            return v == null ? null : new DevicePropertyList(v.Items);
        }
    }

    public class Test_Vector : AsapiVector<Test>
    {
        internal Test_Vector(IEnumerable<Test> items) : base(items) {}
    }

    public class Device
    {
        private readonly string guidText, nameText, descriptionText, locator;
        private readonly CapabilityImp type, caps;
        private readonly DeviceState.State state;
        internal readonly List<DeviceProperty> Properties = new List<DeviceProperty>();
        internal readonly List<Test> Tests = new List<Test>();
        internal readonly List<Device> Children = new List<Device>();
        internal Device Parent;
        private readonly List<DeviceObserver> observers = new List<DeviceObserver>();
        private int testCursor, childCursor, propertyCursor;
        private IntPtr handle;

        private Device(XElement e, Device parent)
        {
            guidText = (string)e.Attribute("guid") ?? Guid.NewGuid().ToString("B");
            nameText = (string)e.Attribute("name") ?? string.Empty;
            descriptionText = (string)e.Attribute("description") ?? nameText;
            locator = (string)e.Attribute("hwLocator") ?? guidText;
            type = CapabilityImp.Parse((string)e.Attribute("type") ?? "Other", false);
            caps = CapabilityImp.Parse(((string)e.Attribute("type") ?? "Other") + "|" + (string)e.Attribute("capabilities"), false);
            state = (DeviceState.State)Enum.Parse(typeof(DeviceState.State), (string)e.Attribute("state") ?? "FUNCTIONAL", true);
            Parent = parent;
        }

        /// <summary>Another proxy of the same device.</summary>
        public Device(Device other)
        {
            guidText = other.guidText;
            nameText = other.nameText;
            descriptionText = other.descriptionText;
            locator = other.locator;
            type = other.type;
            caps = other.caps;
            state = other.state;
            Parent = other.Parent;
            Properties = other.Properties;
            Tests = other.Tests;
            Children = other.Children;
            observers = other.observers;
        }

        internal static Device Read(XElement e, Device parent, List<Device> all)
        {
            Device d = new Device(e, parent);
            all.Add(d);
            d.Properties.AddRange(e.Elements("property").Select(p => DeviceProperty.Read(p, d)));
            d.Tests.AddRange(e.Elements("test").Select(t => new Test(t, d)));
            foreach (XElement c in e.Elements("device"))
            {
                d.Children.Add(Read(c, d, all));
            }
            return d;
        }

        internal static HandleRef getCPtr(Device obj)
        {
            if (obj == null)
            {
                return new HandleRef(null, IntPtr.Zero);
            }
            lock (obj.observers)
            {
                if (obj.handle == IntPtr.Zero)
                {
                    obj.handle = SwigHandles.New(obj);
                }
            }
            return new HandleRef(obj, obj.handle);
        }

        public string guid() { return guidText; }
        public string name() { return nameText; }
        public string description() { return descriptionText; }
        public string hwLocator() { return locator; }
        public string toString() { return nameText + " (" + type + ")"; }
        public override string ToString() { return toString(); }
        public DeviceCapability deviceType() { return new DeviceCapability(SwigHandles.New(new CapabilityImp(type.Set)), true); }
        public DeviceCapability capabilities() { return new DeviceCapability(SwigHandles.New(new CapabilityImp(caps.Set)), true); }
        public DeviceState deviceState() { return new DeviceState(state); }
        public Device parent() { return Parent; }
        public Device_Vector children() { return new Device_Vector(Children); }
        public uint childrenCount() { return (uint)Children.Count; }
        public Device childAt(uint i) { return i < Children.Count ? Children[(int)i] : null; }
        public Device firstChild() { childCursor = 0; return nextChild(); }
        public Device nextChild() { return childCursor < Children.Count ? Children[childCursor++] : null; }
        public Test_Vector tests() { return new Test_Vector(Tests); }
        public Test firstTest() { testCursor = 0; return nextTest(); }
        public Test nextTest() { return testCursor < Tests.Count ? Tests[testCursor++] : null; }
        public DeviceProperty_Vector topProperties() { return new DeviceProperty_Vector(Properties.Where(p => !p.IsInternal)); }
        public uint topPropertyCount() { return (uint)Properties.Count(p => !p.IsInternal); }
        public DevicePropertyList getProperties(PropertyCategory category) { return new DevicePropertyList(Properties.Where(p => category.Includes(p))); }

        public DeviceProperty firstProperty(PropertyCategory category)
        {
            propertyCursor = 0;
            lastCategory = category;
            return nextProperty();
        }

        private PropertyCategory lastCategory;

        public DeviceProperty nextProperty()
        {
            while (propertyCursor < Properties.Count)
            {
                DeviceProperty p = Properties[propertyCursor++];
                if (lastCategory == null || lastCategory.Includes(p))
                {
                    return p;
                }
            }
            return null;
        }

        public DeviceProperty property(string key)
        {
            return Properties.FirstOrDefault(p => p.key() == key);
        }

        public void registerObserver(DeviceObserver observer)
        {
            lock (observers)
            {
                observers.Add(observer);
            }
        }

        public void unRegisterObserver(DeviceObserver observer)
        {
            lock (observers)
            {
                observers.Remove(observer);
            }
        }

        internal void NotifyObservers(Action<DeviceObserver> call)
        {
            DeviceObserver[] list;
            lock (observers)
            {
                list = observers.ToArray();
            }
            foreach (DeviceObserver o in list)
            {
                call(o);
            }
        }
    }

    public class DeviceProperty
    {
        private readonly string keyText, nameText, descriptionText;
        private readonly ValueImp value_;
        private readonly List<DeviceProperty> childList = new List<DeviceProperty>();
        internal bool IsInternal;
        private Device owner;

        private DeviceProperty(string key, string name, string description, ValueImp value)
        {
            keyText = key;
            nameText = name;
            descriptionText = description;
            value_ = value;
        }

        internal static DeviceProperty Read(XElement e, Device device)
        {
            string type = (string)e.Attribute("type") ?? "string";
            ValueImp v;
            if (type == "table")
            {
                TableImp t = new TableImp();
                foreach (XElement row in e.Elements("row"))
                {
                    t.AddRow(row.Elements("cell").Select(c => c.Value).ToList(), (bool?)row.Attribute("header") ?? false);
                }
                v = new ValueImp(DataType.DataType_ENUM.DataType_ENUM_TABLE, t);
            }
            else
            {
                v = ValueImp.Parse(type, e.Elements("property").Any() ? (string)e.Attribute("value") : (e.Elements("item").Any() ? null : e.Value), e.Elements("item").Select(i => i.Value));
            }
            string key = (string)e.Attribute("key");
            DeviceProperty p = new DeviceProperty(key, (string)e.Attribute("name") ?? key, (string)e.Attribute("description") ?? string.Empty, v);
            p.IsInternal = (string)e.Attribute("category") == "internal";
            p.owner = device;
            p.childList.AddRange(e.Elements("property").Select(c => Read(c, device)));
            return p;
        }

        public string key() { return keyText; }
        public string localizedName() { return nameText; }
        public string localizedDescription() { return descriptionText; }
        public DataType type() { return new DataType(value_.Type); }
        public Value value() { return new Value(SwigHandles.New(value_), true); }
        public DeviceProperty_Vector children(Device parent) { return new DeviceProperty_Vector(childList); }
        public uint childPropertyCount() { return (uint)childList.Count; }
        public DeviceProperty childProperty(int i) { return childList[i]; }
        public PropertyCategory category() { return new PropertyCategory(IsInternal ? PropertyCategory.Kind.Internal : PropertyCategory.Kind.Normal); }
        public string toString() { return nameText + ": " + value_; }

        /// <summary>Tells the observer when this property of its device changes.</summary>
        public void registerObserver(DeviceObserver observer)
        {
            if (owner != null)
            {
                owner.registerObserver(new PropertyKeyObserver(keyText, observer));
            }
        }
    }

    public class DeviceState
    {
        internal enum State
        {
            FUNCTIONAL,
            DISABLED,
            MISCONFIGURED
        }

        private readonly State state;

        internal DeviceState(State state)
        {
            this.state = state;
        }

        public static DeviceState FUNCTIONAL() { return new DeviceState(State.FUNCTIONAL); }
        public static DeviceState DISABLED() { return new DeviceState(State.DISABLED); }
        public static DeviceState MISCONFIGURED() { return new DeviceState(State.MISCONFIGURED); }
        public bool operatorEquals(DeviceState rhs) { return rhs != null && rhs.state == state; }
        public bool operatorNotEquals(DeviceState rhs) { return !operatorEquals(rhs); }
        public string toString() { return state.ToString(); }
    }

    public class DataType
    {
        public enum DataType_ENUM
        {
            DataType_ENUM_NULL,
            DataType_ENUM_BOOL,
            DataType_ENUM_INT32,
            DataType_ENUM_UINT32,
            DataType_ENUM_UINT64,
            DataType_ENUM_DOUBLE,
            DataType_ENUM_STRING,
            DataType_ENUM_ARRAY_INT32,
            DataType_ENUM_ARRAY_UINT32,
            DataType_ENUM_ARRAY_DOUBLE,
            DataType_ENUM_ARRAY_STRING,
            DataType_ENUM_VECTOR_INT32,
            DataType_ENUM_VECTOR_UINT32,
            DataType_ENUM_VECTOR_DOUBLE,
            DataType_ENUM_VECTOR_STRING,
            DataType_ENUM_VECTOR_VALUE,
            DataType_ENUM_TABLE
        }

        private readonly DataType_ENUM value;

        public DataType(DataType_ENUM value)
        {
            this.value = value;
        }

        public static DataType STRING() { return new DataType(DataType_ENUM.DataType_ENUM_STRING); }
        public static DataType TABLE() { return new DataType(DataType_ENUM.DataType_ENUM_TABLE); }
        public static DataType BOOL() { return new DataType(DataType_ENUM.DataType_ENUM_BOOL); }
        public DataType_ENUM enumValue() { return value; }
        public string stringValue() { return value.ToString().Substring("DataType_ENUM_".Length); }
        public string toString() { return stringValue(); }
        public bool operatorEquals(DataType rhs) { return rhs != null && rhs.value == value; }
        public bool operatorNotEquals(DataType rhs) { return !operatorEquals(rhs); }
    }

    public class PropertyCategory
    {
        internal enum Kind
        {
            All,
            Normal,
            Internal
        }

        private readonly Kind kind;

        internal PropertyCategory(Kind kind)
        {
            this.kind = kind;
        }

        public static PropertyCategory ALL() { return new PropertyCategory(Kind.All); }
        public static PropertyCategory Internal() { return new PropertyCategory(Kind.Internal); }
        public bool isCapable(PropertyCategory c) { return c.kind == Kind.All || kind == c.kind; }

        internal bool Includes(DeviceProperty p)
        {
            return kind == Kind.All || (kind == Kind.Internal) == p.IsInternal;
        }
    }
}
