using System.Linq;
using System.Xml.Linq;

namespace meldanix.models.initialization
{
    /// <summary>
    /// Class representing the scheduled_scan element in an answers file: whether the scan is
    /// disabled, how often it runs, and the day and hour of a monthly or quarterly scan
    /// </summary>
    internal class InstallConfigScheduledScan : IXmlProvider
    {
        public bool Disabled { get; private set; }

        public InstallConfigScheduledScanType Type { get; private set; }

        /// <summary>
        /// The monthly_scan or quarterly_scan element, if given
        /// </summary>
        public InstallConfigPeriodScan PeriodScan { get; private set; }

        public InstallConfigScheduledScan(bool disabled, InstallConfigScheduledScanType type, InstallConfigPeriodScan periodScan = null)
        {
            Disabled = disabled;
            Type = type;
            PeriodScan = periodScan;
        }

        /// <summary>
        /// Constructs the scheduled scan from XML, which is assumed to be valid, as it was already run through a schema
        /// validator
        /// </summary>
        public InstallConfigScheduledScan(XElement element)
        {
            XAttribute disabled = element.Attribute("disabled");
            Disabled = disabled != null && disabled.Value.ToLowerInvariant() == "true";

            switch (element.Attribute("type").Value.ToLowerInvariant())
            {
                case "weekly":
                    Type = InstallConfigScheduledScanType.Weekly;
                    break;
                case "monthly":
                    Type = InstallConfigScheduledScanType.Monthly;
                    break;
                case "randommonthly":
                    Type = InstallConfigScheduledScanType.RandomMonthly;
                    break;
                case "quarterly":
                    Type = InstallConfigScheduledScanType.Quarterly;
                    break;
            }

            XElement period = element.Elements("monthly_scan").Concat(element.Elements("quarterly_scan")).FirstOrDefault();
            if (period != null)
            {
                PeriodScan = new InstallConfigPeriodScan(period);
            }
        }

        public XElement ToXml(string elementName)
        {
            return new XElement(elementName,
                new XAttribute("type", Type.ToString().ToLowerInvariant()),
                new XAttribute("disabled", Disabled.ToString().ToLowerInvariant()),
                PeriodScan == null ? null : PeriodScan.ToXml(Type == InstallConfigScheduledScanType.Quarterly ? "quarterly_scan" : "monthly_scan"));
        }
    }

    /// <summary>
    /// Reads answers files from disk
    /// </summary>
    internal class DefaultInstallConfigProvider : IInstallConfigProvider
    {
        public string GetXML(string file)
        {
            return System.IO.File.ReadAllText(file);
        }
    }
}
