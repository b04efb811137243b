using System;
using System.Xml;
using System.Xml.Linq;
using PelviMex.Internet;

namespace meldanix.tonopah.tracking
{
    /// <summary>
    /// An exception the program met, recorded for upload.
    /// </summary>
    internal class ExceptionTrack
    {
        private readonly string type;
        private readonly string subtype;
        private readonly Exception exception;

        public ExceptionTrack(string type, string subtype, Exception exception)
        {
            this.type = type;
            this.subtype = subtype;
            this.exception = exception;
        }

        public XElement ToXml(string name)
        {
            return new XElement(name,
                new XAttribute("type", type),
                new XAttribute("subtype", subtype ?? ""),
                new XAttribute("exception", exception.GetType().FullName),
                new XAttribute("message", exception.Message ?? ""),
                new XCData(exception.ToString()));
        }
    }

    /// <summary>
    /// How the program was started: by what, in which language, for which alert or add-on.
    /// </summary>
    internal class AppStartTrack
    {
        private readonly string launcher;
        private readonly string language;
        private readonly string alert;
        private readonly string addon;
        private readonly string arguments;

        public AppStartTrack(string launcher, string language, string alert, string addon, string arguments)
        {
            this.launcher = launcher;
            this.language = language;
            this.alert = alert;
            this.addon = addon;
            this.arguments = arguments;
        }

        public XElement ToXml(string name)
        {
            XElement e = new XElement(name, new XAttribute("launcher", launcher ?? ""), new XAttribute("language", language ?? ""));
            if (!string.IsNullOrEmpty(alert))
            {
                e.Add(new XAttribute("alert", alert));
            }
            if (!string.IsNullOrEmpty(addon))
            {
                e.Add(new XAttribute("addon", addon));
            }
            if (!string.IsNullOrEmpty(arguments))
            {
                e.Add(new XAttribute("arguments", arguments));
            }
            return e;
        }
    }

    /// <summary>
    /// What the user chose when the monthly scan asked.
    /// </summary>
    internal class MonthlyScanTrack
    {
        private readonly string value;

        public MonthlyScanTrack(string value)
        {
            this.value = value;
        }

        public XElement ToXml(string name)
        {
            return new XElement(name, new XAttribute("value", value ?? ""));
        }
    }

    /// <summary>
    /// The user's settings as last recorded, to tell which of them changed.
    /// </summary>
    internal class TrackingUserSettingData
    {
        public bool TrackUsageData { get; set; }
        public bool DownloadMarketingContent { get; set; }
        public InternetAccessUploadLevel UploadData { get; set; }
        public bool DownloadSupportContent { get; set; }
        public InternetAccessDownloadLevel DownloadContent { get; set; }
        public bool ToolbarEnabled { get; set; }
        public bool MonthlyScanEnabled { get; set; }
    }

    /// <summary>
    /// Self dispatch records: handed to the DataRedistributor and written as they come.
    /// </summary>
    public class SelfDispatchMetadata
    {
        public static void WriteElementDetails(XmlTextWriter writer, SelfDispatchMetadata data)
        {
        }
    }

    public class SelfDispatchTriggerData
    {
        public static void WriteElementDetails(XmlTextWriter writer, SelfDispatchTriggerData data)
        {
        }
    }

    public class SelfDispatchRequestData
    {
        public static void WriteElementDetails(XmlTextWriter writer, SelfDispatchRequestData data)
        {
        }
    }
}
