namespace meldanix.helpers.Utilities
{
    using System;
    using System.Management;

    /// <summary>
    /// This class provides the ability to monitor a particular key in
    /// the registry for change.
    /// </summary>
    public class RegistryChangeNotifier
    {
        readonly ManagementEventWatcher watcher;

        /// <summary>Event that happens when the registry value is changed</summary>
        public event EventHandler KeyChanged;

        /// <summary>Constructor for the registry change notifier</summary>
        public RegistryChangeNotifier(string hive, string subKey, string value)
        {
            // Backslashes in the key path are doubled because WQL string literals treat the
            // backslash as an escape character, so "Software\\X" must arrive as "Software\\\\X".
            watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent WHERE Hive = '" + QuoteEscape(hive) + "'AND KeyPath = '" + QuoteEscape(subKey.Replace("\\", "\\\\")) + "' AND ValueName='" + QuoteEscape(value) + "'"));
            // RegistryValueChangeEvent is defined in the root\default WMI namespace, not in the
            // usual root\cimv2.
            watcher.Scope.Path.NamespacePath = @"root\default";
            watcher.EventArrived += OnChanged;
        }

        /// <summary>Hive name of the current user's registry</summary>
        public const string HKEY_CURRENT_USER = "HKEY_CURRENT_USER";

        /// <summary>Constructor for a notifier of any change under a key</summary>
        public RegistryChangeNotifier(string hive, string subKey)
        {
            // WMI registry events do not serve HKEY_CURRENT_USER; the same key is watched under
            // HKEY_USERS with the current user's SID.
            if (hive == HKEY_CURRENT_USER)
            {
                hive = "HKEY_USERS";
                subKey = System.Security.Principal.WindowsIdentity.GetCurrent().User + "\\" + subKey;
            }
            watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM RegistryKeyChangeEvent WHERE Hive = '" + QuoteEscape(hive) + "' AND KeyPath = '" + QuoteEscape(subKey.Replace("\\", "\\\\")) + "'"));
            watcher.Scope.Path.NamespacePath = @"root\default";
            watcher.EventArrived += OnChanged;
        }

        /// <summary>Escapes single quotes for use inside a WQL string literal</summary>
        static string QuoteEscape(string text)
        {
            // A null input stays null so it ends up in the query as written rather than throwing
            // here.
            return text == null ? null : text.Replace("'", "\\'");
        }

        
        /// <summary>Internal method to process the event</summary>
        void OnChanged(object sender, EventArrivedEventArgs e)
        {
            // KeyChanged is raised on the WMI event thread, not on the UI thread.
            if(KeyChanged != null) {
                KeyChanged(this, e);
            }
        }

        /// <summary>Start monitoring</summary>
        public void Start()
        {
            watcher.Start();
        }

        /// <summary>Start monitoring; the events arrive on a WMI thread</summary>
        public void StartMonitorAsync()
        {
            watcher.Start();
        }

        /// <summary>Stop monitoring (e.g. during shutdown)</summary>
        public void Stop()
        {
            watcher.Stop();
        }
    }
}
