namespace PelviMex.Actions
{
    /// <summary>
    /// A smart proxy: the real URL behind a proxy:// address.
    /// </summary>
    public interface IUrlProxy
    {
        string Url { get; }
    }
}
