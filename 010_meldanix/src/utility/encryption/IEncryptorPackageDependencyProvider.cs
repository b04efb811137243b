/*
 * Supplies the known encryptor packages as a list.
 */
using System.Collections.Generic;

namespace meldanix.utility.encryption {

    internal interface IEncryptorPackageDependencyProvider {
        List<EncryptorPackage> GetKnownEncryptors();
    }
}
