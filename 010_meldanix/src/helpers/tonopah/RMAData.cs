/*
 * A flat record of string fields, each defaulting to empty, that MakeXMLBytes serializes into XML
 * bytes with XmlSerializer. The root element is RMAData, and each public field becomes a child
 * element with the same name.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using meldanix.interfaces;

namespace meldanix.helpers.tonopah
{
	[Serializable]
	public class RMAData
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RMAData));

		public string name = "";
		public string address = "";
		public string phone = "";
		public string email = "";
		public string failed_test = "";
		public string serial_number = "";
		public string model = "";
		public string firmware = "";

		public byte[] MakeXMLBytes()
		{
			byte[] bytes = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(RMAData));
				using (MemoryStream buffer = new MemoryStream())
				{
					XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
					// Mapping the empty prefix to the empty namespace keeps the serializer from
					// adding xmlns:xsi and xmlns:xsd attributes to the root.
					xmlSerializerNamespaces.Add("", "");

					serializer.Serialize(buffer, this, xmlSerializerNamespaces);
					bytes = buffer.ToArray();
				}
			}
			catch (Exception e)
			{
				LOG.Error("Failed to create RMAData XML; " + e);
			}
			// Null when serialization threw, so callers must expect null as well as a byte array.
			return bytes;
		}
	}
}
