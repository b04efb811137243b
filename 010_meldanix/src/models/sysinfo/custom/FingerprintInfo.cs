/*
 * Reports fingerprint state by running a helper executable, found through the registry, and
 * reading the result the background executor returns for it. Each of the three public queries
 * passes one switch and turns the outcome into "True" or "False". RequestRefresh starts all three
 * runs again at idle priority, and UpdateFingerprintInfoAction wraps that refresh as an action.
 * Each run passes the onReload delegate on to the background executor.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Win32;
using PelviMex;
using meldanix.helpers.Utilities;
using meldanix.interfaces;

namespace meldanix.models.sysinfo.custom
{
    public class FingerprintInfo
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(FingerprintInfo));

        public static string HasSupportedReader(ExecuteOperationDelegate onReload)
        {
            
            return GetResult("-conn",onReload).ToString();
        }
        public static string SupportSoftwareInstalled(ExecuteOperationDelegate onReload)
        {
            
            return GetResult("-inst",onReload).ToString();
        }
        public static string IsEnrolled(ExecuteOperationDelegate onReload)
        {       
            return GetResult("-reg",onReload).ToString();
        }

        public static void RequestRefresh(ExecuteOperationDelegate onReload)
        {
            var exeFilePath = GetEvritraAppPath();
            if (File.Exists(exeFilePath))
            {
                BackgroundExecutor.RefreshProperty(exeFilePath, "-conn", ProcessPriorityClass.Idle, onReload);
                BackgroundExecutor.RefreshProperty(exeFilePath, "-inst", ProcessPriorityClass.Idle, onReload);
                BackgroundExecutor.RefreshProperty(exeFilePath, "-reg", ProcessPriorityClass.Idle, onReload);
            }
        }

        /// <summary>
        /// Only a result of exactly 1 gives true. A missing executable or a null result also gives
        /// false, so callers cannot tell an unavailable answer from a negative one.
        /// </summary>
        static bool GetResult(string commandLine, ExecuteOperationDelegate onReload)
        {
            var exeFilePath = GetEvritraAppPath();
            if(File.Exists(exeFilePath))
            {
                var result = BackgroundExecutor.GetExecutionResult(exeFilePath, commandLine, ProcessPriorityClass.Idle, onReload);
                if(result != null)
                {
                    Log.Debug("Getting result for "+commandLine+" result is "+result);
                    return result == 1;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries the plain registry path first and then the Wow6432Node path, and returns an empty
        /// string when neither has a non-empty InstallPath, including when a key is absent.
        /// </summary>
        static String GetEvritraAppDir()
        {
            var sRet = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Evritra\\EvritraWelcome", "InstallPath", "");
            if (String.IsNullOrEmpty(sRet))
            {
                sRet = (String)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\Evritra\\EvritraWelcome", "InstallPath", "");
            }
            if (String.IsNullOrEmpty(sRet))
            {
                return "";
            }
            return sRet;
        }

        /// <summary>
        /// The file name follows the process bitness: a 4-byte pointer picks the 32-bit helper,
        /// otherwise the 64-bit one. With no install path the result is just a backslash followed
        /// by the file name.
        /// </summary>
        static String GetEvritraAppPath()
        {
            var sRet = new StringBuilder();
            sRet.Append(GetEvritraAppDir());
            sRet.Append("\\");
            sRet.Append(IntPtr.Size == 4 ? "tvt_fingerprint_info.exe" : "tvt_fingerprint_info64.exe");
            return sRet.ToString();
        }
    }
    public class UpdateFingerprintInfoAction : PelviMex.Actions.IAction
    {
        private readonly ExecuteOperationDelegate del;

        /// <summary>
        /// Keeps the reload delegate so that Execute can pass it on to each refresh run.
        /// </summary>
        public UpdateFingerprintInfoAction(ExecuteOperationDelegate onReload)
        {
            del = onReload;
        }

        public bool CacheAction()
        {
            return false;
        }

        public bool CanExecute()
        {
            return true;
        }

        public void Execute()
        {
            FingerprintInfo.RequestRefresh(del);
        }

        public string HeaderString
        {
            get { return "Fingerprint Info"; }
        }
    }
}
