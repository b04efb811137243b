using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace meldanix.helpers.Utilities
{
    /// <summary>
    /// Reads the application update summary (an Application_Update document) and finds the update
    /// offered to a version of the program.
    /// </summary>
    public class ApplicationUpdateManager
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ApplicationUpdateManager));
        private Application_Update update;

        public bool LoadDataFromString(string xml)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    update = (Application_Update)new XmlSerializer(typeof(Application_Update)).Deserialize(reader);
                }
                return true;
            }
            catch (Exception e)
            {
                LOG.Error("The update summary could not be read: " + e);
                update = null;
                return false;
            }
        }

        /// <summary>
        /// The update for the given version, or null when the summary offers none.
        /// </summary>
        public Application_Data Find(string currentVersion)
        {
            if (update == null)
            {
                return null;
            }
            foreach (Application_Data application in update.Applications)
            {
                if (application.cur_version == currentVersion)
                {
                    return application;
                }
            }
            return null;
        }
    }
}
