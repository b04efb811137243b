/*
 * Gives add-on helpers shortcuts into the core localization service. It covers lookups in the
 * scriptlets resource, lookups in the Downloads scope, lookups in a chosen language, and English
 * lookups cut down to ASCII letters and digits. The action-item base uses the cut-down English
 * strings as link names, so a link name does not change with the user's language.
 */
using System;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.Actions;
using System.Text.RegularExpressions;
using PelviMex.Utilities.AddOn;
using System.Text;
namespace PelviMex.Utilities.AddOn
{
    /// <summary>
    /// Base class for adding add-on help products
    /// </summary>
    public abstract class AddOnHelperBase
    {
       
        protected string GetLocalizedString(string key)
        {
            return Core.Instance.Localization.GetAlternateString("scriptlets", key);
        }
        protected string GetDownloadsLocalizedString(string resourceName, string key)
        {
            return Core.Instance.Localization.ScopedLocalization("Downloads").GetAlternateString(resourceName, key);
        }
        protected string GetDownloadsLocalizedStringInLang(string resourceName, string key, string lang)
        {
            return Core.Instance.Localization.ScopedLocalization("Downloads").GetAlternateStringInLang(resourceName, key,lang);
        }

        /// <summary>
        /// Looks the key up in English through the Downloads scope's scriptlets resource, then
        /// strips it the same way GetFormatedEnglishString does.
        /// </summary>
        protected string GetDownloadsFormatedEnglishString(string resouceName, string key)
        {

            return RemoveNonAlphaNumericCharacters(GetDownloadsLocalizedStringInLang("scriptlets", key, "en"));
        }

        protected string GetLocalizedStringInLang(string key,string lang)
        {
            return Core.Instance.Localization.GetAlternateStringInLang("scriptlets", key,lang);
        }
        protected string GetFormatedEnglishString(string key)
        {
            
            return RemoveNonAlphaNumericCharacters(Core.Instance.Localization.GetAlternateStringInLang("scriptlets", key, "en"));
        }

        /// <summary>
        /// Regex.Split drops every character outside a-z, A-Z and 0-9, and the pieces are joined
        /// back together, so accented letters, spaces and punctuation all vanish. A null argument
        /// makes Regex.Split throw ArgumentNullException.
        /// </summary>
        protected string RemoveNonAlphaNumericCharacters(string trackingName)
        {
            StringBuilder output = new StringBuilder();
            Regex removenonalphanumeric = new Regex("[^a-zA-Z0-9]");
            // Example: "Re-enable notify!" splits into "Re", "enable", "notify" and "", which
            // gives "Reenablenotify".
            string [] spl=removenonalphanumeric.Split(trackingName);
            foreach (string sp in spl)
            {
                if (!removenonalphanumeric.IsMatch(sp))
                {
                    output.Append(sp);
                }
                
                
            }

            
            return output.ToString();

        }

      
       

      

    }
}
