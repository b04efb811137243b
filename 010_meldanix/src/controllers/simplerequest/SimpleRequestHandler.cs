/*
 * Routes string-keyed "simple" get and configure requests to a fixed set of allowed keys and
 * returns either the handler's result string or an error string from CrossProcessError, never an
 * exception. Both directions first try a Torritix-only key set when the main page style is
 * support_center, then fall back to a common key set, and any key outside both yields a
 * not-whitelisted error naming the key. A static, replaceable dependency provider supplies key
 * creation, install-config extraction and the once-only flag that InitializeEncryptors uses when
 * registering the AES-256 encryptor.
 */
using System;
using PelviMex;
using meldanix.interfaces;
using appupdatercommon.utilities;
using meldanix.models.properties;
using meldanix.utility.encryption.keyproviders;
using meldanix.utility.encryption;
using appupdatercommon.utilities.encryption;

namespace meldanix.controllers.simplerequest {
    public static class SimpleRequestHandler {
        /// <summary>
        /// Known to both paths but asymmetric: a get reads it from configuration, while a configure
        /// answers with the locked-down error.
        /// </summary>
        public const string APP_KOALA_ENABLED               = "app.koala.enabled";
        private const string APP_HELP_EXTERNAL              = "app.help.external";
        private const string APP_HELP_EXTERNAL_REGISTER     = "app.help.external.register";
        private const string APP_HELP_EXTERNAL_UNREGISTER   = "app.help.external.unregister";
        private const string APP_LANGUAGE_ACTIVE            = "app.language.active";
        private const string APP_OPTIN_DOWNLOADS            = "app.optin.downloads";
        private const string APP_OPTIN_UPLOADS              = "app.optin.uploads";
        private const string APP_PRODUCT_NAME               = "app.product.name";
        private const string APP_PROXY_TYPE                 = "app.proxy.type";
        private const string APP_PROXY_TYPE_MANUAL          = "app.proxy.type.manual";
        /// <summary>
        /// Handled exactly like APP_KOALA_ENABLED: readable via GetConfigurationSetting, locked
        /// down for configure.
        /// </summary>
        private const string TONOPAH_IMMEDIATE_TRACKING_WINDOW = "tonopah.trackingmanager.window.enable";

        // Torritix
        private const string ADMIN_CONFIG                   = "admin.config";
        /// <summary>
        /// Only the Torritix configure path knows this key; a get for it reaches
        /// GetCommonWhiteListedValue's default and comes back as a not-whitelisted error.
        /// </summary>
        private const string APP_OPTIN_BACKGROUNDMONITOR    = "app.optin.backgroundmonitor";
        /// <summary>
        /// Read and written through the data store, but only while the main page style is
        /// support_center; under any other style both directions report it as not whitelisted.
        /// </summary>
        private const string UI_TILE_ENABLED_DRIVER         = "ui.tile.driver.enabled";

        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SimpleRequestHandler));

        /// <summary>
        /// Every static method here goes through this one shared instance, so assigning a new
        /// provider also resets the EncryptionInitialized flag, which is stored on the provider.
        /// </summary>
        internal static ISimpleRequestHandlerDependencyProvider DependencyProvider = new DefaultSimpleRequestHandlerDependencyProvider();

        public static string ConfigureSetting(ICore core, string key, string value) {
            // The error is returned as the result string rather than thrown, so callers must tell
            // error text from a successful response by its content.
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value)) {
                string errMsg = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.SimpleConfigSettingCanNotContainEmptyKeyOrValue);
                LOG.Warn(errMsg);
                return errMsg;
            }

            return ConfigureWhiteListedSetting(core, key, value);
        }

        public static string GetValue(string key) {
            string retVal = GetWhiteListedValue(key);
            // A null or empty whitelisted result is treated as failure; for example, ADMIN_CONFIG
            // with no install XML yields "" and ends here as the generic not-whitelisted error
            // without the key.
            if (!string.IsNullOrEmpty(retVal))  { return retVal; }

            retVal = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.SimpleGetRequestNotWhiteListed);
            LOG.Warn(retVal);
            return retVal;
        }

        internal static void InitializeEncryptors() {
            // Makes repeat calls no-ops once the provider's flag is set.
            if(DependencyProvider.EncryptionInitialized) { return; }

            // AES 256 encrypter
            try {
                // The argument is the key size in bits, matching the 256-bit Rijndael instance
                // below.
                IEncryptionKeyProvider key = DependencyProvider.CreateKey(256);

                // set AES key
                var AES256 = new Rijndael256();
                EncryptorPackage.AddEncryptor(EncryptorPackageType.Aes256WithAkamaiKey, AES256, AES256, key);
            } catch(Exception e) { LOG.Error("Error when creating the Akamai AES-256 provider: " + e); }

            // Set even when the try block logged an error, so a failed key creation is not retried
            // on later calls unless the provider is replaced.
            DependencyProvider.EncryptionInitialized = true;
        }

        private static string ConfigureWhiteListedSetting(ICore core, string key, string value) {
            string result;

            // Check Torritix
            PageStyle mainStyle = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>();
            // The Torritix set is tried first; if it returns false (unknown key, or ADMIN_CONFIG
            // outside a one-to-many environment) control falls through to the common set.
            if(mainStyle == PageStyle.support_center && ConfigureTorritixWhiteListedSetting(key, value, out result)) {
                return result;
            }

            // Error message to be used if we don't have Torritix-specific result
            string otherErrorMessage = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.SimpleConfigSettingNotWhiteListed, key);

            // Check common vSCP and Torritix
            if(!ConfigureCommonWhiteListedSetting(core, key, value, out result)) {
                // The common handler's own result is discarded here and replaced by the message
                // built above, which carries the same error type and key.
                return otherErrorMessage;
            }

            return result;
        }

        private static bool ConfigureTorritixWhiteListedSetting(string key, string value, out string result) {
            switch (key)
            {
            case ADMIN_CONFIG:
                // Returning false instead of an error lets the caller fall through; since the
                // common set has no ADMIN_CONFIG case, the caller ends with a not-whitelisted
                // error.
                if(!Core.Instance.Configuration.IsOneToManyEnvironment()) {
                    LOG.Debug("Cannot configure admin install because the app was not configured for a one-to-many environment at installation");
                    result = null;
                    return false;
                }
                result = SimpleConfigureSettingRequest.ConfigureInstallConfigSettings(value);
                break;
            case APP_OPTIN_BACKGROUNDMONITOR:
                result = SimpleConfigureSettingRequest.ConfigureBackgroundMonitor(value);
                break;
            case UI_TILE_ENABLED_DRIVER:
                result = SimpleConfigureSettingRequest.WriteDataStoreValue(key, value);
                break;
            default:
                LOG.Debug("key is not a Torritix-specific setting: " + key);
                result = null;
                return false;
            }

            // True means result is the final answer even if the called handler itself produced
            // error text.
            return true;
        }

        private static bool ConfigureCommonWhiteListedSetting(ICore core, string key, string value, out string result) {
            switch (key)
            {
                case APP_HELP_EXTERNAL_REGISTER:
                    result = SimpleConfigureSettingRequest.RegisterExternalHelp(core, value);
                    break;
                case APP_HELP_EXTERNAL_UNREGISTER:
                    result = SimpleConfigureSettingRequest.UnregisterExternalHelp(core, value);
                    break;
                case APP_PROXY_TYPE:
                    result = SimpleConfigureSettingRequest.ConfigureAppProxySettings(value);
                    break;
                case APP_PROXY_TYPE_MANUAL:
                    result = SimpleConfigureSettingRequest.ConfigureManualProxySettings(value);
                    break;
                case APP_OPTIN_DOWNLOADS:
                    result = SimpleConfigureSettingRequest.ConfigureOptinDownloads(value);
                    break;
                case APP_OPTIN_UPLOADS:
                    result = SimpleConfigureSettingRequest.ConfigureOptinUploads(value);
                    break;
                case APP_KOALA_ENABLED:
                // These known keys still return true, so the caller passes on the locked-down
                // message rather than a not-whitelisted one.
                case APP_LANGUAGE_ACTIVE:
                case APP_PRODUCT_NAME:
                case TONOPAH_IMMEDIATE_TRACKING_WINDOW:
                    string errorMessage = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.ConfigSettingIsLockedDown);
                    LOG.Warn("Invalid simple configure request: " + errorMessage);
                    result = errorMessage;
                    break;
                default:
                    LOG.Error("Unknown simple configure request: " + key);
                    // Callers ignore this value when false is returned and build their own
                    // not-whitelisted message.
                    result = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.SimpleConfigSettingNotWhiteListed, key);
                    return false;
            }

            return true;
        }
        
        private static string GetWhiteListedValue(string key) {
            string result;

            PageStyle mainStyle = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>();
            // Same precedence as the configure path: Torritix keys only under support_center,
            // common keys otherwise or on fall-through.
            if(mainStyle == PageStyle.support_center && GetTorritixWhiteListedValue(key, out result)) {
                return result;
            }

            // Error message to be used if we don't have Torritix-specific result
            string otherErrorMessage = CrossProcessError.GetErrorString(CrossProcessError.ErrorType.SimpleGetRequestNotWhiteListed, key);

            // Check common vSCP and Torritix
            if(!GetCommonWhiteListedValue(key, out result)) {
                return otherErrorMessage;
            }

            return result;
        }


        private static bool GetTorritixWhiteListedValue(string key, out string result) {
            switch (key)
            {
            case ADMIN_CONFIG:
                // Same one-to-many gate as the configure path; false lets the common lookup run
                // and report the key as not whitelisted.
                if(!Core.Instance.Configuration.IsOneToManyEnvironment()) {
                    LOG.Debug("Cannot retrieve admin config because the app was not configured for a one-to-many environment at installation");
                    result = null;
                    return false;
                }
                // A null extraction becomes "", which GetValue then turns into an error string
                // because it rejects empty results.
                result = DependencyProvider.ExtractInstallConfigXml() ?? "";
                break;
            case UI_TILE_ENABLED_DRIVER:
                result = SimpleGetRequest.GetDataStoreValue(key);
                break;
            default:
                LOG.Debug("key is not a Torritix-specific value: " + key);
                result = null;
                return false;
            }

            return true;
        }


        private static bool GetCommonWhiteListedValue(string key, out string result) {
            switch (key)
            {
                case APP_HELP_EXTERNAL:
                    result = SimpleGetRequest.GetRegisteredExternalHelp();
                    break;
                case APP_KOALA_ENABLED:
                case TONOPAH_IMMEDIATE_TRACKING_WINDOW:
                    result = SimpleGetRequest.GetConfigurationSetting(key);
                    break;
                case APP_LANGUAGE_ACTIVE:
                    result = SimpleGetRequest.GetConfiguredAppLanguage();
                    break;
                case APP_OPTIN_DOWNLOADS:
                    result = SimpleGetRequest.GetAppOptInDownloads();
                    break;
                case APP_OPTIN_UPLOADS:
                    result = SimpleGetRequest.GetAppOptInUploads();
                    break;
                case APP_PRODUCT_NAME:
                    result = SimpleGetRequest.GetAppProductName();
                    break;
                case APP_PROXY_TYPE:
                    result = SimpleGetRequest.GetAppProxySettings();
                    break;
                case APP_PROXY_TYPE_MANUAL:
                    result = SimpleGetRequest.GetManualProxySettings();
                    break;
                // These get-only keys are read straight from the data store and have no configure
                // counterpart, so setting them yields a not-whitelisted error.
                case "koala.cui.run":
                case "addon.downloading.is.locked":
                case "enumeration.is.locked":
                case "script.run.is.locked":
                        result = SimpleGetRequest.GetDataStoreValue(key);
                    break;
                default:
                    LOG.Error("Unknown simple get request: " + key);
                    // Null here is never returned to the caller; GetWhiteListedValue substitutes
                    // its own not-whitelisted message.
                    result = null;
                    return false;
            }

            return true;
        }

        // Providing a concrete instance allows code to become testable
        internal class DefaultSimpleRequestHandlerDependencyProvider : ISimpleRequestHandlerDependencyProvider 
        {
            /// <summary>
            /// Key creation is delegated to AkamaiKeyProvider with the requested size.
            /// </summary>
            public IEncryptionKeyProvider CreateKey(int keySize) { return AkamaiKeyProvider.Create(keySize); }
            /// <summary>
            /// Defaults to false, so the first InitializeEncryptors call on a fresh provider does
            /// the registration.
            /// </summary>
            public bool EncryptionInitialized { get; set; }

            /// <summary>
            /// Delegates to MainController; a null return is handled by the ADMIN_CONFIG get case.
            /// </summary>
            public string ExtractInstallConfigXml() { return MainController.ExtractInstallConfigXml(); }
        }
    }
}
