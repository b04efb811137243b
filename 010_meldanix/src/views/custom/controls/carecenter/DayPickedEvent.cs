/*
 * Event handler signature for a day picked on the scan report timeline.
 */
namespace meldanix.views.custom.controls.carecenter
{
    public delegate void DayPickedEvent(object source, ScanReportTimelineEventArgs args);
}
