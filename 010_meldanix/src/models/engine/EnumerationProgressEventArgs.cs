/*
 * Carries a single progress message string as event data for handlers that report progress.
 */
using System;

namespace meldanix.models.engine
{
    public class EnumerationProgressEventArgs : EventArgs
    {
        public string ProgressMessage;

        public EnumerationProgressEventArgs(string progressMessage)
        {
            ProgressMessage = progressMessage;
        }
    }
}
