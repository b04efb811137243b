/*
 * Global crash handling for the application. AttachExceptionHandlers routes unhandled exceptions
 * from WinForms UI threads and from the AppDomain into ProcessGeneralException. That method
 * configures logging, writes a fatal log entry, and sets a data store flag for one specific native
 * failure. It then classifies the exception into a crash hint string and starts the updater
 * executable with that hint, unless an updater is already running.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using meldanix.interfaces;

namespace meldanix.controllers
{
	public class CrashManager
	{
		protected static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CrashManager));

		/// <summary>
		/// When set, GetMainController returns this controller instead of MainController.Instance.
		/// </summary>
		protected static MainController DebugMainController
		{
			get; set;
		}

		/// <summary>
		/// With CatchException, exceptions on UI threads go to Application_ThreadException rather
		/// than ending the process. WinForms requires this mode to be set before the first window
		/// is created, so this must be called early.
		/// </summary>
		public static void AttachExceptionHandlers()
		{
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
		}

		protected static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			ProcessGeneralException(e.Exception);
		}

		protected static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			ProcessGeneralException((Exception)e.ExceptionObject);
		}

		/// <summary>
		/// Logging is configured first so that the fatal entry can be written even if the crash
		/// happened before normal setup. Unlike LogFatalException, this method has no try/catch
		/// around its steps.
		/// </summary>
		public static void ProcessGeneralException(Exception e)
		{
			GetMainController().ConfigureLogging();
			LOG.Fatal(e.ToString());
			HandleCorruptUploadDb(e);
			LaunchAppUpdater(FindCrashHint(e));
		}

		/// <summary>
		/// Only an SEHException whose stack trace mentions new_TrackingManager sets the
		/// DeleteUploadManagerDb value to "true". Any failure while writing that value is logged
		/// and otherwise ignored.
		/// </summary>
		private static void HandleCorruptUploadDb(Exception e)
		{
			if(e is SEHException && e.StackTrace.Contains("new_TrackingManager"))
			{
				try
				{
					PelviMex.Core.Instance.DataStore.WriteValue("DeleteUploadManagerDb", "true");
				}
				catch (Exception ex)
				{
					LOG.Error(ex.ToString());
				}
			}
		}

		protected static MainController GetMainController()
		{
			return DebugMainController != null ? DebugMainController : MainController.Instance;
		}

		/// <summary>
		/// Every failure inside this method is swallowed, including a failure in logging setup.
		/// </summary>
		protected static void LogFatalException(string description, Exception e)
		{
			try
			{
				GetMainController().ConfigureLogging();
				LOG.Fatal(description + ": " + e);
			}
			catch
			{
				// Let's not crash the crash handler!
			}
		}

		/// <summary>
		/// The checks run in a fixed order, so the stack-trace match wins over the database checks.
		/// The method returns null when nothing matches or when a check throws.
		/// </summary>
		protected static string FindCrashHint(Exception e)
		{
			string crashHint = null;

			try
			{
				if (IsNotifyPartitionIsZombie(e))
				{
					crashHint = "NotifyPartitionIsZombie";
				}
				else if (IsDatabaseIOError(e))
				{
					crashHint = "DatabaseIOError";
				}
				else if (IsDatabaseCorrupted(e))
				{
					crashHint = "DatabaseCorrupted";
				}
			}
			catch (Exception ex)
			{
				LOG.Error("Cannot process exception: " + ex);
			}

			return crashHint;
		}

		/// <summary>
		/// Matches only the exact type of the direct inner exception. Subclasses and exceptions
		/// nested more deeply are not detected; the same applies to IsDatabaseIOError.
		/// </summary>
		private static bool IsDatabaseCorrupted(Exception e)
		{
			if (e.InnerException != null && e.InnerException.GetType() == typeof(Meldanix.DataStore.DatabaseCorrupted))
			{
				return true;
			}

			return false;
		}

		private static bool IsDatabaseIOError(Exception e)
		{
			if (e.InnerException != null && e.InnerException.GetType() == typeof(Meldanix.DataStore.DatabaseIOError))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Detects the WPF MediaContext frame by plain text search in the stack trace.
		/// </summary>
		private static bool IsNotifyPartitionIsZombie(Exception e)
		{
			return e.StackTrace.Contains("System.Windows.Media.MediaContext.NotifyPartitionIsZombie");
		}

		/// <summary>
		/// Returns quietly if updating is not allowed, if an updater process is already running, if
		/// the updater file is missing, or if starting it throws.
		/// </summary>
		protected static void LaunchAppUpdater(string crashHint)
		{
			if (!UpdateManager.CanRunUpdater())
			{
				return;
			}

			String updaterDirectory = Application.StartupPath + @"\updater";
			String updaterPath = updaterDirectory + @"\appupdater.exe";

			try
			{
				// Any process whose name contains "appupdater" counts as a running updater.
				Process[] processes = Process.GetProcesses();
				foreach (var process in processes)
				{
					if (process.ProcessName.Contains("appupdater"))
					{
						// Don't launch another updater
						return;
					}
				}

				if (!System.IO.File.Exists(updaterPath))
				{
					return;
				}

				ProcessStartInfo startInfo = new ProcessStartInfo();

				startInfo.FileName = updaterPath;
				startInfo.WorkingDirectory = updaterDirectory;

				// The hint "DatabaseIOError" gives the arguments -x "DatabaseIOError" -silent. A
				// null hint concatenates as empty, which gives -x "" -silent.
				startInfo.Arguments = "-x \"" + crashHint + "\" -silent";

				Process appUpdaterProcess = new Process();
				appUpdaterProcess.StartInfo = startInfo;

				LOG.Debug("Launching appupdater with arguments: " + startInfo.Arguments);

				appUpdaterProcess.Start();
			}
			catch
			{
			}
		}
	}
}
