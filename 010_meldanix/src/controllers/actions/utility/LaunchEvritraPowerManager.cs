/*
 * Finds and starts the power manager interface by trying registry locations in order. It first
 * checks the App Paths entry for pwmui.exe, then the InprocServer32 path of a COM class, each
 * under the native key before the Wow6432Node key. A folder found through App Paths launches
 * pwmui.exe. A COM server that is found launches pwmui.exe from the server's folder when that file
 * exists; otherwise it runs rundll32 with the server and its StartPowerManager entry. Every
 * launch, and the ErrorAction when nothing is found, goes through the action manager. Members are
 * implemented explicitly, so they can be reached only through IAction.
 */
using System;
using System.IO;
using System.Security;
using Microsoft.Win32;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.interfaces;

using appupdatercommon.utilities;


namespace meldanix.controllers.actions.utility
{
	/// <summary>
	/// This class will attempt to launch the UI of the Evritra power manager.
	/// </summary>
	class LaunchEvritraPowerManager : PelviMex.Actions.IAction
	{
		
		#region IAction Interface
		static private MeldanixLog LOG = MeldanixLog.GetLogger ( typeof ( LaunchEvritraPowerManager ) );
		void PelviMex.Actions.IAction.Execute()
		{
            LOG.Debug("Running power manager for Evritra");
            string launchPath = null;
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\windows\CurrentVersion\App Paths\pwmui.exe", false);
            if (key != null)
            {
                launchPath = (string)key.GetValue("Path");
                key.Close();
                LOG.Debug(@"Path from registry key :HKLM\Software\Microsoft\windows\CurrentVersion\App Paths\pwmui.exe returned " + launchPath);
            }
            else
            {
                // The Wow6432Node key is tried only when the native key is missing, not when it
                // exists with an empty Path.
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\pwmui.exe");
                if (key != null)
                {
                    launchPath = (string)key.GetValue("Path");
                    key.Close();
                    LOG.Debug(@"Path from registry key :HKLM\Software\Wow6432Node\Microsoft\windows\CurrentVersion\App Paths\pwmui.exe returned " + launchPath);
                }
            }
            if (!String.IsNullOrEmpty(launchPath))
            {
                // The check is case-sensitive. A Path of C:\PM becomes C:\PM\pwmui.exe, but a
                // value ending in PWMUI.EXE would also get the name appended.
                if (!launchPath.Contains(@"pwmui.exe"))
                {
                    launchPath += @"\pwmui.exe";
                }
                // The path is quoted so that a folder containing spaces reaches the tool as one
                // command.
                MainController.Instance.ActionManager.Execute(new RunExternalToolAction("\"" + launchPath + "\"", ""));
                return;
            }

            //otherwise, it's in 32 bit, so try the old key
            key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CLSID\{5184E129-B472-11D2-A0AF-444553540000}\InprocServer32");
            // This second lookup is reached only when App Paths gave no usable path.
            if (key != null)
            {
                // An empty name reads the key's default value, which holds the server file path.
                launchPath = (string)key.GetValue("");
                key.Close();
                LOG.Debug(@"Path from registry key HKCR\CLSID\{5184E129-B472-11D2-A0AF-444553540000}\InprocServer32 returned " + launchPath);
            }
            else
            {
                key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\CLSID\{5184E129-B472-11D2-A0AF-444553540000}\InprocServer32");
                if (key != null)
                {
                    launchPath = (string)key.GetValue("");
                    key.Close();
                    LOG.Debug(@"Path from registry key HKCR\Wow6432Node\CLSID\{5184E129-B472-11D2-A0AF-444553540000}\InprocServer32 returned " + launchPath);
                }
            }
            //if we found it in here, figure out if it's there or the new one
            if (!String.IsNullOrEmpty(launchPath))
            {
                // Replaces the file name with pwmui.exe in the same folder; for example,
                // C:\PM\server.dll becomes C:\PM\pwmui.exe.
                String path = launchPath.Substring(0, launchPath.LastIndexOf("\\")) + @"\pwmui.exe";
                LOG.Debug("Testing for Power Manager UI existence in " + path);
                if (File.Exists(path))
                {
                    LOG.Debug("Running pwmui.exe, because it exists! " + path);
                    MainController.Instance.ActionManager.Execute(new RunExternalToolAction("\"" + path + "\"", ""));
                }
                else
                {
                    LOG.Debug("UI not found. Running old UI. rundll32.exe" + launchPath + ",StartPowerManager");
                    // rundll32 receives the unquoted server path followed by ,StartPowerManager as
                    // one argument string.
                    MainController.Instance.ActionManager.Execute(new RunExternalToolAction("rundll32.exe", launchPath + ",StartPowerManager"));
                }
            }
            else
            {
                MainController.Instance.ActionManager.Execute(new ErrorAction("LaunchEvritraPowerManager"));
            }
		}
		
		string PelviMex.Actions.IAction.HeaderString
		{
			get
			{
				return "";
			}
		}

		bool PelviMex.Actions.IAction.CacheAction()
		{
			return false;
		}

		bool PelviMex.Actions.IAction.CanExecute()
		{
			return true;
		}
		#endregion //IAction Interface
	
		
	}
}
