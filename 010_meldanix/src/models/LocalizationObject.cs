/*
 * Implements ILocalization by forwarding nearly every call to the static MeldanixLocalization, so
 * this object holds no language state of its own. The current language can be read but not set,
 * and the variant cannot be changed; both attempts throw NotSupportedException. Its only state is
 * a cache of ScopedLocalizationObject instances, created lazily per resource directory under a
 * lock so that every caller asking for the same directory shares one instance.
 */
using System.Collections.Generic;
using PelviMex.DataStore;
using PelviMex;

    namespace meldanix.models
    {
        namespace properties
        {
            public class LocalizationObject : ILocalization
            {
                /// <summary>
                /// Keyed by the directory string using the default case-sensitive comparison, so
                /// "Res" and "res" get separate instances; entries are never removed.
                /// </summary>
                private readonly Dictionary<string, ScopedLocalizationObject> scopedLocalizationByDir = new Dictionary<string, ScopedLocalizationObject>();

                // normal localization
                public string GetString(string key)
                {
                    // Both GetString overloads and the other lookups below resolve against
                    // whatever language MeldanixLocalization currently holds.
                    return MeldanixLocalization.GetString(key);
                }

                public string GetString(string key, Dictionary<string, string> parameters)
                {
                    return MeldanixLocalization.GetString(key, parameters);
                }

                public string GetStringInLang(string key, string lang)
                {
                    return MeldanixLocalization.GetStringInLang(key, lang);
                }

                public string GetAlternateString(string resourceName, string key)
                {
                    return MeldanixLocalization.GetAlternateString(resourceName, key);
                }

                public string GetAlternateStringInLang(string resourceName, string key, string lang)
                {
                    return MeldanixLocalization.GetAlternateStringInLang(resourceName, key, lang);
                }

                public string GetHardcodedString(string key)
                {
                    return MeldanixLocalization.GetHardcodedString(key);
                }

                public string TokenReplace(string source)
                {
                    return MeldanixLocalization.TokenReplace(source);
                }

                public bool StringExists(string key)
                {
                    return MeldanixLocalization.StringExists(key);
                }

                public string Language
                {
                    get
                    {
                        return MeldanixLocalization.GetLanguage();
                    }
                    // Reading Language works, but any assignment throws, whatever the value.
                    set
                    {
                        // setting the current language this way is not supported.  
                        throw new System.NotSupportedException("Changing language via this method is no longer supported");
                    }
                }



                /// <summary>
                /// Throws for every argument, including the current variant.
                /// </summary>
                public void ChangeVariant(string variant)
                {
                    throw new System.NotSupportedException("Changing variant via this method is no longer supported");
                }

                public string GetAlternateSetting(string resourceName, string key)
                {
                    return MeldanixLocalization.GetAlternateSetting(resourceName, key);
                }

                /// <summary>
                /// Looks up first under a short lock, then, only on a miss, takes the lock again
                /// and re-checks before creating. The re-check is needed because another thread may
                /// have added the same directory between the two locks, and Dictionary.Add would
                /// then throw on the duplicate key. A null directory makes TryGetValue throw
                /// ArgumentNullException.
                /// </summary>
                public IScopedLocalization ScopedLocalization(string resourceDirectory)
                {
                    ScopedLocalizationObject localizationObject;

                    // try to get it with a brief lock around the lookup
                    bool found;
                    lock (this.scopedLocalizationByDir)
                    {
                        found = this.scopedLocalizationByDir.TryGetValue(resourceDirectory, out localizationObject);
                    }

                    if (!found)
                    {
                        // for the very rare time that it does NOT exist.
                        lock (this.scopedLocalizationByDir)
                        {
                            if (!this.scopedLocalizationByDir.TryGetValue(resourceDirectory, out localizationObject))
                            {
                                // The ScopedResource is built while the lock is held, so a slow
                                // construction delays every other scoped lookup until it finishes.
                                localizationObject = new ScopedLocalizationObject(resourceDirectory);
                                this.scopedLocalizationByDir.Add(resourceDirectory, localizationObject);
                            }
                        }
                    }

                    // Later calls with the same directory return this same instance.
                    return localizationObject;
                }

                public bool IsRtlLanguage => MeldanixLocalization.IsRTLLanguage;
            }
        }
}
