/*
 * Maps the operating system's current region to a customer country code, a customer region and a
 * supported UI language, using a table read from an XML mapping file. The three public lookups
 * share one static dictionary. Each lookup first fills the dictionary through BuildCountryCache if
 * it is empty, then looks up the lowercased two-letter ISO code of the current region.
 * BuildCountryCache tries to download the mapping file into the data directory. It falls back to
 * the copy in the Configuration folder when the downloaded file is missing or cannot be read, then
 * turns country elements into CountryDefinition entries. Regions without an entry get fixed US or
 * English defaults.
 */
using System;
using System.Collections.Generic;
using meldanix.models.categorizer;
using meldanix.models.properties;
using System.IO;
using PelviMex;
using System.Globalization;
using System.Xml;

namespace meldanix.models.sysinfo.custom
{
    public class CustomCountryCodeMappings
    {
        /// <summary>
        /// Keys are the iso_code attribute exactly as written, but lookups lowercase the OS code,
        /// so only lowercase keys can match. If loading yields no entries, the dictionary stays
        /// empty and the next lookup runs the whole download and parse again.
        /// </summary>
        private static readonly Dictionary<string, CountryDefinition> countries = new Dictionary<string, CountryDefinition>();
        private static readonly ILog Log = Core.Instance.GetLogger(typeof(CustomCountryCodeMappings));

        private const String basefilename = "localemappings";

        public static String OSCountryCode(ExecuteOperationDelegate onReload)
        {
            // Taken from the current region settings, for example "US"; callers lowercase it
            // before the dictionary lookup.
            return RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }

        public static String CustomerCountryCode(ExecuteOperationDelegate onReload)
        {
            // An empty dictionary is the only trigger for loading; once any entry exists it is
            // never reloaded.
            if (countries.Count == 0)
            {
                BuildCountryCache();
            }

            string iso2 = OSCountryCode(null).ToLowerInvariant();
            // A region missing from the mapping file falls back to a fixed default here and in the
            // other two lookups.
            if (countries.ContainsKey(iso2) == false)
            {
                return "us";
            }
            return countries[iso2].CustomerCode.ToUpperInvariant();
        }

        public static String SupportedOSLanguage(ExecuteOperationDelegate onReload)
        {
            if (countries.Count == 0)
            {
                BuildCountryCache();
            }

            string iso2 = OSCountryCode(null).ToLowerInvariant();
            if (countries.ContainsKey(iso2) == false)
            {
                return "en";
            }
            // For example, region CH with supported_languages "de,fr,it" returns "fr" when the UI
            // language is French, and returns "de" when it is English.
            string lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLowerInvariant();
            for (int i = 0; i < countries[iso2].SupportedLanguages.Length; i++)
            {
                if (countries[iso2].SupportedLanguages[i] == lang)
                {
                    return lang;
                }
            }

            // No supported language matches the UI language, so the first one listed serves as the
            // country's default.
            if (countries[iso2].SupportedLanguages.Length > 0)
            {
                return countries[iso2].SupportedLanguages[0];
            }
            return "en";
        }

        public static String CustomerRegion(ExecuteOperationDelegate onReload)
        {
            if (countries.Count == 0)
            {
                BuildCountryCache();
            }

            string iso2 = OSCountryCode(null).ToLowerInvariant();
            if (countries.ContainsKey(iso2) == false)
            {
                return "US";
            }
            return countries[iso2].CustomerRegion;
        }



        private static void BuildCountryCache()
        {
            // The downloaded copy in the data directory is preferred; the copy under
            // Configuration, relative to the working directory, is the fallback.
            string localpath = Core.Instance.Application.DataDirectory + basefilename + ".xml";

            string networkpath = AppSetting.GetSetting("network.proxy." + basefilename, null);
            string url = Core.Instance.Internet.GetExecutableUrl(networkpath);
            // A failed download is only logged, so a copy downloaded earlier to localpath can
            // still be used.
            if (CategorizerUtility.DownloadCategorizerFile(url, localpath, false) == false)
            {
                Log.Error("PROXY FAILURE - Failed to download " + basefilename + ".xml");
                Log.Error("PROXY FAILURE -   Proxy used: " + networkpath);
                Log.Error("PROXY FAILURE -   Translated URL: " + url); 
            }

            if (!File.Exists(localpath))
            {
                localpath = "Configuration\\" + basefilename + ".xml";
            }

            
            string data = "";
            try
            {
                data = File.ReadAllText(localpath);
            }
            catch
            {
                Log.Error("Failed to read file: " + localpath);
                // Retries with the Configuration copy only if that copy was not the one that just
                // failed. If both reads fail, data stays empty, LoadXml below throws, and loading
                // ends with no entries.
                if (localpath != "Configuration\\" + basefilename + ".xml")
                {
                    localpath = "Configuration\\" + basefilename + ".xml";
                    try
                    {
                        data = File.ReadAllText(localpath);
                    }
                    catch
                    {
                        Log.Error("Failed to read file: " + localpath);
                    }
                }
            }

            XmlDocument document = new XmlDocument();
            // Keeps the parser from resolving external resources, such as DTDs, that the document
            // refers to.
            document.XmlResolver = null;
            try
            {
                document.LoadXml(data);
            }
            catch (System.Xml.XmlException e)
            {
                Log.Error("Failed to load country code mapping XML: " + e);
                return;
            }
            if (document.DocumentElement == null)
            {
                return;
            }
            XmlNodeList list = document.DocumentElement.ChildNodes;
            lock (countries)
            {
                // Comments and text nodes under the root are skipped.
                foreach (XmlNode nodeInfo in list)
                {
                    XmlElement elInfo = nodeInfo as XmlElement;
                    if (elInfo == null)
                    {
                        continue;
                    }
                    try
                    {
                        if (elInfo.Name != "country")
                        {
                            continue;
                        }
                        CountryDefinition elem = new CountryDefinition();
                        elem.ISOTwoLetterCode = elInfo.GetAttribute("iso_code");
                        elem.CustomerCode = elInfo.GetAttribute("custom_country");
                        elem.CustomerRegion = elInfo.GetAttribute("custom_region");
                        elem.Name = elInfo.GetAttribute("name");
                        elem.SupportedLanguages = elInfo.GetAttribute("supported_languages").Split(',');

                        // When an iso_code repeats, the first country element keeps the entry and
                        // later ones are ignored.
                        if (!countries.ContainsKey(elem.ISOTwoLetterCode))
                            countries.Add(elem.ISOTwoLetterCode, elem);
                    }
                    catch (Exception e)
                    {
                        Log.Error("Could not parse element: " + elInfo.Name);
                        Log.Debug(e.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds one country element's attributes. supported_languages is split on commas without
    /// trimming, so "de,fr" gives ["de","fr"].
    /// </summary>
    public struct CountryDefinition
    {
        public String CustomerCode { get; set; }
        public String CustomerRegion { get; set; }
        public String[] SupportedLanguages { get; set; }
        public String Name { get; set; }
        public String ISOTwoLetterCode { get; set; }
    }
}
