using System;
using System.Security.Cryptography;
using System.Text;

namespace appupdatercommon.utilities
{
    /// <summary>
    /// Encrypts content for the current user (Windows data protection) and encodes it as base64.
    /// </summary>
    public static class ContentEncryptionUtility
    {
        public static string EncryptEncode(string content)
        {
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(content ?? ""), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string DecodeDecrypt(string encoded)
        {
            var data = ProtectedData.Unprotect(Convert.FromBase64String(encoded), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
