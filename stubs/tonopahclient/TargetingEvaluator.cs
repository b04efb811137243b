// Stand-in for the native library "tonopahclient"'s TargetingEvaluator (not this program's code):
// a <targeting> element is Ready when each of its conditions holds for this system. Conditions:
// <os major="WIN_7"/> and <architecture value="X86_64"/>; any other condition leaves the state Unknown.
using System.Xml;
using System.Xml.Linq;
using meldanix;

namespace tonopahclient
{
    public enum TargetingState
    {
        Unknown,
        Ready,
        NotReady,
    }

    public class TargetingEvaluator
    {
        public TargetingEvaluator(bool waitForEnumeration)
        {
        }

        public TargetingState evaluateXML(string xml, MeldanixStringReference errors)
        {
            XElement targeting;
            try
            {
                targeting = XElement.Parse(xml);
            }
            catch (XmlException e)
            {
                errors.setString(e.Message);
                return TargetingState.Unknown;
            }
            OperatingSystem os = OperatingSystem.getCurrentOperatingSystem();
            foreach (XElement condition in targeting.Elements())
            {
                string actual;
                string wanted;
                switch (condition.Name.LocalName)
                {
                    case "os":
                        actual = os.getMajor().toString();
                        wanted = (string)condition.Attribute("major");
                        break;
                    case "architecture":
                        actual = os.getArchitecture().toString();
                        wanted = (string)condition.Attribute("value");
                        break;
                    default:
                        errors.setString("Unknown targeting condition: " + condition.Name.LocalName);
                        return TargetingState.Unknown;
                }
                if (actual != wanted)
                {
                    errors.setString("Targeting condition not met: " + condition);
                    return TargetingState.NotReady;
                }
            }
            errors.setString("All targeting conditions are met.");
            return TargetingState.Ready;
        }
    }
}
