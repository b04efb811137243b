/*
 * Supplies a script's XML appender adapter and adds it to or removes it from the engine; Build
 * takes an optional element filter file, which is null when omitted.
 */
using meldanix.models.sysinfo.custom;
using meldanix.tonopah;
using meldanix.utility;
using asapi;
using log4net.Appender;
using log4net;

namespace meldanix.models.script {
    internal interface IScriptAppenderDependencyProvider {
        IXmlAppenderAdapter Build(string elementFilterFile = null);
        void AddAppenderToEngine(IXmlAppenderAdapter appenderAdapter);
        void RemoveAppenderFromEngine(IXmlAppenderAdapter appenderAdapter);
    }
}
