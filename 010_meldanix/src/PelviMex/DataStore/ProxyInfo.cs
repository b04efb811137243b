/*
 * Exposes proxy options as typed properties over string values that the application data store
 * keeps under fixed keys. Every getter reads and every setter writes through
 * Core.Instance.DataStore, which adds its own key prefix and cache. The setters notify no one;
 * registered handlers run only when a caller invokes SettingsChanged. The password is stored
 * encrypted and returned decrypted.
 */
using System;
using System.Globalization;

using appupdatercommon.utilities;

using PelviMex;
using PelviMex.Utilities;


namespace PelviMex.DataStore
{
    sealed class ProxyInfo : IProxyInfo
    {
        #region Constants
        private const string USE_SYSTEM_SETTINGS_KEY = "ProxyUseSystemSettings";
        private const string DIRECT_CONNECTION_KEY = "ProxyDirectConnection";
        private const string SERVER_KEY = "ProxyServer";
        private const string PORT_KEY = "ProxyPort";
        private const string USERNAME_KEY = "ProxyUsername";
        private const string PASSWORD_KEY = "ProxyPassword";
        #endregion

        readonly ExecuteOperationCollection onChangeCollection = new ExecuteOperationCollection();

        public void RegisterForChange(ExecuteOperationDelegate onChanged)
        {
            onChangeCollection.Add(onChanged);
        }

        public void SettingsChanged()
        {
            onChangeCollection.Execute();
        }
        
        #region Properties
        public bool UseSystemSettings
        {
            // Defaults to true when nothing is stored; stored text that is not a boolean reads as
            // false through Settings.GetBoolValue.
            get { return Settings.GetBoolValue(USE_SYSTEM_SETTINGS_KEY, true); }
            set { Core.Instance.DataStore.WriteValue(USE_SYSTEM_SETTINGS_KEY, value.ToString()); }
        }
        public bool DirectConnection
        {
            get { return Settings.GetBoolValue(DIRECT_CONNECTION_KEY, false); }
            set { Core.Instance.DataStore.WriteValue(DIRECT_CONNECTION_KEY, value.ToString()); }
        }
        public String Server
        {
            get { return Core.Instance.DataStore.GetValue(SERVER_KEY); }
            set { Core.Instance.DataStore.WriteValue(SERVER_KEY, value); }
        }
        public int Port
        {
            get
            {
                int val;
                if (Int32.TryParse(Core.Instance.DataStore.GetValue(PORT_KEY), out val))
                {
                    return (val);
                }
                return 0;
            }
            // Written with invariant culture so the digits parse back with Int32.TryParse; a
            // missing or non-numeric value reads as 0.
            set { Core.Instance.DataStore.WriteValue(PORT_KEY, value.ToString(CultureInfo.InvariantCulture)); }
        }
        public String Username
        {
            get { return Core.Instance.DataStore.GetValue(USERNAME_KEY); }
            set { Core.Instance.DataStore.WriteValue(USERNAME_KEY, value); }
        }
        public String EncryptedPassword
        {
            get
            {
                string data = Core.Instance.DataStore.GetValue(PASSWORD_KEY);
                try
                {
                    // Returns plain text, or "" when nothing is stored or decryption throws.
                    return (String.IsNullOrEmpty(data)) ? "" : ContentEncryptionUtility.DecodeDecrypt(data);
                }
                catch (Exception)
                {
                    return "";
                }
            }
            set
            {
                string encrypted = "";
                // A null or empty password is stored as "". So is the result of a failed
                // encryption, which replaces any earlier stored value.
                if (!String.IsNullOrEmpty(value))
                {
                    try
                    {
                        encrypted = ContentEncryptionUtility.EncryptEncode(value);
                    }
                    catch (Exception)
                    {
                        encrypted = "";
                    }
                }
                Core.Instance.DataStore.WriteValue(PASSWORD_KEY, encrypted);
            }
        }
        #endregion
    }
}
