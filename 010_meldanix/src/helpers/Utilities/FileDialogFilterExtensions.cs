/*
 * Builds a localized file-dialog filter offering HTML and text documents.
 */
using meldanix.models.properties;

namespace meldanix.helpers.Utilities {
	public class FileDialogFilterExtensions
	{

		public static string GetTextAndHtmlExtensionsFilter()
		{
				// Label and pattern pairs are joined by '|', with HTML listed first.
				string filter = MeldanixLocalization.GetString("filedialog.html.documents") + " (*.html)|*.html" + "|"
								+ MeldanixLocalization.GetString("filedialog.text.documents") + " (*.txt)|*.txt";

				return filter;
		}
	}

}
