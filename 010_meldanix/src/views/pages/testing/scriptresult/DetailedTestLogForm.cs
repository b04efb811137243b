/*
 * Builds a dialog that lists the results of every multi-pass test run in a script and lets the
 * user save them as HTML or text. The constructor builds the controls, then AddTestResultContent
 * fills resultsPanel. Runs are grouped by device: the first time a device appears it gets a full
 * sysinfo table, and later appearances get a compact header. Clicking a result's title calls
 * strc_OnSummaryTestResultControlTitleClicked, which keeps at most one result expanded and then
 * re-sizes the scroll area. saveButton_Click picks a path from a setting or a dialog, and the file
 * extension decides the format.
 */
using asapi;
using meldanix.models.datetime;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.sysinfo.log;
using meldanix.models.test;
using meldanix.views.custom.controls;
using meldanix.views.custom.formatters;
using meldanix.views.custom.utilities;
using meldanix.views.custom.utilities.DialogStyle;
using meldanix.views.pages.sysinfo;
using meldanix.views.pages.testing.scriptresult;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelviMex.Utilities.IO;
using meldanix.helpers.Utilities;
using PelviMex;
using meldanix.controllers;

namespace meldanix.views.pages.testing.scriptresult
{
    public class DetailedTestLogForm : Form
    {
        /// <summary>
        /// GUIDs of devices whose full sysinfo table has been added; when a device comes up again
        /// later, only a DeviceHeaderControl is added for it.
        /// </summary>
        private List<string> devicesListed = new List<string>();

        private Script script;
        private Device device;

        private System.ComponentModel.IContainer components = null;
        private SmartButton saveButton;
        private DoubleBufferedPanel bodyPanel;
        private DoubleBufferedTableLayoutPanel scrollingContentPanel;
        private DoubleBufferedTableLayoutPanel headerPanel;
        private DynamicPictureBox headerPanelImage;
        private SmartLabel headerPanelLabel;
        private DoubleBufferedTableLayoutPanel resultsPanel;

        public DetailedTestLogForm(Script script, Device device)
        {
            // The designer controls must exist before anything below touches them.
            this.InitializeComponent();
            this.headerPanelLabel.SmartFont = new SmartFont(SmartFontSize.Header_3, SmartFontStyle.Bold);
            this.Font = SmartFont.DefaultFont;

            this.script = script;
            this.device = device;


            this.headerPanelImage.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage48("log");
            this.headerPanelLabel.Text = MeldanixLocalization.GetString("LogFileWindow.title");

            this.saveButton.Text = MeldanixLocalization.GetString("TestResultsPage.save");

            // Content is added before the width and anchor are set and before styling, so both
            // also cover the new rows.
            this.AddTestResultContent();

            this.scrollingContentPanel.Width = this.bodyPanel.Width;
            this.scrollingContentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // This runs after AddTestResultContent, so the result rows already belong to the form
            // when the dialog style is applied.
            DialogStyleUtility.SetDialogStyleRec(this, true );

            // This replaces the icon loaded from resources in InitializeComponent with the
            // executable's associated icon.
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // For left-to-right languages, the form keeps whatever RightToLeft value it already
            // had.
            this.RightToLeft = (MeldanixLocalization.IsRTLLanguage) ? RightToLeft.Yes : this.RightToLeft;
            this.RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;
        }

        /// <summary>
        /// Appends one row per control, using RowCount++ as the row index and adding a matching
        /// RowStyle, so the row styles stay in step with the rows. For devices A, A, B, A the rows
        /// are: sysinfo A, separator, run, run, sysinfo B, separator, run, header A, run.
        /// </summary>
        private void AddTestResultContent()
        {
            // Layout is suspended so the panel is not laid out again after every Add; it resumes
            // once at the end.
            this.resultsPanel.SuspendLayout();

            this.resultsPanel.Controls.Clear();
            this.resultsPanel.RowCount = 0;
            this.resultsPanel.RowStyles.Clear();

            Device lastDeviceListed = null;
            Boolean alternateRowColor = false;

            List<ITestNameHolder> currentDeviceTestNameHolders = new List<ITestNameHolder>();

            for (uint i = 0; i < this.script.multiPassTestRunCount(); i++)
            {
                MultiPassTestRun multiPassTestRun = this.script.multiPassTestRunAtIndex(i);

                // Only a change from the previous run's device starts a new group, so consecutive
                // runs on one device share one heading.
                if (lastDeviceListed == null || multiPassTestRun.testRunSpec().device().guid() != lastDeviceListed.guid())
                {
                    lastDeviceListed = multiPassTestRun.testRunSpec().device();

                    if (this.devicesListed.Contains(lastDeviceListed.guid()))
                    {
                        // This device already has a sysinfo table higher up, so only a header is
                        // added here.
                        DeviceHeaderControl deviceHeader = new DeviceHeaderControl(lastDeviceListed, true);
                        deviceHeader.Dock = DockStyle.Fill;

                        this.resultsPanel.Controls.Add(deviceHeader, 0, this.resultsPanel.RowCount++);
                        this.resultsPanel.RowStyles.Add(new RowStyle());
                    }
                    else
                    {
                        DeviceSysinfoTable deviceSysinfoTable = new DeviceSysinfoTable(lastDeviceListed.name(), lastDeviceListed.deviceType().iconName());
                        DeviceSysinfoUIHandler deviceSysinfoUIHandler = new DeviceSysinfoUIHandler(deviceSysinfoTable);
                        DeviceSysinfoIterator deviceSysinfoIterator = new DeviceSysinfoIterator(lastDeviceListed, deviceSysinfoUIHandler, true);

                        // The iterator fills deviceSysinfoTable through the UI handler.
                        deviceSysinfoIterator.Start();

                        deviceSysinfoTable.Dock = DockStyle.Fill;

                        this.resultsPanel.Controls.Add(deviceSysinfoTable, 0, this.resultsPanel.RowCount++);
                        this.resultsPanel.RowStyles.Add(new RowStyle());

                        //Adding this separator to cover the situation in which we have a device list, without other info.
                        SeparatorLine separatorLine = new SeparatorLine();
                        separatorLine.AutoSize = true;
                        separatorLine.Dock = DockStyle.Fill;
                        separatorLine.MinimumSize = new Size(0, 3);

                        this.resultsPanel.Controls.Add(separatorLine, 0, this.resultsPanel.RowCount++);
                        this.resultsPanel.RowStyles.Add(new RowStyle());

                        this.devicesListed.Add(lastDeviceListed.guid());
                    }

                    // Each device group starts from the first row colour.
                    alternateRowColor = false;

                    // Fixes duplicate test names within the group that just ended, then clears the
                    // list for the new device. On the first run the list is still empty.
                    TestUtility.FixTestNamesWhenDuplicates(currentDeviceTestNameHolders);
                    currentDeviceTestNameHolders.Clear();
                }

                DetailedTestResultControl strc = new DetailedTestResultControl(multiPassTestRun, this.script);
                // All result controls share one click handler, which closes the other expanded
                // results.
                strc.OnDetailedTestResultControlTitleClicked += new DetailedTestResultControlTitleClicked(strc_OnSummaryTestResultControlTitleClicked);

                if (!alternateRowColor)
                {
                    strc.BackColor = AppSetting.COLOR_TESTROW_DIALOG_BACKCOLOR.ColorValue;
                }
                else
                {
                    strc.BackColor = AppSetting.COLOR_TESTROW_DIALOG_BACKCOLOR_ALT.ColorValue;
                }

                currentDeviceTestNameHolders.Add(strc);

                // Indents each result 20 pixels further than its default margin and adds 20 pixels
                // below it.
                strc.Margin = new Padding(strc.Margin.Left + 20, strc.Margin.Top, strc.Margin.Right, strc.Margin.Bottom + 20);

                this.resultsPanel.Controls.Add(strc, 0, this.resultsPanel.RowCount++);
                this.resultsPanel.RowStyles.Add(new RowStyle());
            }

            // The last group never meets a device change inside the loop, so its names are fixed
            // here.
            TestUtility.FixTestNamesWhenDuplicates(currentDeviceTestNameHolders);

            if (AppSetting.SHOW_SYSINFO_IN_SCRIPTRESULT.BoolValue)
            {
                TextSysinfoForLogHandler textSysinfoForLogHandler = new TextSysinfoForLogHandler();
                SysinfoForLogIterator sysinfoForLogIterator = new SysinfoForLogIterator(textSysinfoForLogHandler);

                sysinfoForLogIterator.Iterate();

                // The sysinfo text is split at blank lines, so each paragraph gets its own label
                // and row. Text with no blank line gives a single label.
                foreach (string messageLine in textSysinfoForLogHandler.ToString().Split(new string[] { Environment.NewLine + Environment.NewLine }, StringSplitOptions.None))
                {
                        SmartLabel messageLineLabel = new SmartLabel();
                        messageLineLabel.Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom);
                        messageLineLabel.AutoSizeVertical = true;
                        messageLineLabel.Text = messageLine;

                        this.resultsPanel.Controls.Add(messageLineLabel, 0, this.resultsPanel.RowCount++);
                        this.resultsPanel.RowStyles.Add(new RowStyle());
                }
            }


            this.resultsPanel.ResumeLayout(false);
            this.resultsPanel.PerformLayout();

        }

        /// <summary>
        /// Works as an accordion: clicking an open result closes it, and clicking a closed one
        /// first closes every other open result in resultsPanel, then opens it. Only direct
        /// children of resultsPanel are checked.
        /// </summary>
        void strc_OnSummaryTestResultControlTitleClicked(Object sender, EventArgs e)
        {
            DetailedTestResultControl strc = sender as DetailedTestResultControl;

            if (strc != null)
            {
                if (strc.isDisplayingDetailContent())
                {
                    strc.HideDetailContent();
                }
                else
                {
                    foreach (Control c in resultsPanel.Controls)
                    {
                        DetailedTestResultControl resultControl = c as DetailedTestResultControl;
                        if (resultControl != null && resultControl.isDisplayingDetailContent())
                        {
                            resultControl.HideDetailContent();
                        }
                    }

                    strc.ShowDetailContent();
                }

                // Keeps the clicked result in view after its height has changed.
                this.bodyPanel.ScrollControlIntoView(strc);
            }

            // bodyPanel scrolls, and scrollingContentPanel's preferred size changes when detail
            // content opens or closes, so the scroll range is reset from it.
            this.bodyPanel.AutoScrollMinSize = scrollingContentPanel.PreferredSize;

            DialogStyleUtility.SetDialogStyleRec(this, true);
        }

        /// <summary>
        /// With the Desktop setting, the file is written to the desktop as base name, date as
        /// yyyyMMdd and time as HHmmss, with an .html extension. A confirmation message box is
        /// shown before the write. Otherwise a save dialog is used, and an empty result ends the
        /// method without saving.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            string fileName = "";

            if (AppSetting.AUTOSAVE_FILE_LOCATION.StringValue == "Desktop")
            {
                fileName = string.Format("{0}\\{1}_{2:yyyyMMdd}_{2:HHmmss}.html", Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ScriptUtility.GetBaseFileNameToSave(this.script, this.device), System.DateTime.Now);
                MainController.Instance.ViewController.ShowMessageBox(MeldanixLocalization.GetString("autoSaveConfirmation"), MeldanixLocalization.GetString("TestResultsPage.save"));
            }
            else
            {
                string selectedFile = SaveFileDialogUtil.ShowDialog(ScriptUtility.GetBaseFileNameToSave(this.script, this.device), "html", FileDialogFilterExtensions.GetTextAndHtmlExtensionsFilter());

                if (string.IsNullOrEmpty(selectedFile))
                {
                    return;
                }

                fileName = selectedFile;
            }

            string content;

            // The extension chosen decides the format: a name ending in html gets HTML built with
            // an empty add-on list, and any other name gets plain text.
            if (fileName.EndsWith("html"))
            {
                content = new ScriptResultHtml(this.script, false, new List<PelviMex.AddOn.ISoftwareDiag>()).ToString();
            }
            else
            {
                content = new ScriptResultText(this.script).ToString();
            }

            StreamWriterUtility.Write(content, true, fileName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// bodyPanel scrolls and holds scrollingContentPanel, a single-column table with
        /// headerPanel in row 0 and resultsPanel in row 1. resultsPanel auto-sizes and starts
        /// empty, and AddTestResultContent fills it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailedTestLogForm));
            this.bodyPanel = new DoubleBufferedPanel(this.components);
            this.scrollingContentPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.headerPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.headerPanelImage = new DynamicPictureBox();
            this.headerPanelLabel = new SmartLabel();
            this.resultsPanel = new DoubleBufferedTableLayoutPanel(this.components);
            this.saveButton = new SmartButton();
            this.bodyPanel.SuspendLayout();
            this.scrollingContentPanel.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyPanel
            // 
            this.bodyPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.bodyPanel.AutoScroll = true;
            this.bodyPanel.Controls.Add(this.scrollingContentPanel);
            this.bodyPanel.Location = new Point(12, 12);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.Size = new Size(668, 418);
            this.bodyPanel.TabIndex = 4;
            // 
            // scrollingContentPanel
            // 
            this.scrollingContentPanel.AutoSize = true;
            this.scrollingContentPanel.ColumnCount = 1;
            this.scrollingContentPanel.ColumnStyles.Add(new ColumnStyle());
            this.scrollingContentPanel.Controls.Add(this.headerPanel, 0, 0);
            this.scrollingContentPanel.Controls.Add(this.resultsPanel, 0, 1);
            this.scrollingContentPanel.Location = new Point(3, 3);
            this.scrollingContentPanel.Name = "scrollingContentPanel";
            this.scrollingContentPanel.RowCount = 2;
            this.scrollingContentPanel.RowStyles.Add(new RowStyle());
            this.scrollingContentPanel.RowStyles.Add(new RowStyle());
            this.scrollingContentPanel.Size = new Size(358, 82);
            this.scrollingContentPanel.TabIndex = 0;
            // 
            // headerPanel
            // 
            this.headerPanel.AutoSize = true;
            this.headerPanel.ColumnCount = 2;
            this.headerPanel.ColumnStyles.Add(new ColumnStyle());
            this.headerPanel.ColumnStyles.Add(new ColumnStyle());
            this.headerPanel.Controls.Add(this.headerPanelImage, 0, 0);
            this.headerPanel.Controls.Add(this.headerPanelLabel, 1, 0);
            this.headerPanel.Dock = DockStyle.Fill;
            this.headerPanel.Location = new Point(3, 3);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.RowCount = 1;
            this.headerPanel.RowStyles.Add(new RowStyle());
            this.headerPanel.Size = new Size(352, 70);
            this.headerPanel.TabIndex = 0;
            // 
            // headerPanelImage
            // 
            this.headerPanelImage.AnimationInterval = 25;
            this.headerPanelImage.BackColor = Color.Transparent;
            this.headerPanelImage.Image = null;
            this.headerPanelImage.Location = new Point(3, 3);
            this.headerPanelImage.Name = "headerPanelImage";
            this.headerPanelImage.PercentageFinal = 100D;
            this.headerPanelImage.PercentageInitial = 100D;
            this.headerPanelImage.PictureAlignment = PictureAlignments.TOP_RIGHT;
            this.headerPanelImage.Size = new Size(64, 64);
            this.headerPanelImage.TabIndex = 0;
            this.headerPanelImage.Text = "dynamicPictureBox1";
            this.headerPanelImage.TimeToFinishAnimation = 0.2D;
            this.headerPanelImage.ToolTipText = "";
            // 
            // headerPanelLabel
            // 
            this.headerPanelLabel.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.headerPanelLabel.ApplyDialogStyle = true;
            this.headerPanelLabel.AutoSizeVertical = true;
            this.headerPanelLabel.Location = new Point(73, 25);
            this.headerPanelLabel.Name = "headerPanelLabel";
            this.headerPanelLabel.Size = new Size(276, 20);
            this.headerPanelLabel.TabIndex = 1;
            this.headerPanelLabel.Text = "headerPanelLabel";
            this.headerPanelLabel.ToolTipText = "";
            // 
            // resultsPanel
            // 
            this.resultsPanel.AutoSize = true;
            this.resultsPanel.ColumnCount = 1;
            this.resultsPanel.ColumnStyles.Add(new ColumnStyle());
            this.resultsPanel.Dock = DockStyle.Fill;
            this.resultsPanel.Location = new Point(3, 79);
            this.resultsPanel.Name = "resultsPanel";
            this.resultsPanel.RowCount = 1;
            this.resultsPanel.RowStyles.Add(new RowStyle());
            this.resultsPanel.Size = new Size(352, 1);
            this.resultsPanel.TabIndex = 1;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.saveButton.ApplyDialogStyle = true;
            this.saveButton.Location = new Point(605, 436);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(75, 23);
            this.saveButton.TabIndex = 3;
            this.saveButton.Text = "saveButton";
            this.saveButton.ToolTipText = "";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // DetailedTestLogForm
            // 
            this.ClientSize = new Size(692, 471);
            this.Controls.Add(this.bodyPanel);
            this.Controls.Add(this.saveButton);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(500, 300);
            this.Name = "DetailedTestLogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.scrollingContentPanel.ResumeLayout(false);
            this.scrollingContentPanel.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
