namespace PelviMex.SystemInformation.OperatingSystem
{
    using System.Collections.Generic;

    /// <summary>
    /// Links of the Start menu.
    /// </summary>
    public interface IStartMenu
    {
        bool HasAnyMatchForRegex(string regex);
        bool HasAnyMatch(IStartMenuLinkDefinition link);
        IEnumerable<IStartMenuLinkDefinition> GetExistingLinks(IEnumerable<IStartMenuLinkDefinition> links);
    }
}
