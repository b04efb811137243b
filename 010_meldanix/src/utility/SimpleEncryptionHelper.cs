using System;
using System.Text;
using meldanix.utility.encryption;

namespace meldanix.utility {

    /// <summary>
    /// Encrypts strings with a registered encryptor package, as base64; null when that fails.
    /// </summary>
    public static class SimpleEncryptionHelper
    {
        public static string EncryptString(string text, EncryptorPackageType type)
        {
            try
            {
                var package = EncryptorPackage.Get(type);
                return Convert.ToBase64String(package.Encryptor.Encrypt(Encoding.UTF8.GetBytes(text), package.Key));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string DecryptString(string encrypted, EncryptorPackageType type)
        {
            try
            {
                var package = EncryptorPackage.Get(type);
                return Encoding.UTF8.GetString(package.Decryptor.Decrypt(Convert.FromBase64String(encrypted), package.Key));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
