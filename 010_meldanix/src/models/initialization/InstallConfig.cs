using System;
using System.Linq;
using System.Xml.Linq;
using appupdatercommon.utilities;
using PelviMex;

namespace meldanix.models.initialization
{
    /// <summary>
    /// Class representing different config options we can use to determine the initial one-to-many scanning behavior
    /// </summary>
    internal class InstallConfig : IXmlProvider
    {
        /// <summary>
        /// The optin settings
        /// </summary>
        public InstallConfigUserOptin UserOptIn { get; private set; }

        /// <summary>
        /// The proxy settings
        /// </summary>
        public InstallConfigProxy Proxy { get; private set; }

        /// <summary>
        /// The scheduled tasks settings
        /// </summary>
        public InstallConfigScheduledTasks ScheduledTasks { get; private set; }

        /// <summary>
        /// The scheduled scan settings
        /// </summary>
        public InstallConfigScheduledScan ScheduledScan { get; private set; }

        /// <summary>
        /// Construct an install config from given settings
        /// </summary>
        public InstallConfig(
            InstallConfigUserOptin userOptIn,
            InstallConfigProxy proxy,
            InstallConfigScheduledTasks scheduledTasks,
            InstallConfigScheduledScan scheduledScan)
        {
            UserOptIn = userOptIn;
            Proxy = proxy;
            ScheduledTasks = scheduledTasks;
            ScheduledScan = scheduledScan;
        }

        /// <summary>
        /// Constructs an install config from XML, which is assumed to be valid, as it was already run through a schema
        /// validator before arriving here to the constructor
        /// </summary>
        public InstallConfig(XElement root)
        {
            // First() throws if the element is missing; each element is taken to be present
            // because the XML passed the schema first.
            XElement element = root.Elements("user_optin").First();
            UserOptIn = new InstallConfigUserOptin(element);

            element = root.Elements("proxy").First();
            Proxy = new InstallConfigProxy(element);

            element = root.Elements("scheduled_tasks").First();
            ScheduledTasks = new InstallConfigScheduledTasks(element);

            element = root.Elements("scheduled_scan").First();
            ScheduledScan = new InstallConfigScheduledScan(element);
        }

        /// <summary>
        /// Constructs an xml elemenet from the nested objects
        /// </summary>
        public XElement ToXml(string elementName)
        {
            // The child element names must match the ones the XElement constructor reads, so the
            // output can be parsed again.
            return new XElement(
                    elementName,
                    UserOptIn.ToXml("user_optin"),
                    Proxy.ToXml("proxy"),
                    ScheduledTasks.ToXml("scheduled_tasks"),
                    ScheduledScan.ToXml("scheduled_scan")
            );
        }
    }

    /// <summary>
    /// Class representing the user_optin element in an answers file
    /// </summary>
    internal class InstallConfigUserOptin : IXmlProvider
    {
        /// <summary>
        /// The type of optin
        /// </summary>
        public InstallConfigUserOptinType Type { get; private set; }

        /// <summary>
        /// True if opted in
        /// </summary>
        public bool OptedIn { get; private set; }

        /// <summary>
        /// Generate a user optin object from given settings
        /// </summary>
        public InstallConfigUserOptin(InstallConfigUserOptinType type, bool optedIn)
        {
            Type = type;
            OptedIn = optedIn;
        }

        /// <summary>
        /// Constructs a user optin object from XML, which is assumed to be valid, as the raw XML given to this constructor
        /// was already validated by an XML schema validator
        /// </summary>
        public InstallConfigUserOptin(XElement element)
        {
            string type = element.Attribute("type").Value;
            string value = element.Attribute("value").Value;

            // Only "uploads" is recognised, and the match ignores case; any other value leaves
            // Type at its enum default.
            switch (type.ToLowerInvariant())
            {
                case "uploads":
                    Type = InstallConfigUserOptinType.Uploads;
                    break;
            }

            // The match ignores case; any other value leaves OptedIn false.
            switch (value.ToLowerInvariant())
            {
                case "true":
                    OptedIn = true;
                    break;
                case "false":
                    OptedIn = false;
                    break;
            }
        }

        /// <summary>
        /// Constructs an xml element from the object
        /// </summary>
        public XElement ToXml(string elementName)
        {
            InstallConfigUserOptinType type = Type;
            switch (type)
            {
                // Hardcode uploads type as not all configurations need to set this
                case InstallConfigUserOptinType.Uploads:
                    // The element is always named "user_optin", whatever elementName is passed.
                    return new XElement(
                        "user_optin",
                        new XAttribute("type", "uploads"),
                        new XAttribute("value", OptedIn.ToString().ToLowerInvariant())
                    );
            }

            // For a type other than Uploads null is returned, which XElement leaves out when it is
            // used as content.
            return null;
        }
    }

    /// <summary>
    /// Class representing the proxy element in an answers file
    /// </summary>
    internal class InstallConfigProxy : IXmlProvider
    {
        /// <summary>
        /// The type of proxy. If manual, an encoded uri is required
        /// </summary>
        public InstallConfigProxyType Type { get; private set; }

        /// <summary>
        /// Encoded string with proxy uri and maybe username/password
        /// </summary>
        public string EncodedProxyUri { get; private set; }

        /// <summary>
        /// Construct an install config ready for manual proxy configuration
        /// </summary>
        public InstallConfigProxy(InstallConfigProxyType type, string encodedProxyUri = null)
        {
            Type = type;
            // The URI is only kept for Manual, so a URI given with any other type is thrown away.
            if (type == InstallConfigProxyType.Manual)
            {
                EncodedProxyUri = encodedProxyUri;
            }
        }

        /// <summary>
        /// Construct an proxy object from XML, which is assumed to be valid, as it has been run through an XML schema validator
        /// </summary>
        public InstallConfigProxy(XElement element)
        {
            string type = element.Attribute("type").Value;
            switch (type.ToLowerInvariant())
            {
                case "default":
                    Type = InstallConfigProxyType.Default;
                    break;
                case "direct":
                    Type = InstallConfigProxyType.Direct;
                    break;
                case "manual":
                    Type = InstallConfigProxyType.Manual;
                    // element.Value joins all of the element's text, which is the encoded proxy
                    // string.
                    EncodedProxyUri = element.Value;
                    break;
            }
        }

        /// <summary>
        /// Convert the element and attributes into an xml element
        /// </summary>
        public XElement ToXml(string elementName)
        {
            switch (Type)
            {
                case InstallConfigProxyType.Default:
                    return new XElement("proxy", new XAttribute("type", "default"));
                case InstallConfigProxyType.Direct:
                    return new XElement("proxy", new XAttribute("type", "direct"));
                case InstallConfigProxyType.Manual:
                    // For Manual EncodedProxyUri is expected to be set; the XText constructor does
                    // not accept null.
                    return new XElement("proxy", new XAttribute("type", "manual"), new XText(EncodedProxyUri));
            }

            return null;
        }
    }

    /// <summary>
    /// Class representing the scheduled_task element in an answers file
    /// </summary>
    internal class InstallConfigScheduledTasks : IXmlProvider
    {
        /// <summary>
        /// The type of scheduled task
        /// </summary>
        public InstallConfigScheduledTaskType Type { get; private set; }

        /// <summary>
        /// Encoded string with credentialed user name, domain and password
        /// </summary>
        public string EncodedProxyUri { get; private set; }

        /// <summary>
        /// Generate a scheduled tasks object from given settings
        /// </summary>
        public InstallConfigScheduledTasks(InstallConfigScheduledTaskType type, string encodedProxyUri = null)
        {
            Type = type;
            // Credentials are kept only for Credentialed and dropped for every other type.
            if (type == InstallConfigScheduledTaskType.Credentialed)
            {
                EncodedProxyUri = encodedProxyUri;
            }
        }

        /// <summary>
        /// Construct a scheduled tasks object from XML, which is assumed to be valid, as it has been run through an XML schema validator
        /// </summary>
        public InstallConfigScheduledTasks(XElement element)
        {
            string type = element.Attribute("type").Value;

            switch (type.ToLowerInvariant())
            {
                case "system":
                    Type = InstallConfigScheduledTaskType.System;
                    break;
                case "installer":
                    Type = InstallConfigScheduledTaskType.Installer;
                    break;
                case "credentialed":
                    Type = InstallConfigScheduledTaskType.Credentialed;
                    // The element's text holds the encoded user name, domain and password, and
                    // Build rejects the file when it is empty.
                    EncodedProxyUri = element.Value;
                    break;
            }
        }

        /// <summary>
        /// Convert the element and attributes into an xml element
        /// </summary>
        public XElement ToXml(string elementName)
        {
            switch (Type)
            {
                case InstallConfigScheduledTaskType.Installer:
                    return new XElement(elementName, new XAttribute("type", "installer"));
                case InstallConfigScheduledTaskType.System:
                    // "SYSTEM" is written in upper case; it still reads back because the XElement
                    // constructor lower-cases the type before matching.
                    return new XElement(elementName, new XAttribute("type", "SYSTEM"));
                case InstallConfigScheduledTaskType.Credentialed:
                    // For Credentialed the XText constructor needs EncodedProxyUri to be non-null.
                    return new XElement(elementName, new XAttribute("type", "credentialed"), new XText(EncodedProxyUri));
            }

            return null;
        }
    }

    /// <summary>
    /// Class representing the monthly_scan / quarterly_scan elements in an answers file
    /// </summary>
    internal class InstallConfigPeriodScan : IXmlProvider
    {
        /// <summary>
        /// The day of the period when scan should be enabled
        /// </summary>
        public int Day { get; private set; }

        /// <summary>
        /// Hour of the day when the scan should occur
        /// </summary>
        public int HourOfDay { get; private set; }

        /// <summary>
        /// Generate an object representing a periodic scan from given settings
        /// </summary>
        public InstallConfigPeriodScan(int day, int hourOfDay)
        {
            Day = day;
            HourOfDay = hourOfDay;
        }

        /// <summary>
        /// Generate periodic scan object from xml, which is assumed to be valid as it has been run through an XML schema
        /// validator
        /// </summary>
        public InstallConfigPeriodScan(XElement element)
        {
            string dayAttr = element.Attribute("day").Value;
            int day;
            // If the text is not an integer, Day stays 0 without any error being raised.
            if (int.TryParse(dayAttr, out day))
            {
                Day = day;
            }

            string hourOfDayAttr = element.Attribute("hour_of_day").Value;
            int hourOfDay;
            // If the text is not an integer, HourOfDay stays 0 without any error being raised.
            if (int.TryParse(hourOfDayAttr, out hourOfDay))
            {
                HourOfDay = hourOfDay;
            }
        }

        /// <summary>
        /// Converts the contained elements and attributes into a proper xml element
        /// </summary>
        public XElement ToXml(string elementName)
        {
            return new XElement(elementName, new XAttribute("day", Day), new XAttribute("hour_of_day", HourOfDay));
        }
    }
}
