namespace meldanix.models.alerts
{
  /// <summary>
  /// The bootable CD alert kind; the renderer shows its panel for it (the panel needs no alert data).
  /// </summary>
  public class BootableCDAlert
  {
  }
}
