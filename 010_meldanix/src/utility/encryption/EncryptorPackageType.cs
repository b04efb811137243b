/*
 * Names the encryptor package variants by AES key size and by key source.
 */
using System.Security;

namespace meldanix.utility.encryption {

    public enum EncryptorPackageType
    {
        Aes128WithStaticKey,
        Aes256WithStaticKey,
        Aes256WithPasswordKey,
        Aes256WithAkamaiKey
    }
}
