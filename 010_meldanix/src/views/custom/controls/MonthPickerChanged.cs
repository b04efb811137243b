/*
 * Event handler signature raised when a month picker's selection changes.
 */
namespace meldanix.views.custom.controls
{
    public delegate void MonthPickerChanged(object source, MonthPickerEventArgs args);

}
