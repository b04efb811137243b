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
        public enum AlertType_ENUM
        {
            ALL_VAL,
            APPLICATION_CRASH_VAL,
            CRITICAL_VAL,
            DRIVER_ISSUE_VAL,
            HARDWARE_ISSUE_VAL,
            MESSAGE_VAL,
            OS_CRASH_VAL,
            OS_ISSUE_VAL,
            OS_STARTUP_TIME_VAL,
            OS_UNEXPECTED_SHUTDOWN_VAL,
            SOFTWARE_ISSUE_VAL
        }

        private readonly AlertType_ENUM value;

        public AlertType(AlertType_ENUM value)
        {
            this.value = value;
        }

        public static AlertType getConstantByString(string s)
        {
            AlertType_ENUM e;
            return new AlertType(Enum.TryParse((s ?? string.Empty) + "_VAL", true, out e) ? e : AlertType_ENUM.MESSAGE_VAL);
        }

        public static AlertType ALL() { return new AlertType(AlertType_ENUM.ALL_VAL); }
        public static AlertType APPLICATION_CRASH() { return new AlertType(AlertType_ENUM.APPLICATION_CRASH_VAL); }
        public static AlertType CRITICAL() { return new AlertType(AlertType_ENUM.CRITICAL_VAL); }
        public static AlertType DRIVER_ISSUE() { return new AlertType(AlertType_ENUM.DRIVER_ISSUE_VAL); }
        public static AlertType HARDWARE_ISSUE() { return new AlertType(AlertType_ENUM.HARDWARE_ISSUE_VAL); }
        public static AlertType MESSAGE() { return new AlertType(AlertType_ENUM.MESSAGE_VAL); }
        public static AlertType OS_CRASH() { return new AlertType(AlertType_ENUM.OS_CRASH_VAL); }
        public static AlertType OS_ISSUE() { return new AlertType(AlertType_ENUM.OS_ISSUE_VAL); }
        public static AlertType OS_STARTUP_TIME() { return new AlertType(AlertType_ENUM.OS_STARTUP_TIME_VAL); }
        public static AlertType OS_UNEXPECTED_SHUTDOWN() { return new AlertType(AlertType_ENUM.OS_UNEXPECTED_SHUTDOWN_VAL); }
        public static AlertType SOFTWARE_ISSUE() { return new AlertType(AlertType_ENUM.SOFTWARE_ISSUE_VAL); }
        public AlertType_ENUM enumValue() { return value; }
        public bool operatorEquals(AlertType rhs) { return rhs != null && rhs.value == value; }
        public bool operatorNotEquals(AlertType rhs) { return !operatorEquals(rhs); }

        public string stringValue()
        {
            string s = value.ToString();
            return s.Substring(0, s.Length - 4);
        }

        public string toString() { return stringValue(); }

        internal bool Includes(string type)
        {
            return value == AlertType_ENUM.ALL_VAL || stringValue() == type;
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
