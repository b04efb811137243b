/*
 * Reads core configuration settings as booleans, where only the text "true" in any letter case
 * counts as true and a missing (null) setting is false.
 */
using PelviMex.Utilities;
using System;
using System.Net.NetworkInformation;
using PelviMex.Loader;
using System.Security.Policy;

namespace PelviMex.Utilities
{
    public class Configuration
    {
        public static bool GetSettingAsBoolean(string settingKey)
        {
            string s = Core.Instance.Configuration.GetSetting(settingKey);
            
            if (s != null && s.ToLower() == "true")
            {
                return true;
            }

            return false;
        }

        public static bool ForceShow
        {
            get
            {
                // For example "TRUE" or "True" enables this, while "yes" or "1" does not.
                return GetSettingAsBoolean("force.enable.addons");
            }
        }
    }
}
