using System;
using System.Windows.Forms;
using System.Drawing;

namespace meldanix.views.custom.controls {
    /// <summary>
    /// Abstraction over the HTML document of a browser control, so code can work without the
    /// WinForms HtmlDocument type.
    /// </summary>
    public interface IHtmlDocument {

        bool HasBody { get; }
        string Html { get; }
        Rectangle BodyScrollRectangle { get; }

        /// <summary>
        /// Inner text of the document, stripping out any tags or properties.  ONLY the viable text.
        /// </summary>
        string BodyInnerText { get; }

        event HtmlElementEventHandler Click;

        /// <summary>
        /// Opens a new document for writing; replaceInHistory decides whether it replaces the
        /// current history entry.
        /// </summary>
        void OpenNew(bool replaceInHistory);
        void Write(String text);
        /// <summary>
        /// Calls a script function in the page by name with the given arguments.
        /// </summary>
        void InvokeScript(string scriptName, object[] args);
        void Focus();
    }
}
