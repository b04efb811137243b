namespace PelviMex
{
    /// <summary>
    /// The program's version strings.
    /// </summary>
    public interface IVersionInformation
    {
        string GetBuildIdRevision(string separator);
        string GetBuildIdRevision();
        string GetFullVersion();
        string GetFullVersionString();
        string GetMajorMinorVersion();
        string GetMajorVersion();
        string GetBuildId();
    }
}
