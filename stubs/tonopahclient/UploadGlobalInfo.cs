// Stand-in for the native library "tonopahclient"'s upload types (not this program's code):
// UploadGlobalInfo (the machine facts sent with each upload packet), SessionParameters, TimeStamp
// and the IUploadAssistant director that validates each record.
using System.Collections.Generic;
using System.Linq;
using meldanix;

namespace tonopahclient
{
    public class UploadGlobalInfo
    {
        internal readonly Dictionary<string, string> Fields = new Dictionary<string, string>();

        private string Get(string key)
        {
            string value;
            return Fields.TryGetValue(key, out value) ? value : "";
        }

        public string systemID() { return Get("systemID"); }
        public void setSystemID(string value) { Fields["systemID"] = value; }
        public string buildID() { return Get("buildID"); }
        public void setBuildID(string value) { Fields["buildID"] = value; }
        public string t1Serial() { return Get("t1Serial"); }
        public void setT1Serial(string value) { Fields["t1Serial"] = value; }
        public string t2Serial() { return Get("t2Serial"); }
        public void setT2Serial(string value) { Fields["t2Serial"] = value; }
        public string t1Product() { return Get("t1Product"); }
        public void setT1Product(string value) { Fields["t1Product"] = value; }
        public string t0Version() { return Get("t0Version"); }
        public void setT0Version(string value) { Fields["t0Version"] = value; }
        public string osString() { return Get("osString"); }
        public void setOSString(string value) { Fields["osString"] = value; }
        public string osName() { return Get("osName"); }
        public void setOSName(string value) { Fields["osName"] = value; }
        public string customer() { return Get("customer"); }
        public void setCustomer(string value) { Fields["customer"] = value; }
        public string variant() { return Get("variant"); }
        public void setVariant(string value) { Fields["variant"] = value; }
        public string ppid() { return Get("ppid"); }
        public void setPpid(string value) { Fields["ppid"] = value; }
        public string warrantyEndDate() { return Get("warrantyEndDate"); }
        public void setWarrantyEndDate(string value) { Fields["warrantyEndDate"] = value; }
        public string t208SysID() { return Get("t208SysID"); }
        public void setT208SysID(string value) { Fields["t208SysID"] = value; }

        public string toString()
        {
            return string.Join(", ", Fields.Select(f => f.Key + "=" + f.Value));
        }
    }

    public class SessionParameters
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public void add(string key, string value)
        {
            Values[key] = value;
        }
    }

    public class TimeStamp
    {
        internal readonly long Unix;

        public TimeStamp(long unixTime)
        {
            Unix = unixTime;
        }
    }

    public class IUploadAssistant
    {
        /// <summary>Writes "invalid" into validation when the record must not be uploaded.</summary>
        public virtual void setPayloadValidation(string xml, MeldanixStringReference validation)
        {
        }
    }
}
