/*
 * Parses a "username:password" string into two percent-decoded parts, and logs instead of throwing
 * when the format is wrong.
 */
namespace meldanix.models.taskscheduler
{
    using System;
    using meldanix.interfaces;

    class UsernamePassword
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(UsernamePassword));

        public string Username { get; private set; }

        public string Password { get; private set; }

        public UsernamePassword(string credentials)
        {
            // Only the first two parts are kept, so "a:b:c" yields password "b", and with no colon
            // both properties stay null. A colon inside a part must be percent-encoded:
            // "us%3Aer:p%40ss" decodes to "us:er" and "p@ss".
            string[] userAndPass = credentials.Split(new[] { ':' });
            if (userAndPass.Length < 2)
            {
                Log.Error("Credentials were not in username:password format!");
                return;
            }

            if (string.IsNullOrEmpty(userAndPass[0]))
            {
                Log.Warn("Username was empty!");
            }

            Username = Uri.UnescapeDataString(userAndPass[0]);
            Password = Uri.UnescapeDataString(userAndPass[1]);
        }
    }
}
