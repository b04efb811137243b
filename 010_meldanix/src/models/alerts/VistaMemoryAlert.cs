/*
 * Presents a memory diagnostic event as an IAlert whose title comes from the localized string
 * "Memory.Diag.Event". It is shown only while the event is younger than the
 * ALERTS_TIMEOUT_VISTA_MEMORY setting, in seconds, and the current operating system's major
 * version is Windows Vista. It never reports as viewed and always counts as a system alert.
 */
using System;

using asapi;
using DateTime = System.DateTime;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.models.alerts
{
  public class VistaMemoryAlert : IAlert
  {
    readonly MemoryDiagnosticEvent memoryDiagnosticEvent;

    public MemoryDiagnosticEvent MemoryDiagnosticEvent
    {
      get { return memoryDiagnosticEvent; }
    }

    public VistaMemoryAlert() { }

    public VistaMemoryAlert(MemoryDiagnosticEvent memoryDiagnosticEvent)
    {
      this.memoryDiagnosticEvent = memoryDiagnosticEvent;
    }

    #region Interface IAlert
    public string Title
    {
      get
      {
        return MeldanixLocalization.GetString("Memory.Diag.Event");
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

    // Not needed for Vista memory alert
    public Alert Alert
    {
      get
      {
        return null;
      }
    }

    // Not needed for Vista memory alert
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
      DateTime memoryDiagnosticEventTime = getDateTimeFromEventDateTime(memoryDiagnosticEvent.dateTime());
      // Example: with a timeout of 3600 and an event at 10:00, the cutoff at 11:30 is 10:30. That
      // is later than 10:00, so the event is expired and Show is false.
      return now.AddSeconds(-AppSetting.ALERTS_TIMEOUT_VISTA_MEMORY.IntValue) > memoryDiagnosticEventTime;
    }

    private static DateTime getDateTimeFromEventDateTime(EventDateTime edt)
    {
      // Builds a DateTime of unspecified kind from the event's fields and compares it against
      // local DateTime.Now. Field values out of range make the DateTime constructor throw
      // ArgumentOutOfRangeException.
      return new DateTime((int)edt.year(), (int)edt.month(), (int)edt.day(), (int)edt.hour(), (int)edt.minute(), (int)edt.second());
    }
  }
}
