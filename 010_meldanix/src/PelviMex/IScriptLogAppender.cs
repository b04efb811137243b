using meldanix.models.script;

namespace PelviMex
{
    /// <summary>
    /// The XML appenders the engine writes script logs and system information into.
    /// </summary>
    public enum ScriptLogAppender
    {
        AppropriateScriptLog,
        FilteredScriptLog,
        FilteredScriptLogPreserveCDATA,
        FilteredSysinfo,
        FilteredSysinfoPreserveCDATA,
        UnfilteredSysinfo,
        UnfilteredScriptLog,
        FactorySnapshotSysinfo,
        ALERTS,
        UNFILTERED_XML,
        FILTERED_XML
    }

    /// <summary>
    /// Keeps the script log and system information appenders.
    /// </summary>
    public interface IScriptLogAppender
    {
        IXmlAppenderAdapter FilteredSysinfoAppender { get; }
        IXmlAppenderAdapter UnfilteredSysinfoAppender { get; }
        IXmlAppenderAdapter UnfilteredScriptLogAppender { get; }
        IXmlAppenderAdapter FactorySnapshotSysinfoAppender { get; }
        IXmlAppenderAdapter GlobalScriptRunXmlAppender { get; }
        IXmlAppenderAdapter GlobalSysInfoXmlAppender { get; }
        void InitializeAppender(ScriptLogAppender appenderInstance, string elementFilter);
        void InitializeAppender(ScriptLogAppender appenderInstance, string elementFilter, string sysInfoFilter, bool includeInternalProperties);
        void InitializeAppender(ScriptLogAppender appenderInstance, string elementFilter, string sysInfoFilter);
        string GetContent(ScriptLogAppender appenderInstance);
        void ClearAppender(IXmlAppenderAdapter appender);
    }
}
