/*
 * Creates a new JaldalixLiteScriptConfirmationPage on every getNewPage call, and getHash returns
 * ToString().
 */
using meldanix.interfaces;

namespace meldanix.views.pages.testing.scriptconfirmation.lttlite
{
	internal class JaldalixLiteScriptConfirmationPageFactory : IPageFactory
	{
		public JaldalixLiteScriptConfirmationPageFactory()
		{
		}

		public string getHash()
		{
			return this.ToString();
		}

		public object getNewPage()
		{
			return new JaldalixLiteScriptConfirmationPage();
		}
	}
}
