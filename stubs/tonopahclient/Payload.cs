// Stand-in for the native library "tonopahclient"'s Payload, PayloadList and PayloadStatus (not this
// program's code): a payload is a record of named fields, kept by TonopahClient in its payload store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace tonopahclient
{
    public class PayloadStatus
    {
        private readonly string name;

        internal PayloadStatus(string name)
        {
            this.name = name;
        }

        internal static HandleRef getCPtr(PayloadStatus obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : new HandleRef(obj, meldanix.SwigHandles.New(obj.name));
        }

        public static PayloadStatus READY_TO_BE_DOWNLOADED() { return new PayloadStatus("READY_TO_BE_DOWNLOADED"); }
        public static PayloadStatus DOWNLOAD_IN_PROGRESS() { return new PayloadStatus("DOWNLOAD_IN_PROGRESS"); }
        public static PayloadStatus DOWNLOAD_SUCCEEDED() { return new PayloadStatus("DOWNLOAD_SUCCEEDED"); }
        public static PayloadStatus DOWNLOAD_FAILED() { return new PayloadStatus("DOWNLOAD_FAILED"); }
        public static PayloadStatus INSTALLATION_IN_PROGRESS() { return new PayloadStatus("INSTALLATION_IN_PROGRESS"); }
        public static PayloadStatus INSTALLATION_SUCCEEDED() { return new PayloadStatus("INSTALLATION_SUCCEEDED"); }
        public static PayloadStatus INSTALLATION_FAILED() { return new PayloadStatus("INSTALLATION_FAILED"); }

        public bool operatorEquals(PayloadStatus other)
        {
            return other != null && other.name == name;
        }

        public string toString()
        {
            return name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class Payload
    {
        internal readonly Dictionary<string, string> Fields;

        internal Payload(Dictionary<string, string> fields)
        {
            Fields = fields;
        }

        public Payload(string guid, PayloadStatus status)
            : this(new Dictionary<string, string>())
        {
            Fields["guid"] = guid;
            setStatus(status);
        }

        internal static HandleRef getCPtr(Payload obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : new HandleRef(obj, meldanix.SwigHandles.New(obj));
        }

        private string Get(string key)
        {
            string value;
            return Fields.TryGetValue(key, out value) ? value : "";
        }

        private uint GetUInt(string key)
        {
            uint value;
            return uint.TryParse(Get(key), out value) ? value : 0;
        }

        public string guid() { return Get("guid"); }
        public PayloadStatus status() { return new PayloadStatus(Get("status")); }
        public void setStatus(PayloadStatus status) { Fields["status"] = status.toString(); }
        public string url() { return Get("url"); }
        public void setUrl(string url) { Fields["url"] = url; }
        public string hash() { return Get("hash"); }
        public void setHash(string hash) { Fields["hash"] = hash; }
        public string title() { return Get("title"); }
        public void setTitle(string title) { Fields["title"] = title; }
        public string version() { return Get("version"); }
        public void setVersion(string version) { Fields["version"] = version; }
        public bool displayedToUser() { return Get("displayedToUser") == "true"; }
        public void setDisplayedToUser(bool displayed) { Fields["displayedToUser"] = displayed ? "true" : "false"; }
        public string localFilePath() { return Get("localFilePath"); }
        public void setLocalFilePath(string path) { Fields["localFilePath"] = path; }
        public uint downloadAttempts() { return GetUInt("downloadAttempts"); }
        public void setDownloadAttempts(uint attempts) { Fields["downloadAttempts"] = attempts.ToString(CultureInfo.InvariantCulture); }
        public uint lastDownloadTimestamp() { return GetUInt("lastDownloadTimestamp"); }
        public void setLastDownloadTimestamp(uint time) { Fields["lastDownloadTimestamp"] = time.ToString(CultureInfo.InvariantCulture); }
        public uint installAttempts() { return GetUInt("installAttempts"); }
        public void setInstallAttempts(uint attempts) { Fields["installAttempts"] = attempts.ToString(CultureInfo.InvariantCulture); }
        public uint lastInstallTimestamp() { return GetUInt("lastInstallTimestamp"); }
        public void setLastInstallTimestamp(uint time) { Fields["lastInstallTimestamp"] = time.ToString(CultureInfo.InvariantCulture); }
    }

    public class PayloadList
    {
        private readonly List<Payload> payloads;

        internal PayloadList(IntPtr cPtr, bool cMemoryOwn)
        {
            payloads = meldanix.SwigHandles.Get<List<Payload>>(cPtr);
            if (cMemoryOwn)
            {
                meldanix.SwigHandles.Delete(cPtr);
            }
        }

        public uint size()
        {
            return (uint)payloads.Count;
        }

        public Payload get(uint i)
        {
            return payloads[(int)i];
        }
    }
}
