using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace PelviMex.Utilities.Tracking
{
    public static class XmlUtility
    {
        /// <summary>
        /// The text without the characters XML 1.0 does not allow. Null stays null.
        /// </summary>
        public static string RemoveInvalidCharacters(string text)
        {
            if (text == null)
            {
                return null;
            }
            return new string(text.Where(XmlConvert.IsXmlChar).ToArray());
        }

        /// <summary>
        /// True when the element can be written out as XML.
        /// </summary>
        public static bool IsValidXElement(XElement element)
        {
            try
            {
                element.ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
