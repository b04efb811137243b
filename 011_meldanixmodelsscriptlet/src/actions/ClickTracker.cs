using System;

namespace meldanix.models.scriptlet.actions
{
	// the ClickTracker holds the tracking urls, which are resolved
	// from the localized strings the first time they are needed

	public class ClickTracker
	{
		private static string __clickurl = null;
		private static string __viewurl = null;
		private static string __msgurl = null;
		private static string __mstrurl = null;
		private static string __mfsturl = null;
        private static string __dismissurl = null;
        

		public static string ClickUrl
		{
			get
			{
				// An empty lookup result is not cached, so the lookup is retried on every read
				// until it returns text.
				if (String.IsNullOrEmpty(__clickurl))
				{
                    __clickurl = UtilityFunctions.GetLocalizedString(
                        "Tonopah.Tracking.Offer.clickurl");
                }

				return __clickurl;
			}
		}

		public static string ViewUrl
		{
			get
			{
				if (String.IsNullOrEmpty(__viewurl))
				{
                    __viewurl = UtilityFunctions.GetLocalizedString(
                        "Tonopah.Tracking.Offer.displayurl");
                }

				return __viewurl;
			}
		}

        public static string DismissUrl
        {
            get
            {
                if (String.IsNullOrEmpty(__dismissurl))
                {
                    __dismissurl = UtilityFunctions.GetLocalizedString(
                        "Tonopah.Tracking.Message.dismissurl");
                }

                return __dismissurl;
            }
        }


		public static string MsgValidationFailureUrl
		{
			get
			{
				if (String.IsNullOrEmpty(__msgurl))
				{
					// resolved late, on first use, rather than at startup
					__msgurl = UtilityFunctions.GetLocalizedString(
						"Tonopah.Validation.Error.Url.Message");
				}

				return __msgurl;
			}
		}

		public static string MstrValidationFailureUrl
		{
			get
			{
				if (String.IsNullOrEmpty(__mstrurl))
				{
					__mstrurl = UtilityFunctions.GetLocalizedString(
						"Tonopah.Validation.Error.Url.Master");
				}

				return __mstrurl;
			}
		}

		public static string MfstValidationFailureUrl
		{
			get
			{
				if (String.IsNullOrEmpty(__mfsturl))
				{
					__mfsturl = UtilityFunctions.GetLocalizedString(
						"Tonopah.Validation.Error.Url.Manifest");
				}

				return __mfsturl;
			}
		}

		//====================================================================
		// Inner Functions
		//====================================================================
		
		public static void SendClickInfo(string messageName, string clickedUrl)
		{
			// send a click.
			// this is the message name we are tracking
			// and the url that we are 'sending' them to.

			string options = "";

			// Either part may be missing; with both empty the options stay empty and
			// SendTrackingInfo sends nothing.
			if (!String.IsNullOrEmpty(messageName))
			{
				// Values are escaped before they are appended, and every pair ends in "&", e.g.
				// "s=promo&u=x&".
				options += "s=" + Uri.EscapeDataString(messageName) + "&";
			}

			if (!String.IsNullOrEmpty(clickedUrl))
			{
				options += "u=" + Uri.EscapeDataString(clickedUrl) + "&";
			}

			SendTrackingInfo(ClickUrl, options);
		}

		public static void SendViewInfo(string messageName)
		{
			// send a view
			// this is the message name we are tracking

			string options = "";

			// A view without a message name is dropped here, before the url is even resolved.
			if (!String.IsNullOrEmpty(messageName))
			{
				options += "s=" + messageName + "&";
                
                SendTrackingInfo(ViewUrl, options);
			}
		}

        public static void SendDismissInfo(string messageName)
        {
            // send a dismiss
            // this is the message name we are tracking

            string options = "";

            if (!String.IsNullOrEmpty(messageName))
            {
                options += "s=" + messageName + "&";

                SendTrackingInfo(DismissUrl, options);
            }
        }


		public static void SendMessageValidationFailed(string messageName)
		{
			string options = "";

			if (!String.IsNullOrEmpty(messageName))
			{
				options += "s=" + messageName + "&";

				SendTrackingInfo(MsgValidationFailureUrl, options);

			}
		}

		public static void SendManifestValidationFailed(string uuid)
		{
			string options = "";

			// The uuid goes out under the same "s" key that message names use.
			if (!String.IsNullOrEmpty(uuid))
			{
				options += "s=" + uuid + "&";

				SendTrackingInfo(MfstValidationFailureUrl, options);
			}
		}

		public static void SendMasterValidationFailed(string uuid)
		{
			string options = "";

			if (!String.IsNullOrEmpty(uuid))
			{
				options += "s=" + uuid + "&";

				SendTrackingInfo(MstrValidationFailureUrl, options);
			}
		}

		/// <summary>
		/// All trackers share this path; the final request is url plus options, e.g.
		/// "base?s=promo&amp;".
		/// </summary>
		private static void SendTrackingInfo(string url, string options)
		{
			// Nothing is sent when the url resolved empty or no parameter was built, so an
			// unconfigured tracker stays silent.
			if (!String.IsNullOrEmpty(url) && 
				!String.IsNullOrEmpty(options))
			{
				// A trailing "?" is added only when missing, so a configured url that already ends
				// in "?" is not doubled; a url that already has a query part still gets a second
				// "?".
				if (!url.EndsWith("?"))
				{
					url += "?";
				}

				DataUploadManager.SendData(url + options);
			}
		}

	}
}
