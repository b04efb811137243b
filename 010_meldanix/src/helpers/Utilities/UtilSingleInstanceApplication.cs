/*
 * Finds other running copies of the application by process name and either closes them or reports
 * them. GetSiblingProcesses builds the list from several name variants and leaves out the current
 * process. CloseAllRunningInstances repeatedly asks each sibling's main window to close, then ends
 * the current process with an exit code. EnforceSingleApplication returns true when no sibling is
 * found. Otherwise it may bring the other instance forward and show a message, and it returns
 * false. OtherProcessContainsArgument uses a WMI query of command lines so that silent-enumeration
 * runs can be handled differently.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using PelviMex;
using PelviMex.Actions;
using appupdatercommon.utilities;
using meldanix.controllers;
using meldanix.models.properties;
using meldanix.interfaces;
using System.Threading;

namespace meldanix.helpers.Utilities
{
	internal class UtilSingleInstanceApplication
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(UtilSingleInstanceApplication));

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int GetShortPathName([MarshalAs(UnmanagedType.LPWStr)]string pathName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder shortName, int cbShortName);

		/// <summary>
		/// This method never returns, because it ends with Environment.Exit.
		/// </summary>
		public static void CloseAllRunningInstances()
		{
			MainController.Instance.ConfigureLogging();

			// A writer is opened on a quitnoquestions key under the base registry directory in
			// HKLM. That key is deleted after the close loop.
			string cmdexitkey = AppSetting.REGISTRY_BASEDIRECTORY.StringValue + @"\quitnoquestions";
			var writer = appupdatercommon.utilities.RegistryWriter.Open(Registry.Hive.LocalMachine, cmdexitkey);

			// Once set to failure it is never reset, so a failed close in any pass makes the final
			// exit code a failure.
			MeldanixExitCode exitcode = MeldanixExitCode.EXIT_SUCCESS;

			LOG.Info("CloseAllRunningInstances start");

			// Runs up to 15 passes, 2 seconds apart, which is roughly 30 seconds at most. The loop
			// stops early as soon as a scan finds no siblings.
			for (int i = 0; i < 15 ; i++)
			{
				List<Process> siblingProcesses = GetSiblingProcesses();

				if (siblingProcesses.Count <= 0) // No running instances
				{
					LOG.Info("CloseAllRunningInstances no sibling instance found");
					break;
				}

				if (i > 0)
				{
					LOG.Info("CloseAllRunningInstances executing scan pass #" + i + " at " + DateTime.Now + " against " + siblingProcesses.Count + " matching processes");
				}

				foreach (Process process in siblingProcesses)
				{
					// Processes without a main window cannot be asked to close. They are logged
					// but do not change the exit code.
					if (process.MainWindowHandle == IntPtr.Zero)
					{
						LOG.Error("CloseAllRunningInstances process(" + process.Id + ") has no main window");
					}
					else
					{
						try
						{
							if (!process.CloseMainWindow())
							{							
								LOG.Error("CloseAllRunningInstances failed to close process(" + process.Id + ")'s main window");
								exitcode = MeldanixExitCode.EXIT_FAILURE;
							}
							else
							{
								LOG.Error("CloseAllRunningInstances successfully closed process(" + process.Id + ")'s main window");
							}
						}
						catch (Exception e)
						{
							LOG.Error("CloseAllRunningInstances failed to close process(" + process.Id + ") main window: " + e);
							exitcode = MeldanixExitCode.EXIT_FAILURE;
						}
					}
				}

				// Gives the closed windows time to exit before the next scan. This wait is skipped
				// only when a scan finds no siblings and the loop breaks.
				Thread.Sleep(2000);
			}

			if (writer != null)
			{
				writer.DeleteKey(cmdexitkey);
			}

			LOG.Info("CloseAllRunningInstances exit");
			
			Environment.Exit((int)exitcode);
		}
		/// <summary>
		/// With no form and both message flags false, a message can appear only through the
		/// silentenumeration case in EnforceSingleApplication.
		/// </summary>
		public static bool AmITheSingleInstance()
		{
			return EnforceSingleApplication(null, false, false);
		}

		/// <summary>
		/// Returns true only when GetSiblingProcesses finds nothing. Every other path returns false
		/// after the optional restore, message and BringToFront.
		/// </summary>
		public static bool EnforceSingleApplication(System.Windows.Forms.Form f, bool bDisplayMessage, bool bDisplayMessageAnotherUser)
		{
			List<Process> siblingProcesses = GetSiblingProcesses();

			if (siblingProcesses.Count <= 0) // No running instances
				return true;

			Process currentProcess = Process.GetCurrentProcess();
			// Only the first sibling found is restored or compared by session. Because
			// GetSiblingProcesses searches several names, this may be a different process from
			// those that OtherProcessContainsArgument inspects by executable file name.
			Process otherProcess = siblingProcesses[0];

			// Bring the other process forward unless doing silent enumeration
			if (!OtherProcessContainsArgument(Path.GetFileName(System.Windows.Forms.Application.ExecutablePath), "silentenumeration") && !MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration")
				&& !MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon"))
			{
				// Un-minimize the other app and let it have focus.
				// Calls can fail if the other application has focus.				
				Win32Interop.ShowWindow(otherProcess.MainWindowHandle, (int)(Win32Interop.ShowWindowCommands.ShowMinimized));
				Win32Interop.ShowWindow(otherProcess.MainWindowHandle, (int)Win32Interop.ShowWindowCommands.Restore);						// Make sure it is not minimized
			}

			// Display message if passed in, going to fail.
			// Display message if there are not any other instances running on this session.
			// XP does not allow multiple sessions to be logged in at once using remote desktop. That is why
			// the message is displayed when another session/user launches the application.			
			if ((((OtherProcessContainsArgument(Path.GetFileName(System.Windows.Forms.Application.ExecutablePath), "silentenumeration") && !MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration")) && !MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon"))) || (bDisplayMessage || (bDisplayMessageAnotherUser && currentProcess.SessionId != otherProcess.SessionId)))
			{
				// The message is shown when another copy was started with silentenumeration and
				// this one has neither silentenumeration nor backgroundmon. It is also shown when
				// bDisplayMessage is true, or when bDisplayMessageAnotherUser is true and the
				// other process runs in a different session.
				UtilSplashKiller.KillSplashScreens();
				ShowMultipleInstanceMessage();
			}

			// Bring to front after message box is dismissed (and intended for us)
			if (f != null)
				f.BringToFront();

			return false;
		}

		/// <summary>
		/// When called off the UI thread, it re-queues itself asynchronously and returns, so the
		/// caller goes on without waiting for the box to be dismissed.
		/// </summary>
		private static void ShowMultipleInstanceMessage()
		{
			if (MainController.Instance.InvokeRequired)
			{
				MainController.Instance.QueueAsynchronousProcess(new ExecuteOperationDelegate(ShowMultipleInstanceMessage));
				return;
			}

			System.Windows.Forms.MessageBox.Show(MeldanixLocalization.GetString("CUIWindow.multipleInstances"),
						MeldanixLocalization.GetString("title"),
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.None,
						System.Windows.Forms.MessageBoxDefaultButton.Button1,
						MeldanixLocalization.IsRTLLanguage ? System.Windows.Forms.MessageBoxOptions.RtlReading | System.Windows.Forms.MessageBoxOptions.RightAlign : 0);
		}

		/// <summary>
		/// Searches the WMI Win32_Process entries that share the given file name and are not this
		/// process. The command lines of all of them are appended together, and processes with a
		/// null CommandLine are skipped.
		/// </summary>
		private static bool OtherProcessContainsArgument(string process, string argument)
		{
			StringBuilder arguments = new StringBuilder();

			// Escapes the name for the WQL string literal; for example, O'x.exe becomes O\'x.exe.
			string escapedProcess = (process ?? string.Empty).Replace(@"\", @"\\").Replace("'", @"\'");
			string query = string.Format(@"select CommandLine from Win32_Process where Name='{0}' AND ProcessId != {1}", escapedProcess, Process.GetCurrentProcess().Id);
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
			ManagementObjectCollection processList = searcher.Get();

			foreach (ManagementObject obj in processList.OfType<ManagementObject>())
			{
				if (obj["CommandLine"] != null)
				{
					arguments.Append(obj["CommandLine"]);
				}
			}

			return arguments.ToString().Contains(argument);
		}

		/// <summary>
		/// Similar to dupchk ProcessManipulator::enum_processes
		/// </summary>
		/// <returns></returns>
		private static List<Process> GetSiblingProcesses()
		{
			Process currentProcess = Process.GetCurrentProcess();

			List<Process> siblingProcesses = new List<Process>();	// Slightly emulating dupchk's enum_processes

			// For a file such as app.exe, this gives "app" and "app.vshost"; GetProcessesByName
			// expects names without the extension.
			string siblingBaseName = Path.GetFileNameWithoutExtension(Path.GetFileName(System.Windows.Forms.Application.ExecutablePath));
			string siblingBaseNameVsHost = siblingBaseName + ".vshost";
			string shortApplicationName = GetShortApplicationName();

			AddSiblingProcessesByName(currentProcess, siblingProcesses, siblingBaseName);
			AddSiblingProcessesByName(currentProcess, siblingProcesses, siblingBaseNameVsHost);
			AddSiblingProcessesByName(currentProcess, siblingProcesses, shortApplicationName);
			AddSiblingProcessesByName(currentProcess, siblingProcesses, "pcdgui");
			// A process whose name matches more than one of these names, such as a base name that
			// equals a fixed name, is added once for each match.
			AddSiblingProcessesByName(currentProcess, siblingProcesses, "meldanix");
			AddSiblingProcessesByName(currentProcess, siblingProcesses, "MelvatoEngine");

			return siblingProcesses;
		}

		/// <summary>
		/// Only the current process is excluded, by comparing Ids.
		/// </summary>
		private static void AddSiblingProcessesByName(Process us, List<Process> processes, string name)
		{
			Process[] otherProcesses = Process.GetProcessesByName(name);
			processes.AddRange(otherProcesses.Where(process => process.Id != us.Id));
		}

		/// <summary>
		/// Uses the Win32 short (8.3) form of the executable path, with a 300-character buffer.
		/// GetShortPathName returns 0 on failure, and in that case the method returns null.
		/// </summary>
		private static string GetShortApplicationName()
		{
			StringBuilder shortPath = new StringBuilder(300);
			int size = GetShortPathName(System.Windows.Forms.Application.ExecutablePath, shortPath, 300);
			if (size == 0)
			{
				return null; // Error!
			}
			return Path.GetFileNameWithoutExtension(Path.GetFileName(shortPath.ToString()));
		}
	}
}
