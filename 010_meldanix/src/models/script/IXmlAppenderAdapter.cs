/*
 * Adapter that accepts a sysinfo filter file and an option to include internal properties, then
 * returns its content as an XML string.
 */
using meldanix.models.sysinfo.custom;
using asapi;
using log4net;
using log4net.Appender;

namespace meldanix.models.script {
    public interface IXmlAppenderAdapter {
        void SetSysinfoFilter(string sysinfoFilterFile);
        void IncludeInternalProperties();
        string GetContentXml();
    }
}
