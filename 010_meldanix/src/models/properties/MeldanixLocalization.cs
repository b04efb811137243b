using System;
using System.Collections.Generic;
using System.Linq;
using meldanix.interfaces;
using appupdatercommon;
using appupdatercommon.CoreLanguage.Data;
using appupdatercommon.CoreLanguage;
using log4net;
using meldanix.controllers;
using PelviMex;

namespace meldanix.models.properties
{
    /// <summary>
    /// Facilitates retrieving localized strings.
    /// </summary>
    public class MeldanixLocalization
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(MeldanixLocalization));
        private static readonly log4net.ILog StringRequestLog = LogManager.GetLogger("STRINGREQUESTLOG");
        /// <summary>
        /// Target of GetString, GetStringInLang and StringExists. Nothing shown assigns it, so
        /// those methods use "cui".
        /// </summary>
        private static string baseName = "cui"; // base active resource name, defaults to the base cui which is loaded by native code. changable by calling methods

        private static readonly ConcurrentLock ConcurrentLock = new ConcurrentLock();
        /// <summary>
        /// Read from settings once, on the first lookup, and cached; a change to the setting takes
        /// effect only after a restart.
        /// </summary>
        private static bool? _dumpStringRequests = null;

        private static readonly List<string> Languages = new List<string>();
        private static readonly Object LanguageLock = new object();

        /// <summary>
        /// Returns a list of supported languages
        /// </summary>
        /// <returns>list of strings consisting of supported language names</returns>
        public static List<string> GetSupportedLanguages()
        {
            // The list is filled only once; the same mutable instance is returned to every caller,
            // so a caller that changes it changes it for everyone. If the resource reports no
            // languages, every call queries again.
            lock (LanguageLock)
            {
                if(Languages.Any())
                {
                    return Languages;
                }

                return
                    ConcurrentLock.DoConcurrently(() =>
                    {
                        LanguageList langs = Resource.getDatabaseSupportedLanguages();
                        for (int i = 0; i < langs.size(); i++)
                        {
                            // Names are trimmed and lowercased so callers can compare them
                            // directly, for example " EN " becomes "en".
                            Languages.Add(langs.get((uint) i).toString().Trim().ToLowerInvariant());
                        }
                        return Languages;
                    });
            }
        
        }

        public const string LeftToRightMark = "\u200E";
        public const string RightToLeftMark = "\u200F";

        public const string MissingKeyPrefix = "Missing String: ";

        /// <summary>
        /// Call this when shutting down the core to detect exposures to improperly dealocated objects
        /// </summary>
        public static void SignalShutdown()
        {
            // After this call, lookups that go through ConcurrentLock are meant to surface as
            // errors instead of touching native resources that may be gone.
            ConcurrentLock.FreezeConcurrentAccess();            
        }

        private static string ResourceGetStringInternal(string baseNameInternal, string key, MELDANIXLocale locale)

        {                
            return ConcurrentLock.DoConcurrently(() =>
            {
                if(_dumpStringRequests == null)
                {
                    _dumpStringRequests = AppSetting.DUMP_STRING_REQUESTS.BoolValue;
                }

                if(_dumpStringRequests == true)
                {
                    StringRequestLog.Error("baseName: " + baseNameInternal + ", key:" + key);
                }

                var meldanixReference = new MeldanixStringReference();

                // The locale overload reads the string in a chosen language; the overload below
                // uses the current global locale.
                bool exists = Resource.getString(baseNameInternal, key, meldanixReference, locale);

                if (exists)
                {
                    return meldanixReference.toString();
                }
                else
                {
                    LOG.Error("MISSINGSTRING \"" + baseNameInternal + "\": " + key);
                    // The marker starts with "Missing string: ", whose casing differs from
                    // MissingKeyPrefix, so an exact-case comparison with that constant will not
                    // match.
                    return "Missing string: " + baseNameInternal + " : " + key;
                }
            });
        }

        private static string ResourceGetStringInternal(string baseNameInternal, string key)

        {
            return ConcurrentLock.DoConcurrently(() =>
            {
                if(_dumpStringRequests == null)
                {
                    _dumpStringRequests = AppSetting.DUMP_STRING_REQUESTS.BoolValue;
                }


                if (_dumpStringRequests == true)
                {
                    StringRequestLog.Error("baseName: " + baseNameInternal + ", key:" + key);
                }

                var meldanixReference = new MeldanixStringReference();
                bool exists = Resource.getString(baseNameInternal, key, meldanixReference);

                if (exists)
                {
                    return meldanixReference.toString();
                }
                else
                {
                    LOG.Error("MISSINGSTRING \"" + baseNameInternal + "\": " + key);
                    return "Missing string: " + baseNameInternal + " : " + key;
                }
            });    
        }

        /// <summary>
        /// Determine if the current language is RTL or not.
        /// </summary>
        public static bool IsRTLLanguage
        {
            get
            {
                // Compares the raw configured language code exactly, so "he" matches but "HE" or
                // "he-IL" does not.
                string language = Core.Instance.Configuration.Language;
                string[] RTLlanguages = 
                { 
                    "he", // Hebrew
                    "ar", // Arabic 
                };

                if (RTLlanguages.Contains(language))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Determimes if the current language has a Question Mark which is mirrored.  ONLY CALL IF IsRTLLanguage is true
        /// </summary>
        public static bool IsQuestionMarkMirrored
        {
            get
            {
                string language = Core.Instance.Configuration.Language;
                string[] RTLMarkedlanguages = 
                { 
                    "ar", // Arabic 
                };

                if (RTLMarkedlanguages.Contains(language))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a string in the current language from the cui resource file. If the requested string does not exist, the returned value will begin with "Missing string: ".
        /// </summary>
        /// <param name="key">The key in the strings file for the requested string.</param>
        /// <returns></returns>
        public static string GetString(string key)
        {
            // Runs before every lookup so the resource layer resolves against the current
            // customer/variant.
            MainController.Instance.EnsureProperCustomerVariant();
            var value = ResourceGetStringInternal(baseName, key);
            // Tokens are replaced before trimming, so whitespace left behind by a removed token,
            // such as "<BLANK STRING>", is trimmed away as well.
            value = TokenReplace(value);

            return value.Trim();
        }

        /// <summary>
        /// Gets a string in the current language before the engine is authenticated: the
        /// customer/variant is not checked and tokens are not replaced.
        /// </summary>
        public static string GetStringPreAuth(string key)
        {
            return ResourceGetStringInternal(baseName, key).Trim();
        }

        public static string GetHardcodedString(string value)
        {
            LOG.Error("Hard Coded String Requested: " + value);

            // A diagnostic option wraps hard-coded text, for example "OK" becomes ":-( OK )-:", so
            // untranslated strings stand out in the UI.
            if (MainController.Instance.CommandLineManager.HasGivenOption("showhardcodedstrings"))
            {
                return ":-( " + value + " )-:";
            }


            return value;
        }

        /// <summary>
        /// Gets a parameterized string from the current resource file.
        /// Tokens have to take the form of {token} and be in the params dictionary.
        /// If any tokens are not in the given source, it will log an error to the log,
        /// but still return the string.
        /// If any tokens are not replaced they will still be in the returned string.
        /// </summary>
        /// <param name="key">Key to the string in the resouce.</param>
        /// <param name="parameters">Dictionary of tokens and their replacements</param>
        /// <returns>The string with tokens replaced by the provided replacements</returns>
        public static string GetString(string key, Dictionary<string, string> parameters)
        {
            string s = GetString(key);

            foreach (string tokenKey in parameters.Keys)
            {
                // Tokens are case-sensitive and every occurrence is replaced. A value that itself
                // contains another key's token can be replaced again by a later pass, depending on
                // dictionary order.
                string token = "{" + tokenKey + "}";
                if(!s.Contains(token))
                {
                    // A missing token is only logged; the string is still returned, with the other
                    // replacements applied.
                    LOG.Error("The string '" + key + "' does not have the required token '" + tokenKey + "'.");
                }
                s = s.Replace(token, parameters[tokenKey]);
            }

            return s;
        }

        /// <summary>
        /// Gets a string from the cui resource file in a specific language.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static string GetStringInLang(string key, string lang)
        {
            return GetAlternateStringInLang(baseName, key, lang);
        }

        /// <summary>
        /// Gets a string in the current language from the given resource file.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetAlternateString(string resourceName, string key)
        {
            MainController.Instance.EnsureProperCustomerVariant();
            var value = ResourceGetStringInternal(resourceName, key);
            return TokenReplace(value).Trim();
        }

        /// <summary>
        /// Gets a string from the given resource file in a specific language.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="key"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static string GetAlternateStringInLang(string resourceName, string key, string lang)
        {
            // Throws when the code is not a known language constant, instead of falling back to
            // the current language.
            var language = meldanix.Language.getConstantByString(lang);
            if (language.operatorEquals(meldanix.Language.nil()))
            {
                throw new Exception("Error getting language constant.");
            }

            // Only the language changes; customer and variant are taken from the global locale.
            var localeToUse = new meldanix.MELDANIXLocale(language, MELDANIXLocale.getGlobalLocale().getCustomer(), MELDANIXLocale.getGlobalLocale().getVariant());
            MainController.Instance.EnsureProperCustomerVariant();
            string value = ResourceGetStringInternal(resourceName, key, localeToUse);
            return TokenReplace(value).Trim();
        }

        public static string GetAlternateSetting(string resourceName, string key)
        {
          // EnsureProperCustomerVariant runs inside the lock here, unlike the string getters,
          // where it runs before it.
          return  ConcurrentLock.DoConcurrently(() =>
            {
                MainController.Instance.EnsureProperCustomerVariant();
                return AppSetting.GetAlternateSetting(resourceName, key);
            });
        }


        public static string TokenReplace(string source)
        {
           
                if (source.Contains("{title}"))
                {
                    // Replacement values come from GetString, which calls TokenReplace again, so a
                    // value that contains its own token, for example a "title" containing
                    // "{title}", recurses without end.
                    source = source.Replace("{title}", GetString("title"));
                }

                if (source.Contains("{customer}"))
                {
                    source = source.Replace("{customer}", GetString("customer"));
                }

                if (source.Contains("{shortTitle}"))
                {
                    source = source.Replace("{shortTitle}", GetString("shortTitle"));
                }

                // Version tokens are removed along with one neighbouring space, for example "App
                // {majorVersion} Pro" becomes "App Pro", not "App  Pro".
                if (source.Contains("{majorVersion}"))
                {
                    source = source.Replace(" {majorVersion}", "");
                    source = source.Replace("{majorVersion} ", "");
                    source = source.Replace("{majorVersion}", "");
                }
                if (source.Contains("{fullVersion}"))
                {
                    source = source.Replace("{fullVersion}", meldanix.models.version.VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly());
                }

                if (source.Contains("{StartMenuFolder}"))
                {
                    source = source.Replace("{StartMenuFolder}", GetString("startMenuFolderName"));
                }

                // Resource entries use "<BLANK STRING>" to stand for empty text.
                if (source.Contains("<BLANK STRING>"))
                {
                    source = source.Replace("<BLANK STRING>", "");
                }

                if (source.Contains("{toolbox_remote}"))
                {
                    source = source.Replace("{toolbox_remote}", GetString("ui.toolboxremote.title"));
                }

                return source;
        }

        /// <summary>
        /// Determines if a given string exists in the language resource file
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool StringExists(string key)
        {
            // Does not log a missing key, so it can be used to probe before calling GetString.
            return ConcurrentLock.DoConcurrently(() =>
            {
                MeldanixStringReference meldanixReference = new MeldanixStringReference();
                MainController.Instance.EnsureProperCustomerVariant();
                return Resource.getString(baseName, key, meldanixReference);
            });
        }

        /// <summary>
        /// Gets the currently selected language.
        /// </summary>
        /// <returns>Currently selected language</returns>
        public static string GetLanguage()
        {
            return Core.Instance.Configuration.Language;
        }
    }
}
