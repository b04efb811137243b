using System.Drawing;
using System.Windows.Forms;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Gives controls the system colours while Windows runs a high-contrast scheme.
    /// </summary>
    public class HighContrastManager
    {
        public static bool IsHighContrast
        {
            get { return SystemInformation.HighContrast; }
        }

        public void DisplayColorScheme(Control control)
        {
            if (IsHighContrast)
            {
                control.ForeColor = SystemColors.ControlText;
                control.BackColor = SystemColors.Control;
            }
        }
    }
}
