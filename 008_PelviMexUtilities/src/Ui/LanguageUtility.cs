namespace PelviMex.Utilities.Ui
{
    public static class LanguageUtility
    {
        /// <summary>
        /// The language the application runs in for the user, that of the engine's locale.
        /// </summary>
        public static string GetActiveUserLanguage()
        {
            return asapi.asapicsharp.locale().language();
        }
    }
}
