namespace appupdatercommon.utilities.encryption
{
    /// <summary>
    /// The key and initialization vector a cipher uses.
    /// </summary>
    public interface IEncryptionKeyProvider
    {
        byte[] Key { get; }

        byte[] IV { get; }
    }

    public interface IEncryptor
    {
        byte[] Encrypt(byte[] data, IEncryptionKeyProvider key);
    }

    public interface IDecryptor
    {
        byte[] Decrypt(byte[] data, IEncryptionKeyProvider key);
    }
}
