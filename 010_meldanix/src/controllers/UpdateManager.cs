/*
 * Decides when to check for application updates and runs the appupdater executable from the
 * updater folder beside the application. Each entry point first asks CanRunUpdater, then builds
 * switches from the current version and URL-encoded proxy settings. It passes these to one of two
 * LaunchUpdater overloads. One overload starts the updater and may wait for its exit code; the
 * other starts it asynchronously, can skip starting while an updater already runs, and reports the
 * exit through a callback. IsBackgroundUpdateInProgress is set around launches and drives the
 * button text. Exit codes 3 and 4 count as an available update.
 */
using System;
using System.Diagnostics;
using meldanix.helpers.Utilities;
using MainControllerPATH = meldanix.controllers.MainController;
using Localization = meldanix.models.properties.MeldanixLocalization;
using Version = meldanix.models.version.VersionUtility;
using AppSetting = meldanix.models.properties.AppSetting;
using System.Collections.Generic;
using appupdatercommon.utilities;
using System.Windows.Forms;
using PelviMex.Utilities.Numeric;
using meldanix.models.properties;
using System.IO;
using PelviMex.Internet;
using meldanix.interfaces;
using PelviMex;
using PelviMex.View;

using Cursor = System.Windows.Forms.Cursor;

namespace meldanix.controllers
{
  public class UpdateManager
  {
    /// <summary>
    /// Receives the updater's exit code when an asynchronously started process ends.
    /// </summary>
    private delegate void ProcessExitOperationDelegate(int exitCode);

    /// <summary>
    /// Opening of the switch that EncodeProxySettingsForCommandLine writes. StripProxySettings
    /// searches for it to keep proxy settings out of log lines.
    /// </summary>
    private const string ProxySwitchMarker = " -proxy \"";

    /// <summary>
    /// Starts true, so before any launch IsBackgroundUpdateInProgress reports true whenever the
    /// user allows automatic updates.
    /// </summary>
    private bool m_IsBackgroundApplicationUpdateInProgress = true;

    private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(UpdateManager));

    public bool RunAtLeastOnce
    {
      get
      {
        return RegistrySetting.APPLICATION_UPDATE_RUN_AT_LEAST_ONCE.BoolValue;
      }
      set
      {
        RegistrySetting.APPLICATION_UPDATE_RUN_AT_LEAST_ONCE.BoolValue = value;
      }
    }

    /// <summary>
    /// The first read writes true to the registry, so a missing value counts as allowed and exists
    /// from then on.
    /// </summary>
    public bool UserAllowsUpdates
    {
      get
      {
        if ( !RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.Exists )
        {
          RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.BoolValue = true;
        }
        return RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.BoolValue;
      }
      set
      {
        RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.BoolValue = value;
      }
    }

    /// <summary>
    /// Virtual, so a subclass can replace the cursor change.
    /// </summary>
    protected virtual void SetCursor(Cursor cursor)
    {
      Cursor.Current = cursor;
    }

    public static bool CanRunUpdater()
    {
      if (!Core.Instance.Configuration.IsUncredentialedUserInOneToManyEnvironment())
      {
        return true;
      }
      LOG.Debug("Not launching external updater because this is an uncredentialed user");
      return false;
    }

    /// <summary>
    /// Returns true only when the updater has run before, may run for this user, the upgrade info
    /// downloads and parses, and that info has an entry for the current build and revision. The
    /// download blocks while the wait cursor is shown.
    /// </summary>
    public bool CanPromptUserForUpdate()
    {
      if (!RunAtLeastOnce)
      {
        return false;
      }

      if (!CanRunUpdater())
      {
        return false;
      }

      SetCursor(Cursors.WaitCursor);
      string updateInfo = MainController.Instance.DownloadUtility.DownloadText(AppSetting.APPLICATION_UPGRADE_URL.StringValue, OnDownloadException, true);
      SetCursor(Cursors.Default);

      if ( string.IsNullOrEmpty(updateInfo))
      {
        return false;
      }

      ApplicationUpdateManager updateManager = GetApplicationUpdateManager();
      if ( !updateManager.LoadDataFromString(updateInfo))
      {
        return false;
      }

      string currentBuildAndRevision = Version.GetMajorMinorBuildIDRevisionNumberOnly();
      Application_Data application = updateManager.Find(currentBuildAndRevision);
      if ( application == null)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Virtual so a subclass can supply a different manager.
    /// </summary>
    protected virtual ApplicationUpdateManager GetApplicationUpdateManager()
    {
      return new ApplicationUpdateManager();
    }

    /// <summary>
    /// Logged and not rethrown.
    /// </summary>
    private static void OnDownloadException(Exception e)
    {
      LOG.Info("Swallowed exception: " + e);
    }
    /// <summary>
    /// True if PelviMex is currently checking for updates
    /// </summary>
    public bool IsBackgroundUpdateInProgress
    {
      // The registry opt-out wins: with automatic updates disallowed, this reports false even
      // while an updater launched here is running.
      get
      {
        if ( !RegistrySetting.USER_ALLOWS_AUTOMATIC_APPLICATION_UPDATES.BoolValue )
        {
          return false;
        }
        return m_IsBackgroundApplicationUpdateInProgress;
      }
      set
      {
        m_IsBackgroundApplicationUpdateInProgress = value;
      }
    }

    /// <summary>
    /// Returns a string that the text of the 'check for updates' button should be based upon the current
    /// UI state.
    /// </summary>
    public string DisplayUpdateText
    {
      get
      {
        if (IsBackgroundUpdateInProgress) {
            return Localization.GetString("update.in.progress");
        }else{
          return Localization.GetString("CUIWindow.Updates");
        }
      }
    }

    /// <summary>
    /// True when no parseable next-check date is stored or the stored date is not later than today.
    /// A stored date that has come is cleared, so the next read returns true without parsing; a
    /// later date returns false and is kept.
    /// </summary>
    public bool IsTimeForNextCheck
    {
      get
      {
        string value = RegistrySetting.NEXT_CHECK_FOR_UPDATES.StringValue;
        DateTime dateOfNextCheck;
        if ( !string.IsNullOrEmpty(value) && DateTimeParser.TryParseDateWithLocalCulture(value, out dateOfNextCheck) )
        {
          if ( dateOfNextCheck.Date > DateTime.Today.ToUniversalTime() )
          {
            return false;
          }
          RegistrySetting.NEXT_CHECK_FOR_UPDATES.StringValue = "";
        }
        return true;
      }
    }
    /// <summary>
    /// Written only by CheckForUpdate, from the updater's exit code.
    /// </summary>
    private bool isUpdateAvailable;
    public bool IsUpdateAvailableFromDailyScan
    {
      get
      {
        return isUpdateAvailable;
      }
      private set
      {
        isUpdateAvailable = value;
      }
    }

    /// <summary>
    /// Removes the proxy switch from its marker through the closing quote. For example, "-c 1.2
    /// -proxy \"a=b\" -lang en" becomes "-c 1.2 -lang en". With no closing quote, everything from
    /// the marker on is cut; with no marker, the string is returned unchanged.
    /// </summary>
    private static string StripProxySettings(string clSwitch)
    {
      int start = clSwitch.IndexOf(ProxySwitchMarker, StringComparison.Ordinal);
      if (start < 0)
      {
        return clSwitch;
      }
      int end = clSwitch.IndexOf('"', start + ProxySwitchMarker.Length);
      return end < 0 ? clSwitch.Substring(0, start) : clSwitch.Remove(start, end + 1 - start);
    }

    /// <summary>
    /// Synchronous overload: it adds the language and service switches, starts the updater hidden,
    /// and if waitForExit is set, blocks and returns the exit code. It returns 0 both when not
    /// waiting and when starting throws.
    /// </summary>
    private int LaunchUpdater(string clSwitch, bool waitForExit)
    {
      clSwitch = clSwitch + " -lang " + MainController.Instance.Core.Localization.Language;

      if (MainController.Instance.Core.Configuration.HasCommandLineOption("service"))
      {
        clSwitch += " -service";
      }
      // Only the logged copy has the proxy settings removed; the process receives the full string.
      LOG.Debug("Appupdater command: " + StripProxySettings(clSwitch));

      string updaterDir = Application.StartupPath + "\\updater";
      string appUpdaterPath = updaterDir + "\\appupdater.exe";
      // Returns before touching the flag, so the flag keeps its prior value.
      if (!File.Exists(appUpdaterPath))
      {
        return 0x02; // appupdater.exe not exists
      }

      //Upon entering, the background update marker must always be set to true

      IsBackgroundUpdateInProgress = true;
      Process proc = new Process();
      ProcessStartInfo psi = new ProcessStartInfo(appUpdaterPath, clSwitch);
      psi.WorkingDirectory = updaterDir;
      psi.CreateNoWindow = true;
      proc.StartInfo = psi;
      proc.EnableRaisingEvents = true;
      try
      {
        LOG.Debug("Launching appupdater with " + StripProxySettings(clSwitch));
        proc.Start();
        if (!waitForExit)
        {
          IsBackgroundUpdateInProgress = false;
          return 0;
        }
        // Blocks the calling thread, with no timeout, until the updater ends.
        proc.WaitForExit();
        LOG.Debug("Appupdater exit code: " + proc.ExitCode);
        IsBackgroundUpdateInProgress = false;
        return proc.ExitCode;
      }
      catch(Exception exc)
      {
        LOG.Error("Attempted to run \"" + appUpdaterPath + "\" but could not do it. Maybe missing? " + exc);
        IsBackgroundUpdateInProgress = false;
      }
      return 0;
    }
    /// <summary>
    /// Asynchronous overload. When no process named appupdater exists, or ignoreProcessCheck is
    /// set, it starts a new one. Otherwise, with registerForExit, it hooks the running updaters so
    /// the in-progress flag clears when they end.
    /// </summary>
    private void LaunchUpdater(string clSwitch, bool registerForExit, ProcessExitOperationDelegate onProcessExit, bool ignoreProcessCheck)
    {
      clSwitch = clSwitch + " -lang " + MainController.Instance.Core.Localization.Language;
      
      if (MainController.Instance.Core.Configuration.HasCommandLineOption("service"))
      {
        clSwitch += " -service";
      }
      LOG.Debug("Appupdater command: " + StripProxySettings(clSwitch));
      // A missing executable returns before the flag is set.
      if (!File.Exists(Application.StartupPath + "\\updater\\appupdater.exe"))
      {
        return;
      }
      IsBackgroundUpdateInProgress = true;
      Process[] updaterProcesses = Process.GetProcessesByName("appupdater");
      if (updaterProcesses.Length == 0 | ignoreProcessCheck)
      {
        Process proc = new Process();
        ProcessStartInfo psi = new ProcessStartInfo(Application.StartupPath + "\\updater\\appupdater.exe", clSwitch);
        psi.WorkingDirectory = Application.StartupPath + "\\updater";
        psi.CreateNoWindow = true;
        proc.StartInfo = psi;
        proc.EnableRaisingEvents = true;
        // Without registerForExit, nothing here clears the in-progress flag for this launch, and
        // onProcessExit is never called.
        if (registerForExit)
        {
          proc.Exited += delegate
          {
            ReportProcessExit(onProcessExit, proc);
          };
        }
        try
        {
          LOG.Debug("Launching appupdater with " + StripProxySettings(clSwitch));
          proc.Start();
        }
        catch (Exception exc)
        {
          LOG.Error("Attempted to run \"updater\\appupdater.exe\" but could not do it. Maybe missing? " + exc);
        }
      }
      else if (registerForExit)
      {
        // Existing updaters only clear the flag; onProcessExit is not invoked for them. If hooking
        // one throws, the flag is cleared at once.
        foreach (Process existingProcess in updaterProcesses)
        {
          try
          {
            existingProcess.EnableRaisingEvents = true;
            existingProcess.Exited += delegate
            {
              IsBackgroundUpdateInProgress = false;
            };
          }
          catch (Exception e)
          {
            LOG.Info("Swallowed exception: " + e);
            IsBackgroundUpdateInProgress = false;
          }
        }
      }
    }
    /// <summary>
    /// Runs on the thread that raises Exited. The flag is cleared before the callback, so the
    /// callback already sees no update in progress.
    /// </summary>
    private void ReportProcessExit(ProcessExitOperationDelegate onProcessExit, Process proc)
    {
      IsBackgroundUpdateInProgress = false;
      if (onProcessExit != null)
      {
        onProcessExit.Invoke(proc.ExitCode);
      }
    }

    /// <summary>
    /// Starts the check without waiting; the outcome arrives later in HandleUpdaterExit. When
    /// showDialogOnNoUpdates is false, a missing connection does not stop the launch.
    /// </summary>
    public void CheckForUpdatesAsBackgroundProcess(bool showDialogOnNoUpdates)
    {
      if (!CanRunUpdater())
      {
        return;
      }
      if (!MainController.Instance.Core.Internet.Access.IsConnected & showDialogOnNoUpdates)
      {
        MainController.Instance.ViewController.ShowMessageBox(Localization.GetString("update.internet.required.message"), Localization.GetString("update.internet.required.caption"), MELDANIXMessageBoxOption.OK, MELDANIXMessageBoxLook.WARNING, MELDANIXMessageBoxType.CONFIRM);
        return;
      }
      string clSwitch = "-c " + Version.GetMajorMinorBuildIDRevisionNumberOnly();
      clSwitch = clSwitch + EncodeProxySettingsForCommandLine();
      LaunchUpdater(clSwitch, true, delegate(int exitCode)
      {
          HandleUpdaterExit(showDialogOnNoUpdates, exitCode);
      }, false);
    }

    private void HandleUpdaterExit(bool showDialogOnNoUpdates, int exitCode)
    {
      // Exit codes 3 and 4 are the same ones CheckForUpdate counts as an available update. Here
      // they start the download run and record the refresh time in UTC.
      if (exitCode == 0x03 || exitCode == 0x04)
      {
        LaunchAppUpdaterToDownload();
        Core.Instance.DataStore.LastRefreshDate = DateTime.UtcNow;
      }
      else if (showDialogOnNoUpdates)
      {
        MainController.Instance.ViewController.ShowMessageBox(Localization.GetString("no.update.found"), Localization.GetString("check.update"), MELDANIXMessageBoxOption.OK, MELDANIXMessageBoxLook.WARNING, MELDANIXMessageBoxType.CONFIRM);
      }
    }

    public void LaunchAppUpdaterToDownload()
    {
      if (!CanRunUpdater())
      {
        return;
      }
      // Switches are -r with the version, the localized title, the executable path and the proxy
      // settings, then the background download prompts from an app setting. ignoreProcessCheck is
      // true, so this run starts even while another appupdater process exists.
      string clSwitch = "-r " + Version.GetMajorMinorBuildIDRevisionNumberOnly();
      clSwitch = clSwitch + " -n \"" + Localization.GetString("title") + "\"";
      clSwitch = clSwitch + " -p \"" + Application.ExecutablePath + "\"";
      clSwitch += EncodeProxySettingsForCommandLine();
      clSwitch = clSwitch + " -s -precheck -hideSearchingForUpdateUI -prompts " + AppSetting.BACKGROUND_APPLICATION_UPDATE_PROMPTS.StringValue;
      if (MainController.Instance.IsAppRunningInBackground())
      {
        clSwitch += " -noautolaunch";
      }
      LaunchUpdater(clSwitch, true/* registerForExit */, null, true);
    }

    /// <summary>
    /// Check for an update.  This method should be used when the background updater must be checked, but it is okay for the
    /// method to wait while the result is being determined.
    /// </summary>
    public bool CheckForUpdate()
    {
      // Returns true only when updates are enabled, the download level is All, the user check
      // passes, the next-check date has come and the updater exits with 3 or 4. It blocks until
      // the updater exits.
      if (!CanRunUpdater())
      {
        return false;
      }

      LOG.Debug("Checking for updates");

      if (AppSetting.USE_APPLICATION_UPDATE.BoolValue)
      {
        if (MainController.Instance.Core.Internet.Access.DownloadLevelAllowed == InternetAccessDownloadLevel.All)
        {
          // Before the first run, the check proceeds even if the user flag is off; after it, the
          // user flag decides. The date check applies in both cases.
          if ((!RunAtLeastOnce || UserAllowsUpdates) && IsTimeForNextCheck)
          {
            string clSwitch = "-c " + Version.GetMajorMinorBuildIDRevisionNumberOnly();
            clSwitch = clSwitch + EncodeProxySettingsForCommandLine();
            int updaterExitCode = LaunchUpdater(clSwitch, true);
            IsUpdateAvailableFromDailyScan = updaterExitCode == 0x03 || updaterExitCode == 0x04;
            LOG.Debug("Update Available: " + IsUpdateAvailableFromDailyScan.ToString());
            return IsUpdateAvailableFromDailyScan;
          }
          else
          {
            LOG.Debug("Unexpected updatemanager configuration");
          }
        }
        else
        {
          LOG.Debug("user not opted in, returning false");
        }
      }
      else
      {
        LOG.Debug("updates not enabled, returning false");
      }
      return false;
    }

    /// <summary>
    /// This launches the _cl_ updater which opens a command line window that displays information to the user while the update is being checkd
    /// for / downloaded / installed.  There is a significantly higher possibility for error if you use this.
    /// </summary>
    public void LaunchExternalUpdater(bool registerForExit)
    {
      // Uses the same switches as LaunchAppUpdaterToDownload up to the proxy settings, then
      // -silent -precheck. Here the process check applies, so nothing new starts while an
      // appupdater process exists.
      if (!CanRunUpdater())
      {
        return;
      }
      string clSwitch = "-r " + Version.GetMajorMinorBuildIDRevisionNumberOnly();
      clSwitch = clSwitch + " -n \"" + Localization.GetString("title") + "\"";
      clSwitch = clSwitch + " -p \"" + Application.ExecutablePath + "\"";
      clSwitch += EncodeProxySettingsForCommandLine();
      clSwitch += " -silent -precheck";
      if (MainController.Instance.IsAppRunningInBackground())
      {
        clSwitch += " -noautolaunch";
      }
      LaunchUpdater(clSwitch, registerForExit, null, false);
    }

    public void LaunchExternalAppUpdater()
    {
      if (!CanRunUpdater())
      {
        return;
      }
      if (!File.Exists(Application.StartupPath + "\\updater\\appupdater.exe"))
      {
        return;
      }
      // Launches on its own rather than through LaunchUpdater. No -lang switch is added, the
      // window is not suppressed, and the flag is set only when a new process starts. A running
      // updater is left alone, with no exit hook.
      string clSwitch = "-r " + Version.GetMajorMinorBuildIDRevisionNumberOnly();
      clSwitch = clSwitch + " -n \"" + Localization.GetString("title") + "\"";
      clSwitch = clSwitch + " -p \"" + Application.ExecutablePath + "\"";
      clSwitch += EncodeProxySettingsForCommandLine();
      clSwitch = clSwitch + " -s -prompt -precheck";
      if (MainController.Instance.IsAppRunningInBackground())
      {
        clSwitch += " -noautolaunch";
      }
      if (MainController.Instance.Core.Configuration.HasCommandLineOption("service"))
      {
        clSwitch += " -service";
      }
      Process[] updaterProcesses = Process.GetProcessesByName("appupdater");
      if (updaterProcesses.Length == 0)
      {
        IsBackgroundUpdateInProgress = true;
        Process proc = new Process();
        ProcessStartInfo psi = new ProcessStartInfo(Application.StartupPath + "\\updater\\appupdater.exe", clSwitch);
        psi.WorkingDirectory = Application.StartupPath + "\\updater";
        proc.StartInfo = psi;
        proc.EnableRaisingEvents = true;
        proc.Exited += delegate
        {
          IsBackgroundUpdateInProgress = false;
        };
        try
        {
          LOG.Debug("Launching appupdater with " + StripProxySettings(clSwitch));
          proc.Start();
        }
        catch (Exception e)
        {
          LOG.Error("Attempted to launch appupdater: " + e);
        }
      }
    }

    /// <summary>
    /// Builds " -proxy \"UseSystemSettings=True&amp;DirectConnection=False&amp;Server=...\"" with
    /// each value URL-encoded, so spaces, quotes and ampersands inside values are escaped. The
    /// password goes through ContentEncryptionUtility.EncryptEncode first. Any exception yields an
    /// empty string, so the updater then starts without proxy settings.
    /// </summary>
    protected static string EncodeProxySettingsForCommandLine()
    {
      try
      {
        PelviMex.DataStore.IProxyInfo proxyInfo = MainController.Instance.Core.DataStore.Settings.ProxyInfo;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(" -proxy \"");

        builder.Append("UseSystemSettings=");
        builder.Append(System.Web.HttpUtility.UrlEncode(proxyInfo.UseSystemSettings.ToString()));

        builder.Append("&DirectConnection=");
        builder.Append(System.Web.HttpUtility.UrlEncode(proxyInfo.DirectConnection.ToString()));

        builder.Append("&Server=");
        builder.Append(System.Web.HttpUtility.UrlEncode(proxyInfo.Server));

        builder.Append("&Port=");
        builder.Append(System.Web.HttpUtility.UrlEncode(proxyInfo.Port.ToString()));

        builder.Append("&Username=");
        builder.Append(System.Web.HttpUtility.UrlEncode(proxyInfo.Username));

        builder.Append("&EncryptedPassword=");
        builder.Append(System.Web.HttpUtility.UrlEncode(ContentEncryptionUtility.EncryptEncode(proxyInfo.EncryptedPassword)));

        builder.Append("\"");

        return builder.ToString();
      }
      catch ( Exception e )
      {
        LOG.Error("Failed to encode proxy settings for appupdater: " + e);
        return "";
      }
    }
  }
}
