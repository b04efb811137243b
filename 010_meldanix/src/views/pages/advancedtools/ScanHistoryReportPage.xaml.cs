/*
 * Shows a page of scan and test history for a 30-day window in a hosted web browser. The
 * constructor builds the controls and looks up the timeline's categories for the chosen entry
 * point in a static table that is built once. It bounds the month picker by the first and last
 * recorded application run and loads the logs for the current window through SetMonthState. A
 * short one-shot timer then picks today once layout has run. Picking a day asks HistoryLogsInView
 * for HTML, which is written to a temp file and loaded in the browser. Changing the month or the
 * show-all checkbox reloads the window, and Dispose deletes the temp file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PelviMex.Utilities;
using PelviMex.Utilities.IO;
using meldanix.controllers;
using meldanix.models.datetime;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.htmltemplate;
using meldanix.views.pages.historyreports;
using meldanix.views.windows;
using meldanix.views.windows.dialogs;

namespace meldanix.views.pages.advancedtools
{
    public class ScanHistoryReportPage : UserControl
    {
        #region Data Members
        private static readonly meldanix.interfaces.MeldanixLog LOG = 
            meldanix.interfaces.MeldanixLog.GetLogger(typeof(ScanHistoryReportPage));

        /// <summary>
        /// Static, so every page shares one store; it supplies the first and last run times and is
        /// the log source handed to UpdateLogs.
        /// </summary>
        private static asapi.EventDataStore eventDataStore = new asapi.EventDataStore();
        /// <summary>
        /// Replaced on every SetMonthState call; the same object goes to the timeline and to
        /// UpdateLogs, so both work on the same month's results.
        /// </summary>
        private ScanReportTimelineState state;

        /// <summary>
        /// Built lazily on first construction and then kept for the process, so the settings read
        /// at that moment fix the category lists for every later page.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private static Dictionary<EntryPoint, List<ScanReportTimeline.Category>> s_categoriesForEntryPoints = 
            null;

        /// <summary>
        /// Selects which category list the timeline starts with; All is also the list the show-all
        /// checkbox switches to.
        /// </summary>
        public enum EntryPoint
        {
            TestHistory,
            PerformanceAndConfiguration,
            All
        }
        private EntryPoint entryPoint;
        private IWebBrowser webBrowser1;
        /// <summary>
        /// Holds the logs loaded for the current window; SetMonthState clears and refills it, and
        /// the day-picked handler asks it for HTML.
        /// </summary>
        private HistoryLogsInView historyLogsInView = new HistoryLogsInView();
        /// <summary>
        /// One fixed path in the startup folder: each day pick overwrites it and Dispose deletes
        /// it.
        /// </summary>
        private string url = Path.Combine(Application.StartupPath, "temp.html");

        private System.ComponentModel.IContainer components;
        private MonthPicker monthPicker;
        private ScanReportTimeline scanReportTimeline;
        private DoubleBufferedPanel doubleBufferedPanel1;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
        private DoubleBufferedFlowLayoutPanel doubleBufferedFlowLayoutPanel1;
        private SmartCheckBox showAllCheckBox;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartButton uploadButton;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the page for the given entry point.
        /// </summary>
        public ScanHistoryReportPage(EntryPoint entryPoint)
        {
            // Any exception in setup is logged and swallowed, so a page can come up only partly
            // initialized.
            try
            {
                InitializeComponent();

                //
                //Adding Web Browser.
                //

                webBrowser1 = WebBrowserAdapaterFactory.CreateInstance();

                // These values match the host panel's 844x389 size, so the browser already has a
                // usable Size before layout, which GetHTML and the width/height context read.
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Location = new System.Drawing.Point(0, 0);
                webBrowser1.Margin = new Padding(0);
                webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
                webBrowser1.Name = "webBrowser1";
                webBrowser1.Size = new System.Drawing.Size(844, 389);
                webBrowser1.TabIndex = 6;       
    
                // The adapter's hosted control, obtained via GetControl, is what the panel holds.
                this.doubleBufferedPanel1.Controls.Add(webBrowser1.GetControl());

                // Must run before the dictionary lookup below, which would otherwise index a null
                // table.
                InitializeStaticEntryPointCategories();

                uploadButton.Text = MeldanixLocalization.GetString("callcenter.upload");
                // The upload button stays hidden unless the upload setting is on.
                uploadButton.Visible = AppSetting.SHOW_CUSTOMER_INTEGRATION_UPLOAD.BoolValue;        

                this.entryPoint = entryPoint;
                webBrowser1.GotFocus += new EventHandler(webBrowser1_GotFocus);
                // Set before SetMonthState because UpdateLogs reads the timeline's Categories.
                this.scanReportTimeline.Categories = s_categoriesForEntryPoints[entryPoint];

                // A zero first-run timestamp means no run is recorded, so both bounds fall back to
                // now and the picker is held to the current month.
                if (eventDataStore.firstApplicationRun().getUnixTimeStamp() == 0)
                {
                    this.monthPicker.LowerBoundMonth = DateTime.Now;
                    this.monthPicker.UpperBoundMonth = DateTime.Now;
                }
                else
                {
                    this.monthPicker.LowerBoundMonth = DateTimeUtility.ToSystemDateTime(eventDataStore.firstApplicationRun());
                    this.monthPicker.UpperBoundMonth = DateTimeUtility.ToSystemDateTime(eventDataStore.lastApplicationRun());
                }

                this.monthPicker.CurrentMonth = DateTime.Now;
                this.monthPicker.OnMonthPickerChanged += new MonthPickerChanged(monthPicker_OnMonthPickerChanged);
                DateTime curTime = DateTimeUtility.ToSystemDateTime(DateTimeUtility.ToAsapiDateTime(DateTime.Now));

                // Initial load for the current month; without it the timeline has no state until
                // the user changes month.
                this.SetMonthState(this.monthPicker.CurrentMonth);

                // The checkbox offers the other set of categories; on the All entry point there is
                // nothing more to show, so it is hidden.
                if (entryPoint == EntryPoint.TestHistory)
                    this.showAllCheckBox.Text = MeldanixLocalization.GetString("ScanHistory.checkbox.text");
                else if(entryPoint == EntryPoint.PerformanceAndConfiguration)
                    this.showAllCheckBox.Text = MeldanixLocalization.GetString("ScanHistory.checkbox.test.text");
                else
                    this.showAllCheckBox.Visible = false;

                // In these three page styles at netbook resolution the checkbox is hidden,
                // overriding the text set above.
                if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools ||
                    AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                    AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
                {
                    if (meldanix.controllers.MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution)
                    {
                        this.showAllCheckBox.Visible = false;
                    }
                }

                // Attached after the initial load so day picks always find logs in place.
                this.scanReportTimeline.OnDayPicked += new DayPickedEvent(scanReportTimeline_OnDayPicked);

                // Let the layout happen first, then pick today automatically.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                // A 25 ms Windows Forms timer ticks on the UI thread after the constructor has
                // returned and layout has run, so today is picked with the final sizes.
                t.Interval = 25;
                t.Tick += new System.EventHandler(t_Tick);
                t.Start();
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
                e.ToString();
            }
        }

        private void webBrowser1_GotFocus(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Let the layout happen, and then pretend someone just clicked on today.
        /// </summary>
        void t_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped after its first tick, so today is picked only once.
            scanReportTimeline.PickToday();
            System.Windows.Forms.Timer t = (System.Windows.Forms.Timer)sender;
            t.Stop();
        }

        /// <summary>
        /// Fills the static table only when it is null. Settings decide the optional entries: with
        /// page style system_tools_ots and both include flags off, TestHistory gets HardwareScan
        /// and ManualDeviceTest, and PerformanceAndConfiguration gets SoftwareProfile,
        /// HardwareProfile, RestorePoint, CriticalEvents, Performance and DiskHealth.
        /// </summary>
        private void InitializeStaticEntryPointCategories()
        {
            try
            {
                if (s_categoriesForEntryPoints == null)
                {
                    // The table is assigned before it is filled, so an exception partway through
                    // leaves it partly filled and the null check keeps later pages from rebuilding
                    // it.
                    s_categoriesForEntryPoints = new Dictionary<EntryPoint, List<ScanReportTimeline.Category>>();

                    s_categoriesForEntryPoints[EntryPoint.TestHistory] = new List<ScanReportTimeline.Category>();
                    if (AppSetting.PERFANDCONF_INCLUDE_SYSTEMHEALTH.BoolValue)
                        s_categoriesForEntryPoints[EntryPoint.TestHistory].Add(ScanReportTimeline.Category.SystemHealth);

                    if (AppSetting.PERFANDCONF_INCLUDE_SYSTEMSECURITY.BoolValue)
                        s_categoriesForEntryPoints[EntryPoint.TestHistory].Add(ScanReportTimeline.Category.SystemSecurity);

                    s_categoriesForEntryPoints[EntryPoint.TestHistory].Add(ScanReportTimeline.Category.HardwareScan);
                    s_categoriesForEntryPoints[EntryPoint.TestHistory].Add(ScanReportTimeline.Category.ManualDeviceTest);

                    s_categoriesForEntryPoints[EntryPoint.PerformanceAndConfiguration] = new List<ScanReportTimeline.Category>();
                    s_categoriesForEntryPoints[EntryPoint.PerformanceAndConfiguration].Add(ScanReportTimeline.Category.SoftwareProfile);
                    s_categoriesForEntryPoints[EntryPoint.PerformanceAndConfiguration].Add(ScanReportTimeline.Category.HardwareProfile);
                    if ((AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots) ||
                        (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia))
                    {
                        s_categoriesForEntryPoints[EntryPoint.PerformanceAndConfiguration].Add(ScanReportTimeline.Category.RestorePoint);
                    }
                    s_categoriesForEntryPoints[EntryPoint.PerformanceAndConfiguration].Add(ScanReportTimeline.Category.CriticalEvents);
                    s_categoriesForEntryPoints[EntryPoint.PerformanceAndConfiguration].Add(ScanReportTimeline.Category.Performance);
                    if ((AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots) ||
                        (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia))
                    {

                        s_categoriesForEntryPoints[EntryPoint.PerformanceAndConfiguration].Add(ScanReportTimeline.Category.DiskHealth);
                    }     

                    // All repeats the TestHistory entries followed by the
                    // PerformanceAndConfiguration entries, in the same order and under the same
                    // conditions; a category added to either list needs adding here too.
                    s_categoriesForEntryPoints[EntryPoint.All] = new List<ScanReportTimeline.Category>();

                    if (AppSetting.PERFANDCONF_INCLUDE_SYSTEMHEALTH.BoolValue)
                        s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.SystemHealth);

                    if (AppSetting.PERFANDCONF_INCLUDE_SYSTEMSECURITY.BoolValue)
                        s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.SystemSecurity);

                    s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.HardwareScan);
                    s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.ManualDeviceTest);
                    s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.SoftwareProfile);
                    s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.HardwareProfile);
                    if ((AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots) ||
                        (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia))
                    {
                        s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.RestorePoint);
                    }
                    s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.CriticalEvents);
                    s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.Performance);
                    if ((AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots) ||
                        (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia))
                    {
                        s_categoriesForEntryPoints[EntryPoint.All].Add(ScanReportTimeline.Category.DiskHealth);
                    }
                }
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
                e.ToString();
            }
        }

        /// <summary>
        /// Asks for HTML for the timeline's current categories, the picked category, the zero-based
        /// day and the browser size; GetHTML fills selectedDiv through ref.
        /// </summary>
        private void scanReportTimeline_OnDayPicked(object source, ScanReportTimelineEventArgs args)
        {
            string resultsHTML = "";
            string selectedDiv = null;
            resultsHTML = historyLogsInView.GetHTML(scanReportTimeline.Categories, args.Category, args.DayZeroBased, webBrowser1.Size, ref selectedDiv);
            SetDisplayValue(resultsHTML, selectedDiv);
        }

        /// <summary>
        /// Template context holding the RTL flag and the browser's pixel size as strings, for
        /// example "844" and "389"; GetDiagResultsHTMLFor renders with it.
        /// </summary>
        private Context GetWidthHeightHTMLContext()
        {
            Context context = new Context();
            context["isRTL"] = new ContextBoolean(MeldanixLocalization.IsRTLLanguage);
            context["width"] = string.Format("{0}", webBrowser1.Size.Width);
            context["height"] = string.Format("{0}", webBrowser1.Size.Height);
            return context;
        }

        /// <summary>
        /// The browser options are set again before every load: script errors, context menu,
        /// shortcuts and drag-and-drop are all turned off.
        /// </summary>
        private void SetDisplayValue(string resultsHTML, string selectedDiv)
        {
            webBrowser1.ScriptErrorsSuppressed = true;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.WebBrowserShortcutsEnabled = false;
            ((IWebBrowserCore)webBrowser1).AllowWebBrowserDrop = false;
            SetWebFile(resultsHTML);
        }

        private void SetWebFile(string resultsHTML)
        {
            // The browser navigates only when the write succeeds; otherwise it keeps showing the
            // previous page.
            if (StreamWriterUtility.Write(resultsHTML, false, url))
            {
                ((IWebBrowserCore)webBrowser1).Navigate(new Uri(url));
            }
        }

        /// <summary>
        /// Builds one line per log: localized text with EventName and TestDate filled in, then the
        /// result and CRLF. An empty list gives an empty string.
        /// </summary>
        private string GetScripletResultsTextFor(List<asapi.ScriptletLog> list)
        {
            StringBuilder builder = new StringBuilder();
            DateTime testDate;
            foreach (asapi.ScriptletLog log in list)
            {
                testDate = DateTimeUtility.ToSystemDateTime(log.timeStamp());
                builder.Append(MeldanixLocalization.GetString("ScanHistory.scriptletresult.text",
                    new Params(new string[] { "EventName", log.key(), "TestDate", testDate.ToString() }))
                    + log.result().toString() + "\r\n");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Same as the scriptlet text but with only TestDate filled in.
        /// </summary>
        private string GetDiagResultsTextFor(List<asapi.ScriptLog> list)
        {
            StringBuilder builder = new StringBuilder();
            DateTime testDate;
            foreach (asapi.ScriptLog log in list)
            {
                testDate = DateTimeUtility.ToSystemDateTime(log.timeStamp());
                builder.Append(MeldanixLocalization.GetString("ScanHistory.diagresult.text",
                    new Params(new string[] { "TestDate", testDate.ToString() }))
                    + log.result().toString() + "\r\n");
            }
            return builder.ToString();
        }

        private string GetDiagResultsHTMLFor(List<asapi.ScriptLog> list, string title)
        {
            // The handler collects HTML while the iterator walks the list; the result is rendered
            // with the browser's width and height.
            ScriptLogHTMLHandler handler = new ScriptLogHTMLHandler(title);
            ScriptLogIterator iterator = new ScriptLogIterator(list, handler);
            iterator.iterate();
            return handler.HTML(GetWidthHeightHTMLContext());
        }

        private void monthPicker_OnMonthPickerChanged(object source, MonthPickerEventArgs args)
        {
            // Each month change reloads the whole window for the newly picked time.
            SetMonthState(args.DateTime);
        }

        private void SetMonthState(DateTime dateTime)
        {
            // A fresh state and cleared logs keep the previous window's results from showing in
            // the new one.
            state = new ScanReportTimelineState();
            historyLogsInView.Clear();
            scanReportTimeline.CurrentMonthState = state;
            scanReportTimeline.CurrentMonth = dateTime;
            // The window runs from midnight 29 days before through dateTime itself: for 14:30 on
            // the 30th of a 31-day month it starts at 00:00 on the 1st.
            DateTime startDate = dateTime.AddDays(-29d).Date;
            asapi.DateTime start = DateTimeUtility.ToAsapiDateTime(startDate);
            asapi.DateTime end = DateTimeUtility.ToAsapiDateTime(dateTime);
            historyLogsInView.UpdateLogs(scanReportTimeline.Categories, eventDataStore, start, end, state, scanReportTimeline.DatetoNumberLabels);
        }

        private void smartCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            // Checked shows every category and unchecked returns to the entry point's own list.
            if (checkBox.Checked)
            {
                scanReportTimeline.Categories = s_categoriesForEntryPoints[EntryPoint.All];
            }
            else
            {
                scanReportTimeline.Categories = s_categoriesForEntryPoints[entryPoint];
            }
            SetMonthState(monthPicker.CurrentMonth);
            // Re-fires the current day after the reload so the browser shows data for the new
            // category set.
            scanReportTimeline.FireCurrentDayPicked();
        }

        private void uploadButton_Click(object sender, EventArgs e)
        {
            CallCenterUploadDialog dialog = new CallCenterUploadDialog();
            // Shown modally, so this handler blocks until the dialog closes.
            dialog.ShowDialog();
        }

        /// <summary>
        /// Copies event.db into a temp subfolder of path, overwriting any earlier copy. It returns
        /// the copy's path, or "" when the source is missing or the copy fails; a copy failure is
        /// also shown in a message box.
        /// </summary>
        private string CreateEventDBfile(string path)
        {
            string source = path + "\\event.db";
            string target = path + "\\temp\\event.db";
            FileInfo sourceInfo = new FileInfo(source);
            if (!sourceInfo.Exists)
            {
                LOG.Error("File not found: " + sourceInfo.FullName);
                return "";
            }
            try
            {
                Directory.CreateDirectory(path + "\\temp");
                File.Copy(source, target, true);
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
                meldanix.controllers.MainController.Instance.ViewController.ShowMessageBox(e.Message);
                return "";
            }
            return target;
        }

        /// <summary>
        /// Sets ticket to the system info serial number and returns whatever CreateXMLFile returns
        /// for path.
        /// </summary>
        private string CreateSystemInfoFile(string path, ref string ticket)
        {
            SystemInfoXMLFile systemInfoFile = new SystemInfoXMLFile();
            ticket = systemInfoFile.SerialNumber;
            return systemInfoFile.CreateXMLFile(path);
        }

        /// <summary>
        /// Components are released only when disposing, but deleting the temp file is tried on
        /// every call and a failure is only logged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            try
            {
                File.Delete(url);
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Lays out an outer four-row table: month picker and upload button on top, then the
        /// timeline, the checkbox row, and the browser panel taking the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ScanReportTimelineState scanReportTimelineState1 = new ScanReportTimelineState();
            this.doubleBufferedTableLayoutPanel2 = new DoubleBufferedTableLayoutPanel(this.components);
            this.scanReportTimeline = new ScanReportTimeline();
            this.doubleBufferedPanel1 = new DoubleBufferedPanel(this.components);
            this.doubleBufferedFlowLayoutPanel1 = new DoubleBufferedFlowLayoutPanel(this.components);
            this.showAllCheckBox = new SmartCheckBox();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.monthPicker = new MonthPicker();
            this.uploadButton = new SmartButton();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            this.doubleBufferedPanel1.SuspendLayout();
            this.doubleBufferedFlowLayoutPanel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.scanReportTimeline, 0, 1);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.doubleBufferedPanel1, 0, 3);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.doubleBufferedFlowLayoutPanel1, 0, 2);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.doubleBufferedTableLayoutPanel1, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Dock = DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 4;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(850, 590);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 8;
            // 
            // scanReportTimeline
            // 
            this.scanReportTimeline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.scanReportTimeline.CurrentMonth = new DateTime(2008, 6, 11, 15, 10, 4, 41);
            this.scanReportTimeline.CurrentMonthState = scanReportTimelineState1;
            this.scanReportTimeline.Location = new System.Drawing.Point(3, 39);
            this.scanReportTimeline.Name = "scanReportTimeline";
            this.scanReportTimeline.Size = new System.Drawing.Size(844, 124);
            this.scanReportTimeline.TabIndex = 3;
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Dock = DockStyle.Fill;
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(3, 198);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(844, 389);
            this.doubleBufferedPanel1.TabIndex = 7;
            this.doubleBufferedPanel1.ThisThumbScroll = true;
            // 
            // doubleBufferedFlowLayoutPanel1
            // 
            this.doubleBufferedFlowLayoutPanel1.AutoSize = true;
            this.doubleBufferedFlowLayoutPanel1.Controls.Add(this.showAllCheckBox);
            this.doubleBufferedFlowLayoutPanel1.Dock = DockStyle.Fill;
            this.doubleBufferedFlowLayoutPanel1.Location = new System.Drawing.Point(3, 169);
            this.doubleBufferedFlowLayoutPanel1.Name = "doubleBufferedFlowLayoutPanel1";
            this.doubleBufferedFlowLayoutPanel1.Size = new System.Drawing.Size(844, 23);
            this.doubleBufferedFlowLayoutPanel1.TabIndex = 8;
            // 
            // showAllCheckBox
            // 
            this.showAllCheckBox.AutoSize = true;
            this.showAllCheckBox.Location = new System.Drawing.Point(3, 3);
            this.showAllCheckBox.Name = "showAllCheckBox";
            this.showAllCheckBox.Oversized = false;
            this.showAllCheckBox.Padding = new Padding(0, 0, 10, 0);
            this.showAllCheckBox.Size = new System.Drawing.Size(128, 17);
            this.showAllCheckBox.TabIndex = 0;
            this.showAllCheckBox.Text = "Show all categories";
            this.showAllCheckBox.UseVisualStyleBackColor = true;
            this.showAllCheckBox.CheckedChanged += new System.EventHandler(this.smartCheckBox1_CheckedChanged);
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.monthPicker, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.uploadButton, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 1;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(844, 30);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 9;
            // 
            // monthPicker
            // 
            this.monthPicker.Anchor = AnchorStyles.Top;
            this.monthPicker.CurrentMonth = DateTime.Now;
            this.monthPicker.Location = new System.Drawing.Point(101, 3);
            this.monthPicker.LowerBoundMonth = new DateTime(2007, 1, 1, 0, 0, 0, 0);
            this.monthPicker.Name = "monthPicker";
            this.monthPicker.Size = new System.Drawing.Size(556, 24);
            this.monthPicker.TabIndex = 1;
            this.monthPicker.UpperBoundMonth = new DateTime(2050, 1, 1, 0, 0, 0, 0);
            // 
            // uploadButton
            // 
            this.uploadButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.uploadButton.ApplyDialogStyle = true;
            this.uploadButton.AutoSize = true;
            this.uploadButton.Location = new System.Drawing.Point(761, 3);
            this.uploadButton.Name = "uploadButton";
            this.uploadButton.Size = new System.Drawing.Size(80, 24);
            this.uploadButton.TabIndex = 2;
            this.uploadButton.Text = "uploadButton";
            this.uploadButton.ToolTipText = "";
            this.uploadButton.UseVisualStyleBackColor = true;
            this.uploadButton.Visible = false;
            this.uploadButton.Click += new System.EventHandler(this.uploadButton_Click);
            // 
            // ScanHistoryReportPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.doubleBufferedTableLayoutPanel2);
            this.Name = "ScanHistoryReportPage";
            this.Size = new System.Drawing.Size(850, 590);
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel2.PerformLayout();
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.doubleBufferedFlowLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedFlowLayoutPanel1.PerformLayout();
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
