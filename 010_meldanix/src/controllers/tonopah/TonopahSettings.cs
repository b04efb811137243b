/*
 * Process-wide messaging settings, created lazily as a single shared instance. It holds priority
 * and marketing thresholds keyed by volume and threshold type. It also provides the country from
 * user settings with change observers, app-setting flags read once and cached, and helpers that
 * read a scriptlet's priority, "marketing", "critical" and "alert-type" values.
 * MeetsQualifications passes only when the internet download level is Full, the priority reaches
 * the priority threshold, and the marketing value does not exceed the marketing threshold. The
 * Volume getter returns High, so High's thresholds are the ones applied, whatever volume was
 * stored.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

using PelviMex;
using PelviMex.Internet;
using meldanix.models.properties;
using meldanix.models.messages;
using meldanix.models.scriptlet;

namespace meldanix.controllers.tonopah
{
    public class TonopahSettings
    {
        /// <summary>
        /// Outer key is the volume, inner key the threshold type. It is filled once in Initialize
        /// for all three volumes and all three types.
        /// </summary>
        private Dictionary<TonopahVolume, Dictionary<TonopahThresholdType, double>> priorityThresholds;

        private readonly PelviMex.Utilities.ExecuteOperationCollection countryChangedObservers = new PelviMex.Utilities.ExecuteOperationCollection();

        private Dictionary<TonopahVolume, Dictionary<TonopahThresholdType, double>> marketingThresholds;
        /// <summary>
        /// Null until first read; once set, neither cached flag is refreshed during the life of the
        /// instance.
        /// </summary>
        private bool? cachedGlobalDisplay;
        private bool? cachedSupportOnly;

        /// <summary>
        /// Volatile so that the double-checked test in Get sees the instance only after Initialize
        /// has fully built it.
        /// </summary>
        private static volatile TonopahSettings this_; 
        private static readonly object lockNKey = new object();

        /// <summary>
        /// Double-checked locking: the common path reads without locking, and only the first
        /// callers contend for the lock, with just one of them running Initialize.
        /// </summary>
        public static TonopahSettings Get
        {
            get
            {
                if (this_ == null)
                {
                    lock (lockNKey)
                    {
                        if (this_ == null)
                        {
                            Initialize();
                        }
                    }
                }

                return this_;
            }
        }


        private TonopahSettings()
        {
            // Do Nothing
        }

        private static void Initialize()
        {
            // The instance is built in a local and published only once its dictionaries are
            // filled; IsOnlySupportEnabled below is read on that instance.
            TonopahSettings this_ = new TonopahSettings();

            this_.priorityThresholds = new Dictionary<TonopahVolume, Dictionary<TonopahThresholdType, double>>();

            // Arguments are the DisplayInUI, ImportantMessage and ToolbarNotification thresholds,
            // so High requires priority of at least 0.1 to show in the UI.
            this_.priorityThresholds[TonopahVolume.High] = InitializeFakeValues(0.1, 1.01, 0.2);
            this_.priorityThresholds[TonopahVolume.Medium] = InitializeFakeValues(0.2, 1.01, 0.4);
            this_.priorityThresholds[TonopahVolume.Low] = InitializeFakeValues(1.0, 1.01, 1.6);

            this_.marketingThresholds = new Dictionary<TonopahVolume, Dictionary<TonopahThresholdType, double>>();

            // In support-only mode every marketing threshold is 0, so only scriptlets with a
            // marketing value of 0 or less qualify.
            if(this_.IsOnlySupportEnabled)
            {
                this_.marketingThresholds[TonopahVolume.High] = InitializeFakeValues(0, 0, 0);
                this_.marketingThresholds[TonopahVolume.Medium] = InitializeFakeValues(0, 0, 0);
                this_.marketingThresholds[TonopahVolume.Low] = InitializeFakeValues(0, 0, 0);
            }
            else
            {
                // For High, a marketing value up to 100 passes every type; for Low, DisplayInUI
                // allows at most 10.
                this_.marketingThresholds[TonopahVolume.High] = InitializeFakeValues(100, 100, 100);
                this_.marketingThresholds[TonopahVolume.Medium] = InitializeFakeValues(60, 100, 75);
                this_.marketingThresholds[TonopahVolume.Low] = InitializeFakeValues(10, 100, 15);
            }

            TonopahSettings.this_ = this_;
        }

        /// <summary>
        /// Builds one inner map that sets all three threshold types, so later lookups on it do not
        /// miss.
        /// </summary>
        private static Dictionary<TonopahThresholdType, double> InitializeFakeValues(double ui, double imp, double tool)
        {
            Dictionary<TonopahThresholdType, double> fakeValues = new Dictionary<TonopahThresholdType, double>();

            fakeValues[TonopahThresholdType.DisplayInUI] = ui;
            fakeValues[TonopahThresholdType.ImportantMessage] = imp;
            fakeValues[TonopahThresholdType.ToolbarNotification] = tool;

            return fakeValues;
        }


        public bool AllowSettingHasBeenSet
        {
            // True once the setting has been stored, whatever its value.
            get { return UserSetting.ALLOW_INTERNET_ACCESS.Exists; }
        }

        /// <summary>
        /// Gets or sets the Volume. Saved in the UserSettings.
        /// </summary>
        public TonopahVolume Volume
        {
            get
            {
                // The stored value written by the setter (the enum member's name) is not read back
                // here.
                return TonopahVolume.High;
            }
            set
            {
                UserSetting.TONOPAH_VOLUME.StringValue = Enum.GetName(typeof(TonopahVolume), value);
            }
        }

        public int Country
        {
            get
            {
                // Reads the user setting written by the setter, falling back to the current
                // culture's LCID when none has been stored.
                return UserSetting.COUNTRY.Exists ? UserSetting.COUNTRY.IntValue : CultureInfo.CurrentCulture.LCID;
            }
            set
            {
                // Observers run only when the stored value actually changes. The comparison reads
                // the stored IntValue, not the culture fallback used by the getter.
                if (UserSetting.COUNTRY.IntValue != value)
                {
                    UserSetting.COUNTRY.IntValue = value;
                    countryChangedObservers.Execute();
                }
            }
        }

        public int CriticalMessageDismissDays
        {
            get { return 7; }
        }

        public bool GlobalDisplayContent
        {
            get
            {
                if (!this.cachedGlobalDisplay.HasValue)
                {
                    bool globalDisable = false;

                    AppSetting globalMessageDisableSetting;

                    // A missing "messaging.disable.all" setting means content is displayed.
                    if (AppSetting.TryGetAppSetting("messaging.disable.all", out globalMessageDisableSetting))
                    {
                        globalDisable = globalMessageDisableSetting.BoolValue;
                    }

                    this.cachedGlobalDisplay = !globalDisable;
                }
                return this.cachedGlobalDisplay.Value;
            }
        }

        public bool IsOnlySupportEnabled
        {
            get 
            {
                if (!this.cachedSupportOnly.HasValue)
                {
                    AppSetting supportOnlySetting;

                    if (AppSetting.TryGetAppSetting("messaging.support.only", out supportOnlySetting))
                    {
                        this.cachedSupportOnly = supportOnlySetting.BoolValue;
                    }
                    else
                    {
                        this.cachedSupportOnly = false;
                    }

                }
                return this.cachedSupportOnly.Value;
            }
        }
        public string CountryString
        {
            // RegionInfo throws ArgumentException when the LCID is invalid or belongs to a neutral
            // culture.
            get { return new RegionInfo(this.Country).EnglishName; }
        }

        public string LocalizedCountryString
        {
            get
            {
                return new RegionInfo(this.Country).DisplayName;
            }
        }

        public bool MeetsQualifications(TonopahThresholdType type, double priority, double marketingValue)
        {
            // Any download level below Full rejects every message before the thresholds are
            // checked.
            if (MainController.Instance.Core.Internet.Access.DownloadLevelAllowed != InternetAccessDownloadLevel.Full)
            {
                return false;
            }

            double priorityThreshold = GetPriorityThreshold(type, this.Volume);
            double marketingThreshold = GetMarketingThreshold(type, this.Volume);

            // Example with High volume and DisplayInUI: priority 0.5 ≥ 0.1 and marketing 50 ≤ 100
            // gives true. For ImportantMessage the same priority fails, because it must reach
            // 1.01.
            return priority >= priorityThreshold && marketingValue <= marketingThreshold;
        }

        /// <summary>
        /// Whether the user lets the program download its content.
        /// </summary>
        public bool AllowTonopah
        {
            // Reads the static InternetAccess flag, not the download level that
            // MeetsQualifications checks.
            get { return InternetAccess.IsAllowed; }
        }

        public void RegisterAllowTonopahObserver(ExecuteOperationDelegate onChange)
        {
            // Subscribes straight to the download-level event; this class offers no way to
            // unsubscribe.
            MainController.Instance.Core.Internet.Access.DownloadLevelChanged += onChange;
        }

        /// <summary>
        /// The scriptlet's priority and its "marketing" value checked against the thresholds.
        /// </summary>
        public bool MeetsQualifications(TonopahThresholdType type, Scriptlet scriptlet)
        {
            double marketing;
            // Parsed with the invariant culture, so "0.5" is read the same way in every locale; a
            // missing or unparseable value counts as 0.
            if (!double.TryParse(scriptlet.Value("marketing"), NumberStyles.Float, CultureInfo.InvariantCulture, out marketing))
            {
                marketing = 0;
            }
            return MeetsQualifications(type, scriptlet.Priority, marketing);
        }

        /// <summary>
        /// A scriptlet whose "critical" value is true is a critical message.
        /// </summary>
        public static bool IsScriptletCritical(Scriptlet scriptlet)
        {
            // Only "true" in any letter case marks a scriptlet critical; any other value, or none,
            // does not.
            return string.Equals(scriptlet.Value("critical"), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The alert type a scriptlet names in its "alert-type" value; a critical scriptlet is
        /// Critical, and one that names none has None.
        /// </summary>
        public static MessageAlertType GetAlertType(Scriptlet scriptlet)
        {
            if (IsScriptletCritical(scriptlet))
            {
                return MessageAlertType.Critical;
            }
            MessageAlertType type;
            // Parsing ignores case and also accepts numeric strings; an unmatched or missing name
            // gives None.
            return Enum.TryParse(scriptlet.Value("alert-type"), true, out type) ? type : MessageAlertType.None;
        }

        public void RegisterCountryChangedObserver(ExecuteOperationDelegate onChange)
        {
            // These observers run from the Country setter, in the order the collection executes
            // them.
            this.countryChangedObservers.Add(onChange);
        }

        private double GetMarketingThreshold(TonopahThresholdType type, TonopahVolume volume)
        {
            // Both lookups succeed for every volume and type, since Initialize fills all of them.
            return this.marketingThresholds[volume][type];
        }

        private double GetPriorityThreshold(TonopahThresholdType type, TonopahVolume volume)
        {
            return this.priorityThresholds[volume][type];
        }
    }
}
