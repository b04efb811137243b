// Stand-in for the native library "tonopahclient"'s TrackingManager and upload manager (not this
// program's code). The upload manager keeps its sessions, managed state values, cached records and
// packets in the file UploadManager.db (XML) of the upload folder; packetize bundles the cached
// records with the global info into a packet, packetizeAndUpload also posts the packets to the URL
// of the tonopah setting "tonopah.upload.url".
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using meldanix;

namespace tonopahclient
{
    public class TrackingManager
    {
        private readonly UploadManager manager;

        public TrackingManager(string folder)
        {
            manager = new UploadManager(Path.Combine(SwigHandles.LocalPath(folder), "UploadManager.db"));
        }

        public bool isQaMode()
        {
            MeldanixStringReference value = new MeldanixStringReference();
            return Resource.getSetting("tonopah", "trackingmanager.qa.mode", value) && value.toString() == "true";
        }

        public UploadManager uploadManager()
        {
            return manager;
        }

        public bool packetize(UploadGlobalInfo info)
        {
            return manager.Packetize(info);
        }

        public int packetizeAndUpload(UploadGlobalInfo info, CryptographicValidationUtility crypto)
        {
            return packetizeAndUpload(info, crypto, long.MaxValue);
        }

        /// <summary>Uploads the packets made up to upTo (unix time); the number uploaded, or -1 when an upload failed.</summary>
        public int packetizeAndUpload(UploadGlobalInfo info, CryptographicValidationUtility crypto, long upTo)
        {
            manager.Packetize(info);
            MeldanixStringReference url = new MeldanixStringReference();
            if (!Resource.getSetting("tonopah", "tonopah.upload.url", url) || url.toString() == "")
            {
                return -1;
            }
            return manager.Upload(url.toString(), upTo);
        }
    }

    public class UploadSession
    {
        private readonly string id;

        internal UploadSession(string id)
        {
            this.id = id;
        }

        public string sessionID()
        {
            return id;
        }
    }

    public class UploadSessionList
    {
        private readonly UploadSession[] sessions;

        internal UploadSessionList(UploadSession[] sessions)
        {
            this.sessions = sessions;
        }

        public uint size()
        {
            return (uint)sessions.Length;
        }

        public UploadSession get(uint i)
        {
            return sessions[i];
        }
    }

    public class UploadManager
    {
        private readonly string file;
        private IUploadAssistant assistant;

        internal UploadManager(string file)
        {
            this.file = file;
        }

        private static long Now()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        private T Use<T>(Func<XElement, T> action)
        {
            lock (this)
            {
                XElement db = File.Exists(file) ? XElement.Load(file) : new XElement("uploadmanager");
                T result = action(db);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                db.Save(file);
                return result;
            }
        }

        public void setAssistant(IUploadAssistant assistant)
        {
            this.assistant = assistant;
        }

        /// <summary>Caches a record in the active session unless the assistant finds it invalid.</summary>
        public bool cacheRecord(long time, string xml)
        {
            MeldanixStringReference validation = new MeldanixStringReference();
            if (assistant != null)
            {
                assistant.setPayloadValidation(xml, validation);
            }
            if (validation.toString() == "invalid")
            {
                return false;
            }
            return Use(db =>
            {
                db.Add(new XElement("record", new XAttribute("time", time), new XAttribute("session", (string)db.Attribute("active") ?? ""), xml));
                return true;
            });
        }

        public UploadSession createSession(SessionParameters parameters)
        {
            return Use(db =>
            {
                string id = Guid.NewGuid().ToString();
                db.Add(new XElement("session", new XAttribute("id", id), new XAttribute("created", Now()),
                    parameters.Values.Select(p => new XElement("param", new XAttribute("name", p.Key), new XAttribute("value", p.Value)))));
                return new UploadSession(id);
            });
        }

        /// <summary>The sessions with all the given parameters created between start and end, oldest first.</summary>
        public UploadSessionList findSessions(SessionParameters parameters, TimeStamp start, TimeStamp end)
        {
            return Use(db => new UploadSessionList(db.Elements("session")
                .Where(s => (long)s.Attribute("created") >= start.Unix && (long)s.Attribute("created") <= end.Unix
                    && parameters.Values.All(p => s.Elements("param").Any(e => (string)e.Attribute("name") == p.Key && (string)e.Attribute("value") == p.Value)))
                .OrderBy(s => (long)s.Attribute("created"))
                .Select(s => new UploadSession((string)s.Attribute("id"))).ToArray()));
        }

        public void setActiveSessionID(string id)
        {
            Use(db =>
            {
                db.SetAttributeValue("active", id);
                return true;
            });
        }

        public string getManagedStateValue(string category, string key)
        {
            return Use(db => db.Elements("state").Where(s => (string)s.Attribute("category") == category && (string)s.Attribute("key") == key)
                .Select(s => (string)s.Attribute("value")).FirstOrDefault() ?? "");
        }

        public void setManagedStateValue(string category, string key, string value)
        {
            Use(db =>
            {
                db.Elements("state").Where(s => (string)s.Attribute("category") == category && (string)s.Attribute("key") == key).Remove();
                db.Add(new XElement("state", new XAttribute("category", category), new XAttribute("key", key), new XAttribute("value", value)));
                return true;
            });
        }

        public string getInfoString()
        {
            return Use(db => "Database: " + file + "\r\nActive session: " + ((string)db.Attribute("active") ?? "")
                + "\r\nSessions: " + db.Elements("session").Count() + "\r\nCached records: " + db.Elements("record").Count()
                + "\r\nPackets: " + db.Elements("packet").Count());
        }

        /// <summary>Writes each packet to folder as packet_N.xml; the number written.</summary>
        public int extractAllPayloadsToFolder(string folder)
        {
            return Use(db =>
            {
                string target = SwigHandles.LocalPath(folder);
                Directory.CreateDirectory(target);
                int count = 0;
                foreach (XElement packet in db.Elements("packet"))
                {
                    File.WriteAllText(Path.Combine(target, "packet_" + ++count + ".xml"), packet.ToString(), Encoding.UTF8);
                }
                return count;
            });
        }

        internal bool Packetize(UploadGlobalInfo info)
        {
            return Use(db =>
            {
                XElement[] records = db.Elements("record").ToArray();
                if (records.Length > 0)
                {
                    records.Remove();
                    db.Add(new XElement("packet", new XAttribute("created", Now()),
                        new XElement("global", info.Fields.Select(f => new XAttribute(f.Key, f.Value ?? ""))), records));
                }
                return true;
            });
        }

        internal int Upload(string url, long upTo)
        {
            return Use(db =>
            {
                int count = 0;
                foreach (XElement packet in db.Elements("packet").Where(p => (long)p.Attribute("created") <= upTo).ToArray())
                {
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            client.Headers[HttpRequestHeader.ContentType] = "text/xml";
                            client.UploadString(url, packet.ToString());
                        }
                    }
                    catch (WebException)
                    {
                        return -1;
                    }
                    packet.Remove();
                    count++;
                }
                return count;
            });
        }
    }
}
