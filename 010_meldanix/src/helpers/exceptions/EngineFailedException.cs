/*
 * Exception that keeps its message in its own field and logs it as an error when constructed;
 * ToString and GetMessage both return that field.
 */
using System;

namespace meldanix.helpers.exceptions
{
    [Serializable]
    class EngineFailedException : ApplicationException
    {
        readonly string errorMsg;

        // Constructor
        public EngineFailedException(string msg)
        {
            errorMsg = msg;
            // Runs at construction, so even an instance that is never thrown gets logged.
            LOG.Error("Engine Failed Exception. Message: " + errorMsg);
        }

        // Convert to string
        public override string ToString()
        {
            return errorMsg;
        }


        public string GetMessage()
        {
            return errorMsg;
        }

        private static readonly interfaces.MeldanixLog LOG = interfaces.MeldanixLog.GetLogger(typeof(EngineFailedException));
    }
}
