/*
 * Applies settings requests that arrive as strings. Requests can write data-store values, register
 * or unregister external help structure files, set download and upload opt-in levels, pick direct,
 * system or manual proxy settings, toggle the agent's active monitoring through its executable, or
 * load install settings from a config XML. Most methods return null on success and a
 * CrossProcessError string on failure, logging the failure as well. ConfigureBackgroundMonitor
 * instead returns the output of the process it runs. Decryption, process runs and app
 * configuration go through the assignable DependencyProvider. Help failures are expanded into file
 * lists by private helpers that walk the loaded topic tree.
 */
namespace meldanix.controllers.simplerequest
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using PelviMex;
    using PelviMex.DataStore;
    using PelviMex.Internet;
    using PelviMex.Utilities.Linq;

    using meldanix.interfaces;
    using meldanix.models.externalhelp;
    using meldanix.utility;
    using meldanix.utility.encryption;

    using appupdatercommon.utilities;
    using appupdatercommon.CoreLanguage.Collections.Generic;
    using appupdatercommon.CoreLanguage.TypeExtensions;

    public static class SimpleConfigureSettingRequest
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SimpleConfigureSettingRequest));
        private const string DEFAULT = "default";
        private const string DIRECT = "direct";

        // Dependency Injection
        internal static ISimpleConfigureSettingRequestDependencyProvider DependencyProvider = new DefaultSimpleConfigureSettingRequestDependencyProvider();
        /// <summary>
        /// Provider used unless DependencyProvider is reassigned; each member forwards to the
        /// encryption helper, Process or MainController.
        /// </summary>
        private class DefaultSimpleConfigureSettingRequestDependencyProvider : ISimpleConfigureSettingRequestDependencyProvider
        {
            public string DecryptProxy(string proxyString)
            {
                // Encryptors are initialized on every call, so decryption does not depend on
                // another request having set them up first.
                SimpleRequestHandler.InitializeEncryptors();
                // The plain proxy string comes back here; ConfigureManualProxySettings treats a
                // null result as an invalid parameter.
                return SimpleEncryptionHelper.DecryptString(proxyString, EncryptorPackageType.Aes256WithAkamaiKey);
            }

            public string RunProcess(ProcessStartInfo startInfo)
            {
                var proc = new Process()
                               {
                                   StartInfo = startInfo
                               };

                // The output is read to the end before WaitForExit, so the child can keep writing
                // to the redirected output while the parent waits. Output is only available because
                // the caller sets RedirectStandardOutput.
                proc.Start();
                string output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();

                // The exit code is not read; the caller gets only the text the child wrote to
                // standard output.
                return output;
            }

            public string ConfigureAppFromConfigXml(string configXmlFile)
            {
                return MainController.ConfigureAppFromConfigXml(configXmlFile);
            }

            public void ConfigureScheduledTasks(bool exitOnCompletion, bool overwriteTasks)
            {
                MainController.Instance.ConfigureScheduledTasks(false, true);
            }
        }

        // Datastore Value

        internal static string WriteDataStoreValue(string key, string value)
        {
            // The write reports nothing back, so the request always answers with null, the success
            // value.
            Core.Instance.DataStore.WriteValue(key, value);
            return null;
        }

        // Help

        internal static string RegisterExternalHelp(ICore core, string filename)
        {
            var help = new ExternalHelp();
            ExternalHelpStatus result = help.RegisterStructureFile(filename);

            // Success gives null, and the three file-level errors give a logged message naming the
            // file. The localization and HTML errors are detailed from the topic tree that this
            // same ExternalHelp instance loaded.
            switch (result)
            {
                case ExternalHelpStatus.Success:
                    return null;
                case ExternalHelpStatus.ErrorStructureFileNotFound:
                {
                    string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.HelpRegistrationFilenameDoesNotExist, filename);
                    LOG.Warn(response);
                    return response;
                }
                case ExternalHelpStatus.ErrorAlreadyRegistered:
                {
                    string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.HelpRegistrationFilenameAlreadyRegistered, filename);
                    LOG.Warn(response);
                    return response;
                }
                case ExternalHelpStatus.ErrorInvalidStructureFile:
                {
                    string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.HelpRegistrationInvalidStructureFile, filename);
                    LOG.Warn(response);
                    return response;
                }
                case ExternalHelpStatus.ErrorMissingLocalizations:
                    // The same help instance is passed on because its loaded topic tree holds the
                    // per-topic missing-language lists.
                    return HandleHelpMissingLocalizations(help);
                case ExternalHelpStatus.ErrorLoadingHtml:
                    return HandleHelpTopicsFailedToLoad(help);
                // Any status not listed above, including ones added to the enum later, lands here
                // and is logged by its name.
                default:
                    LOG.Error("Unexpected help status encountered when registering:  " + result.ToString("F"));
                    return CrossProcessError.GetErrorString(CrossProcessError.ErrorType.UnexpectedHelpStatus);
            }
        }

        internal static string UnregisterExternalHelp(ICore core, string filename)
        {
            var help = new ExternalHelp();
            ExternalHelpStatus result = help.UnregisterStructureFile(filename);

            // Only a not-registered file gets its own message; every other failure status becomes
            // UnexpectedHelpStatus.
            switch (result)
            {
                case ExternalHelpStatus.Success:
                    return null;
                case ExternalHelpStatus.ErrorStructureFileNotRegistered:
                {
                    string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.HelpUnregistrationFilenameNotRegistered, filename);
                    LOG.Warn(response);
                    return response;
                }
                default:
                    LOG.Error("Unexpected help status encountered when unregistering:  " + result.ToString("F"));
                    return CrossProcessError.GetErrorString(CrossProcessError.ErrorType.UnexpectedHelpStatus);
            }
        }

        // App Configuration

        internal static string ConfigureOptinDownloads(string boolStr)
        {
            bool value;
            // Input is trimmed and lower-cased before parsing, so " TRUE " parses as true. Words
            // such as "yes" or "1" give InvalidParameter and leave the setting unchanged.
            if (!bool.TryParse(boolStr.Trim().ToLowerInvariant(), out value))
            {
                string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.InvalidParameter);
                LOG.Warn(response);
                return response;
            }

            // true maps to AllDownloadContent and false to Off; no other download level can be
            // reached through this request.
            MainController.Instance.Core.Internet.Access.SetOptInToDownloads(value ? InternetAccessDownloadLevel.AllDownloadContent : InternetAccessDownloadLevel.Off, AccessChangeSource.UserNormal);
            return null;
        }

        internal static string ConfigureOptinUploads(string boolStr)
        {
            bool value;
            if (!bool.TryParse(boolStr.Trim().ToLowerInvariant(), out value))
            {
                string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.InvalidParameter);
                LOG.Warn(response);
                return response;
            }

            // true maps to the Debug upload level and false to Off.
            MainController.Instance.Core.Internet.Access.SetOptInToUploads(value ? InternetAccessUploadLevel.Debug : InternetAccessUploadLevel.Off, AccessChangeSource.UserNormal);
            return null;
        }

        internal static string ConfigureAppProxySettings(string proxyString)
        {
            // Case and surrounding spaces are ignored, so " Direct " selects the direct case.
            // "manual" and any other word are rejected, because manual settings come through
            // ConfigureManualProxySettings.
            string arg = proxyString.Trim().ToLowerInvariant();

            switch (arg)
            {
                case DIRECT:
                    ConfigureStandardProxy(true);
                    break;
                case DEFAULT:
                    ConfigureStandardProxy(false);
                    break;
                default:
                    string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.InvalidParameter);
                    LOG.Warn(response);
                    return response;
            }

            return null;
        }

        internal static string ConfigureManualProxySettings(string proxyString)
        {
            // The argument arrives encrypted and must decrypt to an absolute URI carrying host,
            // port and optional credentials.
            string proxy = DependencyProvider.DecryptProxy(proxyString);

            if (proxy == null)
            {
                string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.InvalidParameter);
                LOG.Warn(response);
                return response;
            }

            Uri uri;
            try
            {
                // Only UriFormatException is caught; a string that does not parse as an absolute
                // URI returns InvalidParameter with the exception logged.
                uri = new Uri(proxy);
            }
            catch (UriFormatException exception)
            {
                string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.InvalidParameter);
                LOG.Warn(response + " Original exception: " + exception);
                return response;
            }

            string proxyServer = uri.Host;
            int proxyPort = uri.Port;

            string uriUserInfo = uri.UserInfo;
            string proxyUsername = string.Empty;
            string proxyPassword = string.Empty;

            if (!string.IsNullOrEmpty(uriUserInfo))
            {
                // UserInfo is still percent-encoded. Splitting on ':' before unescaping lets a
                // colon written as %3A survive inside the password. For "u:p%40x" this yields
                // username "u" and password "p@x". Anything after a second raw colon is dropped.
                string[] splitUserInfo = uriUserInfo.Split(new[] { ':' });

                proxyUsername = splitUserInfo[0];
                proxyPassword = splitUserInfo.Length > 1 ? splitUserInfo[1] : string.Empty;

                proxyUsername = Uri.UnescapeDataString(proxyUsername);
                proxyPassword = Uri.UnescapeDataString(proxyPassword);
            }

            // Manual mode is marked by both flags being false, which is the state
            // GetAppProxySettings reports as "manual".
            Core.Instance.DataStore.Settings.ProxyInfo.UseSystemSettings =     false;
            Core.Instance.DataStore.Settings.ProxyInfo.DirectConnection =      false;
            Core.Instance.DataStore.Settings.ProxyInfo.Server =                proxyServer;
            Core.Instance.DataStore.Settings.ProxyInfo.Port =                  proxyPort;
            Core.Instance.DataStore.Settings.ProxyInfo.EncryptedPassword =     proxyPassword;
            Core.Instance.DataStore.Settings.ProxyInfo.Username =              proxyUsername;
            Core.Instance.DataStore.Settings.ProxyInfo.SettingsChanged();
            return null;
        }

        // Miscellaneous

        internal static string ConfigureBackgroundMonitor(string value)
        {
            // Null becomes an empty string and fails the check. The upper-cased value, "TRUE" or
            // "FALSE", is what the agent receives.
            string boolVal = value == null ? "" : value.ToUpperInvariant();
            if (boolVal != "TRUE" && boolVal != "FALSE")
            {
                string errorMessage = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.InvalidParameterValue, boolVal);
                LOG.Error("Invalid simple request: " + errorMessage);
                return errorMessage;
            }

            IApplicationManager supportAssist = Core.Instance.StateManager.SupportAssistAgentManager;

            // A missing manager or an agent that is not installed returns an error before any
            // process is started.
            if (supportAssist == null || !supportAssist.IsInstalled)
            {
                string errorMessage = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.SupportAssistAgentNotInstalled);
                LOG.Error("Invalid simple request: " + errorMessage);
                return errorMessage;
            }

            string file = supportAssist.ExecutableLocation;
            // For value "true" the arguments are "activemonitoring TRUE".
            string args = "activemonitoring " + boolVal;

            // RunProcess reads standard output, so redirection must be on. Redirection in turn
            // requires UseShellExecute to be false.
            var info = new ProcessStartInfo(file, args)
                       {
                           CreateNoWindow = true,
                           UseShellExecute = false,
                           RedirectStandardOutput = true
                       };

            LOG.Debug("Executing: " + file + " " + args);

            try
            {
                // On success the agent's raw output is the response rather than null. Any
                // exception from starting or reading the process becomes ExceptionRunningProcess,
                // carrying the exception message.
                string output = DependencyProvider.RunProcess(info);
                LOG.Debug("Received output: " + output);
                return output;
            }
            catch (Exception exception)
            {
                string errorMessage = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.ExceptionRunningProcess, exception.Message);
                LOG.Error(errorMessage);
                return errorMessage;
            }
        }

        internal static string ConfigureInstallConfigSettings(string configXmlFile)
        {
            // A non-empty string from the XML step is an error and returns before scheduled tasks
            // are touched; null or empty counts as success.
            string error = DependencyProvider.ConfigureAppFromConfigXml(configXmlFile);

            if (!string.IsNullOrEmpty(error))
            {
                LOG.Error(error);
                return error;
            }

            DependencyProvider.ConfigureScheduledTasks(false, true);

            return null;
        }

        /// <summary>
        /// The two flags are always set opposite each other, so GetAppProxySettings reads back
        /// "direct" for true and "default" for false.
        /// </summary>
        private static void ConfigureStandardProxy(bool isDirect)
        {
            Core.Instance.DataStore.Settings.ProxyInfo.UseSystemSettings = !isDirect;
            Core.Instance.DataStore.Settings.ProxyInfo.DirectConnection = isDirect;
            Core.Instance.DataStore.Settings.ProxyInfo.SettingsChanged();
        }

        private static string HandleHelpMissingLocalizations(ExternalHelp help)
        {
            var missingLocalizationFiles = new List<string>();

            ITree<HelpTopic> tree = help.GetLoadedHelpTopicTree();

            // Only topics whose load status is ErrorMissingLocalizations are kept, each as its
            // filename template with its missing languages; null nodes are skipped.
            IEnumerable<Tuple<string, IList<string>>> errorNodes = 
                tree.Where(node => node != null && node.LoadStatus == ExternalHelpStatus.ErrorMissingLocalizations).Select(node => new Tuple<string, IList<string>>(node.FilenameTemplate, node.MissingLanguages));

            foreach (Tuple<string, IList<string>> node in errorNodes)
            {
                foreach (string lang in node.Item2)
                {
                    // Each missing language fills the {lang} placeholder. Template
                    // "help_{lang}.html" with missing de and fr adds help_de.html and
                    // help_fr.html.
                    missingLocalizationFiles.Add(node.Item1.Replace("{lang}", lang));
                }
            }

            // The collected names are joined with commas into the single argument of the error
            // message.
            string response= CrossProcessError.GetErrorString(CrossProcessError.ErrorType.HelpRegistrationMissingLocalizationFiles, missingLocalizationFiles.Intersperse(",").Concat());
            LOG.Warn(response);
            return response;
        }

        private static string HandleHelpTopicsFailedToLoad(ExternalHelp help)
        {
            var errors = new List<Tuple<string, ExternalHelpStatus>>();

            ITree<HelpTopic> tree = help.GetLoadedHelpTopicTree();
            
            // Each failed topic supplies its own list of file-name and status pairs; the loop
            // below flattens them into one list.
            IEnumerable<IEnumerable<Tuple<string, ExternalHelpStatus>>> errorNodes =
                tree.Where(node => node != null && node.LoadStatus == ExternalHelpStatus.ErrorLoadingHtml).Select(node => node.HtmlValidationFailures);

            // The foreach loop resolves a "Cannot convert IEnumerable<IEnumerable<T>> to IEnumerable<T>" error
            foreach (IEnumerable<Tuple<string, ExternalHelpStatus>> nodes in errorNodes)
            {
                errors.AddRange(nodes);
            }

            // Only one category is reported, checked in a fixed order: invalid HTML, then missing
            // titles, then blacklisted tags. When a higher category is present, files failing only
            // a lower one are left out of the message.
            if (errors.Any(error => error.Item2 == ExternalHelpStatus.ErrorNotValidHtml))
            {
                return BuildHelpTopicErrorString(errors.Where(node => node.Item2 == ExternalHelpStatus.ErrorNotValidHtml), 
                                                 CrossProcessError.ErrorType.HelpRegistrationInvalidHtmlFiles);
            }
            
            if (errors.Any(error => error.Item2 == ExternalHelpStatus.ErrorNoTitle))
            {
                return BuildHelpTopicErrorString(errors.Where(node => node.Item2 == ExternalHelpStatus.ErrorNoTitle),
                                                 CrossProcessError.ErrorType.HelpRegistrationNoTitleHtmlFiles);
            }
            
            if (errors.Any(error => error.Item2 == ExternalHelpStatus.ErrorBlacklistedTags))
            {
                return BuildHelpTopicErrorString(errors.Where(node => node.Item2 == ExternalHelpStatus.ErrorBlacklistedTags),
                                                 CrossProcessError.ErrorType.HelpRegistrationInvalidTags);
            }

            // Reached when no collected failure has one of the three known statuses, including
            // when the list is empty.
            LOG.Error("Unexpected help topic loading error.");
            return CrossProcessError.GetErrorString(CrossProcessError.ErrorType.UnexpectedHelpStatus);
        }

        /// <summary>
        /// Takes the file name from each pair in order and joins them with commas; a file listed
        /// twice appears twice.
        /// </summary>
        private static string BuildHelpTopicErrorString(IEnumerable<Tuple<string, ExternalHelpStatus>> errors, CrossProcessError.ErrorType type)
        {
            var files = new List<string>();

            foreach (Tuple<string, ExternalHelpStatus> htmlFile in errors)
            {
                files.Add(htmlFile.Item1);
            }

            string response = CrossProcessError.GetErrorString(type, files.Intersperse(",").Concat());
            LOG.Warn(response);
            return response;
        }
    }
}
