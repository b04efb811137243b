using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace meldanix.models.initialization
{
    /// <summary>
    /// Validates XML text against an XSD schema file, keeping each failure.
    /// </summary>
    internal class SchemaValidator
    {
        public SchemaValidator()
        {
            Failures = new List<ValidationEventArgs>();
        }

        /// <summary>
        /// The errors and warnings of the last validation
        /// </summary>
        public List<ValidationEventArgs> Failures { get; private set; }

        /// <summary>
        /// True when the last validation stopped on an exception (unreadable schema or XML that is not well formed)
        /// </summary>
        public bool ExceptionThrown { get; private set; }

        /// <summary>
        /// True when the XML is well formed and valid against the schema
        /// </summary>
        public bool Validate(string xml, string schemaFile)
        {
            Failures.Clear();
            ExceptionThrown = false;
            try
            {
                var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, XmlResolver = null, DtdProcessing = DtdProcessing.Prohibit };
                using (XmlReader schemaReader = XmlReader.Create(schemaFile))
                {
                    settings.Schemas.Add(null, schemaReader);
                }
                settings.ValidationEventHandler += (sender, e) => Failures.Add(e);
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (Exception)
            {
                ExceptionThrown = true;
                return false;
            }
            return Failures.Count == 0;
        }
    }
}
