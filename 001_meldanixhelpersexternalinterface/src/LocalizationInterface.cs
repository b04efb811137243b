/*
 * Contract for looking up localized strings by key, optionally with parameters, in another
 * language or from another named resource, and for switching the current language or variant.
 */
using System.Collections.Generic;

namespace meldanix.helpers.externalinterfaces
{
    public interface LocalizationInterface
    {
        string GetString(string key);
        string GetString(string key, Dictionary<string, string> parameters);
        string GetStringInLang(string key, string lang);
        string GetAlternateString(string resourceName, string key);
        string TokenReplace(string source);
        bool StringExists(string key);
        string GetLanguage();
        void ChangeLanguage(string lang);
        void ChangeVariant(string variant);
    }
}
