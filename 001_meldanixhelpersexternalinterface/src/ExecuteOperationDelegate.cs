namespace PelviMex
{
    /// <summary>
    /// An operation with no arguments, queued or invoked on the UI thread and passed as a callback.
    /// </summary>
    public delegate void ExecuteOperationDelegate();
}

namespace meldanix.helpers.externalinterfaces
{
    /// <summary>
    /// An operation that receives one argument from the event that runs it.
    /// </summary>
    public delegate void ExecuteOperationWithArg(object arg);
}
