/*
 * Abstracts the main window behind members named and typed like those of a Windows Forms Form,
 * with AsForm returning the Form itself for code that needs it directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using meldanix.views.custom.controls;

namespace meldanix.views.windows.main {
    public interface IMainWindow {

        Control Layout { get; set; }
        Form AsForm();

        /// <summary>
        /// Because this is nullable, implementers must handle a null value as well as an actual
        /// Size.
        /// </summary>
        Nullable<Size> FixedSize { get; set; }

        /// <summary>
        ///  Implement to also include BeginInvoke() method for WPF.
        /// </summary>
        bool InvokeRequired { get; }
        /// <summary>
        /// Has the same shape as Control.Invoke; callers on other threads should check
        /// InvokeRequired before calling it.
        /// </summary>
        object Invoke(Delegate method, params Object[] args);

        // UserControl properties
        System.Windows.Forms.Cursor Cursor { get; set; }

        IntPtr Handle { get; }
        Point Location { get; set; }
        Size Size { get; set; }

        int Width { get; set; }
        int Height { get; set; }
        String Text { get; set; }
        Image BackgroundImage { get; set; }
        ImageLayout BackgroundImageLayout { get; set; }
        FormWindowState WindowState { get; set; }

        Padding Margin { get; set; }

        event System.EventHandler Load;

        Size MinimumSize { get; set; }
        Rectangle Bounds { get; set; }
        FormStartPosition StartPosition { get; set; }
    }
}
