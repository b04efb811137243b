using meldanix.views.custom.controls;

namespace meldanix.views.windows.dialogs {

    /// <summary>
    /// Progress dialog that can be shown, hidden and closed.
    /// </summary>
    internal interface IProgressDialog {
        /// <summary>
        /// Sets and retrieves the Text property of the dialog.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Sets and retrieves the Text property of the label.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Hides the dialog without closing it.
        /// </summary>
        bool Hidden { get; set; }

        void ShowDialog();
        void CloseDialog();
    }
}
