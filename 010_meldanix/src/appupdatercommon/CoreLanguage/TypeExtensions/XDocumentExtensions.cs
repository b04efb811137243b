using System.Xml.Linq;

namespace appupdatercommon.CoreLanguage.TypeExtensions
{
    public static class XDocumentExtensions
    {
        /// <summary>
        /// The document's text with its XML declaration first (ToString leaves it out); a document
        /// without one gets a UTF-8 declaration.
        /// </summary>
        public static string ToStringWithDeclaration(this XDocument document)
        {
            return (document.Declaration ?? new XDeclaration("1.0", "utf-8", null)) + System.Environment.NewLine + document.ToString();
        }
    }
}
