/*
 * Reads localized strings and settings from a ScopedResource bound to one resource directory,
 * optionally to a specific file in it. Found strings pass through
 * MeldanixLocalization.TokenReplace and are then trimmed. A missing key yields a "Missing string"
 * placeholder instead of an exception. Unqualified lookups use the fixed resource name "cui".
 * Language-specific lookups build a locale that keeps the global customer and variant but swaps
 * the language.
 */
using PelviMex;
using PelviMex.DataStore;

    namespace meldanix.models
    {
        namespace properties
        {
            public class ScopedLocalizationObject : IScopedLocalization
            {
                /// <summary>
                /// Resource name used by GetString and GetStringInLang when no resource name is
                /// passed.
                /// </summary>
                private const string baseName = "cui";

                private readonly ScopedResource scopedResource;

                public ScopedLocalizationObject(string resourceDirectory)
                {
                    this.scopedResource = new ScopedResource(resourceDirectory);
                }

                public ScopedLocalizationObject(string resourceDirectory, string resourceFileName)
                {
                    this.scopedResource = new ScopedResource(resourceDirectory, resourceFileName);
                }

                /// <summary>
                /// Whether getSetting found the key is not checked; the text the reference holds
                /// afterwards is returned as is, with no token replacement or trimming.
                /// </summary>
                public string GetAlternateSetting(string resourceName, string key)
                {
                    MeldanixStringReference resultRef = new MeldanixStringReference();
                    scopedResource.getSetting(resourceName, key, resultRef);
                    return resultRef.toString();
                }

                public string GetAlternateString(string resourceName, string key)
                {
                    MeldanixStringReference resultRef = new MeldanixStringReference();
                    // Token replacement runs before Trim, so whitespace that replacement leaves at
                    // either end is removed as well.
                    if (scopedResource.getString(resourceName, key, resultRef))
                    {
                        string source = MeldanixLocalization.TokenReplace(resultRef.toString());
                        return source.Trim();
                    }

                    // For example resourceName "cui" and key "title" give "Missing string: cui :
                    // title".
                    return "Missing string: " + resourceName + " : " + key;
                }

                public string GetString(string key)
                {
                    return this.GetAlternateString(ScopedLocalizationObject.baseName, key);
                }

                public string GetStringInLang(string key, string lang)
                {
                    return this.GetAlternateStringInLang(ScopedLocalizationObject.baseName, key, lang);
                }

                public string GetAlternateStringInLang(string resourceName, string key, string lang)
                {
                    // An unrecognised language string maps to Language.nil(), and that case
                    // throws, whereas a missing key only returns the placeholder.
                    Language language = Language.getConstantByString(lang);
                    if (language.operatorEquals(Language.nil()))
                    {
                        throw new System.Exception("Error getting language constant.");
                    }

                    MELDANIXLocale globalLocale = MELDANIXLocale.getGlobalLocale();
                    // Keeping the global customer and variant means customer-specific resources
                    // are still chosen, only in the requested language.
                    MELDANIXLocale locale = new MELDANIXLocale(language, globalLocale.getCustomer(), globalLocale.getVariant());

                    MeldanixStringReference resultRef = new MeldanixStringReference();
                    if (scopedResource.getString(resourceName, key, resultRef, locale))
                    {
                        string source = MeldanixLocalization.TokenReplace(resultRef.toString());
                        return source.Trim();
                    }

                    return "Missing string: " + resourceName + " : " + key;
                }
            }
        }
}
