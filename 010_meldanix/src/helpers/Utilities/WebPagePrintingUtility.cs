/*
 * Temporarily blanks the header and footer values under the current user's Internet Explorer
 * PageSetup registry key and restores them on Dispose, so web pages printed inside a using block
 * have neither. The constructor records the old values and whether opening the key created it.
 * Dispose deletes the whole key if it was created; otherwise it writes back each old value, or
 * deletes that value when none was saved.
 */
using System;
using appupdatercommon.utilities;
using meldanix.interfaces;

namespace meldanix.helpers.Utilities {
    public class WebPagePrintingUtility : IDisposable {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof (WebPagePrintingUtility));

        /// <summary>
        /// Whether or not to delete the key when disposing of this object
        /// </summary>
        private readonly bool bForceKeyDeletion;

        private const string regPageSetupKey = @"Software\Microsoft\Internet Explorer\PageSetup";
        private const string regHeaderKey = "header";
        private const string regFooterKey = "footer";
        private readonly string prevHeader = "";
        private readonly string prevFooter = "";

        /// <summary>
        /// If the key cannot be opened, nothing is changed and the saved values stay empty, so
        /// Dispose would delete any header or footer present at that time.
        /// </summary>
        public WebPagePrintingUtility() {
            var rw = appupdatercommon.utilities.RegistryWriter.Open(Registry.Hive.CurrentUser, regPageSetupKey);

            if (rw == null) {
                LOG.Warn(@"Failed to access registry: " + regPageSetupKey);
                return;
            }

            bForceKeyDeletion = rw.KeyCreated;
            // Read through a separate reader before the writer blanks them; reading afterwards
            // would save the blank strings instead.
            prevHeader = SavePreviousValue(regHeaderKey);
            prevFooter = SavePreviousValue(regFooterKey);

            rw.Write(regHeaderKey, "");
            rw.Write(regFooterKey, "");
        }

        private static string SavePreviousValue(string key) {
            var rr = appupdatercommon.utilities.RegistryReader.Open(Registry.Hive.CurrentUser, regPageSetupKey);
            if (rr == null) {
                return null;
            }

            return rr.Read<string>(key);
        }

        public void Dispose() {

            var rw = appupdatercommon.utilities.RegistryWriter.Open(Registry.Hive.CurrentUser, regPageSetupKey);
            if (rw == null) {
                return;
            }

            if (bForceKeyDeletion) {
                rw.DeleteSelf();
                return;
            }

            // An empty saved value, including one read as null, is deleted rather than written
            // back, so a value that was originally an empty string ends up removed.
            if (string.IsNullOrEmpty(prevHeader)) {
                rw.DeleteValue(regHeaderKey);
            } else {
                rw.Write(regHeaderKey, prevHeader);
            }

            if (string.IsNullOrEmpty(prevFooter)) {
                rw.DeleteValue(regFooterKey);
            } else {
                rw.Write(regFooterKey, prevFooter);
            }
        }
    }
}
