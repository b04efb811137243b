/*
 * Answers mobile broadband questions from the registry, but it reads registry values only after a
 * helper executable has been run in the background. Until the run's callback sets the shared
 * static flag, every value reads as 0 and each query starts another run. The callback then calls
 * onReload so callers can ask again. The install check only looks for a non-empty Path entry.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using PelviMex;
using meldanix.helpers.Utilities;
using meldanix.interfaces;

namespace meldanix.models.sysinfo.custom
{
    public class MobileBroadbandInfo
    {
        // have we already run DetwanHW.exe? true if we have.
        private static bool alreadyRanExecutable;


        public static string MobileBroadbandConnectInstalled(ExecuteOperationDelegate onReload)
        {
            return (!String.IsNullOrEmpty(GetEvritraAppDir())).ToString();
        }
 
        // Run DetwanHW 
        // On DetwanHW end - set the flag and call back onReload to reload
        public static string IsWWANPresent(ExecuteOperationDelegate onReload)
        {
            // Only a value of 4096 gives "True"; the 0 returned before the helper has run gives
            // "False".
            return (GetRegistryValue(GetMBCRegPath(), "IsWanPresent", onReload) == 4096).ToString();
        }

        public static string IsWWANActivated(ExecuteOperationDelegate onReload)
        {
            // Maps 0x1000 to "true" and 0x100 to "false". Any other value, including the 0 read
            // before the helper has run or when the key is missing, gives "unknown".
            var value = GetRegistryValue(GetMBCRegPath() + @"\Options", "Activation", onReload);
            if (value == 0x1000)
            {
                return "true";
            }
            if (value == 0x100)
            {
                return "false";
            }
            return "unknown";
        }

        /// <summary>
        /// Gets the value from registry, modified to return 0 until DetwanHw is run.
        /// </summary>
        static int GetRegistryValue(string key, string value, ExecuteOperationDelegate onReload)
        {
            // A missing key or a missing value also gives 0, since GetValue falls back to the
            // default it is given.
            if (alreadyRanExecutable)
            {
                var skey = Registry.LocalMachine.OpenSubKey(key);
                if (skey != null)
                {
                    var sRet = (int)skey.GetValue(value, 0);
                    skey.Close();
                    return sRet;
                }
            }
            else
            {
                // execute DetwanHw.exe
                RunDetwanHW(onReload);
            }
            return 0;
        }

        static void RunDetwanHW(ExecuteOperationDelegate onReload)
        {
            var appDir = GetEvritraAppDir();
            if (!String.IsNullOrEmpty(appDir))
            {
                // Adds a separator only when the stored path lacks one, so paths with or without a
                // trailing backslash both resolve.
                if (!appDir.EndsWith(@"\"))
                {
                    appDir += @"\";
                }
                appDir += "DetwanHw.exe";

                var cmd = appDir;
                var args = "";
                var priority = ProcessPriorityClass.BelowNormal;
                // The callback sets the flag before it calls onReload, so a reload started from it
                // already reads the registry.
                var c = new ExecuteOperationDelegate( () => { alreadyRanExecutable = true; if (onReload != null) onReload(); } );
                BackgroundExecutor.GetExecutionResult(cmd, args, priority, c);
            }
        }

        static String GetEvritraAppDir()
        {
            var sRet = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Evritra\\MobileBroadbandConnect", "Path", "");
            if (String.IsNullOrEmpty(sRet))
            {
                sRet = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Evritra\\MobileBroadbandConnect", "Path", "");
            }
            return sRet;
        }
        
        /// <summary>
        /// Returns the Wow6432Node subkey only when the plain key has no Path but that view does.
        /// In every other case, including when neither has one, it returns the plain subkey.
        /// </summary>
        static String GetMBCRegPath()
        {
            var path = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Evritra\\MobileBroadbandConnect", "Path", "");
            if (String.IsNullOrEmpty(path))
            {
                path = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Evritra\\MobileBroadbandConnect", "Path", "");
                if (!String.IsNullOrEmpty(path))
                    return "SOFTWARE\\Wow6432Node\\Evritra\\MobileBroadbandConnect";

            }
            return "SOFTWARE\\Evritra\\MobileBroadbandConnect";
        }

    }
}
