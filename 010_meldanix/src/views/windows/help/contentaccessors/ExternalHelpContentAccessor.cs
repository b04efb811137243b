/*
 * Holds help text loaded from a named file. The title is added once in the constructor, and the
 * shared preparation runs on each access. Null content is logged and returns null. A source
 * matches when its ToString equals the filename.
 */
using meldanix.interfaces;

namespace meldanix.views.windows.help.contentaccessors
{
	internal class ExternalHelpContentAccessor : IHelpContentAccessor
	{
		private readonly string _filename;
		private readonly string _content;

	    private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof (ExternalHelpContentAccessor));

		public ExternalHelpContentAccessor(string filename, string content, string title)
		{
			_filename = filename;
			// The title is added only when there is content, so null stays null and GetHelpContent
			// can detect it.
			_content = content == null ? null : HelpContentUtility.AddTitle(content, title);
		}

		public string GetHelpContent()
		{
			if (_content == null)
			{
                Log.Error("Attempting to access invalid content from the file:  " + _filename);
				return null;
			}

			return HelpContentUtility.PrepareAndCorrectContent(_content);
		}

		public bool IsObjectSource(object otherSource)
		{
			return _filename == otherSource.ToString();
		}
	}
}
