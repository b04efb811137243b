/*
 * Keeps named on/off flags in the application's shared data store so that separately started
 * instances can see whether an operation is already running. Each Keys value maps to a fixed store
 * key. SetLock writes "True" or "False" under that key, and CheckIfLocked reads it back. The two
 * release methods reset the flags on shutdown paths.
 */
using System;
using System.Collections.Generic;
using meldanix.controllers;

namespace meldanix
{
    public static class MultiInstanceLock
    { 
        public enum Keys
        {
            SCRIPT_RUN_LOCK,
            ENUMERATION_LOCK,
            ADDON_DOWNLOADING_LOCK,
            KOALA_RUN,
            KOALA_OPERATION_LOCK,
        }

        public const string ADDON_LOCK = "addon.downloading.is.locked";
        public const string ENUM_LOCK = "enumeration.is.locked";
        public const string SCRIPT_LOCK = "script.run.is.locked";
        public const string KOALA_RUN = "koala.cui.run";
        public const string KOALA_OPERATION = "koala.cui.request";

        private static readonly meldanix.interfaces.MeldanixLog LOG =
            meldanix.interfaces.MeldanixLog.GetLogger(typeof(MultiInstanceLock));

        /// <summary>
        /// Every Keys member has an entry here, so indexing by any enum value succeeds. A new enum
        /// member also needs an entry, or every lookup for it throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Keys, string> lookupDictionary = new Dictionary<Keys, string>() 
        { { Keys.ADDON_DOWNLOADING_LOCK, ADDON_LOCK }, 
          { Keys.ENUMERATION_LOCK, ENUM_LOCK },
          { Keys.SCRIPT_RUN_LOCK, SCRIPT_LOCK },
          { Keys.KOALA_RUN,KOALA_RUN},
            { Keys.KOALA_OPERATION_LOCK, KOALA_OPERATION}
        };

        /// <summary>
        /// Failures from the store or the lookup are only logged, so the caller cannot tell whether
        /// the flag was written.
        /// </summary>
        public static void SetLock(Keys key, bool lockState)
        {
            try
            {
                MainController.Instance.Core.DataStore.WriteValue(lookupDictionary[key],
                    lockState.ToString());
            }
            catch (Exception e)
            {
                LOG.Error(e.ToString());
            }
        }

        public static bool CheckIfLocked(Keys key)
        {
            bool retVal = false;
            var boolData = MainController.Instance.Core.DataStore.GetValue(lookupDictionary[key]);
            // TryParse leaves retVal false when the stored value is null, empty or anything but
            // "true"/"false" in any case, so a flag never written reads as unlocked. Errors from
            // the store are not caught here.
            bool.TryParse(boolData, out retVal);
            return retVal;
        }

        public static void ReleaseLocks()
        {
            foreach (var kvp in lookupDictionary)
            {
                SetLock(kvp.Key, false);
            }
        }

        public static void ReleaseLocksFromExitAction()
        {
            foreach (var kvp in lookupDictionary)
            {
                // The KOALA_RUN flag is cleared only while MainController.KoalaRun is true. Every
                // other flag is always cleared.
                if (kvp.Key == Keys.KOALA_RUN)
                {
                    if (MainController.KoalaRun)
                    {
                        SetLock(kvp.Key, false);
                    }
                }
                else
                {
                    SetLock(kvp.Key, false);
                }
            }
        }

        internal static string GetKey(Keys keys)
        {
            return lookupDictionary[keys];
        }
    }
}
