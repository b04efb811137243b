/*
 * Maps keyboard input to application actions. One handler serves KeyEventArgs events: Ctrl+Shift+S
 * copies system information to the clipboard and F1 opens help. The other filters raw key-down
 * messages so that Ctrl+Tab and Ctrl+Shift+Tab step through link panel tabs, forward or backward.
 */
using System.Windows.Forms;

using meldanix.controllers.actions.utility;

namespace meldanix.controllers.keyboard
{
    public class KeyboardActionDispatcher
    {
        /// <summary>
        /// The Ctrl+Shift+S test runs first; F1 matches whatever modifiers are held.
        /// </summary>
        public static void HandleKeys(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Shift && e.KeyCode == Keys.S) // Copy triage sys info to clipboard
            {
                e.Handled = true;
                MainController.Instance.ActionManager.Execute(new CopySysinfoToClipboard());
            }
            else if (e.KeyCode == Keys.F1)
            {
                e.Handled = true;
                MainController.Instance.ActionManager.Execute(new ShowHelpWindow());
            }
        }

        /// <summary>
        /// Returns true only when the message was consumed. The modifier test is an exact match, so
        /// Tab with extra modifiers such as Alt is not handled here.
        /// </summary>
        public static bool HandleMessages(ref Message m)
        {
            if (m.Msg == 0x0100) // WM_KEYDOWN
            {
                if (Control.ModifierKeys == (Keys.Shift | Keys.Control) && (int)m.WParam == 9) // VK_TAB
                {
                    MainController.Instance.KeyboardIterateLinkPanelTabs(-1); // Reverse iterate through panes/tabs
                    return true;
                }
                else if (Control.ModifierKeys == Keys.Control && (int)m.WParam == 9) // VK_TAB
                {
                    MainController.Instance.KeyboardIterateLinkPanelTabs(1); // Iterate through panes/tabs
                    return true;
                }
            }

            return false;
        }
    }
}
