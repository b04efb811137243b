/*
 * Named settings kept in the application-state data store, with string values cached in a static
 * dictionary shared across the process. Each static property returns a new instance, and every
 * construction runs Init first. Init makes sure the data directory exists, points the store at it
 * and reads whether keys are prefixed with the Windows user name. The Bool and Int views are built
 * on StringValue. A read loads each key once into the cache, absent keys included as null, and a
 * write updates both the cache and the store.
 */
using System.Collections.Generic;
using meldanix.controllers;
using System.IO;
using System;
using Meldanix.DataStore;

    namespace meldanix.models
    {
    namespace properties
    {
        /// <summary>
        /// Settings which are stored in the application state data store,
        /// optionally keyed per Windows user
        /// </summary>
        public class UserSetting
        {
            /// <summary>
            /// False until Init reads AppSetting; because the keyed constructor chains to the one
            /// that calls Init, the flag is current before the key is built.
            /// </summary>
            private static bool _storePerUser = false;
            /// <summary>
            /// Keyed by the final, possibly user-prefixed key, and also used as the lock for all
            /// reads and writes.
            /// </summary>
            private static readonly Dictionary<string, string> CachedValues = new Dictionary<string, string>();

            /// <summary>
            /// Each access builds a fresh instance, so Init and its directory check run again every
            /// time a setting is named.
            /// </summary>
            public static UserSetting INTERNETACCESS_PROMPT_DO_NOT_SHOW_AGAIN =>
                new UserSetting("internetaccess_prompt_do_not_show_again");

            public static UserSetting IS_FIRST_RUN =>
                new UserSetting("is_first_run");

            public static UserSetting SAVECLOSE_PROMPT_DO_NOT_SHOW_AGAIN =>
                new UserSetting("saveclose_prompt_do_not_show_again");

            public static UserSetting LAST_RUN_PRODUCT_VERSION =>
                new UserSetting("last_run_product_version");

            public static UserSetting ALLOW_INTERNET_ACCESS =>
                new UserSetting("allow_internet_access");

            public static UserSetting INTERNET_ACCESS_UPLOAD_LEVEL =>
                new UserSetting("internet_access_upload_level");

            public static UserSetting INTERNET_ACCESS_UPLOAD_SERIAL_NUMBER =>
                new UserSetting("internet_access_upload_serial_number");

            public static UserSetting INTERNET_ACCESS_DOWNLOAD_MARKETING =>
                new UserSetting("internet_access_download_marketing");

            public static UserSetting INTERNET_ACCESS_DOWNLOAD_SUPPORT =>
                new UserSetting("internet_access_download_support");

            public static UserSetting TONOPAH_VOLUME =>
                new UserSetting("tonopah_volume");

            public static UserSetting COUNTRY =>
                new UserSetting("country");

            private readonly string key;

            private UserSetting()
            {
                Init();
            }

            private UserSetting(string key) : this()
            {
                // With per-user storage on, "country" becomes the Windows user name, an
                // underscore, then "country".
                this.key = _storePerUser ? Environment.UserName + "_" + key : key;
            }

            public static void Init()
            {
                // "datastore" is appended without a separator, so the store path is inside the
                // directory only when DataDirectory ends with one.
                string storeDir = MainController.Instance.Core.Application.DataDirectory;
                if (!Directory.Exists(storeDir))
                {
                    Directory.CreateDirectory(storeDir);
                }
                DataStoreSettings.setAppStateDataStorePath(storeDir + "datastore");
                // Re-read on every construction, so a change to the per-user flag affects settings
                // created afterwards.
                _storePerUser = AppSetting.SETTINGS_STORED_PER_USER.BoolValue;
            }

            public bool BoolValue
            {
                set
                {
                    // Stored as the text "true" or "false".
                    StringValue = value ? "true" : "false";
                }
                get
                {
                    string value = StringValue;
                    // Because && binds tighter than ||, this is (non-null and "true" in any case)
                    // or exactly "1"; null, "false" or "yes" give false.
                    return value != null && value.ToUpperInvariant() == "true".ToUpperInvariant() || value == "1";
                }
            }

            public string StringValue
            {
                get
                {
                    // On a miss the store is read once, and an absent key is cached as null so
                    // later reads skip the store.
                    lock (CachedValues)
                    {
                        if (!CachedValues.ContainsKey(key))
                        {
                            AppStateDataStoreAccessor ds = new AppStateDataStoreAccessor();
                            CachedValues[key] = ds.Contains(key) ? ds.Data(key) : null;
                        }
                        return CachedValues[key];
                    }
                }
                set
                {
                    lock (CachedValues)
                    {
                        // The cache is updated before the store insert, so if Insert throws, this
                        // process still sees the new value.
                        CachedValues[key] = value;
                        AppStateDataStoreAccessor ds = new AppStateDataStoreAccessor();
                        ds.Insert(key, value);
                    }
                }
            }

            public int IntValue
            {
                set
                {
                    StringValue = value + "";
                }
                get
                {
                    string value = StringValue;
                    int intValue;
                    // Absent, empty or non-numeric values all read as 0, so a missing setting
                    // cannot be told apart from a stored 0.
                    if (!string.IsNullOrEmpty(value) && int.TryParse(value, out intValue))
                    {
                        return intValue;
                    }
                    return 0;
                }
            }

            public bool Exists
            {
                get
                {
                    lock (CachedValues)
                    {
                        // A cached non-null value counts as existing without touching the store; a
                        // cached null is not trusted, and the store is asked instead.
                        if (CachedValues.ContainsKey(key) && CachedValues[key] != null)
                        {
                            return true;
                        }
                        else
                        {
                            AppStateDataStoreAccessor ds = new AppStateDataStoreAccessor();
                            return ds.Contains(key);
                        }
                    }
                }
            }
        }
    }
}
