using System.Xml;

namespace meldanix.models.scriptlet.troubleshooter
{
    /// <summary>
    /// A &lt;troubleshooter name="..." start="..."&gt; element of the Troubleshooter category: its
    /// &lt;node name="..." solution="..."/&gt; elements name the solution shown at each node.
    /// </summary>
    public class Troubleshooter
    {
        private readonly XmlElement element_;

        public Troubleshooter(XmlElement element)
        {
            element_ = element;
            Name = element.GetAttribute("name");
            StartNode = element.GetAttribute("start");
        }

        public string Name { get; private set; }

        public string StartNode { get; private set; }

        /// <summary>
        /// The name of the node's solution, null when there is no such node.
        /// </summary>
        public string GetNodeSolution(string node)
        {
            foreach (XmlElement element in element_.GetElementsByTagName("node"))
            {
                if (element.GetAttribute("name") == node)
                {
                    return element.GetAttribute("solution");
                }
            }
            return null;
        }
    }
}
