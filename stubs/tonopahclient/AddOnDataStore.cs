// Stand-in for the native library "tonopahclient"'s add-on data store (not this program's code):
// values per add-on id and key, in addondata.xml of the given directory.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Meldanix.DataStore;

namespace tonopahclient
{
    public class AddOnDataStore
    {
        private const string FileName = "addondata.xml";
        private readonly string directory;

        public AddOnDataStore(string directory)
        {
            this.directory = directory;
        }

        private static IEnumerable<XElement> Items(XElement root, string id, string key)
        {
            return root.Elements("value").Where(e => (string)e.Attribute("id") == id && (string)e.Attribute("key") == key);
        }

        public bool contains(string id, string key)
        {
            return StoreFile.Use(directory, FileName, false, root => Items(root, id, key).Any());
        }

        public string getValue(string id, string key)
        {
            return StoreFile.Use(directory, FileName, false, root => Items(root, id, key).Select(e => (string)e.Attribute("value")).FirstOrDefault() ?? "");
        }

        public void setValue(string id, string key, string value)
        {
            StoreFile.Use(directory, FileName, true, root =>
            {
                Items(root, id, key).Remove();
                root.Add(new XElement("value", new XAttribute("id", id), new XAttribute("key", key), new XAttribute("value", value ?? "")));
                return true;
            });
        }

        /// <summary>Sets key to value for every add-on that has it.</summary>
        public void setValues(string key, string value)
        {
            StoreFile.Use(directory, FileName, true, root =>
            {
                foreach (XElement e in root.Elements("value").Where(e => (string)e.Attribute("key") == key))
                {
                    e.SetAttributeValue("value", value ?? "");
                }
                return true;
            });
        }

        public void remove(string id, string key)
        {
            StoreFile.Use(directory, FileName, true, root =>
            {
                Items(root, id, key).Remove();
                return true;
            });
        }
    }
}
