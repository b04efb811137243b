using System;

namespace appupdatercommon.utilities
{
    /// <summary>
    /// Arguments that do not fit the switch specifications.
    /// </summary>
    public class CommandLineException : Exception
    {
        public CommandLineException(string message)
            : base(message)
        {
        }
    }
}
