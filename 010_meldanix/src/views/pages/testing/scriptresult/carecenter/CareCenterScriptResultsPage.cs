/*
 * Builds a WinForms page that shows the outcome of a finished script run and lets the user run the
 * script again. The constructor creates shared objects first: the pass-count combo box, the row
 * background image and one summary dialog. It then builds a header and a body and places them in
 * the page's content panel. The header shows the overall result. The body lists one row per test
 * run, grouped under device headers and followed by any tips rows, with a button bar at the
 * bottom. The Test button clones the script with the chosen pass count and moves to the
 * script-running page. The resize handlers keep the scrolling rows table sized to its host panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.custom.utilities;
using meldanix.views.pages.advancedtools;
using meldanix.views.pages.testing.scriptrunning;
using asapi;

namespace meldanix.views.pages.testing.scriptresult.carecenter
{
    public class CareCenterScriptResultsPage : CareCenterPage
    {
        /// <summary>
        /// Keeps the container so a rerun can reuse its device, category node and windowed flag.
        /// </summary>
        private UIScriptContainer uiScriptContainer;
        private Script script;
        private Device device;
        private ComboBox multiPassCombo;
        private TestRunSummaryDialog testRunSummaryDialog;
        private Image backgroundImage;

        /// <summary>
        /// dp is the scrolling host and testRows the table inside it; both are assigned in
        /// AddTestRows and read again by the page's Resize handler.
        /// </summary>
        private DoubleBufferedPanel dp;
        private DoubleBufferedTableLayoutPanel testRows;

        public CareCenterScriptResultsPage(UIScriptContainer uiScriptContainer)
        {
            // Created before the page is built because AddWizardButtons fills and places this
            // combo box.
            multiPassCombo = new ComboBox();
            backgroundImage = meldanix.models.properties.ImageManagerBase<Image, meldanix.models.properties.ImageManagerFactory>.GetImage("sys_info_back_white");

            InitializeComponent();
            this.uiScriptContainer = uiScriptContainer;
            this.script = uiScriptContainer.Script;
            this.device = uiScriptContainer.Device;

            // One dialog instance is handed to every result row and disposed together with the
            // page.
            this.testRunSummaryDialog = new TestRunSummaryDialog(script);
            
            this.Disposed += delegate(object a, EventArgs b)
            {
                testRunSummaryDialog.Dispose();
            };
            // Puts a breadcrumb control and the result panel built below into the inherited
            // ContentPanel.
            CareCenterPage.AddContentsToMainPanel(new meldanix.views.pages.advancedtools.ATBreadCrumbControl(), CCScriptResultsPage(), ContentPanel);
        }

        private MultiColorCompositePanel CCScriptResultsPage()
        {
            // The header holds a three-column row: the title, an icon for the script's result and
            // the result's localized name in the result's colour.
            MultiColorCompositePanel panel = new MultiColorCompositePanel();
            panel.Dock = DockStyle.Fill;

            panel.Header.BrushType = CurvedContainerPanel.BRUSH_TYPE.DEFAULT;
            panel.Header.BackgroundColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            panel.Header.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;

            // A zero width keeps the composite panel's left bar from taking any space.
            panel.LeftBar.Width = 0;

            panel.Padding = new Padding(3, 3, 13, 3);

            DoubleBufferedTableLayoutPanel headerTable = new DoubleBufferedTableLayoutPanel();
            headerTable.AutoSize = true;
            headerTable.BackColor = Color.Transparent;
            headerTable.ColumnCount = 3;
            headerTable.ColumnStyles.Add(new ColumnStyle());
            headerTable.ColumnStyles.Add(new ColumnStyle());
            headerTable.ColumnStyles.Add(new ColumnStyle());
            headerTable.Dock = DockStyle.Fill;
            headerTable.Margin = new Padding(0);
            headerTable.RowCount = 1;
            headerTable.RowStyles.Add(new RowStyle());

            SmartLabel testLabel = new SmartLabel();
            testLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            testLabel.Antialiased = true;
            testLabel.AutoSize = true;
            testLabel.BackColor = Color.Transparent;
            testLabel.Margin = new Padding(0);
            testLabel.Padding = new Padding(17, 1, 0, 0);
            testLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontFamily.Title);
            testLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.testresults");
            headerTable.Controls.Add(testLabel, 0, 0);

            PictureBox resultIcon = new PictureBox();
            resultIcon.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            resultIcon.Image = TestResultUtility.GetImage16FromTestResult(script.result());
            resultIcon.Margin = new Padding(10, 8, 0, 0);
            resultIcon.Size = new Size(12, 12);
            resultIcon.SizeMode = PictureBoxSizeMode.Zoom;
            headerTable.Controls.Add(resultIcon, 1, 0);

            SmartLabel resultLabel = new SmartLabel();
            testLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            resultLabel.Antialiased = true;
            resultLabel.AutoSize = true;
            resultLabel.BackColor = Color.Transparent;
            resultLabel.ForeColor = TestResultUtility.GetColorFromTestResult(script.result());
            resultLabel.Padding = new Padding(0, 1, 0, 0);
            resultLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontFamily.Title);
            resultLabel.Text = script.result().localizedName();
            headerTable.Controls.Add(resultLabel, 2, 0);

            panel.Header.Controls.Add(headerTable);

            panel.Body.Controls.Add(BodyTable());

            return panel;
        }
        
        private DoubleBufferedTableLayoutPanel BodyTable()
        {
            // Rows are appended in order as RowCount is incremented: first the scrolling test
            // list, which takes 100% of the spare height, then the auto-sized button bar.
            DoubleBufferedTableLayoutPanel userInputsTable = new DoubleBufferedTableLayoutPanel();
            userInputsTable.AutoScroll = false;
            userInputsTable.ColumnCount = 1;
            userInputsTable.ColumnStyles.Add(new ColumnStyle());
            userInputsTable.Dock = DockStyle.Fill;
            userInputsTable.Padding = new Padding(13, 3, 3, 3);
            userInputsTable.RowCount = 0;

            AddTestRows(userInputsTable);
            AddWizardButtons(userInputsTable);
            return userInputsTable;
        }

        private void AddTestRows(DoubleBufferedTableLayoutPanel tlp)
        {
            // dp scrolls when the rows table inside it, sized to its preferred height, grows
            // taller than dp itself.
            dp = new DoubleBufferedPanel()
            {
                AutoScroll = true,
                Dock = DockStyle.Fill,
                Size = new Size(500, 20),
            };
            testRows = new DoubleBufferedTableLayoutPanel()
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                AutoSize = true,
                ColumnCount = 1,
                ColumnStyles = 
                {
                    new ColumnStyle(),
                },
                RowCount = 0,
                Size = dp.Size,
            };
            // Layout is suspended while rows are added one by one and resumed once all rows are
            // in.
            testRows.SuspendLayout();
            testRows.ClientSizeChanged += new EventHandler(this.testRows_ClientSizeChanged);

            Device curDevice = null;

            List<ITestNameHolder> curDeviceTestRuns = new List<ITestNameHolder>();

            // Runs are read in script order, and a device header is inserted each time the device
            // guid differs from the previous run's guid. For runs on devices A, A, B the table
            // becomes: header A, row, row, header B, row. A device that shows up again after
            // another device gets a second header.
            for (uint i = 0; i < this.script.multiPassTestRunCount(); ++i)
            {
                asapi.MultiPassTestRun run = this.script.multiPassTestRunAtIndex(i);
                asapi.Test test = run.testRunSpec().test();

                // Checks every pass of the run; the call to restore focus to the main window
                // happens once for each non-passing pass of an interactive test.
                for (uint pass = 0; pass < run.passes(); ++pass) // When in "No Repeat" mode, the number of runs is always 1.  But it still goes through the outer loop once.
                {
                    if (test.isInteractive() && run.resultForPass(pass).operatorNotEquals(TestResult.PASS())) // if interactive test, and test not passed...
                        MainController.Instance.ViewController.RestoreFocusToMainWindow();
                }

                if (curDevice == null || curDevice.guid() != run.testRunSpec().device().guid())
                {
                    curDevice = run.testRunSpec().device();
                    DeviceHeaderControl dhc = new DeviceHeaderControl(curDevice);
                    dhc.TitleStyle = true;
                    dhc.Dock = DockStyle.Fill;
                    // RowCount++ places the control in the next free row, and a matching auto-size
                    // RowStyle is added with it.
                    testRows.Controls.Add(dhc, 0, testRows.RowCount++);
                    testRows.RowStyles.Add(new RowStyle());

                    // because we're changing devices, every device gets tests with the same name number counting from 1
                    TestUtility.FixTestNamesWhenDuplicates(curDeviceTestRuns); // Always need to do this for last hanging tests for the previous device when device changes.
                    curDeviceTestRuns.Clear();
                }

                // Each result row gets its own iterator over this run and the script, and the
                // iterator is started before the row is added.
                TestResultRowControl trrc = new TestResultRowControl(run, backgroundImage);

                TestResultIterator iter = new TestResultIterator(run, script, trrc);
                iter.Start();

                trrc.TestRunSummaryDialog = testRunSummaryDialog;
                trrc.Dock = DockStyle.Fill;
                testRows.Controls.Add(trrc, 0, testRows.RowCount++);
                testRows.RowStyles.Add(new RowStyle());
                curDeviceTestRuns.Add(trrc);


                // The tips row is filled the same way, and it is added only when HasTips reports
                // content after the iterator has started.
                TestResultTipsRowControl trtrc = new TestResultTipsRowControl(run.testRunSpec().device());
                iter = new TestResultIterator(run, script, trtrc);
                iter.Start();
                if (trtrc.HasTips)
                {
                    trtrc.Dock = DockStyle.Fill;
                    testRows.Controls.Add(trtrc, 0, testRows.RowCount++);
                    testRows.RowStyles.Add(new RowStyle());
                }
            }

            // Fixes names for the last device's runs, which no device change handles; on an empty
            // script the list is empty.
            TestUtility.FixTestNamesWhenDuplicates(curDeviceTestRuns);
            testRows.ResumeLayout();
            // The table's height is fixed to its preferred height so the AutoScroll host knows how
            // far it can scroll.
            testRows.Height = testRows.PreferredSize.Height;
            dp.Controls.Add(testRows);
            tlp.Controls.Add(dp, 0, tlp.RowCount++);
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        }

        /// <summary>
        /// When the rows table's client size changes, the rows may need a different height, so
        /// layout runs again and the height is reset to the new preferred height.
        /// </summary>
        private void testRows_ClientSizeChanged(object sender, EventArgs e)
        {
            DoubleBufferedTableLayoutPanel tlp = sender as DoubleBufferedTableLayoutPanel;
            if (tlp != null)
            {
                tlp.PerformLayout();
                tlp.Height = tlp.PreferredSize.Height;
            }
        }

        private void AddWizardButtons(DoubleBufferedTableLayoutPanel tlp)
        {
            DoubleBufferedTableLayoutPanel buttonPanel = new DoubleBufferedTableLayoutPanel();
            buttonPanel.AutoSize = true;
            // Column 0 takes 100% of the spare width, which pushes the other four auto-sized
            // columns to the right: link, pass label, pass combo, Test and Cancel.
            buttonPanel.ColumnCount = 5;
            buttonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            buttonPanel.ColumnStyles.Add(new ColumnStyle());
            buttonPanel.ColumnStyles.Add(new ColumnStyle());
            buttonPanel.ColumnStyles.Add(new ColumnStyle());
            buttonPanel.ColumnStyles.Add(new ColumnStyle());
            buttonPanel.Dock = DockStyle.Fill;
            buttonPanel.RowCount = 1;
            buttonPanel.RowStyles.Add(new RowStyle());
            buttonPanel.Size = new Size(250, 20);

            SmartLinkLabel detailedTestResultsLinkLabel = new SmartLinkLabel();
            detailedTestResultsLinkLabel.Anchor = AnchorStyles.Left;
            detailedTestResultsLinkLabel.AutoSize = true;
            detailedTestResultsLinkLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.testresults");

            // In the system_tools_hdd page style the link shows the help-center log text instead
            // of the test-results text.
            if (meldanix.models.properties.AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() == meldanix.models.properties.PageStyle.system_tools_hdd)
            { 
                detailedTestResultsLinkLabel.Text = MeldanixLocalization.GetString("TestResultsPage.helpCtrLogLink");
            }

            detailedTestResultsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(testResultLink_LinkClicked);
            buttonPanel.Controls.Add(detailedTestResultsLinkLabel, 0, 0);

            SmartLabel repeatLabel = new SmartLabel();
            repeatLabel.Anchor = AnchorStyles.Right;
            repeatLabel.AutoSize = true;
            repeatLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.testruns");

            // In that page style the pass label and the combo are never added to the bar.
            if (meldanix.models.properties.AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() != meldanix.models.properties.PageStyle.system_tools_hdd)
            {
                buttonPanel.Controls.Add(repeatLabel, 1, 0);
            }

            multiPassCombo.Anchor = AnchorStyles.Left;
            multiPassCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            // Looks for the script's current pass count among the preset values. If it is missing,
            // it is appended, and i then equals the new item's index. For passes 10, i stops at 3.
            // For passes 3, no item matches, i ends at 7, 3 is added at index 7 and index 7 is
            // selected.
            multiPassCombo.Items.AddRange(new object[] { 1, 2, 5, 10, 25, 50, 100 });
            int i = 0;
            for (; i < multiPassCombo.Items.Count; i++)
            {
                if (Convert.ToUInt32(multiPassCombo.Items[i]) == script.passes())
                {
                    break;
                }
            }
            if (i == multiPassCombo.Items.Count)
            {
                multiPassCombo.Items.Add(script.passes());
            }
            multiPassCombo.SelectedIndex = i;
            multiPassCombo.Width = 45; // only shows two digits

            if (meldanix.models.properties.AppSetting.MAIN_PAGE_STYLE.EnumValue<meldanix.models.properties.PageStyle>() != meldanix.models.properties.PageStyle.system_tools_hdd)
            { 
                buttonPanel.Controls.Add(multiPassCombo, 2, 0);
            }

            // Both controls are hidden when the script contains interactive tests; the combo still
            // keeps its selection for a rerun.
            repeatLabel.Visible = multiPassCombo.Visible = !ScriptUtility.ScriptContainsInteractiveTests(script);

            SmartButton testButton = new SmartButton();
            testButton.Anchor = AnchorStyles.Left;
            testButton.AutoSize = true;
            testButton.Padding = new Padding(10, 0, 10, 0);
            testButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.test");
            buttonPanel.Controls.Add(testButton, 3, 0);
            testButton.Click += new EventHandler(testButton_Click);

            SmartButton cancelButton = new SmartButton();
            cancelButton.Anchor = AnchorStyles.Left;
            cancelButton.AutoSize = true;
            cancelButton.Enabled = false;
            cancelButton.Padding = new Padding(10, 0, 10, 0);
            cancelButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.cancel");
            buttonPanel.Controls.Add(cancelButton, 4, 0);

            tlp.Controls.Add(buttonPanel, 0, tlp.RowCount++);
            tlp.RowStyles.Add(new RowStyle());
        }

        private void testResultLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the detailed HTML log for this script and device as a modal dialog.
            new DetailedHTMLTestLogForm(script, this.device).ShowDialog();
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            // Makes an unrun copy of the script with the pass count chosen in the combo. It then
            // runs a navigation action to the script-running page with a new container that reuses
            // the current device, category node and windowed flag.
            Script theNewScript = ScriptUtility.CloneToNotRunnedScript(script, Convert.ToUInt32(multiPassCombo.SelectedItem));
            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(theNewScript, uiScriptContainer.Device, uiScriptContainer.CategoryNode, uiScriptContainer.Windowed)));
        }

        private void CareCenterScriptResultsPage_Resize(object sender, EventArgs e)
        {
            // Turning AutoSize off and back on makes the property really change, so dp works out
            // its size again. The rows table is then stretched to dp's new width.
            dp.AutoSize = false;
            dp.AutoSize = true;
            dp.Dock = DockStyle.Fill;
            testRows.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            testRows.Width = dp.Width;
            
        }

        /// <summary>
        /// Designer setup: fixed 750x664 size, no automatic scaling, and the Resize handler hooked
        /// up.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CareCenterScriptResultsPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "CareCenterScriptResultsPage";
            this.Size = new System.Drawing.Size(750, 664);
            this.Resize += new System.EventHandler(this.CareCenterScriptResultsPage_Resize);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when there is one and the call comes from
            // Dispose, then lets the base class release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
    }
}
