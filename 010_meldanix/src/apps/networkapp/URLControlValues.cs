/*
 * Represents a choice among no control URL, Google or Yahoo, keeping a display name, host and enum
 * value together, with each Is method setting all three at once.
 */
#define NOLOG
#define NETVIEWTEST

using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using log4net;

namespace meldanix.apps.networkapp
{
	/// <summary>
	/// Summary description for URLControlValues.
	/// </summary>
	internal class URLControlValues
	{
		public enum   URLControlGroup {none, google, yahoo};
		public URLControlGroup eValue;
        /// <summary>
        /// These shared statics are not readonly, so changing one alters what later Is calls
        /// assign.
        /// </summary>
        public static String None = "None";        
        public static String urlNone = "";        
        public static String Google = "Google";        
        public static String urlGoogle = "www.google.com";
        public static String Yahoo = "Yahoo";        
        public static String urlYahoo = "www.yahoo.com";
        public String DisplayName = "";
        public String url = "";

		/// <summary>
		/// New instances start as none, with an empty url.
		/// </summary>
		public URLControlValues()
		{
			IsNone();
		}
		
		public void IsNone()
		{
			DisplayName = None;
			url = urlNone;
			eValue = URLControlGroup.none;
		}

		public void IsYahoo()
		{
			DisplayName = Yahoo;
			url = urlYahoo;
			eValue = URLControlGroup.yahoo;
		}
		 
		public void IsGoogle()
		{
			DisplayName = Google;
			url = urlGoogle;
			eValue = URLControlGroup.google;
		}
	}
}
