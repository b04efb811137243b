/*
 * Shows live progress while a script runs. The script-taking constructor lists one TestRunRow per
 * test run spec under device headers, then registers observer wrappers on the script. Their
 * callbacks may arrive on another thread, so each one is marshalled onto the UI thread before it
 * updates the percentage, device name and progress message. The cancel button starts an abort, and
 * OnScriptFinishedRunning opens the results page. Only the script-taking constructor is usable at
 * run time, because the cached properties and event handlers all read the script field that it
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using asapi;
using log4net;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.testing;
using meldanix.helpers.externalinterfaces;
using meldanix.models.engine;
using meldanix.models.scriptlet.external;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.test;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.interfaces;
using ScriptEventType = meldanix.interfaces.ScriptEventType;

namespace meldanix.views.pages.testing.scriptrunning
{
    /// <summary>
    /// Implements IRunScriptActionObserver so that the action layer can call
    /// OnScriptFinishedRunning once the run ends.
    /// </summary>
    public class HASScriptRunningPage : UserControl, IRunScriptActionObserver
    {
        private static ILog __log;
        /// <summary>
        /// Creates the logger on first use and keeps it in the static field for later calls.
        /// </summary>
        private static ILog LOG
        {
            get
            {
                if (__log == null)
                {
                    __log = LogManager.GetLogger(typeof(HASScriptRunningPage));
                }

                return __log;
            }
        }

        private UIScriptContainer uiScriptContainer;
        private Script script;
        private TestRunSummaryDialog testRunSummaryDialog;

        private ScriptObserverWrapper scriptObserverWrapper = null;
        private TestRunObserverWrapper tRunObserverWrapper = null;

        /// <summary>
        /// Null means the answer has not been worked out yet. Once it is set, later changes to the
        /// script are not seen.
        /// </summary>
        private bool? scriptHasParallelTests = null;
        /// <summary>
        /// Needs script to be assigned, so it can only be read after the script-taking constructor
        /// has set that field.
        /// </summary>
        private bool ScriptHasParallelTests
        {
            get
            {
                if (!scriptHasParallelTests.HasValue)
                {
                    // Scans every spec and does not stop at the first match. For specs [serial,
                    // parallel, serial] the cache becomes true at index 1 and stays true.
                    for (uint testRunSpecIndex = 0; testRunSpecIndex < script.testRunSpecCount(); testRunSpecIndex++)
                    {
                        TestRunSpec testRunSpec = script.testRunSpecAtIndex(testRunSpecIndex);
                        if (testRunSpec.isParallel())
                        {
                            scriptHasParallelTests = true;
                        }
                    }
                    // Reached with no value only when no spec was parallel, which includes a
                    // script with zero specs, so the result is false.
                    if (!scriptHasParallelTests.HasValue)
                    {
                        scriptHasParallelTests = false;
                    }
                }

                return scriptHasParallelTests.Value;
            }
        }

        /// <summary>
        /// Same lazy cache as scriptHasParallelTests, but it tests whether each spec's test is
        /// interactive.
        /// </summary>
        private bool? scriptContainsInteractiveTests = null;
        private bool ScriptContainsInteractiveTests
        {
            get
            {
                if (!scriptContainsInteractiveTests.HasValue)
                {
                    for (uint testRunSpecIndex = 0; testRunSpecIndex < script.testRunSpecCount(); testRunSpecIndex++)
                    {
                        TestRunSpec testRunSpec = script.testRunSpecAtIndex(testRunSpecIndex);
                        if (testRunSpec.test().isInteractive())
                        {
                            scriptContainsInteractiveTests = true;
                        }
                    }
                    if (!scriptContainsInteractiveTests.HasValue)
                    {
                        scriptContainsInteractiveTests = false;
                    }
                }

                return scriptContainsInteractiveTests.Value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HASScriptRunningPage"/> class.
        /// Required for Designer support.
        /// </summary>
        public HASScriptRunningPage()
        {
            // Must run first, because every label and image set below is created there.
            InitializeComponent();

            // set up member variables and properties
            deviceNameLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            deviceLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            progressPercentLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            overallProgressLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            cancelPrompt.SmartFont = new SmartFont(SmartFontSize.Header_2);
            progressMessageLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);

            cancelImage.Image = ImageManager.GetImage48("quick-test");

            // set up localized strings
            cancelPrompt.Text = MeldanixLocalization.GetString("TestRunningPage.stopDescription");
            cancelButton.Text = MeldanixLocalization.GetString("TestRunningPage.cancelButton");
            overallProgressBox.Text = MeldanixLocalization.GetString("TestRunningPage.overallProgress");
            overallProgressLabel.Text = MeldanixLocalization.GetString("TestRunningPage.overallProgress") + ": ";
            deviceLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.device") + ": ";
            progressMessageLabel.Text = MeldanixLocalization.GetString("TestRunningPage.progressMessage");
            progressMessageTextLabel.Text = MeldanixLocalization.GetString("TestRunningPage.initializingTest");
        }

        /// <summary>
        /// Initializes new instance of the <see cref="HASScriptRunningPage"/> class.
        /// </summary>
        /// <param name="uiScriptContainer">link to the ui layer test plan container</param>
        public HASScriptRunningPage(UIScriptContainer uiScriptContainer)
            : this()
        {
            // Collects the rows of the current device group so that duplicate test names are
            // handled within one device only.
            List<ITestNameHolder> lastNamesHolder = new List<ITestNameHolder>();
            this.uiScriptContainer = uiScriptContainer;
            this.script = this.uiScriptContainer.Script;
            // Built once and shared by every row in non-parallel mode. Dispose releases it.
            this.testRunSummaryDialog = new TestRunSummaryDialog(script);

            deviceNameLabel.Text = "";
            progressPercentLabel.Text = "0%";

            Device lastDevice = null;
            // Removes the placeholder rows and styles set by InitializeComponent, so the row index
            // starts at zero.
            this.runningResultPanel.RowCount = 0;
            this.runningResultPanel.RowStyles.Clear();
            bool odd = false;
            for (uint i = 0; i < this.script.testRunSpecCount(); ++i)
            {
                TestRunSpec testRunSpec = this.script.testRunSpecAtIndex(i);
                // A header is added whenever the device GUID differs from the previous spec's
                // device. For devices A, A, B, A this gives four header-separated groups (A, B, A
                // again), because only consecutive specs with the same device are grouped.
                if (lastDevice == null || lastDevice.guid() != testRunSpec.device().guid())
                {
                    // new device panel
                    lastDevice = testRunSpec.device();
                    DeviceHeaderControl deviceHeader = new DeviceHeaderControl(lastDevice);
                    deviceHeader.Dock = DockStyle.Fill;
                    // RowCount++ passes the current count as the row index and then grows the
                    // table by one row.
                    this.runningResultPanel.Controls.Add(deviceHeader, 0, this.runningResultPanel.RowCount++);
                    this.runningResultPanel.RowStyles.Add(new RowStyle());
                    // Restarts the alternating row shading at the top of each device group.
                    odd = false;
                    //At this particular instance, will need to fix the names of the the tests in the lastNamesHolder since this will be  tests that has same names,
                    //part of the previous device
                    TestUtility.FixTestNamesWhenDuplicates(lastNamesHolder);
                    lastNamesHolder.Clear();
                }
                TestRunRow testRunRow = new TestRunRow(testRunSpec, script.passes(), odd);
                // The first evaluation scans the whole script. Every later row reuses the cached
                // answer.
                if (!ScriptHasParallelTests)
                {
                    // In serial mode each row gets the scrolling panel and the shared summary
                    // dialog. In parallel mode the rows get neither and are only flagged.
                    testRunRow.ScrollingParent = scrollingPanel;
                    testRunRow.TestRunSummaryDialog = testRunSummaryDialog;
                }
                else
                {
                    testRunRow.HasParallelTests = true;
                }
                testRunRow.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                // Matches the row to the panel width at creation time. The anchor then keeps it
                // stretched when the panel resizes.
                testRunRow.Width = this.runningResultPanel.Width;
                this.runningResultPanel.Controls.Add(testRunRow, 0, this.runningResultPanel.RowCount++);
                this.runningResultPanel.RowStyles.Add(new RowStyle());
                lastNamesHolder.Add(testRunRow);
                odd = !odd;
            }

            // The loop fixes a group only when the next device begins, so this call covers the
            // last group.
            TestUtility.FixTestNamesWhenDuplicates(lastNamesHolder);

            // Set after all rows are added, so the scroll range covers the full list.
            scrollingPanel.AutoScrollMinSize = this.runningResultPanel.Size;

            scriptObserverWrapper = new ScriptObserverWrapper();
            script.registerScriptObserver(scriptObserverWrapper);
            tRunObserverWrapper = new TestRunObserverWrapper();
            // Both wrappers are registered before the handlers are attached. Any event raised in
            // between reaches a wrapper with no handlers yet.
            script.registerTestRunObserver(tRunObserverWrapper);

            scriptObserverWrapper.OnScriptStateChange += HandleScriptChangedEvent;
            tRunObserverWrapper.OnTestStateChanged += HandleTestChangedEvent;
        }

        /// <summary>
        /// Finish and abort only write a debug line. Navigation to the results page comes through
        /// OnScriptFinishedRunning.
        /// </summary>
        private void HandleScriptChangedEvent(object source, IScriptStateChangeEvent args)
        {
            if ((args.Type == ScriptEventType.SCRIPT_FINISHED) || (args.Type == ScriptEventType.SCRIPT_ABORTED))
            {
                if (MainController.Instance.ExitInitiated == false)
                {
                    LOG.Debug("navigating to results page from ScriptRuningPage");
                }
            }
            else if (args.Type == ScriptEventType.SCRIPT_EVENT)
            {
                // Passes null because the percentage is read directly from the script.
                ThreadSafeUpdatePercentage(null);
            }
        }

        /// <summary>
        /// Uses BeginInvoke, so the calling thread queues the navigation and goes on without
        /// waiting. On the UI thread InvokeRequired is false, so the re-entered call falls through
        /// to the action.
        /// </summary>
        private void ThreadSafeShowScriptResultPage(object[] args)
        {
            if (this.InvokeRequired)
            {
                // Wraps args in a new array so that the delegate receives the original array as
                // its single parameter.
                BeginInvoke(new AsyncInvokeDelegate(ThreadSafeShowScriptResultPage), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();

            MainController.Instance.ActionManager.Execute(new ShowScriptResultsPage(this.uiScriptContainer));
        }

        private void ThreadSafeUpdatePercentage(object[] args)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the script's thread until the label is updated on the UI thread.
                Invoke(new AsyncInvokeDelegate(ThreadSafeUpdatePercentage), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();

            // For example, a value of 42 is shown as "42%". The colour comes from the script's
            // current result.
            progressPercentLabel.Text = string.Format("{0}%", script.percentComplete(true));
            progressPercentLabel.ForeColor = TestResultUtility.GetColorFromTestResult(script.result());
        }

        private void HandleTestChangedEvent(object source, ITestStateArgs args)
        {
            // Only start and finish events change the labels. Other test run events are ignored.
            if ((args.Type == TestRunEventType.TESTING_START) ||
                (args.Type == TestRunEventType.TESTING_FINISHED))
            {
                ThreadSafeUpdateLabels(new object[] { args });
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread through Invoke, like ThreadSafeUpdatePercentage.
        /// </summary>
        private void ThreadSafeUpdateLabels(object[] args)
        {
            if (this.InvokeRequired)
            {
                Invoke(new AsyncInvokeDelegate(ThreadSafeUpdateLabels), new object[] { args });
                return;
            }

            MainController.Instance.AssertIsMainUIThread();
            // args[0] is the event argument that HandleTestChangedEvent wrapped. The "as" cast
            // yields null for any other implementation of ITestStateArgs, and the next
            // line then throws.
            TestStateChangeArgs testChangeArgs = args[0] as TestStateChangeArgs;
            deviceNameLabel.Text = testChangeArgs.TestRunInfo.device().name(); ;

            // A start shows the localized "running" text. A finish shows the test run's own
            // progress information.
            if (testChangeArgs.Type == TestRunEventType.TESTING_START)
            {
                progressMessageTextLabel.Text = MeldanixLocalization.GetString("TestRunningPage.testRunning");
            }
            else
            {
                progressMessageTextLabel.Text = testChangeArgs.TestRunInfo.progressInformation();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Casts the sender, so this handler expects to be attached to a Button.
            Button button = (Button)sender;
            // Disabled before the abort so that further clicks cannot queue a second
            // AbortScriptAction.
            button.Enabled = false;

            MainController.Instance.ActionManager.Execute(new AbortScriptAction(script));
        }

        public void OnScriptFinishedRunning()
        {
            // Called by the action layer, possibly off the UI thread, so it goes through the
            // thread-safe wrapper.
            this.ThreadSafeShowScriptResultPage(null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">if true will release both Managed and Unmanaged objects; otherwise false will release only unmanaged objects.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The summary dialog is disposed whether disposing is true or false.
            if (testRunSummaryDialog != null)
            {
                testRunSummaryDialog.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent never assigns this field, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyPanel;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel headerPanel;
        private meldanix.views.custom.controls.SmartButton cancelButton;
        private System.Windows.Forms.PictureBox cancelImage;
        private meldanix.views.custom.controls.SmartLabel cancelPrompt;
        private meldanix.views.custom.controls.SeparatorLine separatorLine1;
        private meldanix.views.custom.controls.SeparatorLine separatorLine2;
        private meldanix.views.custom.controls.DoubleBufferedPanel scrollingPanel;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel runningResultPanel;
        private meldanix.views.custom.controls.SmartGroupBox overallProgressBox;
        private System.Windows.Forms.FlowLayoutPanel progressFlowPanel;
        private meldanix.views.custom.controls.SmartLabel overallProgressLabel;
        private meldanix.views.custom.controls.SmartLabel progressPercentLabel;
        private meldanix.views.custom.controls.SmartLabel deviceLabel;
        private meldanix.views.custom.controls.SmartLabel deviceNameLabel;
        private meldanix.views.custom.controls.SmartLabel progressMessageLabel;
        private meldanix.views.custom.controls.SmartLabel progressMessageTextLabel;

        /// <summary>
        /// Lays out the body as five rows: a 60-pixel header with the cancel controls, a separator,
        /// the scrolling test list taking the remaining height, a second separator, and a 94-pixel
        /// progress box. Flow breaks after the percent label and the device-name label put the
        /// progress labels on three lines.
        /// </summary>
        private void InitializeComponent()
        {
            this.bodyPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.headerPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.cancelButton = new meldanix.views.custom.controls.SmartButton();
            this.cancelImage = new System.Windows.Forms.PictureBox();
            this.cancelPrompt = new meldanix.views.custom.controls.SmartLabel();
            this.separatorLine1 = new meldanix.views.custom.controls.SeparatorLine();
            this.separatorLine2 = new meldanix.views.custom.controls.SeparatorLine();
            this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel();
            this.runningResultPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel();
            this.overallProgressBox = new meldanix.views.custom.controls.SmartGroupBox();
            this.progressFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.overallProgressLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressPercentLabel = new meldanix.views.custom.controls.SmartLabel();
            this.deviceLabel = new meldanix.views.custom.controls.SmartLabel();
            this.deviceNameLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressMessageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.progressMessageTextLabel = new meldanix.views.custom.controls.SmartLabel();
            this.bodyPanel.SuspendLayout();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cancelImage)).BeginInit();
            this.scrollingPanel.SuspendLayout();
            this.overallProgressBox.SuspendLayout();
            this.progressFlowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyPanel
            // 
            this.bodyPanel.ColumnCount = 1;
            this.bodyPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.Controls.Add(this.headerPanel, 0, 0);
            this.bodyPanel.Controls.Add(this.separatorLine1, 0, 1);
            this.bodyPanel.Controls.Add(this.separatorLine2, 0, 3);
            this.bodyPanel.Controls.Add(this.scrollingPanel, 0, 2);
            this.bodyPanel.Controls.Add(this.overallProgressBox, 0, 4);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.RowCount = 5;
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.bodyPanel.Size = new System.Drawing.Size(800, 600);
            this.bodyPanel.TabIndex = 0;
            // 
            // headerPanel
            // 
            this.headerPanel.ColumnCount = 3;
            this.headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 67F));
            this.headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 81.22504F));
            this.headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.77497F));
            this.headerPanel.Controls.Add(this.cancelButton, 2, 0);
            this.headerPanel.Controls.Add(this.cancelImage, 0, 0);
            this.headerPanel.Controls.Add(this.cancelPrompt, 1, 0);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.RowCount = 1;
            this.headerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerPanel.Size = new System.Drawing.Size(800, 60);
            this.headerPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cancelButton.Location = new System.Drawing.Point(693, 18);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // cancelImage
            // 
            this.cancelImage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cancelImage.Location = new System.Drawing.Point(9, 6);
            this.cancelImage.Name = "cancelImage";
            this.cancelImage.Size = new System.Drawing.Size(48, 48);
            this.cancelImage.TabIndex = 1;
            this.cancelImage.TabStop = false;
            // 
            // cancelPrompt
            // 
            this.cancelPrompt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cancelPrompt.AutoSize = true;
            this.cancelPrompt.Location = new System.Drawing.Point(70, 18);
            this.cancelPrompt.Name = "cancelPrompt";
            this.cancelPrompt.Size = new System.Drawing.Size(126, 24);
            this.cancelPrompt.TabIndex = 2;
            this.cancelPrompt.Text = "cancelPrompt";
            // 
            // separatorLine1
            // 
            this.separatorLine1.AutoSize = true;
            this.separatorLine1.BackColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLine1.ForeColor = System.Drawing.Color.Transparent;
            this.separatorLine1.Location = new System.Drawing.Point(0, 60);
            this.separatorLine1.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLine1.MinimumSize = new System.Drawing.Size(0, 3);
            this.separatorLine1.Name = "separatorLine1";
            this.separatorLine1.Size = new System.Drawing.Size(800, 3);
            this.separatorLine1.TabIndex = 1;
            // 
            // separatorLine2
            // 
            this.separatorLine2.AutoSize = true;
            this.separatorLine2.BackColor = System.Drawing.Color.Transparent;
            this.separatorLine2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLine2.ForeColor = System.Drawing.Color.Transparent;
            this.separatorLine2.Location = new System.Drawing.Point(0, 503);
            this.separatorLine2.Margin = new System.Windows.Forms.Padding(0);
            this.separatorLine2.MinimumSize = new System.Drawing.Size(0, 3);
            this.separatorLine2.Name = "separatorLine2";
            this.separatorLine2.Size = new System.Drawing.Size(800, 3);
            this.separatorLine2.TabIndex = 2;
            // 
            // scrollingPanel
            // 
            this.scrollingPanel.AutoScroll = true;
            this.scrollingPanel.Controls.Add(this.runningResultPanel);
            this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollingPanel.Location = new System.Drawing.Point(3, 66);
            this.scrollingPanel.Name = "scrollingPanel";
            this.scrollingPanel.Size = new System.Drawing.Size(794, 434);
            this.scrollingPanel.TabIndex = 3;
            // 
            // runningResultPanel
            // 
            this.runningResultPanel.AutoSize = true;
            this.runningResultPanel.ColumnCount = 1;
            this.runningResultPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.runningResultPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.runningResultPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.runningResultPanel.Location = new System.Drawing.Point(0, 0);
            this.runningResultPanel.Name = "runningResultPanel";
            this.runningResultPanel.RowCount = 1;
            this.runningResultPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.runningResultPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.runningResultPanel.Size = new System.Drawing.Size(794, 0);
            this.runningResultPanel.TabIndex = 0;
            // 
            // overallProgressBox
            // 
            this.overallProgressBox.Controls.Add(this.progressFlowPanel);
            this.overallProgressBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overallProgressBox.Location = new System.Drawing.Point(3, 509);
            this.overallProgressBox.Name = "overallProgressBox";
            this.overallProgressBox.Size = new System.Drawing.Size(794, 88);
            this.overallProgressBox.TabIndex = 4;
            this.overallProgressBox.TabStop = false;
            this.overallProgressBox.Text = "overallProgressBox";
            // 
            // progressFlowPanel
            // 
            this.progressFlowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressFlowPanel.Controls.Add(this.overallProgressLabel);
            this.progressFlowPanel.Controls.Add(this.progressPercentLabel);
            this.progressFlowPanel.Controls.Add(this.deviceLabel);
            this.progressFlowPanel.Controls.Add(this.deviceNameLabel);
            this.progressFlowPanel.Controls.Add(this.progressMessageLabel);
            this.progressFlowPanel.Controls.Add(this.progressMessageTextLabel);
            this.progressFlowPanel.Location = new System.Drawing.Point(6, 19);
            this.progressFlowPanel.Name = "progressFlowPanel";
            this.progressFlowPanel.Size = new System.Drawing.Size(782, 63);
            this.progressFlowPanel.TabIndex = 0;
            // 
            // overallProgressLabel
            // 
            this.overallProgressLabel.AutoSize = true;
            this.overallProgressLabel.Location = new System.Drawing.Point(3, 3);
            this.overallProgressLabel.Margin = new System.Windows.Forms.Padding(3);
            this.overallProgressLabel.Name = "overallProgressLabel";
            this.overallProgressLabel.Size = new System.Drawing.Size(125, 13);
            this.overallProgressLabel.TabIndex = 0;
            this.overallProgressLabel.Text = "overallProgressLabel";
            // 
            // progressPercentLabel
            // 
            this.progressPercentLabel.AutoSize = true;
            this.progressFlowPanel.SetFlowBreak(this.progressPercentLabel, true);
            this.progressPercentLabel.Location = new System.Drawing.Point(134, 3);
            this.progressPercentLabel.Margin = new System.Windows.Forms.Padding(3);
            this.progressPercentLabel.Name = "progressPercentLabel";
            this.progressPercentLabel.Size = new System.Drawing.Size(130, 13);
            this.progressPercentLabel.TabIndex = 1;
            this.progressPercentLabel.Text = "progressPercentLabel";
            // 
            // deviceLabel
            // 
            this.deviceLabel.AutoSize = true;
            this.deviceLabel.Location = new System.Drawing.Point(3, 22);
            this.deviceLabel.Margin = new System.Windows.Forms.Padding(3);
            this.deviceLabel.Name = "deviceLabel";
            this.deviceLabel.Size = new System.Drawing.Size(76, 13);
            this.deviceLabel.TabIndex = 2;
            this.deviceLabel.Text = "deviceLabel";
            // 
            // deviceNameLabel
            // 
            this.deviceNameLabel.AutoSize = true;
            this.progressFlowPanel.SetFlowBreak(this.deviceNameLabel, true);
            this.deviceNameLabel.Location = new System.Drawing.Point(85, 22);
            this.deviceNameLabel.Margin = new System.Windows.Forms.Padding(3);
            this.deviceNameLabel.Name = "deviceNameLabel";
            this.deviceNameLabel.Size = new System.Drawing.Size(108, 13);
            this.deviceNameLabel.TabIndex = 3;
            this.deviceNameLabel.Text = "deviceNameLabel";
            // 
            // progressMessageLabel
            // 
            this.progressMessageLabel.AutoSize = true;
            this.progressMessageLabel.Location = new System.Drawing.Point(3, 41);
            this.progressMessageLabel.Margin = new System.Windows.Forms.Padding(3);
            this.progressMessageLabel.Name = "progressMessageLabel";
            this.progressMessageLabel.Size = new System.Drawing.Size(136, 13);
            this.progressMessageLabel.TabIndex = 4;
            this.progressMessageLabel.Text = "progressMessageLabel";
            // 
            // progressMessageTextLabel
            // 
            this.progressMessageTextLabel.AutoSize = true;
            this.progressMessageTextLabel.Location = new System.Drawing.Point(145, 41);
            this.progressMessageTextLabel.Margin = new System.Windows.Forms.Padding(3);
            this.progressMessageTextLabel.Name = "progressMessageTextLabel";
            this.progressMessageTextLabel.Size = new System.Drawing.Size(137, 13);
            this.progressMessageTextLabel.TabIndex = 5;
            this.progressMessageTextLabel.Text = "progressMessageTextLabel";
            // 
            // HASScriptRunningPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bodyPanel);
            this.Name = "HASScriptRunningPage";
            this.Size = new System.Drawing.Size(800, 600);
            this.bodyPanel.ResumeLayout(false);
            this.bodyPanel.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cancelImage)).EndInit();
            this.scrollingPanel.ResumeLayout(false);
            this.scrollingPanel.PerformLayout();
            this.overallProgressBox.ResumeLayout(false);
            this.progressFlowPanel.ResumeLayout(false);
            this.progressFlowPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
