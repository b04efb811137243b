using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.Utilities.Tracking;

namespace meldanix.models.sysinfo.custom {
    /// <summary>
    /// Builds and extends the XML the program writes for the support side: sysinfo with warranty
    /// data, the warranty file, the add-on list, and the software diagnostics and fix sessions of a
    /// test run.
    /// </summary>
    public static class NotificationXMLGenerator {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(NotificationXMLGenerator));

        /// <summary>
        /// The warranty end date cached for this machine, or null when none is known.
        /// </summary>
        public static string GetWarrantyEndDate() {
            string endDate = WarrantyUtil.EndDate;
            return string.IsNullOrEmpty(endDate) ? null : endDate;
        }

        /// <summary>
        /// The warranty element written to the warranty file; null when there is no warranty data.
        /// </summary>
        public static XElement FormatWarrantyXmlForKoala(string warrantyContent) {
            if (string.IsNullOrEmpty(warrantyContent)) {
                return null;
            }
            return new XElement("warranty", new XAttribute("end_date", XmlUtility.RemoveInvalidCharacters(warrantyContent)));
        }

        /// <summary>
        /// The sysinfo XML with the warranty element added to its root; the text unchanged when it
        /// is no XML.
        /// </summary>
        public static string AddWarrantyInfo(string sysinfoXml, string warrantyContent) {
            return AddToRoot(PerformLocalClientValidation(sysinfoXml), FormatWarrantyXmlForKoala(warrantyContent));
        }

        /// <summary>
        /// The sysinfo XML without the characters XML does not allow, as this client sends it.
        /// </summary>
        public static string PerformLocalClientValidation(string sysinfoXml) {
            return XmlUtility.RemoveInvalidCharacters(sysinfoXml);
        }

        /// <summary>
        /// The notifications of this machine, as XML: the health and security checks (add-ons) with
        /// their status, and the engine's alerts; application crash alerts only with
        /// -getappcrashdata. Read once the devices are listed and the checks loaded.
        /// </summary>
        public static string GetAddonXML(string directory) {
            var root = new XElement("addons", new XAttribute("directory", directory ?? ""));
            foreach (var category in new[] { scriptlet.Category.HealthActionItem, scriptlet.Category.SecurityActionItem }) {
                foreach (var check in scriptlet.loader.ScriptletLoader.Instance.GetLoadedCategory(category)) {
                    root.Add(new XElement("addon", new XAttribute("name", check.Name ?? ""), new XAttribute("category", category.Name),
                        new XAttribute("status", check.Scriptlet.Status.ToString())));
                }
            }
            bool crashData = meldanix.controllers.MainController.Instance.CommandLineManager.HasGivenOption("getappcrashdata");
            foreach (asapi.Alert alert in asapi.asapicsharp.alerts()) {
                if (crashData || !alert.type().operatorEquals(asapi.AlertType.APPLICATION_CRASH())) {
                    root.Add(new XElement("alert", new XAttribute("key", XmlUtility.RemoveInvalidCharacters(alert.key())),
                        new XAttribute("type", alert.type().stringValue()), new XAttribute("title", XmlUtility.RemoveInvalidCharacters(alert.title())),
                        new XAttribute("message", XmlUtility.RemoveInvalidCharacters(alert.message())), new XAttribute("device", alert.device() == null ? "" : XmlUtility.RemoveInvalidCharacters(alert.device().name()))));
                }
            }
            return new XDocument(root).ToString();
        }

        /// <summary>
        /// The test run XML with the software diagnostics and the issues they found.
        /// </summary>
        public static string AddSWDiagXML(string xml, List<ISoftwareDiag> swDiags) {
            var diags = new XElement("softwarediags",
                swDiags.Select(d => new XElement("softwarediag", new XAttribute("name", d.Name ?? ""),
                    d.Result == null ? null : d.Result.GetIssues().Select(i => new XElement("issue", new XAttribute("name", i.Name ?? ""))))));
            return AddToRoot(xml, diags);
        }

        /// <summary>
        /// The test run XML with the fixes of a fix session and the issues each fix was for.
        /// </summary>
        public static string AddFixSessionXML(string xml, IEnumerable<ISoftwareDiagResult> results) {
            var session = new XElement("fixsession",
                results.Select(r => new XElement("result", new XAttribute("session", r.SessionUUID ?? ""),
                    r.GetIssues().Select(i => new XElement("issue", new XAttribute("name", i.Name ?? ""),
                        i.GetFixes().Select(f => new XElement("fix", new XAttribute("id", f.Id ?? ""), new XAttribute("key", f.Key ?? ""),
                            new XAttribute("status", f.Status.ToString()))))))));
            return AddToRoot(xml, session);
        }

        private static string AddToRoot(string xml, XElement element) {
            if (element == null || string.IsNullOrEmpty(xml)) {
                return xml;
            }
            try {
                XDocument doc = XDocument.Parse(xml);
                doc.Root.Add(element);
                return (doc.Declaration != null ? doc.Declaration + Environment.NewLine : "") + doc.ToString();
            } catch (System.Xml.XmlException e) {
                LOG.Error("Cannot add " + element.Name + " to XML that does not parse: " + e.Message);
                return xml;
            }
        }
    }
}
