using System;
using System.Drawing;
using System.IO;
using System.Net;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// The default web browser as the engine reports it.
	/// </summary>
	internal class WebbrowserItems
	{
		public string browserName = "";
		public string version = "";
		public string defaultHomePage = "";
		public string iconBrowser = "";

		/// <summary>
		/// Downloads the image at the given address; null when it cannot be had.
		/// </summary>
		public static Image URItoBitmap(string uri)
		{
			if (string.IsNullOrEmpty(uri))
			{
				return null;
			}
			try
			{
				using (WebClient client = new WebClient())
				{
					return Image.FromStream(new MemoryStream(client.DownloadData(uri)));
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
