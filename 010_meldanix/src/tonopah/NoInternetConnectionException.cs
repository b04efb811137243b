using System;

namespace meldanix.tonopah
{
    /// <summary>
    /// A download from the cloud service failed because the service could not be reached.
    /// </summary>
    public class NoInternetConnectionException : Exception
    {
        public NoInternetConnectionException(string message)
            : base(message)
        {
        }
    }
}
