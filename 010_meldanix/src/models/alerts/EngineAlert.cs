/*
 * Adapts an engine asapi Alert and its Tip list to IAlert, passing the title straight through.
 * Show follows the ALERTS_SHOW_ENGINEALERT setting at each read, and Viewed always reads false and
 * ignores writes. Only the engine's CRITICAL type yields CRITICAL_ALERT; every other type becomes
 * SYSTEM_ALERT.
 */
using System.Collections.Generic;

using asapi;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.models.alerts
{
  public class EngineAlert : IAlert
  {
    readonly Alert alert;
    readonly List<Tip> tips;

    #region Public Properties
    public Alert Alert
    {
      get
      {
        return alert;
      }
    }

    public List<Tip> Tips
    {
      get
      {
        return tips;
      }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Stores the given list reference rather than a copy, so Tips reflects later changes made to
    /// that list.
    /// </summary>
    public EngineAlert(Alert alert, List<Tip> tips)
    {
      this.alert = alert;
      this.tips = tips;
    }
    #endregion

    #region Interface IAlert
    public string Title
    {
      get
      {
        return alert.title();
      }
    }

    public bool Show
    {
      get
      {
        return AppSetting.ALERTS_SHOW_ENGINEALERT.BoolValue;
      }
    }

    public bool Viewed
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    public AlertCategory AlertCategory
    {
      get
      {
        if (alert.type().operatorEquals(AlertType.CRITICAL()))
        {
          return AlertCategory.CRITICAL_ALERT;
        }

        return AlertCategory.SYSTEM_ALERT;
      }
    }
    #endregion
  }
}
