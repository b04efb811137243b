using System.Text;

namespace PelviMex.Utilities.Ui
{
    public static class NameUtility
    {
        /// <summary>
        /// The text as a name for controls and keys: each character that is no letter, digit or
        /// underscore becomes an underscore. Null gives an empty name.
        /// </summary>
        public static string GetValidName(string text)
        {
            var name = new StringBuilder();
            foreach (var c in text ?? "")
            {
                name.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }
            return name.ToString();
        }
    }
}
