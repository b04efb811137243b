using System.Windows.Forms;

namespace meldanix.views.custom.controls
{
    /// <summary>
    /// The progress bar of the app's screens.
    /// </summary>
    public class SmartProgressBar : ProgressBar
    {
    }
}
