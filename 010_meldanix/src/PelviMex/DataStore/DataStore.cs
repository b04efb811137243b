/*
 * Reads and writes string settings in the application state store under the "Scriptlet.State."
 * prefix. Reads go through a dictionary cache shared by every DataStore instance in the process.
 * GetValue fills the cache on a miss; WriteValue, Remove and ChangeMatchingSettings update it
 * before the store, so later reads see the new value without a store read. Typed accessors for
 * first-run and scan dates, install mode, refresh date and timestamps parse those strings, and
 * some compute and persist a value on first use. MigrateAddOnData copies older per-message keys
 * into add-on records once, guarded by a marker key.
 */
using meldanix.helpers.Utilities;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

using PelviMex;
using PelviMex.Utilities.Numeric;

using meldanix.models.properties;
using appupdatercommon.utilities;
using meldanix.controllers;
using Meldanix.DataStore;
using RegistryReader = appupdatercommon.utilities.RegistryReader;
using System.Collections.Generic;
using System.Linq;



namespace PelviMex.DataStore {


	internal sealed class DataStore : IDataStore {

		#region data members
		private static readonly ILog Log = Core.Instance.GetLogger(typeof(DataStore));

		#region Data Member Keys
		private const string ORIGINAL_INSTALL_METHOD = "original.install.method";
		private const string FIRST_RUN_KEY = "FirstRunDate";
        private const string LAST_REFRESH_DATE_KEY = "LastRefreshDateKey";
        private const string DATE_ADDONS_MOST_RECENTLY_DOWNLOADED_KEY = "DateAddonsMostRecentlyDownloadedKey";
		private const string DATE_ALERTS_WERE_MOST_RECENTLY_EVALUATED_KEY = "DateAlertsWereMostRecentlyEvaluatedKey";
		private const string FIRST_DAILY_SCAN_KEY = "first.daily.sync.date";
		#endregion

	    /// <summary>
	    /// Keyed by the name without the prefix; every access happens under a lock on the
	    /// dictionary itself.
	    /// </summary>
	    private static readonly Dictionary<string, String> CachedValues = new Dictionary<string, string>();
		public static readonly string Namespace = "Scriptlet.State.";

		/// <summary>
		/// Invoked after LastRefreshDate stores a newer date; handlers are added through
		/// RegisterForRefreshNotification.
		/// </summary>
		public ExecuteOperationDelegate OnRefresh;

		private ISettings settings = null; 
		private ISoftwareDiagDataStore _swstore = null;
		private IGeneralDataStore _gistore = null;

		#endregion

		//***********************************************************************************************
		//*		PUBLIC METHODS
		public double GetOrCreateRandomNumberForName(string name)
		{
			return meldanix.models.scriptlet.customproperties.NamedRandomNumbers.GetNamedRandomNumber(name);
		}
		public string GetValue(string key)
		{
			lock (CachedValues)
			{
				// A key missing from the store is cached as "", so later reads return "" without
				// asking the store again until this class writes or removes that key.
				if(CachedValues.ContainsKey(key))
					return CachedValues[key];
				else
				{
					string str = Namespace + key;
					AppStateDataStoreAccessor accessor = new AppStateDataStoreAccessor();
					string returnVal = (accessor.Contains(str)) ? accessor.Data(str) : "";
					CachedValues[key] = returnVal;
					return returnVal;
				}
			}
		}
		public bool ContainsKey(string key)
		{
			// Asks the store directly and skips the cache, so a key cached as "" after a miss
			// still reports false.
			AppStateDataStoreAccessor pe = new AppStateDataStoreAccessor();
			return pe.Contains(Namespace + key);
		}

		public bool IsAddOnNew(IProcessUniqueIdentification id, ExecuteOperationDelegate onChange)
		{
			return GetAddOnData(id).IsNew;
		}

		public bool IsAddOnDismissed(IProcessUniqueIdentification id, ExecuteOperationDelegate onChange)
		{
			return GetAddOnData(id).IsDismissed;
		}

		/// <summary>
		/// gets the date that the application was first run.  
		/// This date is stored in the application's data store.  
		/// 
		/// THe DateTime will be in UTC time.
		/// </summary>
		/// <returns></returns>
		public DateTime GetFirstRunDate()
		{
			string dateTimeString = GetValue(FIRST_RUN_KEY);

			DateTime result;
			// A missing key arrives as "" and fails to parse, which sends the first call down this
			// branch.
			if (!DateTimeParser.TryParseDateWithUSCulture(dateTimeString, out result))
			{
				// This is today's local midnight converted to UTC; in a UTC+2 zone it becomes
				// 22:00 of the previous day.
				result = DateTime.Today.ToUniversalTime();

                // prevent this value from being written when running with the nochrome switch
                if (!MainController.Instance.CommandLineManager.HasGivenOption("nochrome")) 
                {
                    // Writing in en-US format lets TryParseDateWithUSCulture read the value back
                    // on later calls; when nothing is written, each call computes the date again.
                    CultureInfo culture = new CultureInfo("en-US", false);
                    WriteValue(FIRST_RUN_KEY, result.ToString(culture));
                }
			}

			return result;
		}

        /// <summary>
        /// gets the date that the application's first daily scan date was run.  
        /// This date is stored in the application's data store.  
        /// 
        /// The DateTime will be in UTC time.
        /// </summary>
        /// <returns></returns>
        public DateTime GetFirstDailyScanDate()
        {
            string dateTimeString = GetValue(FIRST_DAILY_SCAN_KEY);

            DateTime result;
            if (!DateTimeParser.TryParseDateWithUSCulture(dateTimeString, out result))
            {
                result = DateTime.Today.ToUniversalTime();

                CultureInfo culture = new CultureInfo("en-US", false);
                // The value is stored on first use with no command-line check.
                WriteValue(FIRST_DAILY_SCAN_KEY, result.ToString(culture));
            }

            return result;
        }

		public InstallMode GetOriginalInstallMethod()
		{
			string installMethodString = GetValue(ORIGINAL_INSTALL_METHOD);

			int installMethodValue;
			// Once a value is stored it is used as is, and the registry is not read again.
			if (int.TryParse(installMethodString, out installMethodValue))
			{
				Log.Debug("Successfully parsed 'original.install.method's value as " + installMethodValue);
				return (InstallMode)installMethodValue;
			}
			else
			{
				Log.Debug("Could not parse 'original.install.method's value as integer. Attempting to get value from registry...");
				InstallMode installModePrime = GetInstallModePrime();
				int installModePrimeCast = (int)installModePrime;
				// The result is persisted even when it is Undefined, so later calls take the first
				// branch.
				WriteValue(ORIGINAL_INSTALL_METHOD, installModePrimeCast.ToString());

				return installModePrime;
			}
		}


		private static InstallMode GetInstallModePrime()
		{
			string BaseRegistryPath = AppSetting.REGISTRY_BASEDIRECTORY.StringValue;
			// A null reader means the key under HKLM could not be opened.
			RegistryReader reader = RegistryReader.Open(Registry.Hive.HKLM, BaseRegistryPath);
			if (reader == null)
			{
				Log.Debug("Failed to access registry to get InstallModePrime.");
				return InstallMode.Undefined;
			}

			// A missing value reads as 0, which falls to the default case.
			int installModePrime = reader.Read<int>("InstallModePrime", 0);
			Log.Debug("Value of registry key 'InstallModePrime' in '" + BaseRegistryPath + "' is '" + installModePrime + "'");
			switch (installModePrime)
			{
				case 1:
					return InstallMode.RunOnce;
				case 2:
					return InstallMode.Normal;
				case 3:
					return InstallMode.Scheduled;
				default:
					Log.Debug("The registry key's value was not '1', '2', or '3', returning InstallMode.Undefined(4).");
					return InstallMode.Undefined;
			}
		}


        public DateTime LastRefreshDate
        {
            set
            {
                DateTime date = value.ToUniversalTime();

                // Only a later date is stored and announced; an equal or earlier one is ignored.
                // With nothing stored, the getter returns the minimum UTC date, so the first
                // assignment counts as newer unless it is that minimum.
                if (LastRefreshDate < date)
                {
                    // "G" in en-US gives month/day/year with a 12-hour time, which the US-culture
                    // parse in the getter reads back.
                    string dateStr = date.ToString("G", new CultureInfo("en-US", false));
                    WriteValue(LAST_REFRESH_DATE_KEY, dateStr);

                    // Handlers run after the write, so they read the new date.
                    if (OnRefresh != null)
                        OnRefresh();
                }
            }
            get
            {
                string dateStr = GetValue(LAST_REFRESH_DATE_KEY);
                DateTime date;
                if (!DateTimeParser.TryParseDateWithUSCulture(dateStr, out date))
                    return DateTimeUtility.GetMinUtcDateTime();
                return date;
            }
        }

        public long AddonsMostRecentlyDownloadedTimeStamp
        {
            get
            {
                long time = 0L;
                // TryParse leaves 0 when the key is missing or is not a number.
                long.TryParse(GetValue(DATE_ADDONS_MOST_RECENTLY_DOWNLOADED_KEY), out time);
                return time;
            }
            set
            {
                WriteValue(DATE_ADDONS_MOST_RECENTLY_DOWNLOADED_KEY, value.ToString());
            }
        }

		public long AlertsWereMostRecentlyEvaluatedTimeStamp
		{
			get
			{
				long time = 0L;
				long.TryParse(this.GetValue(DATE_ALERTS_WERE_MOST_RECENTLY_EVALUATED_KEY), out time);
				return time;
			}
			set
			{
				WriteValue(DATE_ALERTS_WERE_MOST_RECENTLY_EVALUATED_KEY, value.ToString());
			}
		}

		public void RegisterForRefreshNotification(ExecuteOperationDelegate onRefresh)
		{
			// Combines into a multicast delegate; removing a delegate that was never added leaves
			// the delegate unchanged.
			OnRefresh += onRefresh;
		}
		public void UnregisterForRefreshNotification(ExecuteOperationDelegate onRefresh)
		{
			OnRefresh -= onRefresh;
		}

		public void WriteValue(string key, string value)
		{
			lock (CachedValues)
			{
				// The cache is updated first and then the store; GetValue returns the new value as
				// soon as the cache changes.
				CachedValues[key] = value;
			}
			AppStateDataStoreAccessor accessor = new AppStateDataStoreAccessor();
			accessor.Insert (Namespace + key, value);
		}

		public ISettings Settings
		{
			get
			{
				// Created on first access and kept for the life of this instance.
				return this.settings ?? (this.settings = new Settings());
			}
		}
		public IAddOnData GetAddOnData(IProcessUniqueIdentification id)
		{
			return AddOnData.Get(id);
		}
		public ISoftwareDiagDataStore SoftwareDiagnostic
		{
			get
			{
				return this._swstore ?? (this._swstore = new SoftwareDiagDataStore ());
			}
		}

		public IGeneralDataStore General
		{
			get
			{
				return this._gistore ?? (this._gistore = new GeneralDataStore ());
			}
		}
		public void Remove(string key)
		{
			lock (CachedValues)
			{
				// Dropping the cache entry makes the next GetValue read the store, which then
				// yields "" for the key.
				if(CachedValues.ContainsKey(key))
				{
					CachedValues.Remove(key);
				}
			}
			string keyName = Namespace + key;
			AppStateDataStoreAccessor accessor = new AppStateDataStoreAccessor();
			if (accessor.Contains(keyName))
				accessor.Remove(keyName);
		}

		internal static void MigrateAddOnData()
		{
			AppStateDataStoreAccessor accessor = new AppStateDataStoreAccessor();
			// The marker key has no namespace prefix, so it sits outside the keys that GetValue
			// and WriteValue handle.
			if (accessor.Contains("AddOnData.AlreadyMigrated"))
				return;

			// Each pattern begins with the escaped namespace; the id group becomes the add-on
			// identifier, and the delegate moves the value into that record. The dismissal
			// patterns include the current user name, so only that user's entries migrate.
			// Example: "Scriptlet.State.MessageViewed.abc" holding "True" sets IsNew to false for
			// "abc"; any value other than true or false makes bool.Parse throw.
			Dictionary<Regex, AddOnDataDelegate> dic = new Dictionary<Regex, AddOnDataDelegate>
			{
				{ CreateRegex("MessageViewed\\.(?<id>.+)"), (data, value) => data.IsNew = !bool.Parse(value) },
				{ CreateRegex("MessageReceivedDate\\.(?<id>.+)"), (data, value) => data.WriteValue("ReceivedDate", value) },
				{ CreateRegex("MessageDismissed\\." + Environment.UserName + "\\.(?<id>.+)"), (data, value) => data.WriteValue("IsDismissed", value) },
				{ CreateRegex("MessageDismissedUntil\\." + Environment.UserName + "\\.(?<id>.+)"), (data, value) => data.WriteValue("RemindMeLater", value) },
				{ CreateRegex("(?<id>.+)PreviousStatus"), (data, value) => data.WriteValue("PreviousStatus", value) },
				{ CreateRegex("(?<id>.+)StatusKey"), (data, value) => data.WriteValue("StatusKey", value) },
				{ CreateRegex("(?<id>.+)IgnoredState"), (data, value) => data.WriteValue("IgnoredState", value) }
			};

			List<KeyValuePair<string, string>> results = accessor.GetItems();
			foreach (var keyValuePair in results)
			{
				foreach (var item in dic)
				{
					Match match = item.Key.Match(keyValuePair.Key);
					if (match.Success)
					{
						IProcessUniqueIdentification id = new StringToIProcessUniqueIdentification(match.Groups["id"].Value);
						item.Value(Core.Instance.DataStore.GetAddOnData(id), keyValuePair.Value);
						// Only the first pattern, in enumeration order, that matches a key is
						// applied.
						break;
					}
				}
			}

			// The marker is written only after every item is processed, so an exception above
			// leaves the migration to run again on a later call.
			accessor.Insert("AddOnData.AlreadyMigrated", "true");
		}
		private delegate void AddOnDataDelegate(IAddOnData data, string value);

		/// <summary>
		/// Writes the value to every stored key (named without the namespace) the predicate matches.
		/// </summary>
		public static void ChangeMatchingSettings(Predicate<string> matches, string value)
		{
			AppStateDataStoreAccessor accessor = new AppStateDataStoreAccessor();
			foreach (KeyValuePair<string, string> item in accessor.GetItems())
			{
				// Keys outside the namespace are skipped, and the predicate sees the name without
				// the prefix, e.g. "ProxyServer" for "Scriptlet.State.ProxyServer".
				if (item.Key.StartsWith(Namespace) && matches(item.Key.Substring(Namespace.Length)))
				{
					lock (CachedValues)
					{
						CachedValues[item.Key.Substring(Namespace.Length)] = value;
					}
					accessor.Insert(item.Key, value);
				}
			}
		}

		/// <summary>
		/// Whether any stored key the predicate matches holds another value than the given one.
		/// </summary>
		public static bool GetUnmatchingSettings(Predicate<string> matches, string value)
		{
			foreach (KeyValuePair<string, string> item in new AppStateDataStoreAccessor().GetItems())
			{
				// Returns true on the first differing match, and false when no key matches at all.
				if (item.Key.StartsWith(Namespace) && matches(item.Key.Substring(Namespace.Length)) && item.Value != value)
				{
					return true;
				}
			}
			return false;
		}

		private static Regex CreateRegex(string s)
		{
			// The dots in the namespace are escaped so they match only literal dots.
			return new Regex(Namespace.Replace(".", "\\.") + s);
		}
	}
}
