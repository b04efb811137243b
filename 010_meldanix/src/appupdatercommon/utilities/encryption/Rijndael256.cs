using System.Security.Cryptography;

namespace appupdatercommon.utilities.encryption
{
    /// <summary>
    /// AES (Rijndael, 128-bit blocks) with a 256-bit key, CBC mode and PKCS7 padding.
    /// </summary>
    public class Rijndael256 : IEncryptor, IDecryptor
    {
        public byte[] Encrypt(byte[] data, IEncryptionKeyProvider key)
        {
            using (var aes = Create(key))
            using (var transform = aes.CreateEncryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public byte[] Decrypt(byte[] data, IEncryptionKeyProvider key)
        {
            using (var aes = Create(key))
            using (var transform = aes.CreateDecryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static Aes Create(IEncryptionKeyProvider key)
        {
            var aes = Aes.Create();
            aes.KeySize = 256;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key.Key;
            aes.IV = key.IV;
            return aes;
        }
    }
}
