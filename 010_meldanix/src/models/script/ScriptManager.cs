/*
 * Tracks the engine's script state and starts or aborts scripts through the asapi ScriptRunner.
 * The constructor subscribes to a ScriptObserverWrapper and registers it with the engine. Each
 * script event the wrapper reports is mapped onto State, whose setter raises OnStateChanged.
 * RunScript only starts a script while State is SCRIPT_NOT_RUNNING, and it checks and launches
 * under the same lock the setter uses.
 */
using System;

using asapi;

using PelviMex;
using meldanix.interfaces;
using meldanix.models.engine;

namespace meldanix.models.script
{
  public class ScriptManager : IScriptManager
  {
    readonly static MeldanixLog Log = MeldanixLog.GetLogger(typeof(ScriptManager));
    readonly static object ScriptManagerStateLockObject = new object();

    #region Members

#pragma warning disable 67 // Event never used
    public event ExecuteOperationDelegate OnStateChanged = delegate {};
#pragma warning restore 67 // Event never used

    readonly ScriptObserverWrapper _scriptObserver = new ScriptObserverWrapper();

    #endregion

    #region Constructor
    /// <summary>
    /// If subscribing or registering throws, the error is logged and no engine event will update
    /// State afterwards.
    /// </summary>
    public ScriptManager()
    {
      try
      {
        _scriptObserver.OnScriptStateChange += ScriptObserver_OnScriptStateChange;
        asapicsharp.registerScriptObserver(_scriptObserver);
      }
      catch (Exception err)
      {
        Log.Error("Error while attempting to add a script observer to ASAPI: " + err);
      }
    }
    #endregion

    #region Handlers

    /// <summary>
    /// Aborted, finished and completed events all map to SCRIPT_NOT_RUNNING. Event types not listed
    /// leave State unchanged.
    /// </summary>
    void ScriptObserver_OnScriptStateChange(object source, IScriptStateChangeEvent args)
    {
      switch (args.Type)
      {
        case ScriptEventType.SCRIPT_START:
          this.State = ScriptManagerState.SCRIPT_RUNNING;
          break;
        case ScriptEventType.SCRIPT_ABORTING:
          this.State = ScriptManagerState.SCRIPT_ABORTING;
          break;
        case ScriptEventType.SCRIPT_ABORTED:
        case ScriptEventType.SCRIPT_FINISHED:
        case ScriptEventType.SCRIPT_COMPLETED:
          this.State = ScriptManagerState.SCRIPT_NOT_RUNNING;
          break;
        case ScriptEventType.ENGINE_SHUTDOWN:
          this.State = ScriptManagerState.ENGINE_SHUTDOWN;
          break;
      }
    }

    #endregion

    #region Interface IScriptManager
    ScriptManagerState _state;
    public ScriptManagerState State
    {
      get
      {
        return _state;
      }
      // The lock covers only the assignment, and OnStateChanged runs after it is released. The
      // event starts as an empty delegate, so raising it with no subscribers does not throw.
      private set
      {
        lock (ScriptManagerStateLockObject)
        {
          _state = value;
        }
        OnStateChanged();
      }
    }

    public object CurrentScript
    {
      get
      {
        try
        {
          return ScriptRunner.instance().currentScript();
        }
        catch (Exception err)
        {
          Log.Error("Error while attempting to get the current script from ASAPI: " + err);
          return null;
        }
      }
    }

    public bool RunScript(object script)
    {
      Script asapiScript = script as Script;
      if (asapiScript == null)
      {
        Log.Error("Attempt to run script failed, object was not an asapi.Script!");
        return false;
      }

      // Holding the lock across the check and the launch stops two concurrent callers from both
      // seeing SCRIPT_NOT_RUNNING and starting scripts.
      lock (ScriptManagerStateLockObject)
      {
        if (State != ScriptManagerState.SCRIPT_NOT_RUNNING)
        {
          Log.Error("Attempt to run script failed, the engine cannot run a new script. State: " + State);
          return false;
        }

        try
        {
          ScriptRunner.instance().runScript(asapiScript);
        }
        catch (Exception err)
        {
          Log.Error("Error while attempting to run a script through ASAPI: " + err);
        }
      }
      return true;
    }

    /// <summary>
    /// Engine errors during abort are logged and not rethrown.
    /// </summary>
    public void AbortCurrentScript()
    {
      try
      {
        ScriptRunner.instance().abort();
      }
      catch (Exception err)
      {
        Log.Error("Error while attempting to about a script through ASAPI: " + err);
      }
    }
    #endregion
  }
}
