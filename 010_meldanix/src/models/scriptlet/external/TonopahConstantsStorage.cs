namespace meldanix.models.scriptlet.external
{
    /// <summary>
    /// The Tonopah folders and signing keys, as TonopahConstants gives them.
    /// </summary>
    public interface TonopahConstantsInterface
    {
        string ProfileDirectory { get; }
        string AjaxCacheDirectory { get; }
        string RSAPublicKey { get; }
        string PreviousRSAPublicKey { get; }
    }

    /// <summary>
    /// Holds the TonopahConstants instance, set when it is initialized.
    /// </summary>
    public static class TonopahConstantsStorage
    {
        private static TonopahConstantsInterface interface_;

        public static TonopahConstantsInterface Get
        {
            get { return interface_; }
        }

        public static void Set(TonopahConstantsInterface i)
        {
            interface_ = i;
        }
    }
}
