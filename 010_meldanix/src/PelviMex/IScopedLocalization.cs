using PelviMex;
using PelviMex.DataStore;

namespace PelviMex
{
    /// <summary>
    /// Localized strings of one resource directory.
    /// </summary>
    public interface IScopedLocalization
    {
        string GetAlternateSetting(string resourceName, string key);
        string GetAlternateString(string resourceName, string key);
        string GetString(string key);
        string GetStringInLang(string key, string lang);
        string GetAlternateStringInLang(string resourceName, string key, string lang);
    }
}
