using System.Collections.Generic;
using PelviMex.DataStore;
using PelviMex;

namespace PelviMex
{
    /// <summary>
    /// Localized strings of the program's string database.
    /// </summary>
    public interface ILocalization
    {
        string GetString(string key);
        string GetString(string key, Dictionary<string, string> parameters);
        string GetStringInLang(string key, string lang);
        string GetAlternateString(string resourceName, string key);
        string GetAlternateStringInLang(string resourceName, string key, string lang);
        string GetHardcodedString(string key);
        string TokenReplace(string source);
        bool StringExists(string key);
        string Language { get; set; }
        void ChangeVariant(string variant);
        string GetAlternateSetting(string resourceName, string key);
        IScopedLocalization ScopedLocalization(string resourceDirectory);
    }
}
