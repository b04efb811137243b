namespace PelviMex.Actions
{
    /// <summary>
    /// The process exit codes the program ends with. The success spellings share the value 0.
    /// </summary>
    public enum MeldanixExitCode
    {
        EXIT_SUCCESS = 0,
        SUCCESS = EXIT_SUCCESS,
        Success = EXIT_SUCCESS,
        Shutdown = EXIT_SUCCESS,
        MELDANIX_NO_ERROR_CODE = EXIT_SUCCESS,
        EXIT_FAILURE = 1,
        TEST_FAILURE = 2,
        OdeRebootRequired = 3,
        ERR_MISSING_CACHE_FILE = 4,
        GENERAL_XML_DOWNLOAD = 5,
        LINKPANEL_TOOL_LAUNCH_FAIL = 6,
        MOD_SCRIPT_EVAL_MODULE = 8,
        MOD_SCRIPT_EVAL_STAGE = 10
    }
}
