/*
 * Runs a diagnostic script, described by a comma-separated token string, as a software tweak and
 * reports whether it succeeded. Run generates the Script from the tokens and subscribes to the
 * script-running state machine. It then queues the launch on the UI thread and blocks the calling
 * thread until the state machine reports that the script is no longer running. Success is judged
 * from the engine's last diagnostic result: it must exist, be timestamped no earlier than the
 * launch, and have an overall result of PASS or COMPLETED. Any exception is logged and turned into
 * false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using asapi;
using meldanix.controllers;
using meldanix.models.engine;
using PelviMex;
using PelviMex.SystemInformation;
using PelviMex.Utilities.Numeric;
using PelviMex.View;

namespace meldanix.models.script
{
  public class RunScriptTweak : ISoftwareTweak
  {
    protected ILog Log = Core.Instance.GetLogger(typeof(RunScriptTweak));

    private readonly string _scriptToken;
    private readonly List<String> sortedTokens = new List<string>();

    /// <summary>
    /// Sorting makes the same set of tokens yield the same _scriptToken and Id whatever the input
    /// order. For example, "script.a,device.b" becomes "device.b,script.a".
    /// </summary>
    public RunScriptTweak(string scriptToken)
    {
      sortedTokens = scriptToken.Split(',').ToList();
      sortedTokens.Sort();
      _scriptToken = String.Join(",", sortedTokens.ToArray());
    }

    private string _transformedId = "";
    /// <summary>
    /// Joins the sorted tokens with '&amp;', replaces every '.' with '_', then turns the device_,
    /// script_ and specific_ prefixes into key= form. Continuing the example, "device.b" and
    /// "script.a" give "device_b&amp;script_a" and then "device=b&amp;script=a". The result is
    /// cached after the first non-empty computation.
    /// </summary>
    public string TransformScriptTokensForGuid()
    {
      if (String.IsNullOrEmpty(_transformedId))
      {
        _transformedId = String.Join("&", sortedTokens.ToArray()).Replace(".", "_");
        _transformedId = _transformedId.Replace("device_", "device=").Replace("script_", "script=").Replace("specific_", "specific=");
      }
      return _transformedId;
    }

    public string Id
    {
      get
      {
        return "RUNSCRIPT?" + TransformScriptTokensForGuid();
      }
    }

    public bool Run()
    {
      try
      {
        return RunScript();
      }
      catch (Exception err)
      {
        Log.Error(String.Format("Error launching script with token {0}: {1}", _scriptToken, err));
        return false;
      }
    }

    private bool _isScriptStillRunning = false;
    string runError = "";
    private bool RunScript()
    {
      if (String.IsNullOrEmpty(_scriptToken))
      {
        Log.Debug("The script token is null, returning false.");
        return false;
      }

      string[] invalidScriptIds;
      // Unrecognised ids are only logged. The run still goes ahead with whatever script was
      // generated and stops only if no script came back.
      Script script = ScriptUtility.GenerateScriptFromTokens(_scriptToken, out invalidScriptIds);
      if (invalidScriptIds.Any())
      {
        foreach (string invalidId in invalidScriptIds)
        {
          Log.Error("Could not recognize Id " + invalidId);
        }
      }

      if (script == null)
      {
        Log.Error("Script was null. Returning false.");
        return false;
      }

      // The flag is raised before subscribing and launching, so the wait loop below starts out
      // waiting until the state machine reports a change.
      _isScriptStillRunning = true;
      MainController.Instance.Core.StateManager.ScriptRunningStateMachine.OnStateChanged += OnScriptRunningStateChanged;
      Dictionary<string, object> args = new Dictionary<string, object>
                                          {
                                            { "container", new UIScriptContainer(script) },
                                            { "scriptSourcePage", "RunScriptTweak" }
                                          };

      long beforeTime = DateTimeUtility.CurrentUnixTimestampSeconds();

      // The launch itself is queued to run on the UI thread while this thread waits in the loop
      // below.
      Core.Instance.UISynchronization.QueueTask(() =>
      {
        MainController.Instance.ViewController.LaunchStartupScript(args);
      });


      // Polls once a second. OnScriptRunningStateChanged copies the state machine's State into the
      // flag, so the loop ends when that State turns false.
      while (_isScriptStillRunning)
      {
        Thread.Sleep(1000);
      }
      // Now check the test results to see exactly what happened. 
      IHardwareScanInfo lastScanInfo = Core.Instance.SystemInformation.Hardware.LastDiagnosticResult();
      if (lastScanInfo == null)
      {
        Log.Debug("After running a script through the RunScriptTweak, the lastscan information could not be found.");
        return false;
      }

      long lastScanTime = DateTimeUtility.ToUnixTimestamp(lastScanInfo.TimeStamp);
      // Guards against reading an older result. With beforeTime 1000 and a last scan stamped 995,
      // the result belongs to an earlier run and the tweak fails.
      if (lastScanTime < beforeTime)
      {
        Log.Debug("After running the script, the engine's last scan timestamp pre-dates the start timestamp of the script that just ran. This indicates that the script that just ran is not the same as the one most recently stored by the engine." +
            Environment.NewLine +
            "Last scan timestamp : " + lastScanTime + Environment.NewLine +
            "Current script start timestamp : " + beforeTime + Environment.NewLine);
        return false;
      }
      
      if (lastScanInfo.OverallResult != "PASS" && lastScanInfo.OverallResult != "COMPLETED")
      {
        Log.Debug(String.Format("After running a script through the RunScriptTweak, the test result was {0}", lastScanInfo.OverallResult));
        return false;
      }
      runError = "";
      return true;
    }

    private void OnScriptRunningStateChanged()
    {
      _isScriptStillRunning = MainController.Instance.Core.StateManager.ScriptRunningStateMachine.State;
    }

    #region Interface ISoftwareTweak

    public bool CanRun
    {
      get
      {
        return true;
      }
    }
  ExecutionMode ISoftwareTweak.Mode
    {
    get
    {
      return ExecutionMode.NORMAL;
    }
  }

    public string RunError()
  {
    return runError;
  }

#pragma warning disable 67 // Event never used
    public event EventHandler<SoftwareTweakEventArgs> Finished;
    protected void OnFinished(SoftwareTweakEventArgs e)
    {
      if (Finished != null)
      {
        Finished(this, e);
      }
    }

    public event EventHandler<SoftwareTweakEventArgs> ProgressUpdate;
    protected void OnProgressUpdate(SoftwareTweakEventArgs e)
    {
      if (ProgressUpdate != null)
      {
        ProgressUpdate(this, e);
      }
    }
#pragma warning restore 67 // Event never used

    public string Description
    {
      get
      {
        return MainController.Instance.Core.Localization.GetString("tweak.runscript.description");
      }
    }

    public ManualTweakContents ManualTweakSteps { get; private set; }

    public ExecutionMode Mode
    {
      get { return ExecutionMode.NORMAL; }
    }

    #endregion
  }
}
