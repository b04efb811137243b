/*
 * Callbacks for a color fade: one reports each intermediate color, the other signals that the fade
 * has finished.
 */
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.utilities
{
    public delegate void ColorFadeProgressEvent(object sender, Color value);
    public delegate void ColorFadeFinishedEvent(object sender);
}
