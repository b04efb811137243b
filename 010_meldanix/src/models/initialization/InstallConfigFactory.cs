using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using PelviMex;
using meldanix.interfaces;
using appupdatercommon.utilities;

namespace meldanix.models.initialization
{
    /// <summary>
    /// Creates an install config from a source of xml
    /// </summary>
    internal class InstallConfigFactory
    {
        private const string SchemaFile = @"Resources\schemas\config.xsd";

        private static readonly ILog LOG = MeldanixLog.GetLogger(typeof(InstallConfigFactory));

        /// <summary>
        /// Builds an InstallConfig from given answers file
        /// </summary>
        /// <param name="xmlFile">The answers file to use</param>
        /// <param name="provider">The IInstallConfigProvider used to retrieve the xml</param>
        /// <returns>The install config generated from the xml file, or null</returns>
        public static InstallConfig Build(string xmlFile, IInstallConfigProvider provider = null)
        {
            // Null or empty input returns null instead of throwing; callers treat null as "no
            // usable answers file".
            if (string.IsNullOrEmpty(xmlFile))
            {
                LOG.Error("No answers file was specified");
                return null;
            }

            // Default the provider to be a standard one
            if (provider == null)
            {
                // Callers, for example tests, may pass their own provider to supply the XML from
                // somewhere other than the default source.
                provider = new DefaultInstallConfigProvider();
            }

            // Only IOException is caught here; any other exception from the provider, the
            // validator or parsing goes up to the caller.
            try
            {
                // Retrieve raw xml from the config provider
                string xml = provider.GetXML(xmlFile);
                if (string.IsNullOrEmpty(xml))
                {
                    LOG.Error("Answers file content was empty from " + xmlFile);
                    return null;
                }

                // Make sure xml is valid
                SchemaValidator validator = new SchemaValidator();
                // Validation must come before GenerateInstallConfig, because the InstallConfig
                // constructors call First() and read attributes without null checks and depend on
                // the schema having guaranteed them.
                if (validator.Validate(xml, SchemaFile))
                {
                    // Generate the install config for the given xml! YAY!
                    InstallConfig answerFile = GenerateInstallConfig(xml);
                    // A credentialed task needs its encoded credentials text, and the schema alone
                    // does not ensure that text is non-empty, so an empty value makes the whole
                    // file rejected.
                    if (answerFile != null && answerFile.ScheduledTasks != null && answerFile.ScheduledTasks.Type == InstallConfigScheduledTaskType.Credentialed)
                    {
                        if (string.IsNullOrEmpty(answerFile.ScheduledTasks.EncodedProxyUri))
                        {
                            LOG.Error("A credentialed user was specified in the answers file, but no username/password was supplied");
                            return null;
                        }
                    }

                    return answerFile;
                }

                LOG.Error("XML was invalid from " + xmlFile);
                if (validator.ExceptionThrown)
                {
                    LOG.Error("Validator caught an internal exception that caused a failure");
                }

                // Every validation failure is logged so the reason a file was rejected can be
                // found in the log.
                foreach (ValidationEventArgs arg in validator.Failures)
                {
                    LOG.Error("Validation error: " + arg.Message + ", " + arg.Exception);
                }

                return null;
            }
            catch (IOException ioe)
            {
                LOG.Error("Caught exception when configuring with answers file from " + xmlFile + ": " + ioe);
                return null;
            }
        }

        /// <summary>
        /// Generates an install config object from a given string of XML
        /// </summary>
        private static InstallConfig GenerateInstallConfig(string xml)
        {
            XDocument doc = new XDocument(XElement.Parse(xml));
            // The single root element is passed on; its name is not checked here.
            return new InstallConfig(doc.Elements().First());
        }
    }
}
