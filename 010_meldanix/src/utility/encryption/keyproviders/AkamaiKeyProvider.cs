using System;
using System.Security.Cryptography;
using System.Text;
using appupdatercommon.utilities.encryption;

namespace meldanix.utility.encryption.keyproviders {

    /// <summary>
    /// The key the program's processes on this machine share to pass settings (proxy, credentials)
    /// to each other: derived from the machine name.
    /// </summary>
    public class AkamaiKeyProvider : IEncryptionKeyProvider
    {
        public byte[] Key { get; private set; }
        public byte[] IV { get; private set; }

        public static AkamaiKeyProvider Create(int keySize)
        {
            var salt = Encoding.UTF8.GetBytes(typeof(AkamaiKeyProvider).FullName);
            using (var derive = new Rfc2898DeriveBytes(Environment.MachineName, salt, 1000))
            {
                return new AkamaiKeyProvider { Key = derive.GetBytes(keySize / 8), IV = derive.GetBytes(16) };
            }
        }
    }
}
