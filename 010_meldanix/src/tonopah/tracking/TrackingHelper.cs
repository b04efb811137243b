/*
 * Builds tracking URLs and hands them to WebRequestManager.Instance.SendData to be sent as HTTP
 * GET requests. Each base URL comes from a localized alternate string in the "scriptlets" set. A
 * single "data=value&" or "addon=value&" query parameter is added to it, and
 * DataUploadManager.AppendDataToUrl then receives a list of field names. That list is only "id"
 * for ordinary tracking and "id", "bdid", "os" for validation failures. TrackingDataSerializer
 * stores one object as XML text in an AppStateDataStore under a fixed key and reads it back,
 * logging any exception instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using System.Web;
using System.Xml.Serialization;

using meldanix.models.properties;
using Meldanix.DataStore;

using meldanix.models.scriptlet.actions;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;

namespace meldanix.tonopah.tracking
{
    /// <summary>
    /// The base URL fields are instance fields, so each new TrackingHelper looks its strings up
    /// again on first use.
    /// </summary>
    class TrackingHelper
    {
        /// <summary>
        /// Only ApplicationUrl takes this lock; the other cached URLs are filled without it.
        /// </summary>
        object _lockObject = new object();
        string _clickurl;
        string _viewurl;
        string _msgurl; // messageurl
        string _triggerurl;
        string _appurl;


        private string LocalizedAlternateString(String key)
        {
            return MeldanixLocalization.GetAlternateString("scriptlets", key);
        }

        string ClickUrl
        {
            get
            {
                // The lookup is repeated whenever the cached value is null or empty, so an empty
                // localized value is fetched again on every call.
                if (string.IsNullOrEmpty(_clickurl))
                {
                    _clickurl = LocalizedAlternateString("Tonopah.Tracking.Offer.clickurl");
                }
                return _clickurl;
            }
        }

        string ApplicationUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_appurl))
                {
                    lock (_lockObject)
                    {
                        _appurl = LocalizedAlternateString("Tonopah.Tracking.Offer.clickurl").Replace("click", "application");
                    }
                }
                return _appurl;
            }
        }

        string ViewUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_viewurl))
                {
                    _viewurl = LocalizedAlternateString("Tonopah.Tracking.Offer.displayurl");
                }
                return _viewurl;
            }
        }

        string TriggerUrl
        {
            get 
            {
                if (string.IsNullOrEmpty(_triggerurl))
                {
                    _triggerurl = LocalizedAlternateString("Tonopah.Tracking.Message.triggerurl");
                }

                return _triggerurl;
            }
        }

        string ValidationFailureUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_msgurl))
                {
                    _msgurl = LocalizedAlternateString("Tonopah.Validation.Error.Url.Message");
                }
                return _msgurl;
            }
        }

        // Tracking manager to write to a specific S3 bucket test file
        public void SendInfoToImsServerFile(string s3FileName, string data)
        {
            string options = "";
            if (!String.IsNullOrEmpty(data))
            {
                // The value is concatenated without URL encoding, and the trailing "&" is kept in
                // the final query string.
                options += ("data=" + data + "&");
            }
            // This reads the localized string directly and bypasses the ClickUrl cache.
            String clickUrl = LocalizedAlternateString("Tonopah.Tracking.Offer.clickurl");
            clickUrl = clickUrl.Replace("click", s3FileName);
            SendTrackingInfo(clickUrl, options);
        }

		// Based on the data sent as well as the url, the Url is sent to the IMS server
		public void SendInfoToImsServerUrl(string url, string data)
        {
            string options = "";
            if (!String.IsNullOrEmpty(data))
            {
                options += ("data=" + data + "&");
            }
            SendTrackingInfo(url, options);
        }

        public void SendClickInfo(string messageName)
        {
            string options = "";
            if (!String.IsNullOrEmpty(messageName))
            {
                options += ("data=" + messageName + "&");
            }

            // With an empty messageName the options stay empty, AppendOptionsToUrl returns "", and
            // nothing is sent.
            SendTrackingInfo(ClickUrl, options);
        }

        // New tracking requirements for application events
        public void SendApplicationInfo(string message)
        {
            string options = "";
            if (!String.IsNullOrEmpty(message))
            {
                options += ("data=" + message + "&");
            }
            SendTrackingInfo(ApplicationUrl, options);
        }

        public void SendViewInfo(string messageName)
        {
            string options = "";
            if (!String.IsNullOrEmpty(messageName))
            {
                options += ("data=" + messageName + "&");
                // Unlike the click and application senders, view and trigger events only send when
                // a name is given.
                SendTrackingInfo(ViewUrl, options);
            }
        }

        public void SendTriggerInfo(string messageName)
        {
            string options = "";
            if (!String.IsNullOrEmpty(messageName))
            {
                options += ("data=" + messageName + "&");
                SendTrackingInfo(TriggerUrl, options);
            }
        }

        //  Someone needs to send this info and it should not be credentialing since they
        // wouldn't pass anyway
        public void SendValidationFailed(string messageName)
        {
            string options = "";
            if (!String.IsNullOrEmpty(messageName))
            {
                options += ("addon=" + messageName + "&");
                // This uses "addon=" rather than "data=" and goes through the sender that asks for
                // the extra "bdid" and "os" fields.
                SendValidationFailedInfo(ValidationFailureUrl, options);
            }
        }

        //Sends message to the url specified along with any option parameters
        //Parameters are added to the querystring
        void SendTrackingInfo(string url, string options)
        {
            // An empty result means either the URL or the options were missing, and it is the
            // signal to send nothing.
            string fullUrl = AppendOptionsToUrl(url, options);
            if (!string.IsNullOrEmpty(fullUrl))
            {
                WebRequestManager.Instance.SendData(DataUploadManager.AppendDataToUrl(fullUrl, new List<string>()
                                                                                                    {"id"}));
            }
        }

        void SendValidationFailedInfo(string url, string options)
        {
            string fullUrl = AppendOptionsToUrl(url, options);
            if (!string.IsNullOrEmpty(fullUrl))
            {
                WebRequestManager.Instance.SendData(DataUploadManager.AppendDataToUrl(fullUrl, new List<string>()
                                                                                                    {"id", "bdid", "os"}));
            }
        }

        //Appends options to url
        string AppendOptionsToUrl(string url, string options)
        {
            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(options))
            {
                if (!url.EndsWith("?"))
                {
                    url = url + "?";
                }

                return url + options;
            }
            return "";
        }
    }
	
    /// <summary>
    /// Each instance is bound to one type and one data store key, so only objects of that type
    /// round-trip.
    /// </summary>
    class TrackingDataSerializer
    {
        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(TrackingDataSerializer));

        AppStateDataStore _dataStore;
        string _keyname;
        System.Type _type;
        
        public TrackingDataSerializer(System.Type type, string keyname)
        {
            _dataStore = new AppStateDataStore();
            _keyname = keyname;
            _type = type;
        }
        
        public void SerializeData(object data)
        {
            try
            {
                StringWriter sw = new StringWriter(new StringBuilder());
                XmlSerializer xsO = new XmlSerializer(_type);
    
                // XmlSerializer writes the object as XML text into the StringBuilder-backed
                // writer.
                xsO.Serialize(sw, data);
    
                String outvalue = sw.ToString();
                sw.Close();
                _dataStore.insert(_keyname, outvalue);
            } catch (Exception ex) {
                // Errors are logged and swallowed, so a failed save leaves the previously stored
                // value in place.
                LOG.Error(ex.ToString());
            }
        }

        public object DeSerializeData()
        {
            try
            {
                String data = _dataStore.data(_keyname);

                StringReader sr = new StringReader(data);

                XmlSerializer xsO = new XmlSerializer(_type);

                // Any exception while reading or parsing is logged and null is returned, so
                // callers must check for null.
                return xsO.Deserialize(sr);
            } catch (Exception ex) {
                LOG.Error(ex.ToString());
            }
            return null;
        }
    }
}
