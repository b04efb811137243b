using System.Xml.Linq;

namespace meldanix.models.initialization
{
    /// <summary>
    /// A part of an answers file that writes itself back as an XML element.
    /// </summary>
    internal interface IXmlProvider
    {
        XElement ToXml(string elementName);
    }
}
