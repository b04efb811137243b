/*
 * Appends query-string variables to a URL, each picked by a fixed key whose value comes from
 * application state, system information or the clock. AppendDataToUrl first makes sure the URL
 * ends in a '?' or '&' separator. It then hands each requested key to AddGetVariable, which looks
 * up the value and appends key=value with the value URL-encoded. Machine- and time-dependent
 * values go through the static DependencyProvider field, so assigning a different provider changes
 * where those come from; the other keys read PelviMex.Core.Instance directly. Unknown keys, and
 * keys whose value is null or empty, add nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using meldanix.models.properties;
using PelviMex;
using PelviMex.Internet;
using meldanix.controllers.tonopah;
using meldanix.controllers;
using System.Web;

namespace meldanix.helpers.Utilities {
    public static class UrlAppender {
        /// <summary>
        /// Shared static read on every lookup; assigning another implementation changes the values
        /// of bkgrnd, country, os, pr, saaver, time and tm for all later calls.
        /// </summary>
        internal static IUrlAppenderDependencyProvider DependencyProvider = new DefaultUrlAppenderDependencyProvider();

        /// <summary>
        /// Default provider that forwards each request to the live application, settings,
        /// system-info and clock sources.
        /// </summary>
        private class DefaultUrlAppenderDependencyProvider : IUrlAppenderDependencyProvider {
            public bool IsAppRunningInBackground() {
                return MainController.Instance.IsAppRunningInBackground();
            }

            public string GetRegionName() {
                // Builds a RegionInfo from the configured country setting and returns its
                // two-letter ISO code; RegionInfo throws ArgumentException for a name it does not
                // recognise, and neither this class nor AddGetVariable catches it.
                return new System.Globalization.RegionInfo(meldanix.controllers.tonopah.TonopahSettings.Get.Country).TwoLetterISORegionName;
            }

            public string GetOperatingSystemDescription() {
                return meldanix.models.sysinfo.custom.SystemTypeInfo.OperatingSystem();
            }

            public string GetSystemProductDescription() {
                return meldanix.models.sysinfo.custom.SystemTypeInfo.MachineTypeName(null);
            }

            public string GetSupportAssistAgentVersion() {
                return PelviMex.State.SupportAssistAgentManager.GetVersionInfo();
            }

            public long GetCurrentUnixUtcTimeInSeconds() {
                return PelviMex.Utilities.Numeric.DateTimeUtility.CurrentUnixTimestampSeconds();
            }

            public string GetCurrentFormattedUtcDateTime() {
                // Fixed 14-character stamp of year, month, day, 24-hour hour, minute and second
                // with no separators.
                return DateTime.UtcNow.ToString("yyyyMMddHHmmss");
            }
        }

        /// <summary>
        /// A null or empty url is returned unchanged. Otherwise the URL is copied into a builder,
        /// gets a separator if needed, and then gets each requested variable in list order; a null
        /// list adds only the separator. Example: "page?a=1" with ["version"] becomes
        /// "page?a=1&amp;version=2", and "page" with an empty list becomes "page?".
        /// </summary>
        public static string AppendDataToUrl(string url, List<string> getVariables) {
            if (String.IsNullOrEmpty(url)) {
                return url;
            }

            var result = new StringBuilder(url);
            var ci = CultureInfo.InvariantCulture;

            // Adds '?' when the URL has no query yet and '&' when it has one. A URL already ending
            // in either, such as "page?" or "page?a=1&", gets nothing extra.
            if (!url.EndsWith("&", false, ci) && !url.EndsWith("?", false, ci)) {
                result.Append(url.Contains("?") ? "&" : "?");
            }

            foreach (var getVar in getVariables ?? new List<string>()) {
                AddGetVariable(result, getVar);
            }

            return result.ToString();
        }

        /// <summary>
        /// Resolves one key to its value and appends it. An exception from any value lookup
        /// propagates to AppendDataToUrl's caller. An empty value means nothing at all is written,
        /// neither separator nor key.
        /// </summary>
        private static void AddGetVariable(StringBuilder result, string getVar) {
            var value = "";

            // Keys match case-sensitively; an unlisted key leaves value empty, and the check below
            // skips it.
            switch (getVar) {
                case "bdid":
                    value = PelviMex.Core.Instance.VersionInformation.GetBuildId();
                    break;

                case "bkgrnd":
                    // bool.ToString gives "True" or "False", which is lowercased to match the
                    // "true"/"false" of the dl and up keys.
                    value = DependencyProvider.IsAppRunningInBackground().ToString().ToLowerInvariant();
                    break;

                case "build":
                    // Dots become underscores, so a value such as 1.2.3 is sent as 1_2_3.
                    value = PelviMex.Core.Instance.VersionInformation.GetBuildIdRevision().Replace(".", "_");
                    break;

                case "country":
                    value = DependencyProvider.GetRegionName();
                    break;

                case "dl":
                    // "true" only for the All download level; every other level gives "false".
                    value = PelviMex.Core.Instance.Internet.Access.DownloadLevelAllowed == InternetAccessDownloadLevel.All ? "true" : "false";
                    break;

                case "id":
                    value = PelviMex.Core.Instance.Application.MachineGuid;
                    break;

                case "lang":
                    value = PelviMex.Core.Instance.Localization.Language;
                    break;

                case "os":
                    value = DependencyProvider.GetOperatingSystemDescription();
                    break;

                case "pr":
                    value = DependencyProvider.GetSystemProductDescription();
                    break;

                case "saaver":
                    value = DependencyProvider.GetSupportAssistAgentVersion().Replace(".", "_");
                    break;

                case "time":
                    value = DependencyProvider.GetCurrentUnixUtcTimeInSeconds().ToString();
                    break;

                case "tm":
                    value = DependencyProvider.GetCurrentFormattedUtcDateTime();
                    break;

                case "up":
                    // "true" for either the All or the All_WarningLogOnly upload level; every
                    // other level gives "false".
                    value = PelviMex.Core.Instance.Internet.Access.UploadLevelAllowed == InternetAccessUploadLevel.All_WarningLogOnly ||
                            PelviMex.Core.Instance.Internet.Access.UploadLevelAllowed == InternetAccessUploadLevel.All
                        ? "true"
                        : "false";
                    break;

                case "version":
                    // Constant, so it is always appended when requested.
                    value = "2";
                    break;

                case "wr":
                    // If the stored value is missing or empty, wr is left out.
                    value = PelviMex.Core.Instance.DataStore.GetValue("AwrEndDateString");
                    break;
            }

            if (String.IsNullOrEmpty(value)) {
                return;
            }

            // The first variable follows the '?' or '&' added by AppendDataToUrl; each later one
            // needs its own '&'.
            if (!result.ToString().EndsWith("?") && !result.ToString().EndsWith("&")) {
                result.Append("&");
            }
            // Only the value is encoded; the key is written as is, and every key above is plain
            // letters.
            result.Append(getVar + "=");
            result.Append(HttpUtility.UrlEncode(value)); //For example, space becomes '+' instead of '%20'.
        }
    }
}
