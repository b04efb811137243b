/*
 * Exposes a settable PrettyEnabled flag on a control.
 */
namespace meldanix.views.custom.controls {

    public interface IPrettyEnable
    {
        bool PrettyEnabled { get; set; }
    }
}
