namespace PelviMex.Internet
{
    /// <summary>
    /// What the user allows the program to download. The default value is full access, which
    /// counts as opted in.
    /// </summary>
    public enum InternetAccessDownloadLevel
    {
        All,
        AllDownloadContent,
        AllOn,
        AllowAll,
        Always,
        Full,
        AllowAnyDownloadsAndShowWebpagesDirectly,
        PelviMexContent,
        None,
        Off,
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
