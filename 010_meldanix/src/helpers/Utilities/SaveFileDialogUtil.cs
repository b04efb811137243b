using System.Windows.Forms;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Asks the user where to save a file.
    /// </summary>
    public static class SaveFileDialogUtil
    {
        /// <summary>
        /// Shows a save dialog proposing the base file name; returns the chosen path, or null when
        /// the user cancels.
        /// </summary>
        public static string ShowDialog(string baseFileName, string defaultExtension, string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = baseFileName;
                dialog.DefaultExt = defaultExtension;
                dialog.AddExtension = true;
                dialog.Filter = filter;
                dialog.OverwritePrompt = true;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
