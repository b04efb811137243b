/*
 * Builds the scan-history page by keeping one history-log handler per timeline category and
 * passing each call on to them. The constructor registers handlers for ten categories. Callers
 * then use Clear, then UpdateLogs to refresh chosen categories from the event store and date
 * range, then GetHTML to have the same categories write their sections into one
 * AllCategoriesHTMLHandler and render the page. SystemInfoXMLFile is separate: it gathers the OEM
 * serial and product model and writes them as XML into a directory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.models.sysinfo.custom;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.historyreports;
using meldanix.views.htmltemplate;

using meldanix.interfaces;
using meldanix.controllers;
using asapi;

namespace meldanix.views.pages.advancedtools
{
    public class HistoryLogsInView
    {
        /// <summary>
        /// Hidden stops the component designer from serializing this map. It is filled only in the
        /// constructor, one handler per category key, and read by indexer everywhere else.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private Dictionary<ScanReportTimeline.Category, ICategoryHistoryLogsInView> categoryLogsInView = new Dictionary<ScanReportTimeline.Category, ICategoryHistoryLogsInView>();

        public HistoryLogsInView()
        {
            categoryLogsInView[ScanReportTimeline.Category.SystemHealth] = new ScriptletHistoryLogsInView(ScriptletCategory.HealthActionItem(), 
                ScanReportTimeline.Category.SystemHealth, 
                MeldanixLocalization.GetString("Category.system.health"));

            categoryLogsInView[ScanReportTimeline.Category.SystemSecurity] = new ScriptletHistoryLogsInView(ScriptletCategory.SecurityActionItem(), 
                ScanReportTimeline.Category.SystemSecurity, 
                MeldanixLocalization.GetString("Category.system.security"));

            categoryLogsInView[ScanReportTimeline.Category.HardwareScan] = new DiagScriptHistoryLogsInView(ApplicationRunType.All(), 
                ScanReportTimeline.Category.HardwareScan, 
                MeldanixLocalization.GetString("Category.hardware.scan"), "hardwarescan");
            // This handler is built on its own line so ScriptNameToExclude can be set before it is
            // registered. It excludes the same script name the HardwareScan entry is given.
            DiagScriptHistoryLogsInView diagsHI = new DiagScriptHistoryLogsInView(ApplicationRunType.Manual(), 
                ScanReportTimeline.Category.ManualDeviceTest, 
                MeldanixLocalization.GetString("Category.manualdevice.test"));
            diagsHI.ScriptNameToExclude = "hardwarescan";
            categoryLogsInView[ScanReportTimeline.Category.ManualDeviceTest] = diagsHI;

            categoryLogsInView[ScanReportTimeline.Category.SoftwareProfile] = new ProfilerDiffHistoryLogsInView("software", ScanReportTimeline.Category.SoftwareProfile,
                MeldanixLocalization.GetString("Category.software.changes"));
            categoryLogsInView[ScanReportTimeline.Category.HardwareProfile] = new ProfilerDiffHistoryLogsInView("hardware", ScanReportTimeline.Category.HardwareProfile, 
                MeldanixLocalization.GetString("Category.hardware.changes"));

            categoryLogsInView[ScanReportTimeline.Category.RestorePoint] = new RestoreHistoryLogsInView(MeldanixLocalization.GetString("Category.restore.points"));

            categoryLogsInView[ScanReportTimeline.Category.CriticalEvents] = new CriticalEventsHistoryLogsInView(MeldanixLocalization.GetString("Category.critical.events"));

            categoryLogsInView[ScanReportTimeline.Category.Performance] = new PerformanceEventsHistoryLogsInView("performance", ScanReportTimeline.Category.Performance,
                MeldanixLocalization.GetString("Category.performance"));

            categoryLogsInView[ScanReportTimeline.Category.DiskHealth] = new DiskHealthHistoryLogsInView(ApplicationRunType.All(), ScanReportTimeline.Category.DiskHealth,
                MeldanixLocalization.GetString("Category.disk.health"), "smarttest", "smartdata");
        }

        /// <summary>
        /// Resets every registered handler, not only the ones last updated or rendered.
        /// </summary>
        public void Clear()
        {
            foreach (ICategoryHistoryLogsInView categoryLog in categoryLogsInView.Values)
            {
                categoryLog.Clear();
            }
        }

        /// <summary>
        /// Each listed category must be one of the ten registered above, because the dictionary
        /// indexer throws KeyNotFoundException for any other key. A category listed twice is
        /// updated twice.
        /// </summary>
        public void UpdateLogs(List<ScanReportTimeline.Category> categories, EventDataStore eventDataStore, asapi.DateTime startingDate, asapi.DateTime endDate, 
            ScanReportTimelineState state,Dictionary<string, int> daysConvertor)
        {
            foreach (ScanReportTimeline.Category category in categories)
            {
                categoryLogsInView[category].UpdateLogs(eventDataStore, startingDate, endDate, state, daysConvertor);
            }
        }

        /// <summary>
        /// Sections are added in list order. selectedDiv is written only when a handler returns a
        /// non-null id. With several non-null returns the last one wins, and with none the caller's
        /// value stays.
        /// </summary>
        public string GetHTML(List<ScanReportTimeline.Category> categories, ScanReportTimeline.Category selectedCategory, int dayZeroBased, 
            Size dimensions, ref string selectedDiv)
        {
            AllCategoriesHTMLHandler allCategoriesHTMLHandler = new AllCategoriesHTMLHandler(AllCategoriesHTMLHandler.PageTemplate.ScanReportHistory);
            foreach (ScanReportTimeline.Category category in categories)
            {
                string selected = categoryLogsInView[category].AddDataToHtmlHandler(allCategoriesHTMLHandler, dayZeroBased, category == selectedCategory);
                if (selected != null)
                {
                    selectedDiv = selected;
                }
            }

            // Page-wide template values: the size as plain integer strings (for example "800" and
            // "600"), the right-to-left flag and the localized word for items.
            Context context = new Context();

            context["width"] = String.Format("{0}", dimensions.Width);
            context["height"] = String.Format("{0}", dimensions.Height);
            context["isRTL"] = new ContextBoolean(MeldanixLocalization.IsRTLLanguage);
            context["items"] = MeldanixLocalization.GetString("Scriptletlog.handler.items");
            return allCategoriesHTMLHandler.HTML(context);
        }
    }

    public class SystemInfoXMLFile
    {
        #region Private Members
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SystemInfoXMLFile));
        
        /// <summary>
        /// Field initializers run before the constructor body, so the empty checks there see these
        /// looked-up values. As public fields, both are written by XmlSerializer.
        /// </summary>
        public String SerialNumber = UtilSysinfoProperty.GetProperty(DeviceCapability.OEMInfo(), "OEMSerial");
        public String ModelNumber = GetSystemProperty.Property("t1_product");
        #endregion

        #region Constructor
        /// <summary>
        /// A null or empty value is replaced by a random number from 0 to 99998, since Random.Next
        /// excludes its upper bound.
        /// </summary>
        public SystemInfoXMLFile()
        {
            Random rGenerator = new Random();
            if (String.IsNullOrEmpty(SerialNumber))
            {
                SerialNumber = rGenerator.Next(0, 99999).ToString();
            }
            if (String.IsNullOrEmpty(ModelNumber))
            {
                ModelNumber = rGenerator.Next(0, 99999).ToString();
            }    
        }
        #endregion

        #region Public Methods

        #region CreateXMLFile
        /// <summary>
        /// Creates a system information xml file in path passed
        /// </summary>
        /// <param name="dirPath">the directory path where the file is to be placed</param>
        public String CreateXMLFile(String dirPath)
        {
            // The name is joined with a backslash, so dirPath is expected without a trailing
            // separator. FileMode.Create overwrites an existing file.
            String localPath = dirPath + @"\systeminfo.xml";
            try
            {
                XmlSerializer s = new XmlSerializer(typeof(SystemInfoXMLFile));
                using (Stream stream = new FileStream(localPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    s.Serialize(stream, this);
                }
            }
            catch (Exception e)
            {
                // On any failure the exception is logged and its message shown in a message box.
                // The path is returned either way.
                LOG.Info("Swallowed exception: " + e);
                MainController.Instance.ViewController.ShowMessageBox(e.Message);
            }

            return localPath;
        }
        #endregion
        #endregion
    }
}
