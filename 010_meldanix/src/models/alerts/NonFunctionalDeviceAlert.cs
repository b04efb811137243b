using System.Collections.Generic;
using asapi;
using meldanix.interfaces;

namespace meldanix.models.alerts
{
  /// <summary>
  /// Alert for a device the engine found not working (disabled, misconfigured...).
  /// </summary>
  public class NonFunctionalDeviceAlert : IAlert
  {
    readonly Device device;

    public NonFunctionalDeviceAlert(Device device)
    {
      this.device = device;
    }

    public Device Device
    {
      get { return device; }
    }

    #region Interface IAlert
    public string Title
    {
      get { return device.name(); }
    }

    public bool Show
    {
      get { return true; }
    }

    public bool Viewed
    {
      get { return false; }
      set { }
    }

    public AlertCategory AlertCategory
    {
      get { return AlertCategory.SYSTEM_ALERT; }
    }

    public Alert Alert
    {
      get { return null; }
    }

    public List<Tip> Tips
    {
      get { return new List<Tip>(); }
    }
    #endregion
  }
}
