using appupdatercommon.utilities;
using static appupdatercommon.utilities.Registry;
using meldanix.interfaces;
using Microsoft.Win32;

namespace meldanix.models.properties
{
    /// <summary>
    /// Provides access to registry values for reading and writing.
    /// </summary>
    public class RegistrySetting
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RegistrySetting));
        /// <summary>
        /// Read once when the type initializes; changing the setting afterwards has no effect on
        /// settings that use the default key.
        /// </summary>
        private static readonly string meldanixRegistryKey = AppSetting.REGISTRY_BASEDIRECTORY.StringValue;

        #region Static Methods

        /// <summary>
        /// Each access builds a new instance and opens the registry key again; keep one instance
        /// when reading in a loop.
        /// </summary>
        public static RegistrySetting USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES
        {
            get
            {
                return new RegistrySetting("user_allows_automatic_application_updates",
                    AppSetting.REGISTRY_UPDATES.StringValue);
            }
        }

        public static RegistrySetting APPLICATION_UPDATE_RUN_AT_LEAST_ONCE
        {
            get
            {
                return new RegistrySetting("application_update_run_at_least_once",
                    AppSetting.REGISTRY_UPDATES.StringValue);
            }
        }

        public static RegistrySetting NEXT_CHECK_FOR_UPDATES
        {
            get
            {
                return new RegistrySetting("next_check_for_updates",
                    AppSetting.REGISTRY_UPDATES.StringValue);
            }
        }

        public static RegistrySetting ALERTS_MODAL_MESSAGE_DO_NOT_SHOW_AGAIN
        {
            get { return new RegistrySetting("alerts_modal_message_do_not_show_again"); }
        }

        public static RegistrySetting TOASTER_IGNORE
        {
            get
            {
                return new RegistrySetting("toasterignore");
            }
        }

        public static RegistrySetting TOASTER_DISMISS
        {
            get
            {
                return new RegistrySetting("toasterdismiss");
            }
        }

        public static RegistrySetting TOASTER_CLICK
        {
            get
            {
                return new RegistrySetting("toasterclick");
            }
        }

        /// <summary>
        /// Gets the registry setting that tells us whether or not the interventionTrayIcon should blow off an alert
        /// </summary>
        public static RegistrySetting IMS_TRAYICON_IGNORE
        {
            // Writes under a subkey of the base key, so it only works when IMS\Tooltip already
            // exists; nothing here creates it.
            get { return new RegistrySetting("ignore", meldanixRegistryKey + "\\IMS\\Tooltip"); }
        }

        /// <summary>
        /// Gets the registry setting that tells us whether or not the interventionTrayIcon should click the alert automatically
        /// </summary>
        public static RegistrySetting IMS_TRAYICON_CLICK
        {
            get
            {
                return new RegistrySetting("click", meldanixRegistryKey + "\\IMS\\Tooltip");
            }
        }

        /// <summary>
        /// Gets the registry setting that tells us whether or not the DiskScanner intervention should
        /// impact the user's File system
        /// </summary>
        public static RegistrySetting DISKSCANNER_CACHING_ALLOW
        {
            get { return new RegistrySetting("diskscanner_caching_allow"); }
        }

        /// <summary>
        /// Gets the folder that will hold the amp file, unless its been overwritten by the OOBE module.
        /// </summary>
        public static RegistrySetting PROFILER_PROFILEPATH
        {
            get
            {
                return new RegistrySetting(AppSetting.PROFILER_PROFILEPATH.StringValue);
            }
        }

        /// <summary>
        /// Gets the folder that will hold the amp file, when the OOBE module overwrites the default setting.
        /// </summary>
        public static RegistrySetting PROFILER_OOBE_PATH
        {
            get { return new RegistrySetting("oobePath"); }
        }

        /// <summary>
        /// Gets the program root folder as written in the registry
        /// </summary>
        public static RegistrySetting PROGRAM_ROOT
        {
            get { return new RegistrySetting("ProgRoot"); }
        }

        /// <summary>
        /// Gets the string of the version of this program
        /// </summary>
        public static RegistrySetting DOWNLOAD_SPEED
        {
            get { return new RegistrySetting("download_speed"); }
        }

        public static RegistrySetting LAST_TEST_DATE
        {
            get { return new RegistrySetting("last_test_date"); }
        }

        public static RegistrySetting LATENCY_VALUE
        {
            get { return new RegistrySetting("latency_value"); }
        }

        public static RegistrySetting SYSTEM_SUMMARY_WARRANTY_BIOS
        {
            get { return new RegistrySetting("system_summary_warranty_bios"); }
        }

        public static RegistrySetting SYSTEM_SUMMARY_WARRANTY_PRODUCT
        {
            get { return new RegistrySetting("system_summary_warranty_product"); }
        }

        public static RegistrySetting SYSTEM_SUMMARY_WARRANTY_SERIAL
        {
            get { return new RegistrySetting("system_summary_warranty_serial"); }
        }

        public static RegistrySetting WARRANTY_END_DATE
        {
            get { return new RegistrySetting("warranty_end_date"); }
        }

        public static RegistrySetting WARRANTY_START_DATE
        {
            get { return new RegistrySetting("warranty_start_date"); }
        }

        public static string PRODUCT_VERSION
        {
            // Returns null if the key or the value is missing.
            get { return new RegistrySetting("ProdVersion").StringValue; }
        }

        #endregion Static Methods
        #region Members

        private readonly string _key;
        private readonly string _keyPath;
        private readonly Hive _hive;
        private appupdatercommon.utilities.RegistryReader _reader;
        private RegistryWriter _writer;

        #endregion Members
        #region Public methods

        /// <summary>
        /// Attempts to read/write the value from the registry, returning null if the value does not exist,
        /// or cannot be read.
        /// </summary>
        public string StringValue
        {
            get
            {
                if (_reader != null)
                {
                    // Null reader means the key did not exist or could not be opened, and reads
                    // return null.
                    return _reader.Read<string>(_key);
                }
                return null;
            }
            set
            {
                // Writes to a missing key are dropped without any error, because accessors are
                // never created for a key that does not exist.
                if (_writer == null) { return; }
                _writer.Write(_key, value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Determines if this registry key exists or not.
        /// </summary>
        public bool Exists
        {
            get { return _reader != null && _reader.Values.Contains(_key); }
        }

        /// <summary>
        /// Attempts to read the value from the registry and convert to a bool. If it's "true" or "1" it's true, if not, it's false.
        /// </summary>
        public bool BoolValue
        {
            get
            {
                var value = StringValue;
                // && binds tighter than ||, so this reads (non-null and "TRUE" in any case) or
                // exactly "1"; a null value gives false.
                return value != null && value.ToUpperInvariant() == "true".ToUpperInvariant() || value == "1";
            }
            set
            {
                if (_writer == null) { return; }
                // Stored as the text "true"/"false" with string kind, which BoolValue reads back.
                _writer.Write(_key, value ? "true" : "false", RegistryValueKind.String);
            }
        }

        #endregion
        #region Private methods

        private RegistrySetting(string key) : this(key, meldanixRegistryKey)
        {
        }

        private RegistrySetting(string key, string registryKey)
        {
            _key = key;
            _keyPath = registryKey;
            // Always HKEY_LOCAL_MACHINE; writing there usually needs elevation, so the writer may
            // fail to open even when the reader succeeds.
            _hive = Hive.LocalMachine;
            SetupAccessors();
        }

        private void SetupAccessors()
        {
            // Accessors are set up once, at construction; a key created later is not seen by this
            // instance.
            if (!appupdatercommon.utilities.RegistryReader.Exists(_hive, _keyPath))
            {
                LOG.Warn("Trying to access a non-existent registry key: " + _hive + "\\" + _keyPath);
                return;
            }

            _reader = appupdatercommon.utilities.RegistryReader.Open(_hive, _keyPath);
            if (_reader == null)
            {
                LOG.Error("Failed to open reader: " + _hive + "\\" + _keyPath);
            }
            _writer = RegistryWriter.Open(_hive, _keyPath);
            if (_writer == null)
            {
                LOG.Error("Failed to open writer: " + _hive + "\\" + _keyPath);
            }
        }

        #endregion
    }
}
