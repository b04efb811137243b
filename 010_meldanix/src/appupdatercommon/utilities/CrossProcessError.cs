namespace appupdatercommon.utilities
{
    /// <summary>
    /// The error answers the program gives another process (a simple request, a command line):
    /// "ERROR n Name", followed by the details.
    /// </summary>
    public static class CrossProcessError
    {
        public enum ErrorType
        {
            UnexpectedException = 1,
            InvalidParameter,
            InvalidParameterValue,
            ComponentMissing,
            ExceptionRunningProcess,
            DatastoreKeyValueNotFound,
            ConfigSettingIsLockedDown,
            SimpleConfigSettingCanNotContainEmptyKeyOrValue,
            SimpleConfigSettingNotWhiteListed,
            SimpleGetRequestNotWhiteListed,
            SupportAssistAgentNotInstalled,
            HelpRegistrationFilenameDoesNotExist,
            HelpRegistrationFilenameAlreadyRegistered,
            HelpRegistrationInvalidStructureFile,
            HelpRegistrationMissingLocalizationFiles,
            HelpRegistrationInvalidHtmlFiles,
            HelpRegistrationNoTitleHtmlFiles,
            HelpRegistrationInvalidTags,
            HelpUnregistrationFilenameNotRegistered,
            UnexpectedHelpStatus
        }

        public static string GetErrorString(ErrorType type, params string[] details)
        {
            string error = "ERROR " + (int)type + " " + type;
            return details.Length == 0 ? error : error + ": " + string.Join(", ", details);
        }
    }
}
