namespace PelviMex.Internet
{
    /// <summary>
    /// The outcome of turning a (proxy) URL into an executable one.
    /// </summary>
    public enum UrlResult
    {
        Success,
        Url_OK = Success,
        NetworkError,
        NoContent,
        OtherError,
        UnableToReachHost,
        NotExecutable
    }
}
