using System;
using System.Globalization;
using appupdatercommon.utilities;
using PelviMex;
using PelviMex.Utilities;

namespace PelviMex.DataStore
{
    /// <summary>
    /// The smart proxy's stored information.
    /// </summary>
    public interface IProxyInfo
    {
        bool UseSystemSettings { get; set; }
        void RegisterForChange(ExecuteOperationDelegate onChanged);
        void SettingsChanged();
        bool DirectConnection { get; set; }
        String Server { get; set; }
        int Port { get; set; }
        String Username { get; set; }
        String EncryptedPassword { get; set; }
    }
}
