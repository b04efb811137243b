/*
 * The minimum a device page control must expose: a name and a dock style.
 */
namespace meldanix.views.pages.device
{
    public interface IDevicePageControl
    {
        string Name { get; }
        System.Windows.Forms.DockStyle Dock { get; set; }
    }
}
