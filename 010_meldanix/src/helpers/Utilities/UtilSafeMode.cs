/*
 * Checks whether Windows is running in safe mode. If it is, the launcher splash windows are closed
 * and a localized message is shown when a lookup key is given. With bExitApp set, the process then
 * exits with the safe-mode abort code; otherwise the safe-mode flag is returned.
 */
using meldanix.controllers;
using meldanix.models.properties;
using PelviMex;

namespace meldanix.helpers.Utilities {
    internal class UtilSafeMode {
        public static bool Verify(string sDBLookupMsg, bool bExitApp) {
            bool bIS_SAFEMODE = WindowsSystem.isOsInSafeMode();
            if (bIS_SAFEMODE) {
                UtilSplashKiller.KillSplashScreens();
                if (!string.IsNullOrEmpty(sDBLookupMsg)) {
                    string sMsgDisplay = MeldanixLocalization.GetString(sDBLookupMsg);
                    MainController.Instance.ViewController.ShowMessageBox(sMsgDisplay);
                }
                if (bExitApp) {
                    System.Environment.Exit((int) ProcessExitCode.Abort_SafeMode);
                }
            }
            return bIS_SAFEMODE;
        }
    }
}
