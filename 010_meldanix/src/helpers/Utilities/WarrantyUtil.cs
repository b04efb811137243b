/*
 * Finds a device's warranty dates and keeps them in registry-backed settings. GetWarranty reads
 * the request status, end date and start date from the first system device that asapi reports, and
 * turns a bad status into an error code. For the "idea" variant, UpdateWarrantyInfoIdea downloads
 * a warranty page instead. It turns the page's HTML body into XML through an XSLT named by a
 * setting, and stores the latest expiration date it finds. StartDate and EndDate persist between
 * calls, so GetWarranty for that variant and WarrantyRequestAllowed depend on an end date stored
 * by an earlier lookup.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;

using meldanix.models.properties;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using meldanix.interfaces;
using meldanix.models.sysinfo.custom;
using asapi;
using PelviMex;
using PelviMex.Internet;
using PelviMex.Utilities.Numeric;
using PelviMex.Utilities;

namespace meldanix.helpers.Utilities
{
    public class WarrantyUtil
    {
        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(WarrantyUtil));
        
        /// <summary>
        /// When the device reports status OK, returns the raw end-date text. It returns
        /// NO_INTERNET, COMMUNICATION_ERROR or ERROR for any other status or a missing status, and
        /// an empty string when no device or no end-date property is found. For the "idea" variant
        /// it returns the stored EndDate without querying any device.
        /// </summary>
        public static string GetWarranty()
        {
            if (controllers.MainController.Instance.Core.Configuration.Variant.ToLowerInvariant() == "idea")
            {
                return EndDate;
            }
            DeviceCapability devCap = DeviceCapability.System();
            string prop = "WarrantyEndDate";
            string result = "";
            Device device = asapicsharp.firstDevice(devCap);

            if (device != null)
            {
                DeviceProperty requestProp = device.property("WarrantyRequestStatus");
                DeviceProperty warrantyEndProp = device.property(prop);
                DeviceProperty warrantyStartProp = device.property("WarrantyStartDate");
                
                if (requestProp != null)
                {
                    string status = requestProp.value().toString();
                    if (status != "OK")
                    {
                        if (status == "COMMUNICATION_ERROR")
                        {
                            // A communication failure is reported as NO_INTERNET whenever
                            // downloads are not set to Always, so callers can tell a blocked
                            // connection from a failed one.
                            if (controllers.MainController.Instance.Core.Internet.Access.DownloadLevelAllowed != InternetAccessDownloadLevel.Always)
                                return "NO_INTERNET";
                            else
                                return "COMMUNICATION_ERROR";
                        }
                        else
                        {
                            // Failed to get a proper value, request the Warranty information now!
                            if (WarrantyRequestAllowed())
                            {
                                // Only the end-date property is asked to refresh; this call still
                                // returns ERROR, and a refreshed value can only be read by a later
                                // call.
                                asapicsharp.requestSystemInformationRefresh(device, prop);
                            }
                            return "ERROR";
                        }
                    }
                }
                else
                {
                    return "ERROR";
                }
                
                if(warrantyEndProp != null)
                {
                    // result keeps the untrimmed text while EndDate stores it trimmed, so the
                    // returned string and the stored one can differ by surrounding whitespace.
                    result = warrantyEndProp.value().toString();
                    EndDate = warrantyEndProp.value().toString().Trim();
                }
                if (warrantyStartProp != null)
                {
                    StartDate = warrantyStartProp.value().toString().Trim();
                }
                else
                {
                    // Logged only when the start-date property is missing; a missing end date just
                    // leaves result empty with no log entry.
                    LOG.Error("WarrantyUtil.GetProperty - failed to get property from asapi, device = " + device.toString() + " devcap = " + devCap.toString() + ", prop = " + prop);
                }
            }
            else
            {
                LOG.Error("WarrantyUtil.GetProperty - failed to get device from asapi, devcap = " + devCap.toString() + ", prop = " + prop);
            }

            return result;
        }

        /// <summary>
        /// Kept in a registry setting, so the value outlives the process; in this class only
        /// GetWarranty writes it.
        /// </summary>
        public static string StartDate
        {
            get
            {
                return RegistrySetting.WARRANTY_START_DATE.StringValue;
            }
            private set
            {
                RegistrySetting.WARRANTY_START_DATE.StringValue = value;
            }
        }

        /// <summary>
        /// Also registry-backed; GetWarranty and ProcessWarrantyResponse write it, and
        /// WarrantyRequestAllowed and WarrantyInformationAvailable read it.
        /// </summary>
        public static string EndDate
        {
            get
            {
                return RegistrySetting.WARRANTY_END_DATE.StringValue;
            }
            private set
            {
                RegistrySetting.WARRANTY_END_DATE.StringValue = value;
            }
        }

        /// <summary>
        /// The arguments only choose which localized URL is returned and are not put into it. A
        /// product of four or more characters with a seven-character serial picks the show URL; a
        /// six-character serial falls back to the lookup URL.
        /// </summary>
        public static object GetWarrantyLink(string prod, string serial)
        {
            string url;
            if (prod.Length >= 4 && serial.Length == 7)
            {
                url = MeldanixLocalization.GetString("warranty.show.url");
            }
            else
            {
                url = MeldanixLocalization.GetString("warranty.lookup.url");
            }
            return url;
        }

        /// <summary>
        /// A setting that is missing or fails to parse leaves allow false, so requests are then
        /// allowed only once an end date has been stored.
        /// </summary>
        public static bool WarrantyRequestAllowed()
        {
            string setting = AppSetting.GetAlternateSetting("libEvritraInfo", "RequestWarrantyOnStartup.value");

            bool allow;
            bool.TryParse(setting, out allow);
            return allow || !string.IsNullOrEmpty(RegistrySetting.WARRANTY_END_DATE.StringValue);
        }

        /// <summary>
        /// True if requests are allowed, an end date is stored, or the warranty cache file exists
        /// under the application data directory.
        /// </summary>
        public static bool WarrantyInformationAvailable()
        {
            return WarrantyRequestAllowed() ||
                !string.IsNullOrEmpty(RegistrySetting.WARRANTY_END_DATE.StringValue) ||
                File.Exists(controllers.MainController.Instance.Core.Application.DataDirectory + "libEvritraInfoCache\\warranty.cache");
        }
        

        /// <summary>
        /// Runs synchronously. Without Always download access it just invokes onComplete. Otherwise
        /// it marks the check in progress, resolves the lookup URL, downloads the page and hands it
        /// to ProcessWarrantyResponse, which clears the flag and invokes onComplete.
        /// </summary>
        public static void UpdateWarrantyInfoIdea(ExecuteOperationDelegate onComplete)
        {
            if (controllers.MainController.Instance.Core.Internet.Access.DownloadLevelAllowed != InternetAccessDownloadLevel.Always)
            {
                Execute(onComplete);
                return;
            }
            WarrantyCheckProgressWrapper.InProgress = true;
            string url;
            try
            {
                url = controllers.MainController.Instance.Core.Internet.GetExecutableUrl("proxy://50b282e0-9b5e-4b9d-9367-3d0d0d1fe6d8", null);
            }
            catch (Exception e)
            {
                LOG.Error("An error occured while trying to get the warranty lookup url: " + e.Message);
                Execute(onComplete);
                return;
            }
            string warrantyResponse = controllers.MainController.Instance.DownloadUtility.DownloadText(url, null);
            ProcessWarrantyResponse(warrantyResponse, onComplete);
        }

        /// <summary>
        /// Keeps the latest expiration date among all data elements and skips missing or unparsable
        /// ones; EndDate is overwritten only when at least one date parsed. Errors are logged, and
        /// the progress flag is cleared and onComplete run in either case.
        /// </summary>
        private static void ProcessWarrantyResponse(string response, ExecuteOperationDelegate onComplete)
        {
            try
            {
                XmlDocument xml = GetWarrantyXml(response);
                if (xml != null)
                {
                    System.DateTime end = System.DateTime.MinValue;
                    foreach (XmlNode dataNode in xml.GetElementsByTagName("data"))
                    {
                        XmlNode node = dataNode["expiration-date"];
                        System.DateTime expirationDate;
                        if (node != null && DateTimeParser.TryParseDateWithUSCulture(node.InnerText, out expirationDate) && expirationDate > end)
                        {
                            // For example, two data elements whose dates are a year apart leave
                            // end at the later date, whatever their order.
                            end = expirationDate;
                        }
                    }
                    if (end != System.DateTime.MinValue)
                    {
                        EndDate = end.ToShortDateString();
                    }
                }
            }
            catch (Exception e)
            {
                LOG.Error("An error occurred while trying to parse the warranty info: " + e.Message);
            }
            WarrantyCheckProgressWrapper.InProgress = false;
            Execute(onComplete);
        }

        /// <summary>
        /// Returns null when the text has no body element. Otherwise it strips img, br and a tags
        /// and non-breaking-space entities from the body content, closes unclosed tags, and wraps
        /// the result in html and body elements. The XSLT at WARRANTY_TRANSFORM_URL then turns that
        /// document into the warranty XML.
        /// </summary>
        private static XmlDocument GetWarrantyXml(string text)
        {
            Regex bodyText = new Regex("<body[^>]*>(?<text>.*)</body>", RegexOptions.Singleline);
            Match match = bodyText.Match(text);
            if (match.Success)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver set, loading does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                Regex rx = new Regex("<(img|br|a)[^>]*>");
                text = rx.Replace(match.Groups["text"].Value, "");
                text = text.Replace("&nbsp;", " ");
                text = text.Replace("</a>", "");
                text = SanitizeHtml(text);
                doc.LoadXml("<html><body>" + text + "</body></html>");
                XslCompiledTransform transform = new XslCompiledTransform();
                using (var memStream = new System.IO.MemoryStream())
                {
                    transform.Load(AppSetting.WARRANTY_TRANSFORM_URL.StringValue);
                    transform.Transform(doc, null, memStream);

                    // Rewound so Load reads the transform output from its start.
                    memStream.Position = 0;

                    XmlDocument warrantyDocument = new XmlDocument();
                    warrantyDocument.Load(memStream);
                    return warrantyDocument;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Appends an end tag for each opening that has no matching closing. Each distinct tag name
        /// is counted once: text with two p openings and one p closing gets one p end tag appended.
        /// Names found later are prepended to the suffix, so they are closed first.
        /// </summary>
        private static string SanitizeHtml(string text)
        {
            List<string> allTags = new List<string>();
            string newTagsAtTheEnd = "";

            Regex findAllTags = new Regex("<([A-Z][A-Z0-9]*)\\b[^>]*>", RegexOptions.IgnoreCase);
            foreach (Match m in findAllTags.Matches(text))
            {
                string tag = m.Groups[1].Value;
                if (!allTags.Contains(tag))
                {
                    allTags.Add(tag);

                    // Openings that contain a slash, such as self-closing tags, are not counted,
                    // so they get no added end tag.
                    Regex tagStart = new Regex("<" + tag + "\\b[^>^/]*>", RegexOptions.IgnoreCase);
                    Regex tagEnd = new Regex("</" + tag + ">");

                    MatchCollection tagEnds = tagEnd.Matches(text);
                    MatchCollection tagStarts = tagStart.Matches(text);
                    for (int i = 0; i < tagStarts.Count - tagEnds.Count; i++)
                    {
                        newTagsAtTheEnd = "</" + tag + ">" + newTagsAtTheEnd;
                    }
                }
            }
            return text + newTagsAtTheEnd;
        }

        /// <summary>
        /// Invokes the completion callback only when one was given, so callers may pass null.
        /// </summary>
        private static void Execute(ExecuteOperationDelegate func)
        {
            if (func != null)
            {
                func();
            }
        }
    }
}
