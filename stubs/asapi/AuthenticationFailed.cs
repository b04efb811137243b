// Stand-in for the native engine's exception for a failed licence authentication (not this
// program's code); asapicsharp.checkAuthentication always throws it.
using System;

namespace meldanix
{
    public class AuthenticationFailed : Exception
    {
        public AuthenticationFailed(string message) : base(message) {}
    }
}
