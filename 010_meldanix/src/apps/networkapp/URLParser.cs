using System;

namespace meldanix.apps.networkapp
{
	internal class URLParser
	{
		/// <summary>
		/// The site's favicon: /favicon.ico at the root of the page's host.
		/// </summary>
		public static string FindFavIconPath(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + url, UriKind.Absolute, out uri))
			{
				return "";
			}
			return uri.GetLeftPart(UriPartial.Authority) + "/favicon.ico";
		}
	}
}
