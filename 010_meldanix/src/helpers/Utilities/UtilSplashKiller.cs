/*
 * Asks every running process whose name contains pcdlauncher or uaclauncher, or the short forms
 * PCDLAU~1 or UACLAU~1, to close its main window. The static lock keeps concurrent callers from
 * scanning at the same time. CloseMainWindow only sends a close request; it neither waits nor
 * forces the process to end.
 */
using System.Diagnostics;

namespace meldanix.helpers.Utilities {
    public class UtilSplashKiller {
        #region vars
        private static readonly object staticlock = new object();
        #endregion

        public static void KillSplashScreens() {
            lock (staticlock) {
                var allProcesses = Process.GetProcesses();
                foreach (var process in allProcesses) {
                    if (process.ProcessName.Contains("pcdlauncher") || process.ProcessName.Contains("PCDLAU~1")) // win8 x64 single process issue (PCDLAU~1.EXE)
                    {
                        var launcherhWnd = process.MainWindowHandle;
                        process.CloseMainWindow();
                    }
                    if (process.ProcessName.Contains("uaclauncher") || process.ProcessName.Contains("UACLAU~1")) // win8 x64 single process issue (UACLAU~1.EXE)
                    {
                        var launcherhWnd = process.MainWindowHandle;
                        process.CloseMainWindow();
                    }
                }
            }
        }
    }
}
