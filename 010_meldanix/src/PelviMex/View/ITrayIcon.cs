using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelviMex.View
{
    /// <summary>
    /// The program's tray icon.
    /// </summary>
    public interface ITrayIcon
    {
        event EventHandler Clicked;
        void Show();
        void Show(string title, string message, int timeout);
        void Hide();
    }
}
