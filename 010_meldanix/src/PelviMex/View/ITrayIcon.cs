namespace PelviMex.View
{
    using System;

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
