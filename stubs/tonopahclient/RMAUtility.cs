// Stand-in for the native library "tonopahclient"'s RMAUtility (not this program's code): the system
// data of a return request (the test, its result and the device) as XML.
using System.Xml.Linq;

namespace tonopahclient
{
    public class RMAUtility
    {
        public string getRMATipXml(asapi.Test test, asapi.TestResult result, asapi.Device device, string filterDir)
        {
            return getRMATipXml(test.guid(), result, device, filterDir);
        }

        public string getRMATipXml(string testGuid, asapi.TestResult result, asapi.Device device, string filterDir)
        {
            return new XElement("rma",
                new XElement("test", new XAttribute("guid", testGuid), new XAttribute("result", result.toString())),
                new XElement("device", new XAttribute("guid", device.guid()), new XAttribute("name", device.name()))).ToString();
        }
    }
}
