/*
 * Walks a control tree, setting DialogStyle on each supporting control that opts in. Unsupported
 * controls are always descended into; a supporting control can block descent through
 * ApplyDialogStyleToChildren.
 */
using System.Windows.Forms;

namespace meldanix.views.custom.utilities.DialogStyle
{
    public class DialogStyleUtility
    {
        public static void SetDialogStyleRec(Control c, bool value)
        {
            var custom = c as IDialogStyleSupported;
            if (custom != null && custom.ApplyDialogStyle)
            {
                custom.DialogStyle = value;
            }
            if (custom == null || custom.ApplyDialogStyleToChildren)
            {
                foreach (Control cc in c.Controls)
                {
                    SetDialogStyleRec(cc, value);
                }
            }
        }
    }
}
