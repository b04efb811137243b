namespace PelviMex.Utilities.Ui
{
    public static class LanguageUtility
    {
        /// <summary>
        /// The language the application runs in for the user, as configured by the locale.
        /// </summary>
        public static string GetActiveUserLanguage()
        {
            return Core.Instance.Configuration.Language;
        }
    }
}
