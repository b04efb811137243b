namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Exit codes of the process that the program's own exit codes (MeldanixExitCode) do not hold.
    /// </summary>
    internal enum ProcessExitCode
    {
        /// <summary>
        /// The program does not run in the operating system's safe mode.
        /// </summary>
        Abort_SafeMode = 7
    }
}
