/*
 * Checks a payload XML string against the tm.xsd schema under the application's startup folder and
 * flags it as invalid when it fails. Each call clears the shared errors list. Schema violations
 * then reach it through ValidationEventHandler, and any exception adds its message too. If the
 * list ends up non-empty, the payload is logged, the reference is set to "invalid", and in QA mode
 * a dialog lists the errors; otherwise the reference is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using meldanix.interfaces;
using tonopahclient;
using meldanix.utility;
using PelviMex;
using log4net;

namespace meldanix.tonopah.tracking
{
    internal class UploadManagerAssistant : IUploadAssistant
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(UploadManagerAssistant));

        private readonly bool isQaMode;
        private readonly List<string> errors = new List<string>();

        public UploadManagerAssistant(bool isQaMode)
        {
            this.isQaMode = isQaMode;
        }

        public override void setPayloadValidation(string xml, MeldanixStringReference validation)
        {
            // Cleared first so messages from an earlier payload cannot mark this one invalid.
            errors.Clear();
            try
            {
                using (var fs = new FileStream(Application.StartupPath + @"\Resources\schemas\tm.xsd", FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (XmlTextReader myreader = new XmlTextReader(fs))
                    {
                        XmlDocument appXml = new XmlDocument();
                        // With no resolver, external resources named in the payload are not
                        // fetched while it loads.
                        appXml.XmlResolver = null;
                        appXml.LoadXml(xml);
                        appXml.Schemas.Add(null, myreader);
                        // Violations go to the handler instead of being thrown, so all of them are
                        // collected.
                        appXml.Validate(ValidationEventHandler);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error($@"Xsd Validation failed: {e}");
                // A missing schema file or malformed payload lands here and still counts as a
                // failure.
                errors.Add(e.Message);
            }
          

            if (errors.Count > 0)
            {
                Log.Debug("Payload XML:" + Environment.NewLine + xml);
                validation.setString("invalid");
                string errorString = "";
                // The dialog is shown only in QA mode, and not when the "service" command-line
                // option is present.
                if (isQaMode && !PelviMex.Core.Instance.Configuration.HasCommandLineOption("service"))
                {
                    errors.ForEach(s => errorString += s + "\n");
                    MessageBox.Show(errorString, "Tracking Xml Validation Failed");
                }
            }
        }

        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            var exceptionString = e.Exception == null ? "" : " - " + e.Exception;
            Log.Error("Xsd Validation failed: " + e.Message + exceptionString);
            errors.Add(e.Message);
        }
    }
}
