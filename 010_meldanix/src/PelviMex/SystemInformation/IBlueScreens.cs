namespace PelviMex.SystemInformation
{
    using System.Collections.Generic;

    /// <summary>
    /// The cached blue screens.
    /// </summary>
    public interface IBlueScreens
    {
        IEnumerable<IBsod> CachedBSODs();
        ITask CreateTaskFromParameters( string type, string key, string label, string content);
        string GetBsodId(IBsod bsod);
        void Update();
    }
}
