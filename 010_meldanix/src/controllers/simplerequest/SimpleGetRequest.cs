/*
 * Answers read requests with text taken from current state in Core.Instance or a helper: raw
 * data-store and configuration values, registered help files, proxy mode, manual proxy details,
 * product name, language and opt-in states. Where a value is missing, the answer is a
 * CrossProcessError string rather than null. Proxy modes use the same "default" and "direct" words
 * that SimpleConfigureSettingRequest accepts. The manual proxy string is encrypted with the same
 * package type that request decrypts.
 */
namespace meldanix.controllers.simplerequest
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using PelviMex;
    using PelviMex.DataStore;
    using PelviMex.Internet;
    using PelviMex.Utilities.Linq;

    using meldanix.interfaces;
    using meldanix.models.externalhelp;
    using meldanix.utility;
    using meldanix.utility.encryption;

    using appupdatercommon.utilities;
    using appupdatercommon.CoreLanguage.TypeExtensions;
    using PelviMex.Utilities.Ui;

    internal static class SimpleGetRequest
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SimpleGetRequest));

        // Datastore Value

        internal static string GetDataStoreValue(string arg)
        {
            return Core.Instance.DataStore.GetValue(arg);
        }

        // Configuration

        internal static string GetConfigurationSetting(string arg)
        {
            return Core.Instance.Configuration.GetSetting(arg);
        }

        // Help

        internal static string GetRegisteredExternalHelp()
        {
            var help = new ExternalHelp();

            IList<string> registeredFiles = help.GetRegisteredStructureFiles();

            // A null or empty list is answered with the does-not-exist error and an empty file
            // name, not with an empty string.
            if (registeredFiles == null || registeredFiles.Count < 1)
            {
                return CrossProcessError.GetErrorString(CrossProcessError.ErrorType.HelpRegistrationFilenameDoesNotExist, string.Empty);
            }
            else
            {
                // Registered files are joined with commas, for example "a.xml,b.xml".
                return registeredFiles.Intersperse(",").Concat();
            }
        }

        // App Configuration

        internal static string GetAppProxySettings()
        {
            IProxyInfo proxyInfo = Core.Instance.DataStore.Settings.ProxyInfo;

            // UseSystemSettings is checked first, so the answer is "default" if both flags are
            // set. "manual" means neither flag is set.
            if (proxyInfo.UseSystemSettings)
            {
                return "default";
            }

            if (proxyInfo.DirectConnection)
            {
                return "direct";
            }

            return "manual";
        }

        internal static string GetManualProxySettings()
        {
            IProxyInfo proxyInfo = Core.Instance.DataStore.Settings.ProxyInfo;

            // Outside manual mode there are no manual details to return, so the request answers
            // DatastoreKeyValueNotFound.
            if (proxyInfo.DirectConnection || proxyInfo.UseSystemSettings)
            {
                string response = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.DatastoreKeyValueNotFound);
                LOG.Warn(response);
                return response;
            }

            var proxyUsername = proxyInfo.Username;
            var proxyServer = proxyInfo.Server;
            var proxyPort = proxyInfo.Port;
            var proxyPassword = proxyInfo.EncryptedPassword;

            var proxyString = "proxy://";

            if (!string.IsNullOrEmpty(proxyUsername))
            {
                proxyString += Uri.EscapeDataString(proxyUsername);

                if (!string.IsNullOrEmpty(proxyPassword))
                {
                    proxyString += ":" + Uri.EscapeDataString(proxyPassword);
                }

                proxyString += "@";
            }

            proxyString += proxyServer + ":" + proxyPort;

            string errorString = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.UnexpectedException);
            
            try
            {
                SimpleRequestHandler.InitializeEncryptors();
                // A null result from encryption and any exception are both answered with
                // UnexpectedException.
                return SimpleEncryptionHelper.EncryptString(proxyString, EncryptorPackageType.Aes256WithAkamaiKey) ?? errorString;    
            }
            catch (Exception exception)
            {
                LOG.Error("Exception when encrypting proxy information: " + exception);
                return errorString;
            }
        }

        internal static string GetAppProductName()
        {
            return Core.Instance.Localization.GetString("title");
        }

        internal static string GetConfiguredAppLanguage()
        {
            return LanguageUtility.GetActiveUserLanguage();
        }

        internal static string GetAppOptInUploads()
        {
            IAccess internetAccess = Core.Instance.Internet.Access;

            // Debug and the enum's default value both count as opted in; every other upload level
            // reads as "false".
            return GetBoolAsString(() => (internetAccess.UploadLevelAllowed == InternetAccessUploadLevel.Debug) || (internetAccess.UploadLevelAllowed == default(InternetAccessUploadLevel)));
        }

        internal static string GetAppOptInDownloads()
        {
            IAccess internetAccess = Core.Instance.Internet.Access;

            return GetBoolAsString(() => (internetAccess.DownloadLevelAllowed == InternetAccessDownloadLevel.AllDownloadContent) || (internetAccess.DownloadLevelAllowed == default(InternetAccessDownloadLevel)));
        }

        private static string GetBoolAsString(Func<bool> comparator)
        {
            // bool.ToString gives "True" or "False", lowered here to "true" or "false".
            return comparator.Invoke().ToString().ToLowerInvariant();
        }
    }
}
