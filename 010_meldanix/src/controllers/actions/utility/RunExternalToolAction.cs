using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using meldanix.controllers;
using meldanix.helpers;
using meldanix.interfaces;
using meldanix.models.externaltools;
using meldanix.models.properties;
using PelviMex;
using PelviMex.Actions;
using PelviMex.SystemInformation;

namespace meldanix.controllers.actions.utility
{
	public class RunExternalToolAction : ActionForUIElementBase, IAction , IThreadAwareAction
	{
		private readonly static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RunExternalToolAction));
		public string Command { get; set; }
		public string Arguments { get; set; }
		public string WorkingDirectory { get; set; }
		public bool UseShellExecute { get; set; }
		public bool UseTaskUACLaunch { get; set; }
		public bool WaitForExit { get; set; }
		public string SingleProcessName { get; set; }
		/// <summary>
		/// Only the full constructor sets this callback; LaunchToolNormally calls it after the tool
		/// exits, and only when WaitForExit is true.
		/// </summary>
		private readonly Action<int> onExternalToolExit;
		/// <summary>
		/// This list is the window snapshot taken before a scheduled task starts; the watcher
		/// thread adds to it so each new window is brought forward once.
		/// </summary>
		private List<IntPtr> openProcessWindowHandles = new List<IntPtr>();

		public RunExternalToolAction(String command)
		{
			SingleProcessName = "";
			var commandTrimmed = command.Trim();
			var externalTool = ExternalToolsUtility.tryLoadTool(commandTrimmed);

			// When no tool definition matches, the raw string is split into a command and
			// arguments. For example, "notepad.exe a.txt" gives "notepad.exe" and " a.txt", with
			// the leading space kept.
			if (externalTool == null)
			{
				if (commandTrimmed.StartsWith("\""))
				{
					// For a quoted command, the command runs through the closing quote. For
					// example, "\"C:\\x y\\t.exe\" /q" gives the command "\"C:\\x y\\t.exe\"" and
					// the arguments " /q".
					command = commandTrimmed.Substring(0, commandTrimmed.IndexOf('"', 1) + 1);
					Arguments = commandTrimmed.Remove(0, command.Length);
				}
				else
				{
					command = commandTrimmed.Split()[0];
					Arguments = commandTrimmed.Remove(0, command.Length);
				}

				this.Command = Environment.ExpandEnvironmentVariables(command);
				this.Arguments = Environment.ExpandEnvironmentVariables(Arguments);
				this.WorkingDirectory = null;
				this.WaitForExit = false;
				this.UseShellExecute = false;
				this.UseTaskUACLaunch = true;
				return;
			}
			
			Command = Environment.ExpandEnvironmentVariables(externalTool.Command);
			Arguments = Environment.ExpandEnvironmentVariables(externalTool.Arguments);
			this.WorkingDirectory = externalTool.WorkingDirectory;
			this.WaitForExit = externalTool.WaitForExit;
			this.UseShellExecute = externalTool.UseShellExecute;
			this.UseTaskUACLaunch = externalTool.UseTaskUACLaunch;
		}


		/// <summary>
		/// The chained constructors default to no working directory, no waiting, no shell execute,
		/// Task Scheduler launch allowed and no exit callback.
		/// </summary>
		public RunExternalToolAction( String command, String arguments ) : this( command, arguments, null )
		{
		}

		public RunExternalToolAction( String command, String arguments, String changedirectory ) : this( command, arguments, changedirectory, false )
		{
		}

		public RunExternalToolAction( String command, String arguments, String changedirectory, bool exit ) : this( command, arguments, changedirectory, exit, false )
		{
		}
		
		public RunExternalToolAction( String command, String arguments, String changedirectory, bool exit, bool useShellExecute ) : this (command, arguments, changedirectory, exit, useShellExecute, true, null )
		{
		}

		/// <summary>
		/// A constructor that allows for the use of the Task Scheduler UAC launching technique for Windows 7+.
		/// </summary>
		/// <param name="command"></param>
		/// <param name="arguments"></param>
		/// <param name="changedirectory"></param>
		/// <param name="exit"></param>
		/// <param name="useShellExecute"></param>
		/// <param name="useTaskUACLaunch">whether to use the elevated privilege launching Task Scheduler method for Windows 7+</param>
		/// <param name="executeAction">The function to run when the command has finished executing. Only used when exit == true.</param>
		public RunExternalToolAction( String command, String arguments, String changedirectory, bool exit, bool useShellExecute, bool useTaskUACLaunch, Action<int> executeAction = null )
		{
			SingleProcessName = "";
			string commandTrimmed = command.Trim();
			// Only a quoted command is cut back to its quoted part, and text after the closing
			// quote is not moved into Arguments. An unquoted command is kept as passed, without
			// trimming.
			if ( commandTrimmed.StartsWith( "\"" ) )
			{
				command = commandTrimmed.Substring( 0, commandTrimmed.IndexOf( '"', 1 ) + 1 );
			}
			Command = Environment.ExpandEnvironmentVariables(command);
			Arguments = Environment.ExpandEnvironmentVariables(arguments);
			this.WorkingDirectory = changedirectory;
			this.WaitForExit = exit;
			this.UseShellExecute = useShellExecute;
			this.UseTaskUACLaunch = useTaskUACLaunch;
			this.onExternalToolExit = executeAction;
		}
		
		public override String ToString() {
			return String.Format( "meldanix.controllers.actions.utility.RunExternalToolAction {{command: {0}, arguments: {1}, workingDirectory: {2}, useShellExecute: {3}, useTaskUACLaunch: {4}, waitForExit: {5}, SingleProcessName: {6}}}", Command, Arguments, WorkingDirectory, UseShellExecute, UseTaskUACLaunch, WaitForExit, SingleProcessName );
		}

		public override void Execute()
		{
			if (PelviMex.Core.Instance.Configuration.HasCommandLineOption("service"))
			{
				LOG.Debug("Suppress external actions because the app is running in service mode");
				return;
			}

			// SingleProcessName is always empty after construction, so this check runs only when a
			// caller sets it. The loop returns on the first process found, which brings one
			// existing window forward instead of starting a new instance.
			if (!String.IsNullOrEmpty(SingleProcessName))
			{
				Process[] singleProcesses = Process.GetProcessesByName(SingleProcessName);
				foreach (Process singleProcess in singleProcesses)
				{
					Win32Interop.SetForegroundWindow(singleProcess.MainWindowHandle);
					return;
				}
			}

			try
			{
				bool userIsCurrentSessionUser = UserIsCurrentSessionUser();
				// This check looks only at the start of each string, so "explorer.exe" must be the
				// leading text of the command or of the arguments.
				bool LaunchingExplorerEXE = Command.StartsWith("explorer.exe") || Arguments.StartsWith("explorer.exe");
				if (Command.StartsWith("proxy://"))
				{
					IActionForUIElement action = MainController.Instance.ViewController.ActionFactory.CreateLaunchWebPage(Command) as IActionForUIElement;
					if (action == null)
					{
						LOG.Warn("CreateLaunchWebPage did not generate a IActionForUIElement!");
						return;
					}
					
					// The web page action gets this action's UI element info, so it behaves as if
					// it came from the same element.
					action.UIElementInfo = UIElementInfo;
					MainController.Instance.ActionManager.Execute(action);
				}
				else if (AppSetting.USE_UAC_LAUNCH.BoolValue && UseTaskUACLaunch && MainController.Instance.CustomizationManager.IsVista && !userIsCurrentSessionUser && LaunchingExplorerEXE)
				{
					LOG.Debug("Launching Via Modified Task Scheduler");
					LaunchViaModifiedTaskScheduler();
				}
				else if (AppSetting.USE_UAC_LAUNCH.BoolValue && UseTaskUACLaunch && !MainController.Instance.CustomizationManager.IsXP && userIsCurrentSessionUser )
				{
					LOG.Debug("Launching Via Task Scheduler");
					LaunchViaTaskScheduler();
				}
				else
				{
					LOG.Debug("Launching Normally");
					LaunchToolNormally();
				}
			}
			catch (Exception e)
			{
				LOG.Info("Swallowed exception: " + e);
				// Every failure on these paths becomes a message box that shows the command, the
				// arguments and the exception message.
				ShowMessageBox("The command '" + Command + "' with arguments '" + Arguments + "' cannot be run." + "\n\nError message:\n" + e.Message);
			}
		}

		private static void ShowMessageBox(string message)
		{
			//Invoke onto UI thread to prevent cross-thread exception (ex: random packaging failures)
			if (MainController.Instance.InvokeRequired)
			{
				// A call made off the UI thread invokes itself on the UI thread, where the second
				// pass shows the box.
				MainController.Instance.Invoke(new ExecuteOperationDelegate(delegate() { ShowMessageBox(message); }));
				return;
			}

			MainController.Instance.ViewController.ShowMessageBox( message );
		}

		private static bool GetSessionUserName(out string username, out string domain)
		{
			IntPtr buffer;
			uint cBytes = 0;
			username = domain = string.Empty;
			int sessionID = -1;
			// IntPtr.Zero and -1 are the WTS values for the current server and the current
			// session.
			bool result = Win32Interop.WTSQuerySessionInformation(IntPtr.Zero, sessionID,
				Win32Interop.WTSInfoClass.WTSSessionInfo, out buffer, out cBytes);
			if (result)
			{
				Win32Interop.WTSINFO info = (Win32Interop.WTSINFO)Marshal.PtrToStructure(buffer, typeof(Win32Interop.WTSINFO));
				username = info.UserName;
				domain = info.Domain;
			}
			return result;
		}

		private static bool UserIsCurrentSessionUser()
		{
			string username;
			string domain;
			var sessionRetrieved = GetSessionUserName(out username, out domain);

			// A failed session query counts as the same user, so that case never takes the
			// modified Task Scheduler branch.
			return !sessionRetrieved || (username == Environment.UserName && domain == Environment.UserDomainName);
		}

		private void LaunchViaModifiedTaskScheduler()
		{
			string username, domain;
			if (!GetSessionUserName(out username, out domain))
			{
				LOG.Error("Could not launch modified task for vista standard user");
				return;
			}
			string taskTemplate = GetTaskTemplate( true );
			string taskXML = ReplaceTokens( taskTemplate, domain: domain, username: username );
			LaunchTask( taskXML );
		}

		private void LaunchViaTaskScheduler()
		{
			string taskTemplate = GetTaskTemplate( false );
			string taskXML = ReplaceTokens( taskTemplate );
			LaunchTask( taskXML );
		}

		private static string GetTaskTemplate(bool includeUserToken)
		{
			// The brace-delimited tokens are placeholders that ReplaceTokens fills in. The task
			// starts from a registration trigger, and its end boundary is set 30 seconds after
			// creation.
			string taskTemplateBase = "<?xml version=\"1.0\" encoding=\"UTF-16\"?>\r\n" +
"<Task version=\"1.2\" xmlns=\"http://schemas.microsoft.com/windows/2004/02/mit/task\">\r\n" +
"\t<RegistrationInfo>\r\n" +
"\t\t<Date>{DateTime.Now}</Date>\r\n" +
"\t\t<Author>PelviMex, Inc.</Author>\r\n" +
"\t</RegistrationInfo>\r\n" +
"\t<Triggers>\r\n" +
"\t\t<RegistrationTrigger>\r\n" +
"\t\t\t<EndBoundary>{DateTime.Soon}</EndBoundary>\r\n" +
"\t\t\t<Enabled>true</Enabled>\r\n" +
"\t\t</RegistrationTrigger>\r\n" +
"\t</Triggers>\r\n" +
"\t<Principals>\r\n" +
"\t\t<Principal id=\"Author\">" +
                                                     (includeUserToken ? "<UserId>{UserToken}</UserId>" : "") +
			"<LogonType>InteractiveToken</LogonType>\r\n" +
"\t\t\t<RunLevel>LeastPrivilege</RunLevel>\r\n" +
"\t\t</Principal>\r\n" +
"\t</Principals>\r\n" +
"\t<Settings>\r\n" +
"\t\t<MultipleInstancesPolicy>IgnoreNew</MultipleInstancesPolicy>\r\n" +
"\t\t<DisallowStartIfOnBatteries>false</DisallowStartIfOnBatteries>\r\n" +
"\t\t<StopIfGoingOnBatteries>false</StopIfGoingOnBatteries>\r\n" +
"\t\t<AllowHardTerminate>true</AllowHardTerminate>\r\n" +
"\t\t<StartWhenAvailable>false</StartWhenAvailable>\r\n" +
"\t\t<RunOnlyIfNetworkAvailable>false</RunOnlyIfNetworkAvailable>\r\n" +
"\t\t<IdleSettings>\r\n" +
"\t\t\t<StopOnIdleEnd>true</StopOnIdleEnd>\r\n" +
"\t\t\t<RestartOnIdle>false</RestartOnIdle>\r\n" +
"\t\t</IdleSettings>\r\n" +
"\t\t<AllowStartOnDemand>true</AllowStartOnDemand>\r\n" +
"\t\t<Enabled>true</Enabled>\r\n" +
"\t\t<Hidden>false</Hidden>\r\n" +
"\t\t<RunOnlyIfIdle>false</RunOnlyIfIdle>\r\n" +
"\t\t<WakeToRun>false</WakeToRun>\r\n" +
"\t\t<ExecutionTimeLimit>P3D</ExecutionTimeLimit>\r\n" +
"\t\t<DeleteExpiredTaskAfter>PT0S</DeleteExpiredTaskAfter>\r\n" +
"\t\t<Priority>4</Priority>\r\n" +
"\t</Settings>\r\n" +
"\t<Actions Context=\"Author\">\r\n" +
"\t\t<Exec>\r\n" +
"\t\t\t<Command>\"{Command}\"</Command>\r\n" +
"\t\t\t<Arguments>{Arguments}</Arguments>\r\n" +
"\t\t\t<WorkingDirectory>{WorkingDirectory}</WorkingDirectory>\r\n" +
"\t\t</Exec>\r\n" +
"\t</Actions>\r\n" +
"</Task>";
			return taskTemplateBase;
		}

		private string ReplaceTokens(string taskTemplate, string domain = "", string username = "")
		{
			// Dates use the round-trip "o" format. The command loses its own quotes, because the
			// template already wraps {Command} in quotes. Only "&" in the arguments is escaped for
			// XML. A null working directory falls back to the current directory.
			string taskxml = taskTemplate.Replace("{DateTime.Now}", DateTime.Now.ToString("o"))
				.Replace("{DateTime.Soon}", DateTime.Now.AddSeconds(30).ToString("o"))
				.Replace("{UserToken}", String.Format("{0}\\{1}", domain, username))
				.Replace("{Command}", Command.Trim('"'))
				.Replace("{Arguments}", Arguments.Replace("&", "&amp;"))
				.Replace("{WorkingDirectory}", WorkingDirectory ?? Environment.CurrentDirectory);
			return taskxml;
		}

		private static string CreateTaskFile(string taskXml)
		{
			// GetTempFileName creates an empty unique file that is then overwritten.
			// Encoding.Unicode is UTF-16, which matches the encoding named in the XML declaration.
			string tempFilename = Path.GetTempFileName();
			File.WriteAllText(tempFilename, taskXml, Encoding.Unicode);
			LOG.Debug(taskXml);
			LOG.Debug("Temp file " + tempFilename + " exists? " + File.Exists(tempFilename));
			if (File.Exists(tempFilename))
			{
				LOG.Debug("Contents of temp file:\n" + File.ReadAllText(tempFilename));
				return tempFilename;
			}
			LOG.Error("Could not write task temp file: " + tempFilename);
			return null;
		}

		private static void LaunchTaskProcess(string taskFilename)
		{
			Process p = new Process();
			var processStartInfo = new ProcessStartInfo
			{
				FileName = "schtasks.exe",
				Arguments = string.Format( "/create /f /tn {0} /xml \"{1}\"", Path.GetFileNameWithoutExtension( taskFilename ), taskFilename ),
				UseShellExecute = false,
				CreateNoWindow = true
			};
			LOG.Debug( "processStartInfo.Filename=" + processStartInfo.FileName );
			LOG.Debug( "processStartInfo.Arguments=" + processStartInfo.Arguments );
			p.StartInfo = processStartInfo;
			p.Start();
			LOG.Debug("scheduled task process started");
			// The method waits for schtasks to exit so the caller can delete the XML file. The
			// exit code is only logged.
			p.WaitForExit();
			LOG.Debug("Exit code for process: " + p.ExitCode);
		}

		private void LaunchTask(string taskXml)
		{
			var tempFilename = CreateTaskFile(taskXml);
			if (String.IsNullOrEmpty(tempFilename))
			{
				return;
			}

			// The snapshot is taken before the task is registered, so only windows that appear
			// afterwards count as new.
			openProcessWindowHandles = GetOpenProcessWindowHandles();

			LaunchTaskProcess( tempFilename );

			File.Delete(tempFilename);
			LOG.Debug("Temp file deleted");

			// Spin up watcher thread
			new Thread(BringToFrontAnyNewOpenProcessWindowHandles) {Name = "ExternalToolBringToFront"}.Start();
		}

		/// <summary>
		/// To facilitate bringing new external tool windows (such as WinRAR, which is one such external tool
		/// that does not have an open window until later into its execution) EVEN IF ALERTS WINDOW LOSES FOCUS.
		/// </summary>
		private void BringToFrontAnyNewOpenProcessWindowHandles()
		{
			// 30 passes with a 100 ms sleep each give a watch of about three seconds.
			const int tryFor3Seconds = 30; // 30 * 100ms
			for (int i = 0; i < tryFor3Seconds; i++)
			{
				var retVal = GetOpenProcessWindowHandles();
				foreach (var openProcessWindowHandle in retVal)
				{
					if (!openProcessWindowHandles.Contains(openProcessWindowHandle))
					{
						openProcessWindowHandles.Add(openProcessWindowHandle);
						Win32Interop.SetForegroundWindow(openProcessWindowHandle);
					}
				}

				Thread.Sleep(100);
			}
		}

		private static List<IntPtr> GetOpenProcessWindowHandles()
		{
			List<IntPtr> retval = new List<IntPtr>();
			Win32Interop.EnumWindowsProc enumProc = delegate(IntPtr hwnd, IntPtr lParam)
			{
				retval.Add(hwnd);
				// Returning true keeps EnumWindows going, so every top-level window handle is
				// collected.
				return true;
			};

			Win32Interop.EnumWindows(enumProc, IntPtr.Zero);

			return retval;
		}

		private void LaunchToolNormally()
		{
			using (var process = new Process())
			{
				var startInfo = new ProcessStartInfo(Command, Arguments);
				if (!String.IsNullOrEmpty(WorkingDirectory))
				{
					startInfo.WorkingDirectory = WorkingDirectory;
				}
				startInfo.CreateNoWindow = true;
				startInfo.UseShellExecute = UseShellExecute;

				//Assume invalid inputs mean use Shell Execute & let it handle...
				if (Command.Length == 0 || Arguments.Length == 0)
				{
					startInfo.UseShellExecute = true;
				}
				
				LOG.Debug("processStartInfo.Filename=" + startInfo.FileName );
				LOG.Debug("processStartInfo.Arguments=" + startInfo.Arguments );

				process.StartInfo = startInfo;
				process.EnableRaisingEvents = true;
				process.Start(); //"The Start method will not start a new process when you have already assigned the StartInfo property value of an existing Process component."
				if (WaitForExit)
				{
					// With WaitForExit set, this blocks the calling thread until the tool ends,
					// and only then runs the exit callback.
					process.WaitForExit();
					LOG.Debug("Process exit code: " + process.ExitCode);
					if (onExternalToolExit != null)
						onExternalToolExit(process.ExitCode);
				}
			}
		}		
		
		public override bool CanExecute()
		{
			return true;
		}

		public bool CacheAction()
		{
			return false;
		}

		public override string HeaderString
		{
			get { return "RunExternalToolAction"; }
		}

		public bool CanExecuteOnBackgroundThread
		{
			get { return true; }
		}
	}
}
