/*
 * Keeps a process-wide snapshot of the engine's alerts and refreshes it when the engine reports
 * alert changes. AlertUtility.Instance builds the snapshot by converting each asapi Alert into a
 * MeldanixAlert. The MeldanixAlert constructor also converts every attached Tip into a MeldanixTip
 * and maps engine enum values onto the PelviMex AlertType and TipType. Once enumeration has
 * completed, AlertObserver runs every keyed callback on each alert addition or removal, and
 * AlertUtility registers its own UpdateCache as one of those callbacks. Readers get a copy of the
 * cache, taken under the same lock that guards rebuilding.
 */
using System;
using System.Collections.Generic;

using PelviMex;
using PelviMex.SystemInformation;
using PelviMex.Utilities;

using asapi;
using DateTime = System.DateTime;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.properties;
using IAlert = PelviMex.SystemInformation.IAlert;
using ITip = PelviMex.SystemInformation.ITip;
using AlertType = PelviMex.SystemInformation.AlertType;
using TipType = PelviMex.SystemInformation.TipType;

namespace meldanix.models.alerts
{
  public class AlertUtility
  {
    static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(AlertUtility));

    #region Singleton Paradigm Items
    static readonly object sync = new object();
    static AlertUtility _instance = null;

    /// <summary>
    /// Created lazily on first access. The lock stops two first callers from each constructing an
    /// instance, and the constructor itself runs while the lock is held.
    /// </summary>
    public static AlertUtility Instance
    {
      get
      {
        lock(sync)
        {
          if(_instance == null)
          {
            _instance = new AlertUtility();
          }
          return _instance;
        }
      }
    }
    #endregion

    readonly AlertObserver observer;
    readonly List<IAlert> cachedAlerts = new List<IAlert>();

    /// <summary>
    /// Fills the cache before the observer exists, so the list is populated even if no alert change
    /// is ever reported. UpdateCache is then registered under this class's type name, so that key
    /// is already taken in the observer collection.
    /// </summary>
    AlertUtility()
    {
      UpdateCache();
      observer = new AlertObserver();
      observer.Add(GetType().ToString(), UpdateCache);
    }

    /// <summary>
    /// A registered callback runs after each reported alert change once enumeration has completed.
    /// The same key is what RemoveObserver uses to drop it.
    /// </summary>
    public void AddObserver(string key, ExecuteOperationDelegate onUpdate)
    {
      observer.Add(key, onUpdate);
    }

    public void RemoveObserver(string key)
    {
      observer.Remove(key);
    }

    /// <summary>
    /// Rebuilds the whole list from the engine rather than applying the single change, so one
    /// refresh covers any number of additions and removals. Clearing and refilling both happen
    /// inside the lock, so Cache readers never see a half-built list.
    /// </summary>
    void UpdateCache()
    {
      Log.Debug("Updating the alert cache");

      lock(cachedAlerts)
      {
        cachedAlerts.Clear();
  
        Alert_Vector output = asapicsharp.alerts();
        foreach(Alert asapiAlert in output)
        {
          cachedAlerts.Add(new MeldanixAlert(asapiAlert));
        }
      }
    }

    /// <summary>
    /// Fills a new list under the lock, so callers can enumerate it while a refresh clears and
    /// refills cachedAlerts. Changes to the returned list do not touch the cache.
    /// </summary>
    public IEnumerable<IAlert> Cache
    {
      get
      {
        List<IAlert> safeCopy = new List<IAlert>();
        lock(cachedAlerts)
        {
          cachedAlerts.ForEach(safeCopy.Add);
        }
        return safeCopy;
      }
    }
  }

  /// <summary>
  /// Read-only view of one engine alert. Every value is read from the asapi Alert once, in the
  /// constructor.
  /// </summary>
  public class MeldanixAlert : IAlert, ILabeled
  {
    static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(MeldanixAlert));

    readonly List<ITip> tips = new List<ITip>();
    public MeldanixAlert(Alert alert)
    {
      this.Label = alert.title();
      this.Key = alert.key();
      this.Type = GetAlertType(alert.type());
      this.Message = alert.message();
      this.Timestamp = PelviMex.Utilities.Numeric.DateTimeUtility.ToSystemDateTime(alert.timeTriggered());

      if(Log.IsDebugEnabled)
      {
        Log.Debug(string.Format("New Alert KEY:{0} TYPE:{1} LABEL:{2} MESSAGE:{3}", Key, Type, Label, Message));
      }

      // Tips are fetched by index from 0 to tipCount()-1. An alert with no tips leaves the list
      // empty.
      for(uint i=0; i<alert.tipCount(); ++i)
      {
        tips.Add(new MeldanixTip(alert.tip(i)));
      }

      // Alerts without a device leave DeviceName and DeviceGuid null.
      Device device = alert.device();
      if(device != null)
      {
        DeviceName = device.name();
        DeviceGuid = device.guid();

        Log.Debug("DeviceName: " + DeviceName);
      }
    }

    /// <summary>
    /// Compares the type against each engine value in turn and returns the first match. Any engine
    /// type not listed becomes UNINITIALIZED.
    /// </summary>
    public static AlertType GetAlertType(asapi.AlertType type)
    {
      if(type.operatorEquals(asapi.AlertType.ALL())) {return AlertType.ALL;}
      else if(type.operatorEquals(asapi.AlertType.APPLICATION_CRASH())) {return AlertType.APPLICATION_CRASH;}
      else if(type.operatorEquals(asapi.AlertType.CRITICAL())) {return AlertType.CRITICAL;}
      else if(type.operatorEquals(asapi.AlertType.DRIVER_ISSUE())) {return AlertType.DRIVER_ISSUE;}
      else if(type.operatorEquals(asapi.AlertType.HARDWARE_ISSUE())) {return AlertType.HARDWARE_ISSUE;}
      else if(type.operatorEquals(asapi.AlertType.MESSAGE())) {return AlertType.MESSAGE;}
      else if(type.operatorEquals(asapi.AlertType.OS_CRASH())) {return AlertType.OS_CRASH;}
      else if(type.operatorEquals(asapi.AlertType.OS_ISSUE())) {return AlertType.OS_ISSUE;}
      else if(type.operatorEquals(asapi.AlertType.OS_STARTUP_TIME())) {return AlertType.OS_STARTUP_TIME;}
      else if(type.operatorEquals(asapi.AlertType.OS_UNEXPECTED_SHUTDOWN())) {return AlertType.OS_UNEXPECTED_SHUTDOWN;}
      else if(type.operatorEquals(asapi.AlertType.SOFTWARE_ISSUE())) {return AlertType.SOFTWARE_ISSUE;}
      else {return AlertType.UNINITIALIZED; }
    }

    #region Interface IAlert
    /// <summary>
    /// Returns the internal list itself, filled in the constructor.
    /// </summary>
    public IEnumerable<ITip> Tips
    {
      get
      {
        return tips;
      }
    }

    public string Label
    {
      get;
      private set;
    }

    public string Key
    {
      get;
      private set;
    }

    public AlertType Type
    {
      get;
      private set;
    }

    public string DeviceName
    {
      get;
      private set;
    }

    public string DeviceGuid
    {
      get;
      private set;
    }

    public string Message
    {
      get;
      private set;
    }

    public DateTime Timestamp
    {
      get;
      private set;
    }
    #endregion
  }

  public class MeldanixTip : ITip
  {
    static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(MeldanixTip));

    public MeldanixTip(Tip tip)
    {
      this.ActionName = tip.text();
      this.ActionText = tip.extended_text();
      this.Type = GetTipType(tip.type());

      if (Log.IsDebugEnabled)
      {
        Log.Debug(string.Format("New Tip ACTIONNAME:{0} ACTIONTEXT:{1} TYPE:{2}", ActionName, ActionText, Type));
      }
    }

    /// <summary>
    /// Uses the same first-match mapping as GetAlertType. The engine's UNINITIALIZED has its own
    /// branch, and any tip type with no match falls back to RMA_TIP.
    /// </summary>
    public static TipType GetTipType(asapi.TipType tipType)
    {
      if(tipType.operatorEquals(asapi.TipType.APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP())) { return TipType.APP_LAUNCHER_AND_REFRESH_SYSINFO_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.APP_LAUNCHER_TIP())) { return TipType.APP_LAUNCHER_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.DEV_PROP_PAGE_LAUNCHER_TIP())) { return TipType.DEV_PROP_PAGE_LAUNCHER_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.HELP_AND_SUPPORT_TIP())) { return TipType.HELP_AND_SUPPORT_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.HTML_TIP())) { return TipType.HTML_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.INVENTORY_TIP())) { return TipType.INVENTORY_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.INVENTORY_XML_TIP())) {return TipType.INVENTORY_XML_TIP;}
      else if(tipType.operatorEquals(asapi.TipType.MELVATO_HELP_TIP())) {return TipType.MELVATO_HELP_TIP;}
      else if(tipType.operatorEquals(asapi.TipType.SCRIPT_TIP())) { return TipType.SCRIPT_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.TEXT_TIP())) { return TipType.TEXT_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.UNINITIALIZED())) { return TipType.UNINITIALIZED; }
      else if(tipType.operatorEquals(asapi.TipType.URL_TIP())) { return TipType.URL_TIP; }
      else if(tipType.operatorEquals(asapi.TipType.RMA_TIP())) { return TipType.RMA_TIP; }
      return TipType.RMA_TIP;
    }

    #region Interface ITip
    public string ActionName
    {
      get; private set;
    }

    public string ActionText
    {
      get; private set;
    }

    public TipType Type
    {
      get; private set;
    }
    #endregion
  }

  public class AlertObserver : EnumerationObserver
  {
    readonly ExecuteOperationCollection<string> observers = new ExecuteOperationCollection<string>(true);

    /// <summary>
    /// Set by handleEnumerationComplete. Until then, alert events are only recorded in
    /// alertsHaveChanged and no callback runs.
    /// </summary>
    bool enumerationComplete;
    /// <summary>
    /// Lets handleEnumerationComplete tell whether alerts arrived during enumeration, so those
    /// changes are delivered once enumeration finishes.
    /// </summary>
    bool alertsHaveChanged;

    public AlertObserver()
    {
      MainController.Instance.EnumerationManager.RegisterEnumerationObserver(this);
    }

    public void Add(string key, ExecuteOperationDelegate onUpdate)
    {
      observers.Add(key, onUpdate);
    }

    public void Remove(string key)
    {
      observers.Remove(key);
    }

    /// <summary>
    /// The single point that gates delivery: events that arrive before enumeration completes run no
    /// callbacks.
    /// </summary>
    void OnAlertsChanged()
    {
      if(enumerationComplete)
      {
        observers.Execute(false);
      }
    }

    public override void handleAlert(Alert alert)
    {
      // Once exit has begun, alert events are ignored entirely and no callback runs.
      if(MainController.Instance.ExitInitiated) { return; }

      alertsHaveChanged = true;
      OnAlertsChanged();
    }

    public override void handleAlertRemoved(Alert alert)
    {
      if(MainController.Instance.ExitInitiated) { return; }

      alertsHaveChanged = true;
      OnAlertsChanged();
    }

    public override void handleAlertAboutToBeRemoved(Alert alert) {}
    public override void handleDeviceAboutToBeRemoved(Device device) {}
    public override void handleDeviceEnumerationCompleted(string module, uint devicesEnumerated, double seconds) {}
    public override void handleDeviceEnumerationFailed(string module, string details, double seconds) {}
    public override void handleDeviceRemoved(Device device) {}
    /// <summary>
    /// Example: two alerts arrive mid-enumeration, and each sets alertsHaveChanged without running
    /// anything. This call then sets enumerationComplete and runs the callbacks once.
    /// </summary>
    public override void handleEnumerationComplete(bool enumerationDataAvailable)
    {
      enumerationComplete = true;

      // The completion flag is set before the exit check, so it stays true even when callbacks are
      // skipped during shutdown.
      if(MainController.Instance.ExitInitiated) { return; }

      if(alertsHaveChanged)
      {
        OnAlertsChanged();
      }
    }
    public override void handleNewDevice(Device device) {}
    public override void handleNewProperty(Device device, DeviceProperty property) {}
    public override void handlePropertyAboutToBeChanged(Device device, DeviceProperty oldProperty, DeviceProperty newProperty) {}
    public override void handlePropertyAboutToBeRemoved(Device device, DeviceProperty property) {}
    public override void handlePropertyChanged(Device device, DeviceProperty newProperty) {}
    public override void handleTestEnumerationCompleted(string module, uint testsEnumerated, double seconds) {}
    public override void handleTestEnumerationFailed(string module, string details, double seconds) {}
  }
}
