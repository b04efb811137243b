/*
 * Delegate that takes any number of untyped arguments, for asynchronous invocation.
 */
using meldanix.utility;

namespace meldanix.views
{
    public delegate void AsyncInvokeDelegate(params object[] args);
}
