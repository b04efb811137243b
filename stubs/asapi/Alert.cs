// Stand-in for the native engine's alerts (not this program's code): Alert and AlertType, read
// from the &lt;alert&gt; entries of the machine description.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using meldanix;

namespace asapi
{
    public class AlertType
    {
        private static readonly string[] Names = { "ALL", "APPLICATION_CRASH", "CRITICAL", "DRIVER_ISSUE", "HARDWARE_ISSUE", "MESSAGE", "OS_CRASH", "OS_ISSUE", "OS_STARTUP_TIME", "OS_UNEXPECTED_SHUTDOWN", "SOFTWARE_ISSUE" };
        private readonly string name;

        private AlertType(string name)
        {
            this.name = name;
        }

        public static AlertType getConstantByString(string s)
        {
            return new AlertType(Names.FirstOrDefault(n => n.Equals(s, StringComparison.OrdinalIgnoreCase)) ?? "MESSAGE");
        }

        public static AlertType ALL() { return new AlertType("ALL"); }
        public static AlertType APPLICATION_CRASH() { return new AlertType("APPLICATION_CRASH"); }
        public static AlertType CRITICAL() { return new AlertType("CRITICAL"); }
        public static AlertType DRIVER_ISSUE() { return new AlertType("DRIVER_ISSUE"); }
        public static AlertType HARDWARE_ISSUE() { return new AlertType("HARDWARE_ISSUE"); }
        public static AlertType MESSAGE() { return new AlertType("MESSAGE"); }
        public static AlertType OS_CRASH() { return new AlertType("OS_CRASH"); }
        public static AlertType OS_ISSUE() { return new AlertType("OS_ISSUE"); }
        public static AlertType OS_STARTUP_TIME() { return new AlertType("OS_STARTUP_TIME"); }
        public static AlertType OS_UNEXPECTED_SHUTDOWN() { return new AlertType("OS_UNEXPECTED_SHUTDOWN"); }
        public static AlertType SOFTWARE_ISSUE() { return new AlertType("SOFTWARE_ISSUE"); }
        public bool operatorEquals(AlertType rhs) { return rhs != null && rhs.name == name; }
        public bool operatorNotEquals(AlertType rhs) { return !operatorEquals(rhs); }
        public string stringValue() { return name; }
        public string toString() { return name; }

        internal bool Includes(string type)
        {
            return name == "ALL" || name == type;
        }
    }

    public class Alert_Vector : AsapiVector<Alert>
    {
        internal Alert_Vector(IEnumerable<Alert> items) : base(items) {}
    }

    public class AlertList : AsapiVector<Alert>
    {
        internal AlertList(IEnumerable<Alert> items) : base(items) {}

        public static implicit operator AlertList(Alert_Vector v)
        {
            return v == null ? null : new AlertList(v.Items);
        }
    }

    public class Alert
    {
        private string keyText, titleText, messageText;
        private AlertType alertType;
        private Device deviceItem;
        private DateTime triggered;
        private readonly List<TipImp> tips = new List<TipImp>();
        internal readonly List<KeyValuePair<string, string>> KeyValues = new List<KeyValuePair<string, string>>();

        internal static Alert Read(XElement e, List<Device> devices)
        {
            Alert a = new Alert();
            a.keyText = (string)e.Attribute("key") ?? string.Empty;
            a.titleText = (string)e.Attribute("title") ?? a.keyText;
            a.messageText = (string)e.Attribute("message") ?? string.Empty;
            a.alertType = AlertType.getConstantByString((string)e.Attribute("type"));
            a.deviceItem = devices.FirstOrDefault(d => d.guid() == (string)e.Attribute("device"));
            a.triggered = (long?)e.Attribute("time") is long t ? new DateTime(t) : DateTime.Now;
            foreach (XElement tip in e.Elements("tip"))
            {
                TipType.TipType_ENUM type;
                a.tips.Add(new TipImp
                {
                    Key = (string)tip.Attribute("key") ?? string.Empty,
                    Title = (string)tip.Attribute("title") ?? string.Empty,
                    Text = (string)tip.Attribute("text") ?? string.Empty,
                    ExtendedText = (string)tip.Attribute("extended") ?? string.Empty,
                    Type = Enum.TryParse(((string)tip.Attribute("type") ?? "TEXT_TIP") + "_VAL", true, out type) ? type : TipType.TipType_ENUM.TEXT_TIP_VAL
                });
            }
            a.KeyValues.AddRange(e.Elements("keyvalue").Select(kv => new KeyValuePair<string, string>((string)kv.Attribute("key"), (string)kv.Attribute("value"))));
            return a;
        }

        public string key() { return keyText; }
        public string title() { return titleText; }
        public string message() { return messageText; }
        public AlertType type() { return alertType; }
        public Device device() { return deviceItem; }
        public DateTime timeTriggered() { return triggered; }
        public uint tipCount() { return (uint)tips.Count; }
        public Tip tip(uint i) { return new Tip(SwigHandles.New(tips[(int)i]), true); }
    }
}
