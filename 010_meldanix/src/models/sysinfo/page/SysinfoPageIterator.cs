/*
 * Finds the locale-specific sysinfo layout file at construction. On Iterate it loads that file and
 * the shared includes file, builds the report model, and walks the handler through it. Results and
 * history sections are only built when the handler implements the matching interfaces.
 */
using System.Xml;
using meldanix.interfaces;
using asapi;

namespace meldanix.models.sysinfo.page
{
	public class SysinfoPageIterator
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SysinfoPageIterator));

		private readonly ISysinfoPageHandler _sysinfoPageHandler;
		
		/// <summary>
		/// A relative path, so it is resolved against the process's current working directory.
		/// </summary>
		private const string dir = "Configuration\\";
		private XmlDocument _xmlDocument;
		/// <summary>
		/// Base name only; init replaces it with the resolved file path.
		/// </summary>
		private string _confFile = "sysinfo";
		private const string includesFile = "sysinfoincludes.xml";


		public SysinfoPageIterator(ISysinfoPageHandler sysinfoPageHandler)
		{
			this._sysinfoPageHandler = sysinfoPageHandler;
			init();

		}

		public SysinfoPageIterator(ISysinfoPageHandler sysinfoPageHandler, string ConfigurationFile)
		{
			this._sysinfoPageHandler = sysinfoPageHandler;
			_confFile = ConfigurationFile;
			init();
		}

		private void init()
		{
			LOG.Debug("_confFile: " + _confFile);
			LOG.Debug("dir: " + dir);
			MELDANIXLocale meldanixLocale = new MELDANIXLocale(Language.nil(), PelviMex.Core.Instance.Configuration.Customer, PelviMex.Core.Instance.Configuration.Variant);
			// Resolves the base name plus ".xml" for the configured customer and variant; an empty
			// result throws here, so Iterate never starts without a layout file.
			_confFile = MELDANIXLocale.getExistingLocaleBasedFile(dir, _confFile, ".xml", meldanixLocale);
			if (string.IsNullOrEmpty(_confFile))
			{
				throw new System.ApplicationException("Error opening configuration file");
			}
		}

		/// <summary>
		/// start the iteration procees. premmits a filter to include fields with emty properties or not.
		/// </summary>
		/// <param name="useIncludeEmptyItems"></param>
		public void Iterate(bool useIncludeEmptyItems = false)
		{
			// The includes file is not localized, and both files are read again on every Iterate
			// call.
			var includesProvider = new SysinfoIncludesProvider(dir + includesFile);
			_xmlDocument = new XmlDocument();
			_xmlDocument.XmlResolver = null;
			_xmlDocument.Load(_confFile);
			// The first "sysinfo" element is taken as the root of the layout.
			XmlNode node = _xmlDocument.GetElementsByTagName("sysinfo")[0];

			// Section filtering depends on the handler's type, so the same layout yields different
			// reports for different handlers.
			SysinfoPageMain mainPage = new SysinfoPageMain(node, includesProvider, useIncludeEmptyItems, _sysinfoPageHandler is ITestResultPageHandler, _sysinfoPageHandler is ISystemEventsPageHanlder);
			mainPage.CallHandler(_sysinfoPageHandler);
		}
	}
}
