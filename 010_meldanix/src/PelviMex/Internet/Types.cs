namespace PelviMex.Internet
{
    /// <summary>
    /// What the user allows the program to download. The default value is full access, which
    /// counts as opted in; the callers name full access and refusal under several names, each the
    /// same value.
    /// </summary>
    public enum InternetAccessDownloadLevel
    {
        PelviMexContent,
        All = PelviMexContent,
        AllDownloadContent = PelviMexContent,
        AllOn = PelviMexContent,
        AllowAll = PelviMexContent,
        Always = PelviMexContent,
        Full = PelviMexContent,
        AllowAnyDownloadsAndShowWebpagesDirectly = PelviMexContent,
        None,
        Off = None,
        NotOptedIn
    }

    /// <summary>
    /// What the user allows the program to upload. The default value is full access, which counts
    /// as opted in.
    /// </summary>
    public enum InternetAccessUploadLevel
    {
        All,
        All_WarningLogOnly,
        Debug,
        AllowMandatory,
        MergedAllowMandatory,
        None,
        Off,
        NotAvailable,
        NotOptedIn
    }

    /// <summary>
    /// Who changed the internet access: the user, or the program for a resource of its own.
    /// </summary>
    public enum AccessChangeSource
    {
        UserNormal,
        PrivateResource
    }
}
