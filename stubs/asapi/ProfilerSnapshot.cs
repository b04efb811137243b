// Stand-in for the native engine's profiler snapshots (not this program's code): a snapshot holds the
// devices of one profiler category of the enumerated machine (hardware: all but the operating system;
// software: the operating system; smartdata: the SMART drives; others: none) with the locale it was
// taken in, is kept in a file, and two snapshots give the changes between them as a ProfilerDiff.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace asapi
{
    public class ProfilerSnapshot
    {
        private const string FormatVersion = "1";
        private readonly XElement e;

        private ProfilerSnapshot(XElement e)
        {
            this.e = e;
        }

        private static bool InCategory(XElement device, string category)
        {
            string type = (string)device.Attribute("type");
            switch (category)
            {
                case "hardware": return type != "OperatingSystem";
                case "software": return type == "OperatingSystem";
                case "smartdata": return ((string)device.Attribute("capabilities") ?? "").Split('|').Contains("SMART");
                default: return false;
            }
        }

        /// <summary>The enumerated machine's devices of the category; null when nothing is enumerated.</summary>
        public static ProfilerSnapshot takeSnapshot(string category)
        {
            string xml = Machine.LoadedXml;
            if (xml == null)
            {
                return null;
            }
            AsapiLocale l = asapicsharp.locale();
            var devices = XElement.Parse(xml).Elements("device").DescendantsAndSelf("device").Where(d => InCategory(d, category))
                .Select(d => new XElement(d.Name, d.Attributes(), d.Elements().Where(c => c.Name.LocalName != "device")));
            return new ProfilerSnapshot(new XElement("snapshot", new XAttribute("version", FormatVersion), new XAttribute("category", category),
                new XAttribute("customer", l.customer()), new XAttribute("variant", l.variant()), new XAttribute("language", l.language()), devices));
        }

        /// <summary>The snapshot kept in the file; null when there is none or it cannot be read.</summary>
        public static ProfilerSnapshot load(string path)
        {
            try
            {
                return new ProfilerSnapshot(XElement.Load(meldanix.SwigHandles.LocalPath(path)));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Xml.XmlException)
            {
                return null;
            }
        }

        public bool save(string path)
        {
            string file = meldanix.SwigHandles.LocalPath(path);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                e.Save(file);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        public AsapiLocale locale()
        {
            return new AsapiLocale((string)e.Attribute("customer") ?? string.Empty, (string)e.Attribute("variant") ?? string.Empty, (string)e.Attribute("language") ?? string.Empty);
        }

        /// <summary>Snapshots of the same format and category can be compared.</summary>
        public bool isCompatibleWith(ProfilerSnapshot other)
        {
            return other != null && (string)e.Attribute("version") == (string)other.e.Attribute("version") && (string)e.Attribute("category") == (string)other.e.Attribute("category");
        }

        /// <summary>The devices added, removed and the properties changed from the older snapshot to this one.</summary>
        private XElement Changes(ProfilerSnapshot older)
        {
            var before = older.e.Elements("device").ToDictionary(d => (string)d.Attribute("guid"));
            var after = e.Elements("device").ToDictionary(d => (string)d.Attribute("guid"));
            var diff = new XElement("profilerdiff", new XAttribute("filter", (string)e.Attribute("category")), e.Attribute("customer"), e.Attribute("variant"), e.Attribute("language"));
            diff.Add(after.Where(a => !before.ContainsKey(a.Key)).Select(a => new XElement("deviceAdded", a.Value)));
            diff.Add(before.Where(b => !after.ContainsKey(b.Key)).Select(b => new XElement("deviceRemoved", b.Value)));
            foreach (var a in after.Where(a => before.ContainsKey(a.Key)))
            {
                var oldProps = before[a.Key].Elements("property").ToDictionary(p => (string)p.Attribute("key"));
                foreach (XElement p in a.Value.Elements("property"))
                {
                    XElement old;
                    if (oldProps.TryGetValue((string)p.Attribute("key"), out old) && old.ToString() != p.ToString())
                    {
                        diff.Add(new XElement("propertyChanged", a.Value, new XElement("old", old), new XElement("new", p)));
                    }
                }
            }
            return diff;
        }

        public ProfilerDiff diffAgainst(ProfilerSnapshot older)
        {
            return new ProfilerDiff(Changes(older));
        }

        /// <summary>Records the changes since the older snapshot in the event data store, when there are any.</summary>
        public void recordChangesSince(ProfilerSnapshot older)
        {
            XElement diff = Changes(older);
            if (diff.HasElements)
            {
                diff.Add(new XAttribute("time", DateTime.Now.getUnixTimeStamp()));
                EventDataStore.Record(diff);
            }
        }
    }
}
