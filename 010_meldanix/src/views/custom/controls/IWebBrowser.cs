/*
 * Abstracts a browser control behind members that match the Windows Forms WebBrowser and Control
 * members of the same names. Callers can therefore host, size, focus, navigate and script the
 * browser without depending on a concrete WebBrowser type.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace meldanix.views.custom.controls {
    public interface IWebBrowser : IWebBrowserCore {

        bool AllowNavigation { get; set; }

        bool IsWebBrowserContextMenuEnabled { get; set; }
        bool ScrollBarsEnabled { get; set; }
        bool WebBrowserShortcutsEnabled { get; set; }
        bool ScriptErrorsSuppressed { get; set; }
        bool IsDisposed { get; }
        int TabIndex { get; set; }
        bool TabStop { get; set; }
        string Name { get; set; }
        bool Focused { get; }
        bool CanFocus { get; }
        DockStyle Dock { get; set; }
        AnchorStyles Anchor { get; set; }
        bool AutoSize { get; set; }
        Point Location { get; set; }
        Size Size { get; set; }
        Size MinimumSize { get; set; }
        Size ClientSize { get; set; }
        Padding Margin { get; set; }
        string DocumentText { get; set; }
        /// <summary>
        /// Returns the IHtmlDocument wrapper rather than an HtmlDocument, so document access also
        /// stays behind an interface.
        /// </summary>
        IHtmlDocument Document { get; }
        object ObjectForScripting { get; set; }
        object Tag { get; set; }

        event PreviewKeyDownEventHandler PreviewKeyDown;
        event System.EventHandler GotFocus;
        event System.EventHandler SizeChanged;
        event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
        event WebBrowserNavigatingEventHandler Navigating;
        event WebBrowserNavigatedEventHandler Navigated;
        event WebBrowserProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Exposes the underlying Control so the browser can be added to a form's control tree.
        /// </summary>
        Control GetControl();
        Bitmap GetBitmap();
        void Focus();
        void ShowPrintDialog();
        Point PointToScreen(Point p);
        void EnsureInitializedForNavigation();
        /// <summary>
        /// Has the same shape as Control.BeginInvoke, so callers can queue a delegate and its
        /// arguments onto the control's thread.
        /// </summary>
        void BeginInvoke(Delegate method, params object[] args);
    }
}
