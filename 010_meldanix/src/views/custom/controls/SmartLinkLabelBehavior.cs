using System.Windows.Forms;

namespace meldanix.views.custom.controls {
    /// <summary>
    /// Specifies the underline behavior of the SmartLinkLabel
    /// </summary>
    public enum SmartLinkLabelBehavior { AlwaysUnderline = 0, HoverUnderline = 1, NeverUnderline = 2 };
}
