using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.windows.messagebox;
using PelviMex.View;
using PelviMex.View;

namespace meldanix.views.custom.utilities
{
    /// <summary>
    /// The program's own message box with the calls of System.Windows.Forms.MessageBox: the
    /// buttons and icon pick the box's option and look, and the button pressed comes back as a
    /// DialogResult.
    /// </summary>
    public static class MeldanixMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, MeldanixLocalization.GetString("title"));
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (MessageBoxForm box = new MessageBoxForm(caption, text, ToLook(icon), ToOption(buttons), MELDANIXMessageBoxType.CONFIRM))
            {
                box.ShowDialog();
                return ToDialogResult(box.ReturnValue);
            }
        }

        private static MELDANIXMessageBoxOption ToOption(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return MELDANIXMessageBoxOption.OK_CANCEL;
                case MessageBoxButtons.YesNo:
                    return MELDANIXMessageBoxOption.YES_NO;
                case MessageBoxButtons.YesNoCancel:
                    return MELDANIXMessageBoxOption.YES_NO_CANCEL;
                case MessageBoxButtons.RetryCancel:
                    return MELDANIXMessageBoxOption.RETRY_CANCEL;
                default:
                    return MELDANIXMessageBoxOption.OK;
            }
        }

        private static MELDANIXMessageBoxLook ToLook(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return MELDANIXMessageBoxLook.ERROR;
                case MessageBoxIcon.Warning:
                    return MELDANIXMessageBoxLook.WARNING;
                case MessageBoxIcon.Question:
                    return MELDANIXMessageBoxLook.QUESTION;
                case MessageBoxIcon.Information:
                    return MELDANIXMessageBoxLook.INFO;
                default:
                    return MELDANIXMessageBoxLook.PLAIN;
            }
        }

        private static DialogResult ToDialogResult(MELDANIXMessageBoxReturn value)
        {
            switch (value)
            {
                case MELDANIXMessageBoxReturn.OK:
                    return DialogResult.OK;
                case MELDANIXMessageBoxReturn.YES:
                    return DialogResult.Yes;
                case MELDANIXMessageBoxReturn.NO:
                    return DialogResult.No;
                case MELDANIXMessageBoxReturn.RETRY:
                    return DialogResult.Retry;
                case MELDANIXMessageBoxReturn.CANCEL:
                case MELDANIXMessageBoxReturn.CLOSE:
                    return DialogResult.Cancel;
                default:
                    return DialogResult.None;
            }
        }
    }
}
