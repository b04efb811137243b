using System.Windows.Forms;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Moves the focus to a control the first time it is asked, and never again.
    /// </summary>
    public class UtilOneTimeFocus
    {
        private bool focusSet;

        public void SetFocusOnce(Control control)
        {
            if (!focusSet)
            {
                focusSet = control.Focus();
            }
        }
    }
}
