/*
 * Decides the upload and download consent values. When automatic opt-in is on and the environment
 * is not one-to-many, both values are true without reading anything. Otherwise each value is read
 * from an XML file whose environment-expanded path and XPath expressions come from app settings.
 * The file is read again on every call, and any missing node, other text or error gives false.
 */
using System.IO;
using System.Xml;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.helpers.tonopah
{
	public class ConsentInfoXmlParser
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ConsentInfoXmlParser));
		
		/// <summary>
		/// Reads only the setting; it does not check whether the XML file exists.
		/// </summary>
		public static bool HasConsentOptionsInXml()
		{
			return AppSetting.TONOPAH_LOAD_CONSENT_FROM_XML.BoolValue;
		}

		public static bool HasXmlConsentFile()
		{
			string filePath = System.Environment.ExpandEnvironmentVariables(AppSetting.TONOPAH_CONSENT_XML_FILE.StringValue);

			return File.Exists(filePath);
		}

		/// <summary>
		/// Checks the Windows 10 XPath first and then the general one, so consent at either path is
		/// enough.
		/// </summary>
		public static bool UploadValue()
		{
			if (AppSetting.AUTOMATIC_OPT_IN.BoolValue &&
				!MainController.Instance.Core.Configuration.IsOneToManyEnvironment()) // One to many is never Auto OptIn
			{
				return true;
			}
			return GetConsentOption(AppSetting.TONOPAH_CONSENT_XML_UPLOAD_VALUE_WIN_10.StringValue) || GetConsentOption(AppSetting.TONOPAH_CONSENT_XML_UPLOAD_VALUE.StringValue);
		}

		public static bool DownloadValue()
		{
			if (AppSetting.AUTOMATIC_OPT_IN.BoolValue &&
				!MainController.Instance.Core.Configuration.IsOneToManyEnvironment()) // One to many is never Auto OptIn
			{
				return true;
			}

			return GetConsentOption(AppSetting.TONOPAH_CONSENT_XML_DOWNLOAD_VALUE.StringValue);
		}

		/// <summary>
		/// A null XPath or an unreadable or invalid file is caught and logged, and the method then
		/// returns false.
		/// </summary>
		private static bool GetConsentOption(string path)
		{
			try
			{
				string xmlExpandedPath = System.Environment.ExpandEnvironmentVariables(AppSetting.TONOPAH_CONSENT_XML_FILE.StringValue);
				string xmlContents = File.ReadAllText(xmlExpandedPath);
				XmlDocument xmldoc = new System.Xml.XmlDocument();
				// Setting XmlResolver to null stops the loader from fetching external resources
				// such as DTDs.
				xmldoc.XmlResolver = null;
				xmldoc.LoadXml(xmlContents);
				XmlNode uploadNode = xmldoc.SelectSingleNode(path);
				if (uploadNode != null)
				{
					// Case and surrounding whitespace are ignored, so " TRUE " gives true, while
					// "yes" or "1" give false.
					string expression = uploadNode.InnerText.ToLowerInvariant().Trim();
					return (expression == "true") ? true : false;
				}
			}
			catch (System.Exception e)
			{
				LOG.Error("Exception retrieving consent value from xml: " + e);
			}

			return false;
		}
	}
}
