/*
 * Shows a live progress page while a script runs its tests, and sends the user to the results page
 * when the script finishes. The constructor stores the script, builds the layout (a header with
 * percent and progress bar, one row per test grouped under device headers, and a button bar) and
 * subscribes to script and test events. Those events can arrive on other threads, so each update
 * goes through a ThreadSafe method that marshals itself onto the UI thread before touching
 * controls. Cancel runs an abort action, and the IRunScriptActionObserver callback then shows the
 * results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.testing;
using meldanix.helpers.externalinterfaces;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.external;
using meldanix.models.script;
using meldanix.models.test;
using meldanix.models.version;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.custom.utilities;
using meldanix.views.pages.advancedtools;
using asapi;
using meldanix.interfaces;
using ScriptEventType = meldanix.interfaces.ScriptEventType;

namespace meldanix.views.pages.testing.scriptrunning.carecenter
{
    /// <summary>
    /// Page that tracks a running script; it also acts as the observer told when the script stops
    /// running.
    /// </summary>
    public class CareCenterScriptRunningPage : CareCenterPage, IRunScriptActionObserver
    {
        #region Member Variables
        /// <summary>
        /// Shared by all instances, so only the first page ever built reads the command-line
        /// option; later pages keep progressInTitle at false.
        /// </summary>
        private static bool firstRun = true;

        /// <summary>
        /// Kept so the results page can be opened for the same container once the script finishes.
        /// </summary>
        private UIScriptContainer uiScriptContainer;
        private Script script;

        /// <summary>
        /// Its state-change event feeds the percentage display; it is registered with the script in
        /// the constructor.
        /// </summary>
        private ScriptObserverWrapper scriptObserver = new ScriptObserverWrapper();
        /// <summary>
        /// When true, the window title shows the percent complete while the window is minimized,
        /// and is restored to the normal title otherwise and at the end.
        /// </summary>
        private bool progressInTitle;

        /// <summary>
        /// These three controls are created here, placed in the header by CCScriptRunningPage and
        /// changed later by the ThreadSafe update methods.
        /// </summary>
        private SmartLabel slPercent = new SmartLabel();
        private SmartProgressBar pbProgress = new SmartProgressBar();
        private SmartLabel lbProgress = new SmartLabel();

        /// <summary>
        /// Handed to each test row when tests are not parallel, and disposed just before the
        /// results page is shown.
        /// </summary>
        private TestRunSummaryDialog testRunSummaryDialog;

        /// <summary>
        /// Registered with the script for test state changes; a handler is added only for scripts
        /// without parallel tests.
        /// </summary>
        private TestRunObserverWrapper tRunObserverWrapper;

        /// <summary>
        /// Scrolling host for testRows; AddTestRows assigns it and the resize handler adjusts it.
        /// </summary>
        private DoubleBufferedPanel dp;

        /// <summary>
        /// One-column table holding device headers and test rows; its height is kept at its
        /// preferred height so dp scrolls it.
        /// </summary>
        private DoubleBufferedTableLayoutPanel testRows = new DoubleBufferedTableLayoutPanel();

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Loaded once per page and passed to every TestRunRow.
        /// </summary>
        private System.Drawing.Image backgroundImage = ImageManager.GetImage("sys_info_back_white");
        #endregion

        #region Public Methods
        /// <summary>
        /// The script must be assigned before the contents are built, because BodyTable and
        /// AddTestRows read it for the description, passes and test specs.
        /// </summary>
        public CareCenterScriptRunningPage(UIScriptContainer uiScriptContainer)
        {
            InitializeComponent();

            this.uiScriptContainer = uiScriptContainer;
            this.script = uiScriptContainer.Script;

            CareCenterPage.AddContentsToMainPanel(new ATBreadCrumbControl(), this.CCScriptRunningPage(), this.ContentPanel);

            // Registers the wrapper first and then adds the handler; only events whose type is
            // SCRIPT_EVENT refresh the percent display.
            script.registerScriptObserver(scriptObserver);

            scriptObserver.OnScriptStateChange += new ScriptObserverEventHandlerDelegate(
                delegate(object source, IScriptStateChangeEvent args)
                {
                    if (args.Type == ScriptEventType.SCRIPT_EVENT)
                    {
                        ThreadSafeUpdatePercentage(null);
                    }
                }
            );

            // hook up to test state change events
            tRunObserverWrapper = new TestRunObserverWrapper();
            script.registerTestRunObserver(tRunObserverWrapper);

            // With parallel tests no per-test start or progress handler is attached, so the single
            // progress label stays hidden.
            if (!ScriptUtility.ScriptHasParallelTests(script))
            {
                tRunObserverWrapper.OnTestStateChanged += new TestRunObserverEventHandlerDelegate(HandleTestStartEvent);
            }

            if (firstRun)
            {
                firstRun = false;
                // Only the first instance reaches this line, because the flag is cleared just
                // before it.
                this.progressInTitle = MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon");
             }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the curved container: a header row of title, percent and progress bar, a hidden
        /// progress line below it spanning all three columns, and the body table.
        /// </summary>
        private MultiColorCompositePanel CCScriptRunningPage()
        {
            MultiColorCompositePanel curvedcontainer = new MultiColorCompositePanel();
            curvedcontainer.Dock = DockStyle.Fill;

            curvedcontainer.Header.BrushType = CurvedContainerPanel.BRUSH_TYPE.DEFAULT;
            curvedcontainer.Header.BackgroundColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            curvedcontainer.Header.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
            // A zero-width left bar leaves the container without a side strip.
            curvedcontainer.LeftBar.Width = 0;
            curvedcontainer.Padding = new Padding(3, 3, 13, 3);

            DoubleBufferedTableLayoutPanel headertable = new DoubleBufferedTableLayoutPanel();
            headertable.AutoSize = true;
            headertable.BackColor = Color.Transparent;
            headertable.ColumnCount = 3;
            headertable.ColumnStyles.Add(new ColumnStyle());
            headertable.ColumnStyles.Add(new ColumnStyle());
            headertable.ColumnStyles.Add(new ColumnStyle());
            headertable.RowStyles.Add(new RowStyle());
            headertable.RowStyles.Add(new RowStyle());
            headertable.Dock = DockStyle.Fill;
            headertable.Margin = new Padding(0);
            // RowCount is 1, but lbProgress is later added at row 1, so the table grows to a
            // second row to hold it.
            headertable.RowCount = 1;
            headertable.RowStyles.Add(new RowStyle());

            // test running label
            SmartLabel lblTestInProgress = new SmartLabel();
            lblTestInProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            lblTestInProgress.Antialiased = true;
            lblTestInProgress.AutoSize = true;
            lblTestInProgress.BackColor = Color.Transparent;
            lblTestInProgress.Margin = new Padding(0);
            lblTestInProgress.Padding = new Padding(17, 1, 0, 0);
            lblTestInProgress.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontFamily.Title);
            lblTestInProgress.Text = MeldanixLocalization.GetString("AbstractTestRunningPage.testing");
            headertable.Controls.Add(lblTestInProgress, 0, 0);

            lblTestInProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            slPercent.Antialiased = true;
            slPercent.AutoSize = true;
            slPercent.BackColor = Color.Transparent;
            slPercent.Padding = new Padding(0, 1, 0, 0);
            slPercent.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontFamily.Title);
            // Starts at 0% until the first SCRIPT_EVENT calls ThreadSafeUpdatePercentage.
            slPercent.Text = "0%";
            headertable.Controls.Add(slPercent, 1, 0);

            pbProgress.Anchor = AnchorStyles.Left;
            pbProgress.Margin = new Padding(3, 3, 3, 8);
            pbProgress.Minimum = 0;
            // The bar range is 0 to 100, matching the integer percent that
            // ThreadSafeUpdatePercentage assigns.
            pbProgress.Maximum = 100;
            pbProgress.Size = new Size(300, 15);
            pbProgress.Value = 0;
            headertable.Controls.Add(pbProgress, 2, 0);

            lbProgress.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lbProgress.AutoSize = true;
            headertable.Controls.Add(lbProgress, 0, 1);
            headertable.SetColumnSpan(lbProgress, 3);
            lbProgress.Name = "progressLabel";
            lbProgress.Text = "progressLabel";
            // Hidden until ThreadSafeUpdateLabels first runs; that happens only for scripts
            // without parallel tests.
            lbProgress.Visible = false;
            lbProgress.Padding = new Padding(27, 1, 0, 0);

            curvedcontainer.Header.Controls.Add(headertable);
            curvedcontainer.Body.Controls.Add(this.BodyTable());

            return curvedcontainer;
        }

        /// <summary>
        /// Stacks the optional description, the scrolling test list and the button bar in one
        /// column; each add uses RowCount++ as the row index and then moves the count on.
        /// </summary>
        private DoubleBufferedTableLayoutPanel BodyTable()
        {
            DoubleBufferedTableLayoutPanel table = new DoubleBufferedTableLayoutPanel();
            table.AutoScroll = false;
            table.ColumnCount = 1;
            table.ColumnStyles.Add(new ColumnStyle());
            table.Dock = DockStyle.Fill;
            table.Padding = new Padding(13, 3, 3, 3);
            table.RowCount = 0;

            // Only the system_tools_hdd page style shows the script description above the tests.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd)
            {
                SmartLabel lbTestDescription = new SmartLabel();
                lbTestDescription.Dock = DockStyle.Fill;
                lbTestDescription.Text = script.description();
                lbTestDescription.AutoSize = true;
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.Controls.Add(lbTestDescription, 0, table.RowCount++);
            }

            this.AddTestRows(table);

            this.AddWizardButtons(table);

            return table;
        }

        /// <summary>
        /// Creates one device header each time the device GUID changes between consecutive specs,
        /// followed by one row per spec. Example: specs on devices A, A, B give header A, row, row,
        /// header B, row.
        /// </summary>
        private void AddTestRows(DoubleBufferedTableLayoutPanel tlp)
        {
            dp = new DoubleBufferedPanel();
            dp.AutoScroll = true;
            dp.Dock = DockStyle.Fill;
            dp.Size = new Size(500, 20);

            testRows.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right));
            testRows.AutoSize = true;
            testRows.ColumnCount = 1;
            testRows.ColumnStyles.Add(new ColumnStyle());
            testRows.RowCount = 0;
            testRows.Size = dp.Size;
            // Layout is suspended while many controls are added and resumed once all rows are in.
            testRows.SuspendLayout();

            testRows.ClientSizeChanged += new EventHandler(testRows_ClientSizeChanged);

            this.testRunSummaryDialog = new TestRunSummaryDialog(script);

            // Null so the first spec always gets a header.
            Device lastDevice = null;

            testRows.RowCount = 0;
            testRows.RowStyles.Clear();

            List<ITestNameHolder> testList = new List<ITestNameHolder>();
            for (uint i = 0; i < script.testRunSpecCount(); i++)
            {
                TestRunSpec tRunSpec = script.testRunSpecAtIndex(i);

                // add device
                if (lastDevice == null || lastDevice.guid() != tRunSpec.device().guid())
                {
                    lastDevice = tRunSpec.device();
                    DeviceHeaderControl dhControl = new DeviceHeaderControl(lastDevice);
                    dhControl.TitleStyle = true;
                    testRows.Controls.Add(dhControl, 0, testRows.RowCount++);
                    testRows.RowStyles.Add(new RowStyle());
                    // Fixes duplicate names within the group that just ended, then starts a new
                    // group; on the first header the list is still empty. With A, A, B this step
                    // fixes A's two rows when B begins.
                    TestUtility.FixTestNamesWhenDuplicates(testList);
                    testList.Clear();
                }

                TestRunRow row = new TestRunRow(tRunSpec, script.passes(), backgroundImage);

                // Non-parallel rows get the scrolling parent and the summary dialog; parallel rows
                // are only flagged as parallel.
                if (!ScriptUtility.ScriptHasParallelTests(script))
                {
                    row.ScrollingParent = testRows;
                    row.TestRunSummaryDialog = this.testRunSummaryDialog;
                }
                else
                {
                    row.HasParallelTests = true;
                }
                
                row.Dock = DockStyle.Fill;
                testRows.Controls.Add(row, 0, testRows.RowCount++);
                testRows.RowStyles.Add(new RowStyle());
                testList.Add(row);
            }
            // Handles the last device group, which no later header change would process.
            TestUtility.FixTestNamesWhenDuplicates(testList);

            testRows.ResumeLayout();
            // Sizes the table to fit its content so dp, with AutoScroll, scrolls the whole list
            // instead of squeezing rows.
            testRows.Height = testRows.PreferredSize.Height;

            dp.Controls.Add(testRows);

            tlp.Controls.Add(dp, 0, tlp.RowCount++);
            // The 100 percent row lets the test list take all height left over from the auto-sized
            // rows.
            tlp.RowStyles.Add(new RowStyle(SizeType.Percent, (100)));
        }

        /// <summary>
        /// After a width change the rows may wrap differently, so the layout is redone and the
        /// height is set to the new preferred height.
        /// </summary>
        private void testRows_ClientSizeChanged(object sender, EventArgs e)
        {
            testRows.PerformLayout();
            testRows.Height = testRows.PreferredSize.Height;
        }

        /// <summary>
        /// Builds a five-column bar; the first column takes 100 percent, which pushes the other
        /// controls to the right.
        /// </summary>
        private void AddWizardButtons(DoubleBufferedTableLayoutPanel tlp)
        {
            DoubleBufferedTableLayoutPanel table = new DoubleBufferedTableLayoutPanel();
            table.AutoSize = true;
            table.ColumnCount = 5;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            table.ColumnStyles.Add(new ColumnStyle());
            table.ColumnStyles.Add(new ColumnStyle());
            table.ColumnStyles.Add(new ColumnStyle());
            table.ColumnStyles.Add(new ColumnStyle());
            table.Dock = DockStyle.Fill;
            table.RowCount = 1;
            table.RowStyles.Add(new RowStyle());
            table.Size = new System.Drawing.Size(250, 20);

            SmartLinkLabel reportLabel = new SmartLinkLabel();
            reportLabel.Anchor = AnchorStyles.Left;
            reportLabel.AutoSize = true;
            reportLabel.Links[0].Enabled = false;
            reportLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.testresults");
            // In system_tools_hdd style the report link, run-count label and combo are created but
            // not placed, so columns 0 to 2 stay empty.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() != PageStyle.system_tools_hdd)
            {
                table.Controls.Add(reportLabel, 0, 0);
            }

            SmartLabel lbTestsToRun = new SmartLabel();
            lbTestsToRun.Anchor = AnchorStyles.Right;
            lbTestsToRun.AutoSize = true;
            lbTestsToRun.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.testruns");
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() != PageStyle.system_tools_hdd)
            {
                table.Controls.Add(lbTestsToRun, 1, 0);
            }

            // Disabled, with the script's pass count as its single item, so it shows the count
            // without letting it change here.
            ComboBox testRunCount = new ComboBox();
            testRunCount.Anchor = AnchorStyles.Left;
            testRunCount.DropDownStyle = ComboBoxStyle.DropDownList;
            testRunCount.Enabled = false;
            testRunCount.Items.Add(script.passes());
            testRunCount.SelectedIndex = 0;
            testRunCount.Width = 45;
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() != PageStyle.system_tools_hdd)
            {
                table.Controls.Add(testRunCount, 2, 0);
            }

            // Hidden for scripts with interactive tests, in every page style.
            lbTestsToRun.Visible = testRunCount.Visible = !ScriptUtility.ScriptContainsInteractiveTests(script);


            SmartButton okButton = new SmartButton();
            okButton.Anchor = AnchorStyles.Left;
            okButton.AutoSize = true;
            // The Test button is shown disabled; only Cancel gets a click handler.
            okButton.Enabled = false;
            okButton.Padding = new Padding(10, 0, 10, 0);
            okButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.test");
            table.Controls.Add(okButton, 3, 0);

            SmartButton cancelButton = new SmartButton();
            cancelButton.Anchor = AnchorStyles.Left;
            cancelButton.AutoSize = true;
            cancelButton.Padding = new Padding(10, 0, 10, 0);
            cancelButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.cancel");
            table.Controls.Add(cancelButton, 4, 0);

            cancelButton.Click += new EventHandler(cancelButton_Click);

            tlp.Controls.Add(table, 0, tlp.RowCount++);
            tlp.RowStyles.Add(new RowStyle());
        }

        /// <summary>
        /// Disables the clicked button before aborting so further clicks cannot execute more abort
        /// actions; the results page comes later via OnScriptFinishedRunning.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            b.Enabled = false;
            MainController.Instance.ActionManager.Execute(new AbortScriptAction(this.script));
        }

        // from IRunScriptActionObserver - Called when script is torn down due to cancel
        public void OnScriptFinishedRunning()
        {
            // Can be called off the UI thread, so it goes through the BeginInvoke path.
            ThreadSafeShowScriptResultPage(null);
        }


        /// <summary>
        /// Passes on only test-start and progress-message events; other test state changes leave
        /// the label alone.
        /// </summary>
        private void HandleTestStartEvent(object source, ITestStateArgs args)
        {
            if (args.Type == TestRunEventType.TESTING_START ||
                args.Type == TestRunEventType.TEST_PROGRESS_MESSAGE)
            {
                ThreadSafeUpdateLabels(new object[] { args });
            }
        }


        /// <summary>
        /// Writes the test's localized name, then either the "running" text for TESTING_START or
        /// the test's current progress information.
        /// </summary>
        private void ThreadSafeUpdateLabels(object[] args)
        {
            // Invoke blocks the calling thread until the UI thread has run this method again with
            // the same arguments.
            if (this.InvokeRequired)
            {
                // We're not in the UI thread, so we need to call Invoke 
                this.Invoke(new AsyncInvokeDelegate(ThreadSafeUpdateLabels), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();
            // The first array element carries the event arguments packed by HandleTestStartEvent.
            var testStateArgs = args[0] as TestStateChangeArgs;

            lbProgress.Visible = true;
            lbProgress.Text = testStateArgs.TestRunInfo.test().localizedName() + ": "; 
		    if (testStateArgs.Type == TestRunEventType.TESTING_START)
            {
                lbProgress.Text += MeldanixLocalization.GetString("TestRunningPage.testRunning");
            }
            else
            {
                lbProgress.Text += testStateArgs.TestRunInfo.progressInformation();            
            }
         }

        /// <summary>
        /// The args are unused; the percent is read from the script each time, with the same call
        /// passed true at every use.
        /// </summary>
        private void ThreadSafeUpdatePercentage(object[] args)
        {
            if (this.InvokeRequired)
            {
                // We're not in the UI thread, so we need to call Invoke 
                this.Invoke(new AsyncInvokeDelegate(ThreadSafeUpdatePercentage), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();

            // The label shows the value as formatted, while the bar gets it cast to int, which
            // drops any fractional part.
            this.slPercent.Text = string.Format("{0}%", this.script.percentComplete(true));
            this.pbProgress.Value = (int)this.script.percentComplete(true);

            if (this.progressInTitle)
            {
                Form target = this.TopLevelControl as Form;
                if (target != null)
                {
                    // The title shows the percent only while the window is minimized; on restore
                    // it goes back to the localized title and optional version.
                    if (target.WindowState == FormWindowState.Minimized)
                    {
                        target.Text = string.Format("{0}% " + MeldanixLocalization.GetString("AbstractTestRunningPage.complete"), this.script.percentComplete(true));
                    }
                    else
                    {
                        target.Text = MeldanixLocalization.GetString("title");

                        if (AppSetting.SHOW_VERSION_IN_TITLE.BoolValue)
                        {
                            target.Text += "  " + VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses BeginInvoke so the thread that reported the finish does not wait for navigation.
        /// </summary>
        private void ThreadSafeShowScriptResultPage(object[] args)
        {
            if (this.InvokeRequired)
            {
                // We're not in the UI thread, so we need to call BeginInvoke 
                this.BeginInvoke(new AsyncInvokeDelegate(ThreadSafeShowScriptResultPage), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();
            // Resets a title that may still show a percent from the minimized state.
            if (this.progressInTitle)
            {
                Form target = this.TopLevelControl as Form;
                if (target != null)
                {
                    target.Text = MeldanixLocalization.GetString("title");

                    if (AppSetting.SHOW_VERSION_IN_TITLE.BoolValue)
                    {
                        target.Text += "  " + VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();
                    }
                }
            }

            // The dialog is disposed before navigating, so it must not be used after this point.
            this.testRunSummaryDialog.Dispose();
            MainController.Instance.ActionManager.Execute(new ShowScriptResultsPage(this.uiScriptContainer));
        }

        /// <summary>
        /// Switching AutoSize off and on makes dp recalculate its size, and testRows is then given
        /// dp's current width.
        /// </summary>
        private void CareCenterScriptRunningPage_Resize(object sender, EventArgs e)
        {
            dp.AutoSize = false;
            dp.AutoSize = true;
            dp.Dock = DockStyle.Fill;
            
            testRows.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right));
            testRows.Width = dp.Width;
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base class dispose the
        /// page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The Resize handler is attached after ResumeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleMode = AutoScaleMode.None;

            this.Name = "CareCenterScriptRunningPage";
            this.Size = new System.Drawing.Size(647, 597);

            this.ResumeLayout(false);

            this.Resize += new EventHandler(CareCenterScriptRunningPage_Resize);
        }

        #endregion
        #endregion
    }
}
