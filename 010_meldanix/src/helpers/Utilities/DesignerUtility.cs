using System.ComponentModel;
using System.Windows.Forms;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Tells whether a control runs inside the forms designer rather than in the program.
    /// </summary>
    public static class DesignerUtility
    {
        /// <summary>
        /// True when the control or one of its parents is sited in design mode, or the designer
        /// is creating it (DesignMode alone is false in the constructor and for nested controls).
        /// </summary>
        public static bool IsDesignerHosted(Control control)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return true;
            }
            for (Control c = control; c != null; c = c.Parent)
            {
                if (c.Site != null && c.Site.DesignMode)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
