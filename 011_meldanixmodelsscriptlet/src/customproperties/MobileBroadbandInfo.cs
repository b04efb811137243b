/*
 * Reports whether the Evritra mobile broadband software is installed, and whether its WWAN
 * hardware is present and activated, by reading flags under its HKLM key or the Wow6432Node
 * variant. Registry reads are refused until the DetwanHw.exe helper from the install folder has
 * finished once. The first read starts the helper in the background and returns 0. When the helper
 * completes, it sets alreadyRanExecutable and calls onReload, so the property is evaluated again.
 */
using System;
using System.IO;
using Microsoft.Win32;
using PelviMex;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces.splat;

namespace meldanix.models.scriptlet.customproperties
{
	internal class MobileBroadbandInfo
	{
		static private bool alreadyRanExecutable = false;
		static private MeldanixLog LOG = MeldanixLog.GetLogger(typeof(MobileBroadbandInfo));
		
		public static string MobileBroadbandConnectInstalled(ExecuteOperationDelegate onReload)
		{
			return (!String.IsNullOrEmpty(GetEvritraAppDir())).ToString();
		}
		
		public static string IsWWANPresent(ExecuteOperationDelegate onReload)
		{
			// Returns "True" only for 0x1000, so it is "False" until the helper has finished.
			return (GetRegistryValue(GetMBCRegPath(), "IsWanPresent", onReload) == 0x1000).ToString();
		}
		
		public static string IsWWANActivated(ExecuteOperationDelegate onReload)
		{
			// Gives lowercase strings, unlike the "True"/"False" from IsWWANPresent. A 0, as
			// returned before the helper finishes, yields "unknown".
			int result = GetRegistryValue(GetMBCRegPath() + "\\Options", "Activation", onReload);
			if (result == 0x1000)
				return "true";
			else if (result == 0x100)
				return "false";
			else
				return "unknown";
		}
		
		static private int GetRegistryValue(string key, string value, ExecuteOperationDelegate onReload)
		{
			// Each call made before the helper completes starts another run of it. A missing key
			// or value reads as 0.
			if (alreadyRanExecutable)
			{
				RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key);
				if (regKey != null)
				{
					int result = (int)regKey.GetValue(value, 0);
					regKey.Close();	
					return result;
				}
			}
			else
				RunDetwanHW(onReload);
			
			return 0;
		}
		
		static private void RunDetwanHW(ExecuteOperationDelegate onReload)
		{
			string lnoDir = GetEvritraAppDir();
			if (!String.IsNullOrEmpty(lnoDir))
			{
				if (!lnoDir.EndsWith("\\"))
					lnoDir += "\\";
				
				lnoDir += "DetwanHw.exe";				
				
				BackgroundExecutor.GetExecutionResult(lnoDir, "", System.Diagnostics.ProcessPriorityClass.BelowNormal, () =>
				                                      				      	{
				                                      				      		alreadyRanExecutable = true;
				                                      				      		if (onReload != null)
				                                      				      			onReload();
				                                      				      	});
			}
		}
		
		static private string GetEvritraAppDir()
		{
			string val = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\MobileBroadbandConnect","Path","");
            if (String.IsNullOrEmpty(val))
                val = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Evritra\MobileBroadbandConnect", "Path", "");
			return val;
		}
		
		static private String GetMBCRegPath()
		{
			string val = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\MobileBroadbandConnect", "Path", "");
            // The Wow6432Node key is used only when the native key has no Path and the Wow6432Node
            // key has one.
            if (String.IsNullOrEmpty(val))
            {
                val = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Evritra\MobileBroadbandConnect", "Path", "");
                if (!String.IsNullOrEmpty(val))
                    return @"SOFTWARE\Wow6432Node\Evritra\MobileBroadbandConnect";
            }
			return @"SOFTWARE\Evritra\MobileBroadbandConnect";
		}
	}
}
