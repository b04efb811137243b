using System.Collections.Generic;
using appupdatercommon.utilities.encryption;

namespace meldanix.utility.encryption {

    /// <summary>
    /// A cipher and its key, registered under a package type.
    /// </summary>
    public class EncryptorPackage
    {
        private static readonly Dictionary<EncryptorPackageType, EncryptorPackage> Packages = new Dictionary<EncryptorPackageType, EncryptorPackage>();

        public EncryptorPackageType Type { get; private set; }
        public IEncryptor Encryptor { get; private set; }
        public IDecryptor Decryptor { get; private set; }
        public IEncryptionKeyProvider Key { get; private set; }

        /// <summary>
        /// Registers (or replaces) the package of the type.
        /// </summary>
        public static void AddEncryptor(EncryptorPackageType type, IEncryptor encryptor, IDecryptor decryptor, IEncryptionKeyProvider key)
        {
            lock (Packages)
            {
                Packages[type] = new EncryptorPackage { Type = type, Encryptor = encryptor, Decryptor = decryptor, Key = key };
            }
        }

        /// <summary>
        /// The package registered under the type, or null.
        /// </summary>
        public static EncryptorPackage Get(EncryptorPackageType type)
        {
            lock (Packages)
            {
                EncryptorPackage package;
                return Packages.TryGetValue(type, out package) ? package : null;
            }
        }
    }
}
