using System;
using meldanix.helpers.Utilities;

namespace meldanix.models.customization
{
    /// <summary>
    /// Watches the user's proxy setting and tells when it changes, so the cloud service reloads what
    /// it fetched through the old proxy.
    /// </summary>
    public class TonopahNetworkSettings
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(TonopahNetworkSettings));
        private readonly RegistryChangeNotifier proxyNotifier;

        public event EventHandler ProxySettingsChanged;

        public TonopahNetworkSettings()
        {
            try
            {
                proxyNotifier = new RegistryChangeNotifier("HKEY_USERS", System.Security.Principal.WindowsIdentity.GetCurrent().User + "\\Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyServer");
                proxyNotifier.KeyChanged += (sender, e) =>
                {
                    if (ProxySettingsChanged != null)
                    {
                        ProxySettingsChanged(this, EventArgs.Empty);
                    }
                };
                proxyNotifier.Start();
            }
            catch (Exception e)
            {
                LOG.Warn("Proxy settings are not watched: " + e.Message);
            }
        }
    }
}
