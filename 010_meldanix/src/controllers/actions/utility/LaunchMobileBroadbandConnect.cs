using System;
using System.IO;
using System.Windows.Threading;
using Microsoft.Win32;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.interfaces;

using appupdatercommon.utilities;
using System.Security;

namespace meldanix.controllers.actions.utility
{
	/// <summary>
	/// Encapsulates the behavior of launching the 
	/// Mobile Broadband Connect application -- by storing
	/// value like the command and arguments needed to 
	/// locate the value.
	/// </summary>
	class LaunchMobileBroadbandConnect : RunExternalToolAction
	{
		#region Public Methods
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(LaunchMobileBroadbandConnect));

		/// <summary>
		/// The command and arguments are fixed when the action is constructed, so registry changes
		/// made afterwards are not seen.
		/// </summary>
		public LaunchMobileBroadbandConnect()
            : base(GetCommand(), GetArgs())
		{
		}

		/// <summary>
		/// Returns the command used to launch the Mobile Broadband Connect application.
		/// 
		/// For 64 bit devices, the command to run is for 32 bit applications so applauncher.exe 
		/// will be launched to run the 32 bit application.
		/// 
		/// For 32 bit devices, the command to run is the absolute path to the mobile broadband connect executable.
		/// </summary>
		/// <returns>Returns of null, empty, or an absolute path</returns>
		private static string GetCommand()
		{
			// On non-x86 systems the 32-bit tool is started through applauncher.exe, with the
			// executable path as its argument.
			if (Is32Bit())
				return GetMBCPath();
			else
				return "applauncher.exe";
		}

		private static string GetArgs()
		{
			if (Is32Bit())
				return "";
			else
				return GetMBCPath();
		}

		private static bool Is32Bit()
		{
            return OperatingSystem.getCurrentOperatingSystem().getArchitecture().operatorEquals(OperatingSystemArchitecture.X86_32());
		}

		private static string GetMBCPath()
		{
			MeldanixStringReference stringRef = new MeldanixStringReference();
			// Reads the native registry view only. There is no Wow6432Node fallback here, unlike
			// the other launchers.
			if (WindowsSystem.getRegistryStringValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Evritra\MobileBroadbandConnect", "Path", stringRef))
			{
				string path = stringRef.toString();
				
				// Make sure the string ends with a back slash
				if (path.Length > 0 && path[path.Length - 1] != '\\')
					path += @"\";

				// The path is quoted so a folder containing spaces is kept as one argument. An
				// empty registry value produces a quoted bare file name.
				path = "\"" + path + @"Wananc.exe" + "\"";
                LOG.Debug("Mobile Broadband Connect executable was at: " + path);

				return path;
			}
			LOG.Debug("Could not read registry value for Mobile Broadband Connect");

			// On failure, 32-bit systems get an empty command and other systems run
			// applauncher.exe with no argument.
			return "";
		}

		#endregion

	}
}
