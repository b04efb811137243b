/*
 * Presents a disk (SMART) diagnostic event as an IAlert whose title comes from the localized
 * string "Disk.Diag.Event". Show is true only when both conditions hold: the event is no older
 * than ALERTS_TIMEOUT_VISTA_SMART seconds, and the current operating system's major version is
 * Windows Vista. Viewed is fixed at false, and the category is always SYSTEM_ALERT.
 */
using System;

using asapi;
using DateTime = System.DateTime;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.models.alerts
{
  public class VistaSMARTAlert : IAlert
  {
    readonly DiskDiagnosticEvent diskDiagnosticEvent;

    public DiskDiagnosticEvent DiskDiagnosticEvent
    {
      get { return diskDiagnosticEvent; }
    }

    public VistaSMARTAlert() { }

    public VistaSMARTAlert(DiskDiagnosticEvent diskDiagnosticEvent)
    {
      this.diskDiagnosticEvent = diskDiagnosticEvent;
    }

    #region Interface IAlert
    public string Title
    {
      get
      {
        return MeldanixLocalization.GetString("Disk.Diag.Event");
      }
    }

    public bool Show
    {
      get
      {
        return !TimeStampExpired() && OperatingSystem.getCurrentOperatingSystem().getMajor().operatorEquals(OperatingSystemMajorVersion.WIN_VISTA());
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
        return AlertCategory.SYSTEM_ALERT;
      }
    }
    #endregion

    // Not needed for Vista SMART alert
    public Alert Alert
    {
      get
      {
        return null;
      }
    }

    // Not needed for Vista SMART alert
    public System.Collections.Generic.List<Tip> Tips
    {
      get
      {
        return new System.Collections.Generic.List<Tip>();
      }
    }

    private bool TimeStampExpired()
    {
      DateTime now = DateTime.Now;
      DateTime diskDiagnosticEventTime = getDateTimeFromEventDateTime(diskDiagnosticEvent.dateTime());
      // Example: with a timeout of 600 and an event stamped 09:00, the cutoff at 09:05 is 08:55.
      // That is not later than 09:00, so the event has not expired.
      return now.AddSeconds(-AppSetting.ALERTS_TIMEOUT_VISTA_SMART.IntValue) > diskDiagnosticEventTime;
    }

    private static DateTime getDateTimeFromEventDateTime(EventDateTime edt)
    {
      // Converts the engine's event time field by field into a DateTime. Values outside the valid
      // ranges make the DateTime constructor throw ArgumentOutOfRangeException.
      return new DateTime((int)edt.year(), (int)edt.month(), (int)edt.day(), (int)edt.hour(), (int)edt.minute(), (int)edt.second());
    }
  }
}
